/*
 * Moves the object along a one-off vertical path built from percentage keyframes. Animate starts a
 * coroutine that turns the offset and time percentages into legacy Animation curves and plays
 * them. After waiting the full duration, it runs the optional callback and may destroy the object.
 */
using System.Collections;
using UnityEngine;

public class JumpPercentAnimatable : MonoBehaviour
{
    /// <summary>
    /// Pecent of yOffsetsPercent
    /// </summary>
    /// <param name="offsetPercents">should be contain 100f as goal point</param>
    /// <param name="timePecents">in % fullTime</param>
    private IEnumerator CorAnimate(float yOffset, float fullTime, float[] offsetPercents, float[] timePecents, System.Action completeAction, bool destroySelf)
    {
        // offsetPercents sets the key count, and timePecents must be at least as long. Example:
        // yOffset 2, fullTime 1, offsets {0, 150, 100} and times {0, 50, 100} give y keys at 0 s
        // (start), 0.5 s (start + 3) and 1 s (start + 2).
        var xframes = new Keyframe[offsetPercents.Length];
        var yframes = new Keyframe[offsetPercents.Length];
        var zframes = new Keyframe[offsetPercents.Length];

        for(var i = 0; i < xframes.Length; ++i)
        {
            // The X and Z keys hold the starting position, so only Y moves.
            xframes[i] = new Keyframe(fullTime * (timePecents[i] / 100f), transform.localPosition.x);
            yframes[i] = new Keyframe(fullTime * (timePecents[i] / 100f), transform.localPosition.y + yOffset*(offsetPercents[i] / 100f));
            zframes[i] = new Keyframe(fullTime * (timePecents[i] / 100f), transform.localPosition.z);
        }

        var xcurve = new AnimationCurve(xframes);
        var ycurve = new AnimationCurve(yframes);
        var zcurve = new AnimationCurve(zframes);

        if(!animation)
        {
            gameObject.AddComponent<Animation>();
        }

        var clip = new AnimationClip();

        clip.SetCurve("", typeof(Transform), "localPosition.x", xcurve);
        clip.SetCurve("", typeof(Transform), "localPosition.y", ycurve);
        clip.SetCurve("", typeof(Transform), "localPosition.z", zcurve);

        animation.AddClip(clip, "JumpPercentAnimatable");
        animation.Play("JumpPercentAnimatable");

        // Completion is timed by this wait, not by the clip ending.
        yield return new WaitForSeconds(fullTime);

        if(completeAction != null)
        {
            completeAction();
        }

        if(destroySelf)
        {
            Destroy(gameObject);
        }
    }

    public void Animate(float yOffset, float fullTime, float[] offsetPercents, float[] timePercents, System.Action completeAction = null, bool destroySelf = false)
    {
        StartCoroutine(CorAnimate(yOffset, fullTime, offsetPercents, timePercents, completeAction, destroySelf));
    }
}
