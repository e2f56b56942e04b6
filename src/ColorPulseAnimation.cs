/*
 * Starts an endless pulse of the material's _Color between two colours, using ease-in-out curves
 * in a legacy Animation clip, with no completion callback.
 */
using UnityEngine;

[AddComponentMenu("Animations/Color Pulse Animation")]
public class ColorPulseAnimation : MonoBehaviour
{
    public void Animate(Color start, Color end, float time)
    {
        if(!animation)
        {
            gameObject.AddComponent<Animation>();
        }

        AnimationClip oldClip = animation.GetClip("ColorPulseAnimation");
        if(oldClip)
        {
            animation.RemoveClip(oldClip);
        }
        AnimationCurve rCurve = AnimationCurve.EaseInOut(0.0f, start.r, time, end.r);
        AnimationCurve gCurve = AnimationCurve.EaseInOut(0.0f, start.g, time, end.g);
        AnimationCurve bCurve = AnimationCurve.EaseInOut(0.0f, start.b, time, end.b);
        AnimationCurve aCurve = AnimationCurve.EaseInOut(0.0f, start.a, time, end.a);

        AnimationClip nClip = new AnimationClip();
        nClip.SetCurves(typeof(Material), new string[] { "_Color.r", "_Color.g", "_Color.b", "_Color.a" }, new AnimationCurve[] { rCurve, gCurve, bCurve, aCurve });
        // PingPong plays the curve forward and then back, so one full pulse lasts twice the given
        // time.
        nClip.wrapMode = WrapMode.PingPong;
        animation.AddClip(nClip, "ColorPulseAnimation");
        animation.wrapMode = WrapMode.PingPong;
        // Layer 1 lets the pulse run alongside clips on the default layer 0 instead of stopping
        // them.
        animation["ColorPulseAnimation"].layer = 1;
        animation.Play("ColorPulseAnimation");
    }
}
