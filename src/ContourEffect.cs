/*
 * Moves its object around the edges of a rectangle centred on a parent transform. It goes
 * clockwise from a chosen corner, takes Period seconds per lap, and destroys the object after
 * Duration seconds. Emit splits the period between the sides by their length. Update lerps along
 * the current side and jumps to the next corner when that side's time is used up. Init must run
 * before Emit. The corners are recomputed from the parent each time they are read, so the path
 * follows a moving parent.
 */
using UnityEngine;

public class ContourEffect : MonoBehaviour, IEffect<ContourEffect.ContourInitData> {

	public enum StartPosition {
		UpperLeft,
		LowerLeft,
		LowerRight,
		UpperRight
	}
		
	private bool emitStarted = false;
	private float hTime;
	private float vTime;
	private float timer = 0f;
	private float globalTimer = 0f;
	private StartPosition curPosition;
	private ContourInitData data;

	public class ContourInitData {
		public Transform Parent { get; set; }
		public Size Size { get; set; }
		public float Duration { get; set; }
		public StartPosition StartPosition { get; set; }
		public float Period { get; set; }
	}

	public void Init(ContourInitData data) {
		this.data = data;
	}

	public void Emit() {
		// The perimeter over the period gives the speed, and each side's time is its length over
		// that speed. Example: width 4, height 2 and period 6 give perimeter 12, speed 2, hTime 2
		// and vTime 1, so a lap takes 2+1+2+1 = 6 seconds.
		float f = 2 * (data.Size.Width + data.Size.Height);
		float g = f / data.Period;
		hTime = data.Size.Width / g;
		vTime = data.Size.Height / g;
		timer = 0f;
		SetToStart();
		curPosition = data.StartPosition;
		globalTimer = 0f;
		emitStarted = true;
	}

	private void SetToStart() {
		switch(data.StartPosition) {
			case StartPosition.LowerLeft:
				transform.position = LOWER_LEFT;
			break;
			case StartPosition.LowerRight:
				transform.position = LOWER_RIGHT;
			break;
			case StartPosition.UpperLeft:
				transform.position = UPPER_LEFT;
			break;
			case StartPosition.UpperRight:
				transform.position = UPPER_RIGHT;
			break;
		}
	}

	/// <summary>
	/// All four corners sit one unit lower in z than the parent.
	/// </summary>
	public Vector3 UPPER_LEFT {
		get {
			return new 	Vector3(data.Parent.position.x - data.Size.Width / 2, data.Parent.position.y + data.Size.Height / 2, data.Parent.position.z - 1);
		}
	}

	public Vector3 LOWER_LEFT {
		get {
			return new Vector3(data.Parent.position.x - data.Size.Width / 2, data.Parent.position.y - data.Size.Height / 2, data.Parent.position.z - 1);
		}
	}

	public Vector3 LOWER_RIGHT {
		get {
			return new Vector3(data.Parent.position.x + data.Size.Width / 2, data.Parent.position.y - data.Size.Height / 2, data.Parent.position.z - 1);
		}
	}

	public Vector3 UPPER_RIGHT {
		get {
			return new Vector3(data.Parent.position.x + data.Size.Width / 2, data.Parent.position.y + data.Size.Height / 2, data.Parent.position.z - 1);
		}
	}

	void Update () {
		if(emitStarted) {
			globalTimer += Time.deltaTime;
			timer += Time.deltaTime;
			float f = 0f;
			switch(curPosition) {
				case StartPosition.UpperRight:
					f = timer / vTime;
					// Time past the end of the side is dropped when the timer resets to 0, so a
					// side can take up to one frame longer than planned.
					if(f >= 1f) {
						transform.position = LOWER_RIGHT;
						curPosition = StartPosition.LowerRight;
						timer = 0f;
					} else {
						SetCurPosition(UPPER_RIGHT, LOWER_RIGHT, f);
					}
				break;
				
				case StartPosition.LowerRight:
					f = timer / hTime;
					if(f >= 1f) {
						transform.position = LOWER_LEFT;
						curPosition = StartPosition.LowerLeft;
						timer = 0f;
					} else {
						SetCurPosition(LOWER_RIGHT, LOWER_LEFT, f);
					}
				break;
				
				case StartPosition.LowerLeft:
					f = timer / vTime;
					if(f >= 1f) {
						transform.position = UPPER_LEFT;
						curPosition = StartPosition.UpperLeft;
						timer = 0f;
					} else {
						SetCurPosition(LOWER_LEFT, UPPER_LEFT, f);
					}
				break;
				
				case StartPosition.UpperLeft:
					f = timer / hTime;
					if(f >= 1f) {
						transform.position = UPPER_RIGHT;
						curPosition = StartPosition.UpperRight;
						timer = 0f;
					} else {
						SetCurPosition(UPPER_LEFT, UPPER_RIGHT, f);
					}
				break;
			}
			// Duration does not depend on Period, so the effect can end partway along a side.
			if(globalTimer >= data.Duration) {
				emitStarted = false;
				Destroy(gameObject);
			}
		}
	}

	private void SetCurPosition(Vector3 start, Vector3 end, float nTimer) {
		transform.position = Vector3.Lerp(start, end, nTimer);
	}

	/// <summary>
	/// Disabling the object destroys it, so the effect cannot be paused and later resumed.
	/// </summary>
	void OnDisable() {
		Destroy(gameObject);
	}
}
