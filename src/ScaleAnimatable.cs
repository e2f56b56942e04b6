/*
 * Eases the local scale from start to end over time seconds with a legacy Animation clip, then
 * destroys the whole GameObject.
 */
using UnityEngine;
using System.Collections;
    
[AddComponentMenu("Animation/Scale Animatable")]
public class ScaleAnimatable : MonoBehaviour {

    public void Animate(Vector3 start, Vector3 end, float time) 
    { 
        StartCoroutine(CorAnimate(start, end, time));
    }

    private IEnumerator CorAnimate(Vector3 start, Vector3 end, float time)
    {
        if (!animation)
        {
            gameObject.AddComponent<Animation>();
        }

        AnimationClip oldClip = animation.GetClip("Scale");

        if (oldClip)
        {
            animation.RemoveClip(oldClip);
        }

        // EaseInOut gives zero slope at both ends, so the scaling starts and stops smoothly.
        AnimationCurve xcurve = AnimationCurve.EaseInOut(0, start.x, time, end.x); 
        AnimationCurve ycurve = AnimationCurve.EaseInOut(0, start.y, time, end.y); 
        AnimationCurve zcurve = AnimationCurve.EaseInOut(0, start.z, time, end.z); 

        AnimationClip clip = new AnimationClip();
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", xcurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", ycurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.z", zcurve);
        animation.AddClip(clip, "Scale");
        animation.Play("Scale");
        // Waits 10% longer than the clip before destroying the object, e.g. 1.1 s for time 1.
        yield return new WaitForSeconds(time * 1.1f);
        Destroy(gameObject);
    }

}
