/*
 * Draws a red sphere of radius 6 at this object's position in the gizmo pass.
 */
using UnityEngine;

[AddComponentMenu("Test/Gizmos Self")]
public class GizmosSelf : MonoBehaviour 
{

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position,6.0f);
	}

}
