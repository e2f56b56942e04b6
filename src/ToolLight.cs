/*
 * A light effect that starts as soon as it exists, pulsing its scale and fading its material alpha
 * in a looping ping-pong clip. It also carries an integer id. Static helpers share one prefab
 * reference and test whether any light in the scene has a given id.
 */
using UnityEngine;

public class ToolLight : MonoBehaviour 
{	
    private int lightId;
    private static GameObject tlPrefab;

    private void Start()
    {
        Animate(1f);
    }

	public void Init (int lightId)
	{
		this.lightId = lightId;
	}

	public static class LightTypes
	{
		public const int MagnifierLight = 1;
	}

	public int GetId ()
	{
		return lightId; 
	}

	private void Animate(float time)
	{
		if (!animation)
        {
            gameObject.AddComponent<Animation>();
        }

		// x and y grow from 0.5 to 2 and z from 1 to 2 over time. The color r, g and b stay at
		// their current values while alpha falls to 0.
		AnimationCurve xCurve = AnimationCurve.Linear(0, 0.5f, time, 2f); 
		AnimationCurve yCurve = AnimationCurve.Linear(0, 0.5f, time, 2f); 
        AnimationCurve zCurve = AnimationCurve.Linear(0, 1f, time, 2f); 
		Color initialColor = renderer.material.GetColor("_Color");
		AnimationCurve colorRCurve = AnimationCurve.Linear(0, initialColor.r, time, initialColor.r);
		AnimationCurve colorGCurve = AnimationCurve.Linear(0, initialColor.g, time, initialColor.g);
		AnimationCurve colorBCurve = AnimationCurve.Linear(0, initialColor.b, time, initialColor.b);
		AnimationCurve colorACurve = AnimationCurve.Linear(0, initialColor.a, time, 0f);


        AnimationClip clip = new AnimationClip();
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", xCurve);
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", yCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.z", zCurve);      
		clip.SetCurve(string.Empty, typeof(Material), "_Color.r", colorRCurve);
		clip.SetCurve(string.Empty, typeof(Material), "_Color.g", colorGCurve);
		clip.SetCurve(string.Empty, typeof(Material), "_Color.b", colorBCurve);
		clip.SetCurve(string.Empty, typeof(Material), "_Color.a", colorACurve);
        
        clip.wrapMode = WrapMode.PingPong;
        animation.AddClip(clip, "ToolLight");
        // The clip and the component both use PingPong, so the grow-and-fade reverses and repeats
        // with no end.
        animation.wrapMode = WrapMode.PingPong;
        animation.Play("ToolLight");
	}

	public static GameObject GetPrefab() {
		// The static field is passed by ref and returned, so every caller shares it;
		// UnloadtlPrefab sets it back to null.
		Utils.LoadPrefab(ref tlPrefab, "Prefabs/ToolLight");
		return tlPrefab;
	}

	public static void UnloadtlPrefab() {
		tlPrefab = null;
	}

	public static bool ExistLight(int lightId) {
		ToolLight[] lights = SceneUtils.FindObjectsOfType<ToolLight>();
	  	foreach (ToolLight light in lights) {
	  		if (light.GetId() == lightId) {
	  			return true;
	  		}
	  	}
	  	return false;
	}

}
