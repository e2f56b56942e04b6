/*
 * Draws editor gizmos for a rectangle: a red sphere of radius 6 at center, and a green outline of
 * size in the XY plane at center's depth.
 */
using UnityEngine;

public class RectGizmos : MonoBehaviour
{
    public Vector3 center;
    public Vector2 size;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(center, 6);
        // a and b are the top corners and c and d the bottom ones. The lines trace a, b, d, c to
        // close the outline.
        var a = new Vector3(center.x - size.x * 0.5f, center.y + size.y * 0.5f, center.z);
        var b = new Vector3(center.x + size.x * 0.5f, center.y + size.y * 0.5f, center.z);
        var c = new Vector3(center.x - size.x * 0.5f, center.y - size.y * 0.5f, center.z);
        var d = new Vector3(center.x + size.x * 0.5f, center.y - size.y * 0.5f, center.z);
        Gizmos.color = Color.green;
        Gizmos.DrawLine(a, b);
        Gizmos.DrawLine(b, d);
        Gizmos.DrawLine(d, c);
        Gizmos.DrawLine(c, a);
    }
}
