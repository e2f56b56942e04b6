/*
 * Loops a pulsing scale on its GameObject while the component is enabled: OnEnable builds a
 * looping clip on the Animation component, and OnDisable stops it and restores unit scale.
 */
using UnityEngine;

[AddComponentMenu("Quests/Exclamation Animation")]
public class ExclamationAnimation : MonoBehaviour
{
	void OnEnable()
	{
		Animate(2.0f);
	}

	void OnDisable()
	{
		// Resetting the scale after stopping keeps the object from staying at a mid-pulse size
		// such as 1.5.
		if(animation)
		{
			animation.Stop();
		}
		
		transform.localScale = Vector3.one;
	}

	void Animate(float time)
	{
		// An Animation component is added on first use; the animation property then finds it.
		if(!animation)
		{
			gameObject.AddComponent<Animation>();
		}

		AnimationClip existAnimation = animation.GetClip("ExclamationAnimation");
		// Removing the clip added by an earlier enable leaves only one clip under this name.
		if (existAnimation)
		{
			animation.RemoveClip(existAnimation);
		}
		
		
		//create scale clip animations
		Keyframe[] keysX = new Keyframe[3] { new Keyframe(0, 1), new Keyframe(0.5f * time, 1.5f), new Keyframe(time, 1) };
		// With time 2.0, x and y go from 1 to 1.5 at 1 s and back to 1 at 2 s, while z stays 1, so
		// only width and height pulse.
		Keyframe[] keysY = new Keyframe[3] { new Keyframe(0, 1), new Keyframe(0.5f * time, 1.5f), new Keyframe(time, 1) };
		Keyframe[] keysZ = new Keyframe[3] { new Keyframe(0, 1), new Keyframe(0.5f * time, 1), new Keyframe(time, 1) };
		AnimationCurve curveX = new AnimationCurve(keysX);
		AnimationCurve curveY = new AnimationCurve(keysY);
		AnimationCurve curveZ = new AnimationCurve(keysZ);
		AnimationClip clip = new AnimationClip();
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", curveX);
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", curveY);
		clip.SetCurve(string.Empty, typeof(Transform), "localScale.z", curveZ);
		clip.wrapMode = WrapMode.Loop;
		animation.AddClip(clip, "ExclamationAnimation");
		animation.wrapMode = WrapMode.Loop;
		animation.Play("ExclamationAnimation");
	}
}
