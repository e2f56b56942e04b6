/*
 * Turns touch scrolling on or off for the UIScrollList on the same object. Both calls do nothing
 * until Start has found the list, or when no list is present.
 */
using UnityEngine;

public class ScrollBlocker : Singleton<ScrollBlocker>
{
	private UIScrollList list;

	private void Start ()
	{
		list = gameObject.GetComponent<UIScrollList>();
	}
	
	private void Update ()
	{
		
	}
	
	public void BlockScroll()
	{
		if(list != null)
		{
			list.touchScroll = false;
		}
	}
	
	public void UnblockScroll()
	{
		if(list != null)
		{
			list.touchScroll = true;
		}
	}
}
