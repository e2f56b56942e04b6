/*
 * Moves its object through a loop of 20 random on-screen points, spending a random 0 to 20 seconds
 * on each leg. A fresh set of points is made after each full lap.
 */
using UnityEngine;

//Рандомное движение объектов на меню
[AddComponentMenu("Test/Trail")]
public class RandomTrail : MonoBehaviour {
	
	private int curIndex;
	private bool started;
	private TrailPoint[] points;	
	private float timer;
	
	
	private static TrailPoint[] GetPoints() {
		TrailPoint[] makePoints = new TrailPoint[20];
		for(int id = 0; id < makePoints.Length; id++) {
			float xP = Screen.width * Random.value;
			float yP = Screen.height * Random.value;
			// Points are picked in screen pixels, converted through the main camera, then placed
			// at z -210.
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(xP, yP, 0));
			Vector3 nPoint = new Vector3(pos.x, pos.y, -210f);
			float time = 20f * Random.value;
			makePoints[id] = new TrailPoint() { Position = nPoint, Time = time };
		}
		return makePoints;
		
	}
	
	void Start () {
		curIndex = 0;
		points = GetPoints();
		timer = 0;
		started = true;
	}
	
	
	void Update () {
		if(started) {			
			timer += Time.deltaTime;
			// The leg from the last point goes back to point 0, which closes the loop.
			int nextIndex = (curIndex == points.Length - 1) ? 0 : curIndex + 1;
			
			// A Time near 0 makes this ratio large, and Lerp clamps it at 1, so the object snaps
			// to the next point.
			Vector3 pos = Vector3.Lerp(points[curIndex].Position, points[nextIndex].Position, timer / points[curIndex].Time);
			
			transform.localPosition = pos;
			
			// The point set is rebuilt after the last leg, starting from where the object stands.
			if(timer >= points[curIndex].Time) {
				curIndex++;
				if(curIndex == points.Length) {
					curIndex = 0;
					Vector3 current = points[0].Position;
					points = GetPoints();
					points[0].Position = current;
				}
				timer = 0;
			}			
		}
	}
}

public class TrailPoint {
	public Vector3 Position { get; set; }
	public float Time { get; set; }
}
