/*
 * Every three seconds, moves this object with a Bezier animation between two random points, but
 * only after the previous move has reported completion.
 */
using UnityEngine;
using System.Collections;

public class TestParticleSystem : MonoBehaviour
{
	bool starteMove;
	void Start()
	{
		gameObject.AddComponent<BezierAnimatable>();
		StartCoroutine(CorMove());
	}

	IEnumerator CorMove()
	{
		while (true)
		{
			yield return new WaitForSeconds(3);
			while(starteMove)
			{
				yield return new WaitForSeconds(.5f);
			}
			
			// Random.value in [0,1] maps x to [-1024,1024] and y to [-768,768]; for example, 0.25
			// gives x = 512 - 1024 = -512.
			var x1 = UnityEngine.Random.value * 2048 - 1024;
			var y1 = UnityEngine.Random.value * 1536 - 768;

			var x2 = UnityEngine.Random.value * 2048 - 1024;
			var y2 = UnityEngine.Random.value * 1536 - 768;

			var p1 = new Vector3(x1, y1, -20);
			var p2 = new Vector3(x2, y2, -20);
			
			starteMove = true;
			GetComponent<BezierAnimatable>().Animate(p1, p2, 2, 
			        () =>
			        {
				        starteMove = false;
                    }
			        );
		}
	}
}
