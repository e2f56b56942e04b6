/*
 * Moves the object along a cubic Bézier curve from start to end over time seconds. Move sets the
 * endpoints and picks random control points, and Update advances the position each frame. When the
 * curve finishes, the object lands exactly on end and the callback runs.
 */
using UnityEngine;

public class SOPathObject : MonoBehaviour {
    private Vector3 start;
    private Vector3 end;
    private Vector3 P1, P2;
    private float time;
    private System.Action completeAction;

    private float t;
    private bool moving;

    public void Move(Vector3 start, Vector3 end, float time, System.Action completeAction = null) 
    {
        this.start = start;
        this.end = end;
        this.time = time;
        this.completeAction = completeAction;
        transform.localPosition = start;
        t = 0.0f;

        ComputeP1P2();

        moving = true;
    }

    public void ComputeP1P2() 
    {
        // The sign of the random value picks left or right, and the second value sets how far.
        float xP1 = Mathf.Sign(Utils.RandBetween(-1f, 1f)) * Utils.RandBetween(400f, 500f);
        float yP1 = Utils.RandBetween(500f, 500f);

        P1 = start + new Vector3(xP1, yP1, 0);

        // P2 is placed on the side opposite P1 and 100 units below start, so the path bends one
        // way and then back.
        float sign = -1 * Mathf.Sign(xP1);
        float xP2 = sign * Mathf.Abs(Utils.RandBetween(400f, 400f));

        P2 = start + new Vector3(xP2, -100, 0);
    }

    void Update() 
    {
        if (moving) 
        {
            t += Time.deltaTime;
            float nt = t / time;
            Vector3 pt = (1 - nt) * (1 - nt) * (1 - nt) * start + 3 * nt * (1 - nt) * (1 - nt) * P1 + 3 * nt * nt * (1 - nt) * P2 + nt * nt * nt * end;
            transform.localPosition = pt;

            // nt can pass 1 on the last frame, so the position is snapped to end.
            if (nt >= 1) 
            {
                moving = false;
                transform.localPosition = end;

                if (completeAction != null)
                {
                    completeAction();
                }
            }
        }
    }

}
