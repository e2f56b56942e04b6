using UnityEngine;

public class RotationBySpeedAnimatable : MonoBehaviour {

	public class Data {
		public float StartSpeed;
		public float AngleAcceleration;
		public float Time;
	}

	private bool started;
	private float currentSpeed;
	private float currentAngle;

	private float timer;
	private Data data;

	public void Animate(Data data) {
		this.data = data;
		currentSpeed = data.StartSpeed;
		currentAngle = 0;
		timer = 0.0f;
		started = true;
	}

	void Update() {
		if (started) {
			// Speed grows by AngleAcceleration each second and the Z angle, in degrees,
			// accumulates it. The spin stops after Data.Time seconds and holds its last angle.
			currentSpeed += data.AngleAcceleration * Time.deltaTime;
			currentAngle += currentSpeed * Time.deltaTime;
			timer += Time.deltaTime;
			transform.localRotation = Quaternion.Euler(0, 0, currentAngle);
			if (timer >= data.Time) {
				started = false;
			}
		}
	}

}
