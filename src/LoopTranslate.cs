/*
 * Loops the local position out to end and back to start every period seconds. It uses a runtime
 * legacy Animation clip that replaces any earlier clip of the same name.
 */
using UnityEngine;

public class LoopTranslate : MonoBehaviour
{
	public void Animate(Vector3 start, Vector3 end, float period)
	{	
		if(!animation)
		{
			gameObject.AddComponent<Animation>();
		}
		
		// Removing the old clip first lets a new call with other points take over the motion.
		AnimationClip oldClip = animation.GetClip("LoopTranslate");
		if(oldClip)
		{
			animation.RemoveClip(oldClip);
		}
		
		// End is reached at half the period: period 4 puts it at 2 s and the return to start at 4
		// s.
		Keyframe[] xFrames = new Keyframe[] {
			 new Keyframe(0,          start.x),
			 new Keyframe(period*0.5f,         end.x),
			 new Keyframe(period,           start.x)
		};
		Keyframe[] yFrames = new Keyframe[] {
			 new Keyframe(0,          start.y),
			 new Keyframe(period*0.5f,         end.y),
			 new Keyframe(period,           start.y)
		};
		
		Keyframe[] zFrames = new Keyframe[] {
			 new Keyframe(0,          start.z),
			 new Keyframe(period*0.5f,         end.z),
			 new Keyframe(period,           start.z)
		};
	
		AnimationCurve xCurve = new AnimationCurve(xFrames);		
		AnimationCurve yCurve = new AnimationCurve(yFrames);		
		AnimationCurve zCurve = new AnimationCurve(zFrames);
		
		AnimationClip nClip = new AnimationClip();
		nClip.SetCurves(typeof(Transform), new string[]{ "localPosition.x", "localPosition.y", "localPosition.z" }, new AnimationCurve[]{ xCurve, yCurve, zCurve });
		animation.AddClip(nClip, "LoopTranslate");
		// Loop wrap on the component repeats the clip, and the matching first and last keys keep
		// the motion continuous.
		animation.wrapMode = WrapMode.Loop;
		
		animation.Play("LoopTranslate");
	}
}
