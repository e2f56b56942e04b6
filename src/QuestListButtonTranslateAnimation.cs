/*
 * Builds and plays a legacy Animation clip that bobs the object vertically around its current
 * local position. Each call replaces any earlier clip of the same name.
 */
using UnityEngine;

public class QuestListButtonTranslateAnimation : MonoBehaviour
{
	public void Animate()
    {
    	if (!animation)
        {
            gameObject.AddComponent<Animation>();
        }
        
        AnimationClip oldClip = animation.GetClip("QuestListButtonTranslateAnimation");

        if (oldClip)
        {
            animation.RemoveClip(oldClip);
        }

        // x and z stay constant and only y moves: up 12 at 0.3 s, down 12 at 0.6 s and back at 0.9
        // s.
        Keyframe[] xFrames = new Keyframe[]{
        	new Keyframe(0.0f, transform.localPosition.x),
        	new Keyframe(0.3f, transform.localPosition.x),
        	new Keyframe(0.6f, transform.localPosition.x),
        	new Keyframe(0.9f, transform.localPosition.x)
            };

        Keyframe[] yFrames = new Keyframe[] { 
        	new Keyframe(0.0f, transform.localPosition.y),
        	new Keyframe(0.3f, transform.localPosition.y + 12.0f),
        	new Keyframe(0.6f, transform.localPosition.y - 12.0f),
        	new Keyframe(0.9f, transform.localPosition.y) 
        };

        Keyframe[] zFrames = new Keyframe[] { 
        	new Keyframe(0.0f, transform.localPosition.z), 
        	new Keyframe(0.3f, transform.localPosition.z), 
        	new Keyframe(0.6f, transform.localPosition.z), 
        	new Keyframe(0.9f, transform.localPosition.z) 
        };

        AnimationCurve xCurve = new AnimationCurve(xFrames);
        AnimationCurve yCurve = new AnimationCurve(yFrames);
        AnimationCurve zCurve = new AnimationCurve(zFrames);
        AnimationClip clip = new AnimationClip();

        clip.SetCurves(
        	typeof(Transform), 
        	new string[] { "localPosition.x", "localPosition.y", "localPosition.z" }, 
        	new AnimationCurve[] { xCurve, yCurve, zCurve } 
        );

        // PingPong makes the 0.9-second bob play forward then backward, repeating until stopped.
        clip.wrapMode = WrapMode.PingPong;
        animation.AddClip(clip, "QuestListButtonTranslateAnimation");
        // Play stops only animations on the same layer, so putting this clip on layer 2 leaves
        // clips on other layers running.
        animation["QuestListButtonTranslateAnimation"].layer = 2;
        animation.Play("QuestListButtonTranslateAnimation");
    }
	
}
