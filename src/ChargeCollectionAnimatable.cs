/*
 * Plays a scale pop on the object. X and y swell to 1.5 times their start value at 16% of the
 * duration, shrink to a quarter at 32%, and then ease to the end value. Z moves from start to end
 * only in that last stretch. The keys are baked into a legacy Animation clip that replaces any
 * earlier clip of the same name, and a coroutine calls the completion action after the duration.
 */
using UnityEngine;
using System.Collections;
using System;

[AddComponentMenu("Animation/Charge Collection Animatable")]
public class ChargeCollectionAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Vector3>
{
    public void Animate(Vector3 start, Vector3 end, float time, Action completeAction)
    {
        StartCoroutine(CorAnimate(start, end, time, completeAction));
    }
    public void Animate()
    {
        // Uses the current scale as both start and end. A scale of 2 peaks at 3 by 0.112 s, dips
        // to 0.5 by 0.224 s, and returns to 2 at 0.7 s.
        Animate(transform.localScale, transform.localScale, 0.7f, null);
    }
    private IEnumerator CorAnimate(Vector3 start, Vector3 end, float time, Action completeAction)
    {
        Keyframe[] xFrames = new Keyframe[]
        {
            new Keyframe(0, start.x),
            new Keyframe(0.16f * time, start.x * 1.5f),
            new Keyframe(0.32f * time, start.x * 0.25f),
            new Keyframe(time, end.x)
        };
        Keyframe[] yFrames = new Keyframe[]
        {
            new Keyframe(0, start.y),
            new Keyframe(0.16f * time, start.y * 1.5f),
            new Keyframe(0.32f * time, start.y * 0.25f),
            new Keyframe(time, end.y)
        };
        // Z holds its start value through the first 32%, so the pop stays flat in depth.
        Keyframe[] zFrames = new Keyframe[]
        {
            new Keyframe(0, start.z),
            new Keyframe(0.16f * time, start.z),
            new Keyframe(0.32f * time, start.z),
            new Keyframe(time, end.z)
        };
        
        if(!animation)
        {
            gameObject.AddComponent<Animation>();
        }
        // Removing the earlier clip of this name makes a repeated call play the new curves.
        AnimationClip oldClip = animation.GetClip("ChargeCollectionAnimatable");
        if(oldClip)
        {
            animation.RemoveClip(oldClip);
        }

        AnimationCurve xCurve = new AnimationCurve(xFrames);
        AnimationCurve yCurve = new AnimationCurve(yFrames);
        AnimationCurve zCurve = new AnimationCurve(zFrames);

        AnimationClip nClip = new AnimationClip();
        nClip.SetCurve(string.Empty, typeof(Transform), "localScale.x", xCurve);
        nClip.SetCurve(string.Empty, typeof(Transform), "localScale.y", yCurve);
        nClip.SetCurve(string.Empty, typeof(Transform), "localScale.z", zCurve);
        animation.AddClip(nClip, "ChargeCollectionAnimatable");
        animation.Play("ChargeCollectionAnimatable");
        
        // The callback follows this wait rather than the clip's own end.
        yield return new WaitForSeconds(time);
        
        if(completeAction != null)
        {
            completeAction();
        }
    }
}
