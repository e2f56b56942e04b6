using UnityEngine;
[AddComponentMenu("Gizmos/Gizmos Object")]
public class GizmosObject : MonoBehaviour
{
    void OnDrawGizmos ()
    {
        Gizmos.color = Color.blue;
        // Uses localPosition as a world point, so the sphere is placed correctly only when the
        // object has no parent.
        Gizmos.DrawSphere(transform.localPosition, 10);
    }
}
