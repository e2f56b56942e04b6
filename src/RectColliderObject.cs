/*
 * Builds colliders around a rectangle that cover the rest of a fixed area from x -1024 to 1024 and
 * y -767 to 767, leaving the rectangle itself free. Init adds up to four child BoxColliders, one
 * per side, and skips a side whose rectangle edge lies on or beyond the area bound. Side strips
 * span the full height and top and bottom strips the full width, so they overlap at the corners.
 * Objects are tagged by Id, and DestroyRectColliderObject removes every object with a given id.
 */
using UnityEngine;

public class RectColliderObject : MonoBehaviour
{
    public void Init(RectColliderObjectData iData)
    {
        data = iData;
        // The root is moved to ZOffset on z. Children are placed at z 0 relative to it, and each
        // box has zero depth.
        transform.localPosition = new Vector3(0, 0, data.ZOffset);
        if (GetLeftX() > XMIN)
        {
            // For example, with center (0,0) and size (200,100), the left edge is -100. The strip
            // is then centered at x (-100 + -1024) / 2 = -562, with width 924 and height 1534.
            new GameObject("RectColliderObject_Lefy", typeof(BoxCollider)) { transform = { parent = transform, localPosition = new Vector3((GetLeftX() + XMIN) * 0.5f, 0, 0) } }
                                                                                .GetComponent<BoxCollider>().size = new Vector3(Mathf.Abs(GetLeftX() - XMIN), YMAX * 2, 0);
        }

        if (GetRightX() < XMAX)
        {
            new GameObject("RectColliderObject_Right", typeof(BoxCollider)) { transform = { parent = transform, localPosition = new Vector3((GetRightX() + XMAX) * 0.5f, 0, 0) } }
                                                                                .GetComponent<BoxCollider>().size = new Vector3(Mathf.Abs(XMAX - GetRightX()), YMAX * 2, 0);
        }

        if (GetDownY() > YMIN)
        {
            // With the same rectangle, the bottom edge is -50. The strip is centered at y -408.5,
            // with height 717 and width 2048.
            new GameObject("RectColliderObject_Down", typeof(BoxCollider)) { transform = { parent = transform, localPosition = new Vector3(0, (GetDownY() + YMIN) * 0.5f, 0) } }
                                                                                .GetComponent<BoxCollider>().size = new Vector3(XMAX * 2, Mathf.Abs(YMIN - GetDownY()), 0);
        }

        if (GetUpY() < YMAX)
        {
            new GameObject("RectColliderObject_Up", typeof(BoxCollider)) { transform = { parent = transform, localPosition = new Vector3(0, (GetUpY() + YMAX) * 0.5f, 0) } }
                                                                                .GetComponent<BoxCollider>().size = new Vector3(XMAX * 2, Mathf.Abs(YMAX - GetUpY()), 0);
        }
    }

    private float GetLeftX()
    {
        return data.Center.x - data.Size.x * 0.5f;
    }


    private float GetRightX()
    {
        return data.Center.x + data.Size.x * 0.5f;
    }

    private float GetUpY()
    {
        return data.Center.y + data.Size.y * 0.5f;
    }

    private float GetDownY()
    {
        return data.Center.y - data.Size.y * 0.5f;
    }

    private float XMIN { get { return -1024; } }

    private float XMAX { get { return 1024; } }

    private float YMIN { get { return -767; } }

    private float YMAX { get { return 767; } }

    public class RectColliderObjectData
    {
        public Vector2 Size { get; set; }
        public Vector2 Center { get; set; }

        public float ZOffset { get; set; }

        public int Id { get; set; }
    }

    public int GetId()
    {
        return data.Id;
    }

    /// <summary>
    /// The new object has no parent, so the ZOffset set in Init is effectively its world z.
    /// </summary>
    public static GameObject Create(RectColliderObjectData data)
    {
        var controllerGameObject = new GameObject("Rect collider object ", typeof (RectColliderObject));
        controllerGameObject.GetComponent<RectColliderObject>().Init(data);
        return controllerGameObject;
    }

    public static void DestroyRectColliderObject(int id)
    {
        var controllers = SceneUtils.FindObjectsOfType<RectColliderObject>();
        foreach (var controller in controllers)
        {
            if (controller.GetId() == id)
            {
                // Every matching object is destroyed, so duplicate ids are all removed together.
                Destroy(controller.gameObject);
            }
        }
    }

    private RectColliderObjectData data;
}
