/*
 * Rotates localRotation from start to end over time seconds, advancing each frame in Update, then
 * calls the completion callback once.
 */
using UnityEngine;

public class RotationAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Quaternion> {

	private bool inAnimation;
    private Quaternion start;
    private Quaternion end;
    private float time;
    private System.Action completeAction;
    private float timer;
    private float nTimer;

    public void Animate(Quaternion start, Quaternion end, float time, System.Action completeAction)
    {
        this.start = start;
        this.end = end;
        this.time = time;
        this.completeAction = completeAction;
        timer = 0;
        nTimer = 0;
        inAnimation = true;
    }

    public void Animate()
    {
        // The default turns from the current rotation to 180 degrees about x over one second.
        Animate(transform.localRotation, Quaternion.Euler(180, 0, 0), 1, null);
    }

    void Update()
    {
        if (inAnimation)
        {
            timer += Time.deltaTime;
            // nTimer is the elapsed fraction; e.g. time 2 after 0.5 s gives 0.25. Once it reaches
            // 1 the rotation snaps exactly to end and stops.
            nTimer = timer / time;
            Quaternion lerp = Quaternion.Lerp(start, end, nTimer);

            if (nTimer < 1.0f)
            {
                transform.localRotation = lerp;
            }
            else
            {
                inAnimation = false;
                transform.localRotation = end;

                if (completeAction != null)
                {
                    completeAction();
                }
            }
        }
    }
}
