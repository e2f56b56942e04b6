/*
 * Moves the object forever around a closed path of points, lerping each segment over its own
 * duration from times. The last point leads back to the first. Animate stores the arrays and
 * restarts the timer. Update advances the segment index whenever the elapsed fraction reaches one,
 * snapping to the point just reached.
 */
using UnityEngine;

[AddComponentMenu("Game/Animation/Loop By Path Animatable")]
public class LoopByPathAnimatable : MonoBehaviour
{
    // variables
    private Vector3[] positions;
    private float speed;
    private bool started;
    private int currentPointIndex;
    private float timer;
    private float[] times;
	
    private int GetCurrentIndex()
    {
        return currentPointIndex;
    }
	public Vector3 GetCurPosition(){
		return positions[GetCurrentIndex()];
	}
	public Vector3 GetNextPosition(){
		return positions[GetNextIndex()];
	}

    /// <summary>
    /// Wraps from the last index to 0, so GetNextPosition at the final point returns the first.
    /// </summary>
    private int GetNextIndex()
    {
        if (currentPointIndex != (positions.Length - 1))
        {
            return currentPointIndex + 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// times must have at least as many entries as positions. currentPointIndex is kept while it is
    /// within the new path, so a new path resumes at the stored segment index; otherwise it starts at 0.
    /// </summary>
    public void Animate(Vector3[] positions, float[] times)
    {
        this.positions = positions;
        if (currentPointIndex >= positions.Length)
        {
            currentPointIndex = 0;
        }
        timer = 0.0f;
        this.times = times;
        started = true;
    }

    void Update()
    {
        if(started)
        {
            timer += Time.deltaTime;
            // times[i] is the duration of the segment that starts at point i. With two points and
            // times {1, 2}, going from point 0 to 1 takes 1 s and coming back takes 2 s.
            float t = timer / times[currentPointIndex];
            if (currentPointIndex != (positions.Length - 1))
            {
                if (t < 1.0f)
                {
                    Vector3 np = Vector3.Lerp(positions[currentPointIndex], positions[currentPointIndex + 1], t);
                    transform.localPosition = np;
                }
                else
                {
                    currentPointIndex += 1;
                    transform.localPosition = positions[currentPointIndex];
                    // Time past the segment end is dropped because the timer restarts at zero, so
                    // each segment takes at least its full duration.
                    timer = 0.0f;
                }
            }
            else
            {
                if (t < 1.0f)
                {
                    // The last point lerps back to positions[0], which closes the loop.
                    Vector3 np = Vector3.Lerp(positions[currentPointIndex], positions[0], t);
                    transform.localPosition = np;
                }
                else
                {
                    currentPointIndex = 0;
                    transform.localPosition = positions[currentPointIndex];
                    timer = 0.0f;
                }
            }
        }

        return;
    }
}
