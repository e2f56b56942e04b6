/*
 * Fades the material's _Color linearly from one colour to another over the given time, using a
 * legacy Animation clip built at run time. The completion action is called after the wait. An
 * Animation component is added if missing, and any earlier clip of this name is replaced.
 */
using UnityEngine;
using System;
using System.Collections;

public class ColorAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Color>
{
    public void Animate(Color start, Color end, float time, Action completeAction = null)
    {
        StartCoroutine(CorAnimate(start, end, time, completeAction));
    }

    /// <summary>
    /// Fades the current colour to fully transparent over one second while keeping its RGB values,
    /// with no callback.
    /// </summary>
    public void Animate()
    {
        Color c = renderer.material.GetColor("_Color");
        Color to = new Color(c.r, c.g, c.b, 0.0f);
        Animate(c, to, 1.0f, null);
    }

    private IEnumerator CorAnimate(Color start, Color end, float time, Action completeAction)
    {
        if(!animation)
        {
            gameObject.AddComponent<Animation>();
        }
        AnimationClip oldClip = animation.GetClip("ColorAnimatable");
        if(oldClip)
        {
            animation.RemoveClip(oldClip);
        }
        // Linear curves make each channel change at a constant rate: alpha from 1 to 0 over 1 s is
        // 0.5 at 0.5 s.
        AnimationCurve rCurve = AnimationCurve.Linear(0.0f, start.r, time, end.r);
        AnimationCurve gCurve = AnimationCurve.Linear(0.0f, start.g, time, end.g);
        AnimationCurve bCurve = AnimationCurve.Linear(0.0f, start.b, time, end.b);
        AnimationCurve aCurve = AnimationCurve.Linear(0.0f, start.a, time, end.a);
        
        AnimationClip clip = new AnimationClip();
        clip.SetCurve(string.Empty, typeof(Material), "_Color.r", rCurve);
        clip.SetCurve(string.Empty, typeof(Material), "_Color.g", gCurve);
        clip.SetCurve(string.Empty, typeof(Material), "_Color.b", bCurve);
        clip.SetCurve(string.Empty, typeof(Material), "_Color.a", aCurve);
        animation.AddClip(clip, "ColorAnimatable");
        animation.Play("ColorAnimatable");
        
        // The callback is timed by this wait, not by the clip.
        yield return new WaitForSeconds(time);

        if(completeAction != null)
        {
            completeAction();
        }
    }
}
