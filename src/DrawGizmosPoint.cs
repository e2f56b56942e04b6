/*
 * Draws a green sphere of radius 10 at a local-space offset from this transform.
 */
using UnityEngine;

[AddComponentMenu("Test/Gismos Point")]
public class DrawGizmosPoint : MonoBehaviour 
{
	public Vector3 point;

	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(transform.TransformPoint(point),10);
	}
	
}
