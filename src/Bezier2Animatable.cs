/*
 * Drives the local position along a quadratic Bézier curve each frame, using data passed to
 * Animate. It also builds such data for a falling arc that drops to a random side. Update advances
 * a timer until the elapsed fraction reaches one, then snaps to the end point.
 */
using UnityEngine;

public class Bezier2Animatable : MonoBehaviour
{
    public class Data
    {
        public Vector3 start;
        public Vector3 end;
        public Vector3 mid;
        public float time;
    }

    // variables
    private Data data;
    private float timer;
    private bool started;

    public void Animate(Data data)
    {
        this.data = data;
        timer = 0.0f;
        started = true;
    }

    void Update()
    {
        if(started)
        {
            // apply bezier curve
            timer += Time.deltaTime;
            float t = timer / data.time;
            // Stops at the end point once the elapsed fraction reaches 1. No callback is run.
            if(t >= 1.0f)
            {
                started = false;
                transform.localPosition = data.end;
                return;
            }
            else
            {
                // Quadratic Bézier weights: at t = 0.5 they are 0.25, 0.5 and 0.25 for start, mid
                // and end.
                transform.localPosition = (1 - t) * (1 - t) * data.start + 2 * t * (1 - t) * data.mid + t * t * data.end;
            }
        }
    }

    public static Data GetSearchableObjectData(float time, Vector3 start)
    {
        float endx = 0;
        float endy = 0;
        float endz = 0;

        // End x moves 300 to 600 units toward the other side of x = 0, since Random.value lies in
        // 0..1. End y sits 300 below start.
        if (start.x < 0)
        {
            endx = start.x + 300.0f * (Random.value + 1);
        }
        else if (start.x >= 0)
        {
            endx = start.x - 300.0f * (Random.value + 1);
        }

        endy = start.y - 300.0f;
        endz = start.z;

        Vector3 end = new Vector3(endx, endy, endz);
        // kt is the slope from start to end, and kp is its perpendicular. bm is the intercept of
        // the perpendicular bisector, and xr is where that bisector meets start.y. Example: start
        // (0,0) and random 0 give end (-300,-300), kt 1, kp -1, bm -300 and xr -300, so mid is
        // (-300,0).
        float kt = (end.y - start.y) / (end.x - start.x);
        float kp = (-1.0f) / kt;
        float xm = (start.x + end.x) * 0.5f;
        float ym = (start.y + end.y) * 0.5f;
        float bm = ym - kp * xm;
        float xr = (start.y - bm) / kp;


        Vector3 mid = new Vector3(xr, start.y, start.z);

        Data data = new Data() { start = start, mid = mid, end = end, time = time };
        return data;
    }
}
