/*
 * Plays a scale pulse with the legacy Animation component. The scale goes from start to end over
 * time seconds and back to start over another time seconds, and then the coroutine calls the
 * completion callback. Each call rebuilds the clip under one fixed name and replaces the previous
 * clip.
 */
using UnityEngine;
using System.Collections;

public class PulseAnimatable : MonoBehaviour, IAnimatable, IPulseAnimatable {
	
	public void Animate(Vector3 startScale, Vector3 endScale, float time, System.Action completeAction) {
        StartCoroutine(CorAnimate(startScale, endScale, time, completeAction));
    }

    private IEnumerator CorAnimate(Vector3 startScale, Vector3 endScale, float time, System.Action completeAction) {
        if (!animation) {
            // The component is added on demand so the clip has something to run on.
            gameObject.AddComponent<Animation>();
        }

        AnimationClip oldClip = animation.GetClip("PulseAnimatable");

        if (oldClip) {
            animation.RemoveClip(oldClip);
        }

        Keyframe[] xFrames = new Keyframe[] { 
            new Keyframe(0, startScale.x), 
            new Keyframe(time, endScale.x), 
            new Keyframe(2 * time, startScale.x) 
        };

        Keyframe[] yFrames = new Keyframe[] { 
            new Keyframe(0, startScale.y), 
            new Keyframe(time, endScale.y), 
            new Keyframe(2 * time, startScale.y) 
        };

        Keyframe[] zFrames = new Keyframe[] { 
            new Keyframe(0, startScale.z), 
            new Keyframe(time, endScale.z), 
            new Keyframe(2 * time, startScale.z) 
        };

        AnimationCurve xCurve = new AnimationCurve(xFrames);
        AnimationCurve yCurve = new AnimationCurve(yFrames);
        AnimationCurve zCurve = new AnimationCurve(zFrames);

        AnimationClip clip = new AnimationClip();

        clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", xCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", yCurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.z", zCurve);

        animation.AddClip(clip, "PulseAnimatable");
        animation.Play("PulseAnimatable");

        // Waits the full out-and-back length of 2 * time before signalling completion; e.g. time 1
        // gives a 2-second pulse.
        yield return new WaitForSeconds(2 * time);
        
        if (completeAction != null) {
            completeAction();
        }
    }

    public void Animate() {
        // The default pulse doubles the current scale over one second and returns by the
        // two-second mark, with no callback.
        Animate(transform.localScale, 2 * transform.localScale, 1, null);
    }
}
