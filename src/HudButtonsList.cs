/*
 * Fills the HUD scroll list from the prefab array after a short delay and reacts to input on that
 * list. A press or tap removes every ManualArrow, and a drag zeroes three timers and stops them. A
 * drag is seen either through the list's input delegate or through OnHudButtonDrag. Update
 * advances each enabled timer and turns it off once it reaches two seconds.
 */
using UnityEngine;
using System.Collections;

using Veltafen.DataResources;

public class HudButtonsList : Singleton<HudButtonsList>  
{
	#region Fields
	[SerializeField] private UIScrollList innerList;

	private float leftTimer;
	private float rightTimer;
	private float midTimer;

	private bool leftTimerEnabled;
	private bool rightTimerEnabled;
	private bool midTimerEnabled;

	private readonly Vector3 LEFT_POS = new Vector3(-78f, 60f, -0.8f);
	private readonly Vector3 RIGHT_POS = new Vector3(716f, 60f, -0.8f);
	#endregion

	[SerializeField]
	private GameObject[] prefabs;
	[SerializeField]
	private GameObject plankPrefab;

	#region MonoBehaviour

	void Start ()
	{
		// The coroutine runs independently, so the list starts empty and is filled about ten
		// frames later.
		StartCoroutine(CorInit());
		GetComponent<UIScrollList>().SetInputDelegate(OnInputDelegate);
		// innerList is overwritten with the list found on this object, so any value assigned in
		// the inspector is replaced.
		innerList = GetComponent<UIScrollList>();
	}

	#endregion

	#region EasyTouch delegate

	private void OnInputDelegate(ref POINTER_INFO ptr)
	{
		// Both a press and a tap clear any manual arrows before the list handles the input.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			ManualArrow.DestoyAll();

		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			ResetAll();
		}
	}

	#endregion

	public void OnHudButtonDrag()
	{
		ResetAll();
	}

	private IEnumerator CorInit ()
	{
		// Waiting ten end-of-frames gives other scene objects time to initialize before items are
		// created.
		for (int i = 0; i < 10; i++)
		{
			yield return new WaitForEndOfFrame();
		}
		var list = GetComponent<UIScrollList>();
		for (int i = 0; i < prefabs.Length; i++) 
		{
			var lObj = list.CreateItem(prefabs[i]);
			// Each created item is kept across scene loads, so it stays in the list after a level
			// change.
			DontDestroyOnLoad(lObj.gameObject);
		}
		// Brings the first item into view over one second once every prefab has been added.
		list.ScrollToItem(list.GetItem(0), 1.0f);
	}

	void Update ()
	{
		// Each timer only counts while its flag is set. At 2 seconds it stops counting but keeps
		// its value until ResetAll runs.
		if (rightTimerEnabled)
		{
			rightTimer += Time.deltaTime;
			if (rightTimer >= 2)
				rightTimerEnabled = false;
		}

		if (leftTimerEnabled)
		{
			leftTimer += Time.deltaTime;
			if (leftTimer >= 2)
				leftTimerEnabled = false;
		}

		if (midTimerEnabled)
		{
			midTimer += Time.deltaTime;
			if (midTimer >= 2)
				midTimerEnabled = false;
		}
	}

	private void ResetAll()
	{
		leftTimer = 0;
		rightTimer = 0;
		midTimer = 0;

		leftTimerEnabled = false;
		rightTimerEnabled = false;
		midTimerEnabled = false;
	}

	private void CreateLeftArrow()
	{
	}

	private void CreateRightArrow()
	{
	}


}
