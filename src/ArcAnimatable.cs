/*
 * Moves the object's local position from start to end along a three-key arc, then calls the
 * completion action after the given time. CorAnimate adds an Animation component if there is none,
 * swaps out any earlier clip under the same name, builds curves for x, y and z, and plays the
 * clip. The coroutine then waits out the duration before calling back.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("Animation/Arc Animatable")]
public class ArcAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Vector3>
{
    public void Animate(Vector3 start, Vector3 end, float time, Action completeAction)
    {
        StartCoroutine(CorAnimate(start, end, time, completeAction));
    }
    public void Animate()
    {
        // With start and end both zero, every key is zero, so the object is held at the local
        // origin for one second.
        Animate(Vector3.zero, Vector3.zero, 1.0f, null);
    }
    private IEnumerator CorAnimate(Vector3 start, Vector3 end, float time, Action completeAction)
    {
        if(!animation)
        {
            gameObject.AddComponent<Animation>();
        }
        // Removing the earlier clip of this name means a repeated call plays the freshly built
        // curves.
        AnimationClip oldClip = animation.GetClip("ArcAnimatable");
        if(oldClip)
        {
            animation.RemoveClip(oldClip);
        }

        Keyframe[] xframes = new Keyframe[]
        {
            new Keyframe(0, start.x),
            new Keyframe(0.5f * time, (start.x + end.x) * 0.5f),
            new Keyframe(time, end.x)
        };
        // The half-time key rises above the higher endpoint by the height difference: start.y 0
        // and end.y 2 give a peak of 2 + 2 = 4. When both heights are equal there is no rise and
        // the path stays flat.
        Keyframe[] yframes = new Keyframe[]
        {
            new Keyframe(0, start.y),
            new Keyframe(0.5f * time, Mathf.Max(start.y, end.y) + 1.0f * Mathf.Abs(start.y - end.y)),
            new Keyframe(time, end.y),
        };
        Keyframe[] zframes = new Keyframe[]
        {
            new Keyframe(0, start.z),
            new Keyframe(0.5f * time, (start.z + end.z) * 0.5f),
            new Keyframe(time, end.z)
        };
        
        AnimationCurve xcurve = new AnimationCurve(xframes);
        AnimationCurve ycurve = new AnimationCurve(yframes);
        AnimationCurve zcurve = new AnimationCurve(zframes);

        AnimationClip clip = new AnimationClip();
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", xcurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", ycurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", zcurve);

        animation.AddClip(clip, "ArcAnimatable");
        animation.Play("ArcAnimatable");
        
        // The callback is timed by this wait, not by the clip reporting its end.
        yield return new WaitForSeconds(time);
        
        if(completeAction != null)
        {
            completeAction();
        }
    }
}
