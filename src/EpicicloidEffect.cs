/*
 * Emits particles along an epicycloid around the object's own position, one particle per step of
 * the curve parameter until TMAX, from a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(ParticleEmitter))]
public class EpicicloidEffect : MonoBehaviour, IEffect<EpicicloidEffect.EpicicloidEffectInitData> {

	private EpicicloidEffectInitData initData;

	public class EpicicloidEffectInitData {
		public float SmallRadius { get; set; }
		public float LargeRadius { get; set; }
		public float DT { get; set; }
		public int NumberParticles { get; set; }
		public float TMAX { get; set; }

		/// <summary>
		/// The ratio of the small radius to the large one. A LargeRadius of zero makes it infinite
		/// or NaN.
		/// </summary>
		public float GetM() {
			return SmallRadius / LargeRadius;
		}
	}
	
	/// <summary>
	/// Init must be called first, since the coroutine reads initData on its first step.
	/// </summary>
	public void Emit() {
		StartCoroutine(CorEmit());
	}

	IEnumerator CorEmit() {
		float t = 0;
		while(t < initData.TMAX) {
			// With R the large radius and m the ratio, x = (R + mR)cos(mt) - mR cos(t + mt), and y
			// is the same with sine. This is the epicycloid traced by a circle of radius mR
			// rolling around one of radius R.
			float x = (initData.LargeRadius + initData.GetM() * initData.LargeRadius) * Mathf.Cos(initData.GetM() * t) - initData.GetM() * initData.LargeRadius * Mathf.Cos(t + initData.GetM() * t);
			float y = (initData.LargeRadius + initData.GetM() * initData.LargeRadius) * Mathf.Sin(initData.GetM() * t) - initData.GetM() * initData.LargeRadius * Mathf.Sin(t + initData.GetM() * t);
			Vector3 pos = new Vector3(transform.position.x + x, transform.position.y + y, transform.position.z);
			particleEmitter.Emit(pos, Vector3.zero, 30.0f, 15.0f, Color.white);
			t += initData.DT;
			// Each step waits at least 0.005 s, which in practice means about one particle per
			// frame.
			yield return new WaitForSeconds(0.005f);
		}
	}

	public void Init(EpicicloidEffectInitData data) {
		initData = data;
	}
}
