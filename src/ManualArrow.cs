/*
 * Pointer arrow that loops a nudge animation: it moves OFFSET units along its direction, squashes
 * and stretches its scale, then moves back. Create picks the prefab by Type, places and rotates
 * it, calls Init to start the coroutine and records startedPos. Update removes the arrow when its
 * parent object is gone or inactive, or after Duration when NeedDestroy is set. It also hides the
 * sprite while the arrow has drifted 100 or more units horizontally from startedPos. The static
 * helpers remove arrows by id or all at once.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu ("Manual/Manual Arrow")]
public class ManualArrow : MonoBehaviour
{
    public class ManualArrowData
    {
        /// <summary>
        /// When NeedDestroy is true, the arrow is destroyed after Duration seconds.
        /// </summary>
        public bool NeedDestroy { get; set; }
        public float Duration { get; set; }
        public ManualArrowMoveDirection MoveDirection { get; set; }
        public int ArrowId { get; set; }
        public ArrowType Type { get; set; }
        /// <summary>
        /// When HasParent is true, Update ties the arrow's lifetime to ParentObject.
        /// </summary>
        public bool HasParent { get; set; }
        public GameObject ParentObject { get; set; }
    }

    public ManualArrowData GetData ()
    {
        return data;
    }

    public enum ManualArrowMoveDirection
    {
        UpToDown,
        DownToUp,
        LeftToRight,
        RightToLeft
    }
    
    public enum ArrowType
    {
        Look,
        Tap
    }

    /// <summary>
    /// Times are in seconds and OFFSET is in local position units.
    /// </summary>
    private float DOWN_ANIMATION_TIME = 0.4f;
    private float UP_ANIMATION_TIME = 0.4f;
    private float OFFSET = 100;
    /// <summary>
    /// Accumulates Time.deltaTime while NeedDestroy is set.
    /// </summary>
    private float destroyTimer;
    private float SCALE_ANIMATION_TIME = 0.6f;
    private float MAX_SCALE = 1.3f;
    private float MIN_SCALE = 0.6f;
    
    /// <summary>
    /// World position recorded by Create after Init; Update compares only its x against the current
    /// position.
    /// </summary>
    Vector3 startedPos;
    
    bool initialized = false;
    private ManualArrowData data;

    /// <summary>
    /// Private and called only from Create, after the object has been positioned.
    /// </summary>
    private void Init (ManualArrowData data)
    {
        this.data = data;
        destroyTimer = 0;
        initialized = true;
        StartCoroutine (CorAnimation ());
    }

    private void Update ()
    {
        if (data != null)
        {
            if (data.HasParent)
            {
                // A destroyed ParentObject compares as false, so the else branch destroys the
                // arrow too.
                if (data.ParentObject)
                {
                    if (!data.ParentObject.active)
                    {
                        Debug.Log ("PARENT DISABLED");
                        StopAllCoroutines ();
                        Destroy (gameObject);
                        return;
                    }
                    else
                    {
                        // For example, with startedPos.x 0, the sprite is hidden when the arrow
                        // sits at x 120 and shown again at x 50.
                        if (Mathf.Abs (transform.position.x - startedPos.x) >= 100)
                        {
                            Debug.Log ("IS MOVING");
                            GetComponent<PackedSprite> ().Hide (true);
                        }
                        else
                        {
                            GetComponent<PackedSprite> ().Hide (false);
                        }
                    }
                }
                else
                {
                    StopAllCoroutines ();
                    Destroy (gameObject);
                    return;
                }
            }
            if (data.NeedDestroy)
            {
                destroyTimer += Time.deltaTime;
                // With Duration 3, the arrow is destroyed on the first frame the timer reaches 3
                // s.
                if (destroyTimer >= data.Duration)
                {
                    StopAllCoroutines ();
                    Destroy (gameObject);
                    return;
                }
            }
        }
    }
    

    /// <summary>
    /// Disabling the arrow destroys it rather than pausing it, so deactivating it or its hierarchy
    /// removes it for good.
    /// </summary>
    private void OnDisable ()
    {
        StopAllCoroutines ();
        Destroy (gameObject);
    }

    private IEnumerator CorAnimation ()
    {
        // Adds an Animation component if the prefab lacks one, because the clips below are played
        // through it.
        if (!animation)
        {
            gameObject.AddComponent<Animation>();
        }
        AnimationCurve dxc = null;
        AnimationCurve dyc = null;
        AnimationCurve dzc = null;
        // Curves use localPosition at the moment this coroutine starts. For UpToDown at y 200, y
        // eases from 200 to 100 over 0.4 s while x and z stay fixed.
        switch (data.MoveDirection)
        {
            case ManualArrowMoveDirection.UpToDown:
                dxc = AnimationCurve.EaseInOut (0, transform.localPosition.x, DOWN_ANIMATION_TIME, transform.localPosition.x);
                dyc = AnimationCurve.EaseInOut (0, transform.localPosition.y, DOWN_ANIMATION_TIME, transform.localPosition.y - OFFSET);
                dzc = AnimationCurve.EaseInOut (0, transform.localPosition.z, DOWN_ANIMATION_TIME, transform.localPosition.z);
                break;
            case ManualArrowMoveDirection.DownToUp:
                dxc = AnimationCurve.EaseInOut (0, transform.localPosition.x, DOWN_ANIMATION_TIME, transform.localPosition.x);
                dyc = AnimationCurve.EaseInOut (0, transform.localPosition.y, DOWN_ANIMATION_TIME, transform.localPosition.y + OFFSET);
                dzc = AnimationCurve.EaseInOut (0, transform.localPosition.z, DOWN_ANIMATION_TIME, transform.localPosition.z);
                break;
            case ManualArrowMoveDirection.LeftToRight:
                dxc = AnimationCurve.EaseInOut (0, transform.localPosition.x, DOWN_ANIMATION_TIME, transform.localPosition.x + OFFSET);
                dyc = AnimationCurve.EaseInOut (0, transform.localPosition.y, DOWN_ANIMATION_TIME, transform.localPosition.y);
                dzc = AnimationCurve.EaseInOut (0, transform.localPosition.z, DOWN_ANIMATION_TIME, transform.localPosition.z);
                break;
            case ManualArrowMoveDirection.RightToLeft:
                dxc = AnimationCurve.EaseInOut (0, transform.localPosition.x, DOWN_ANIMATION_TIME, transform.localPosition.x - OFFSET);
                dyc = AnimationCurve.EaseInOut (0, transform.localPosition.y, DOWN_ANIMATION_TIME, transform.localPosition.y);
                dzc = AnimationCurve.EaseInOut (0, transform.localPosition.z, DOWN_ANIMATION_TIME, transform.localPosition.z);
                break;
        }
        AnimationClip downClip = new AnimationClip ();
        downClip.SetCurve ("", typeof(Transform), "localPosition.x", dxc);
        downClip.SetCurve ("", typeof(Transform), "localPosition.y", dyc);
        downClip.SetCurve ("", typeof(Transform), "localPosition.z", dzc);

        // Keyframe values are absolute: x rises to 1.3 and y drops to 0.6 at 0.3 s, z stays, and
        // both return to their starting scale at 0.6 s.
        Keyframe[] sxFrames = new Keyframe[]{new Keyframe (0, transform.localScale.x), 
            new Keyframe (SCALE_ANIMATION_TIME * 0.5f, MAX_SCALE), 
            new Keyframe (SCALE_ANIMATION_TIME, transform.localScale.x)};
        Keyframe[] syFrames = new Keyframe[]{new Keyframe (0, transform.localScale.y), 
            new Keyframe (SCALE_ANIMATION_TIME * 0.5f, MIN_SCALE), 
            new Keyframe (SCALE_ANIMATION_TIME, transform.localScale.y)};
        Keyframe[] szFrames = new Keyframe[]{new Keyframe (0, transform.localScale.z), 
            new Keyframe (SCALE_ANIMATION_TIME * 0.5f, transform.localScale.z), 
            new Keyframe (SCALE_ANIMATION_TIME, transform.localScale.z)};
        AnimationCurve sxCurve = new AnimationCurve (sxFrames);
        AnimationCurve syCurve = new AnimationCurve (syFrames);
        AnimationCurve szCurve = new AnimationCurve (szFrames);
        AnimationClip scaleClip = new AnimationClip ();
        scaleClip.SetCurve ("", typeof(Transform), "localScale.x", sxCurve);
        scaleClip.SetCurve ("", typeof(Transform), "localScale.y", syCurve);
        scaleClip.SetCurve ("", typeof(Transform), "localScale.z", szCurve);

        // The up clip reverses the down clip, easing from the offset position back to the start.
        AnimationCurve uxc = null;
        AnimationCurve uyc = null;
        AnimationCurve uzc = null;
        switch (data.MoveDirection)
        {
            case ManualArrowMoveDirection.UpToDown:
                uxc = AnimationCurve.EaseInOut (0, transform.localPosition.x, UP_ANIMATION_TIME, transform.localPosition.x);
                uyc = AnimationCurve.EaseInOut (0, transform.localPosition.y - OFFSET, UP_ANIMATION_TIME, transform.localPosition.y);
                uzc = AnimationCurve.EaseInOut (0, transform.localPosition.z, UP_ANIMATION_TIME, transform.localPosition.z);
                break;
            case ManualArrowMoveDirection.DownToUp:
                uxc = AnimationCurve.EaseInOut (0, transform.localPosition.x, UP_ANIMATION_TIME, transform.localPosition.x);
                uyc = AnimationCurve.EaseInOut (0, transform.localPosition.y + OFFSET, UP_ANIMATION_TIME, transform.localPosition.y);
                uzc = AnimationCurve.EaseInOut (0, transform.localPosition.z, UP_ANIMATION_TIME, transform.localPosition.z);
                break;
            case ManualArrowMoveDirection.LeftToRight:
                uxc = AnimationCurve.EaseInOut (0, transform.localPosition.x + OFFSET, UP_ANIMATION_TIME, transform.localPosition.x);
                uyc = AnimationCurve.EaseInOut (0, transform.localPosition.y, UP_ANIMATION_TIME, transform.localPosition.y);
                uzc = AnimationCurve.EaseInOut (0, transform.localPosition.z, UP_ANIMATION_TIME, transform.localPosition.z);
                break;
            case ManualArrowMoveDirection.RightToLeft:
                uxc = AnimationCurve.EaseInOut (0, transform.localPosition.x - OFFSET, UP_ANIMATION_TIME, transform.localPosition.x);
                uyc = AnimationCurve.EaseInOut (0, transform.localPosition.y, UP_ANIMATION_TIME, transform.localPosition.y);
                uzc = AnimationCurve.EaseInOut (0, transform.localPosition.z, UP_ANIMATION_TIME, transform.localPosition.z);
                break;
        }
        AnimationClip upClip = new AnimationClip ();
        upClip.SetCurve ("", typeof(Transform), "localPosition.x", uxc);
        upClip.SetCurve ("", typeof(Transform), "localPosition.y", uyc);
        upClip.SetCurve ("", typeof(Transform), "localPosition.z", uzc);
        animation.AddClip (downClip, "down");
        animation.AddClip (scaleClip, "scale");
        animation.AddClip (upClip, "up");
        // Loops until the coroutine is stopped or the object is destroyed, waiting each frame for
        // a clip to finish before playing the next.
        while (true)
        {
            animation.Play ("down");
            while (animation.isPlaying)
            {
                yield return new WaitForEndOfFrame ();
            }
            animation.Play ("scale");
            while (animation.isPlaying)
            {
                yield return new WaitForEndOfFrame ();
            }
            animation.Play ("up");
            while (animation.isPlaying)
            {
                yield return new WaitForEndOfFrame ();
            }
        }
        
    }

    public static GameObject Create (ManualArrowData aData, Vector3 position)
    {
        GameObject prefab = null;
        switch (aData.Type)
        {
            case ArrowType.Look:
                prefab = PrefabsHolder.GetManualArrowLookPrefab ();
                break;
            case ArrowType.Tap:
                prefab = PrefabsHolder.GetManualArrowTapPrefab ();
                break;
        }
        GameObject obj = (GameObject)Instantiate (prefab);
        // The arrow is parented only when HasParent is set and the object exists; otherwise
        // position is set with no parent.
        if (aData.HasParent && aData.ParentObject)
        {
            obj.transform.parent = aData.ParentObject.transform;
        }
        obj.transform.localPosition = position;
        Quaternion rotation = Quaternion.identity;
        // The rotation about z is 0, 180, 90 or 270 degrees for UpToDown, DownToUp, LeftToRight
        // and RightToLeft.
        switch (aData.MoveDirection)
        {
            case ManualArrowMoveDirection.UpToDown:
                rotation = Quaternion.identity;
                break;
            case ManualArrowMoveDirection.DownToUp:
                rotation = Quaternion.Euler (0, 0, 180);
                break;
            case ManualArrowMoveDirection.LeftToRight:
                rotation = Quaternion.Euler (0, 0, 90);
                break;
            case ManualArrowMoveDirection.RightToLeft:
                rotation = Quaternion.Euler (0, 0, 270);
                break;
        }
        obj.transform.localRotation = rotation;
        // Init starts CorAnimation, which reads localPosition to build its curves, so the position
        // must be set before this call.
        obj.GetComponent<ManualArrow> ().Init (aData);
        obj.GetComponent<ManualArrow> ().startedPos = obj.transform.position;
        return obj;
    }
    
    /// <summary>
    /// This overload always parents to the given transform and sets a fixed startedPos of (0, 166,
    /// 15), whatever position is passed; HasParent and ParentObject in the data still drive Update.
    /// </summary>
    public static GameObject Create (ManualArrowData aData, Vector3 position, Transform parent)
    {
        GameObject prefab = null;
        switch (aData.Type)
        {
            case ArrowType.Look:
                prefab = PrefabsHolder.GetManualArrowLookPrefab ();
                break;
            case ArrowType.Tap:
                prefab = PrefabsHolder.GetManualArrowTapPrefab ();
                break;
        }
        GameObject obj = (GameObject)Instantiate (prefab);
        obj.transform.parent = parent;
        obj.transform.localPosition = position;
        Quaternion rotation = Quaternion.identity;
        switch (aData.MoveDirection)
        {
            case ManualArrowMoveDirection.UpToDown:
                rotation = Quaternion.identity;
                break;
            case ManualArrowMoveDirection.DownToUp:
                rotation = Quaternion.Euler (0, 0, 180);
                break;
            case ManualArrowMoveDirection.LeftToRight:
                rotation = Quaternion.Euler (0, 0, 90);
                break;
            case ManualArrowMoveDirection.RightToLeft:
                rotation = Quaternion.Euler (0, 0, 270);
                break;
        }
        obj.transform.localRotation = rotation;
        obj.GetComponent<ManualArrow> ().Init (aData);
        obj.GetComponent<ManualArrow> ().startedPos = new Vector3 (0, 166, 15);
        return obj;
    }
    
    /// <summary>
    /// Scans every ManualArrow in the scene and destroys each one with a matching ArrowId, so
    /// duplicates of an id are all removed.
    /// </summary>
    public static void DestroyArrow (int arrowId)
    {
        ManualArrow[] manArrows = SceneUtils.FindObjectsOfType<ManualArrow> ();
        foreach (ManualArrow mA in manArrows)
        {
            if (mA.GetData().ArrowId == arrowId)
            {
                Destroy(mA.gameObject);
            }
        }    
    }
    
    public static void DestoyAll ()
    {
        ManualArrow[] manArrows = SceneUtils.FindObjectsOfType<ManualArrow> ();
        foreach (ManualArrow mA in manArrows)
        {
            Destroy (mA.gameObject);
        }
    }
}
