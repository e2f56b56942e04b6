/*
 * Moves localPosition linearly from start to end over time seconds, stepping in Update. At the end
 * it snaps to end and calls the completion callback once.
 */
using UnityEngine;

[AddComponentMenu("Animation/Translate Animatable")]
public class TranslateAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Vector3> {

    private bool inAnimation;
    private Vector3 start;
    private Vector3 end;
    private float time;
    private System.Action completeAction;
    private float timer;
    private float nTimer;

    public void Animate(Vector3 start, Vector3 end, float time, System.Action completeAction)
    {
        this.start = start;
        this.end = end;
        this.time = time;
        this.completeAction = completeAction;
        timer = 0;
        nTimer = 0;
        inAnimation = true;
    }

    /// <summary>
    /// The parameterless overload has no default motion and does nothing.
    /// </summary>
    public void Animate()
    {        
    }

    void Update()
    {
        if (inAnimation)
        {
            timer += Time.deltaTime;
            // e.g. time 0.5 with 0.25 s elapsed gives 0.5, which is halfway; at 1 or more the move
            // finishes.
            nTimer = timer / time;
            Vector3 lerp = Vector3.Lerp(start, end, nTimer);

            if (nTimer < 1.0f)
            {
                transform.localPosition = lerp;
            }
            else
            {
                transform.localPosition = end;

                // inAnimation is cleared before the callback runs, so a callback that calls
                // Animate again starts a new move that stays active.
                inAnimation = false;

                if (completeAction != null)
                {
                    completeAction();
                }
            }
        }
    }
}
