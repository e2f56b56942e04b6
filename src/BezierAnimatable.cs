/*
 * Moves the object along a cubic Bézier curve from start to end in Update, and calls the
 * completion action once when the time runs out. Animate places both inner control points 80% of
 * the way along the straight line. It pushes them to opposite sides of that line, by BezierKoef
 * and by 1.5 times BezierKoef, which gives an S-shaped bend. Destroying the component unloads a
 * prefab through PrefabsHolder.
 */
using UnityEngine;
using System;

[AddComponentMenu("Animation/Bezier Animatable")]
public class BezierAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Vector3>
{
    private Vector3 p0;
    private Vector3 p1;
    private Vector3 p2;
    private Vector3 p3;
    private float timer;
    private bool started;
    private float time;
    private Action completeAction;
    private float bezierKoef = 500.0f;

    public float BezierKoef
    {
        get { return bezierKoef; }
        set { bezierKoef = value; }
    }

    public void Animate(Vector3 start, Vector3 end, float time, Action completeAction)
    {
        started = true;
        this.completeAction = completeAction;
        this.time = time;
        p0 = start;
        p3 = end;
        float dist = (p3 - p0).magnitude;
        Vector3 dir = (p3 - p0).normalized;
        // Perpendicular in the XY plane: moving along +x gives (0,-1,0), so p1 is pushed 500 down
        // and p2 750 up. If start equals end, dir is zero and so is the offset.
        Vector3 perp = Vector3.Cross(dir, Vector3.forward);

        p1 = p0 + dir * 0.8f * dist + perp * BezierKoef;
        p2 = p0 + dir * 0.8f * dist - perp * BezierKoef * 1.5f;

        timer = 0.0f;
    }

    /// <summary>
    /// The parameterless form does nothing; movement only starts through the four-argument Animate.
    /// </summary>
    public void Animate()
    {
        
    }

    void Update()
    {
        if(started)
        {
            // apply bezier curve
            timer += Time.deltaTime;
            float t = timer / time;
            if(t >= 1.0f)
            {
                started = false;
                transform.localPosition = p3;
                if(completeAction != null)
                {
                    completeAction();
                }
                return;
            }
            else
            {
                float omt = 1.0f - t;
                float omt2 = omt * omt;
                float omt3 = omt2 * omt;
                float t2 = t * t;
                float t3 = t2 * t;
                // Cubic Bernstein form: at t = 0.5 the weights are 0.125, 0.375, 0.375 and 0.125.
                transform.localPosition = omt3 * p0 + 3.0f * t * omt2 * p1 + 3.0f * t2 * omt * p2 + t3 * p3;
            }
        }
    }

    void OnDestroy()
    {
        Debug.Log("OnDestroy BezierParticles");
        PrefabsHolder.UnloadBezierParticlesPrefab();
    }
}
