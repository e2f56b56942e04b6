/*
 * Loops the object's local scale from start to end and back every period seconds, using a
 * three-key legacy Animation clip that it adds under one fixed name.
 */
using UnityEngine;

public class LoopPulse : MonoBehaviour
{
	public void Animate(Vector3 start, Vector3 end, float period)
	{	
		if(!animation)
		{
			gameObject.AddComponent<Animation>();
		}
		
		// The end value is reached at half the period. With period 2, the scale hits end at 1 s
		// and returns to start at 2 s.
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
		nClip.SetCurves(typeof(Transform), new string[]{ "localScale.x", "localScale.y", "localScale.z" }, new AnimationCurve[]{ xCurve, yCurve, zCurve });
		animation.AddClip(nClip, "LoopPulse");
		// Loop repeats the clip, and because the last key equals the first, each cycle joins
		// without a jump.
		animation.wrapMode = WrapMode.Loop;
		
		animation.Play("LoopPulse");
	}
}
