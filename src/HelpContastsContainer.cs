/*
 * Contents page of the help list. Init wires each of the sixteen buttons to scroll the shared list
 * to the item whose index equals the button's number. _Help.Start puts this contents page at index
 * 0 and creates the sixteen help pages after it, so buttons 1 to 16 reach those pages in order.
 */
using UnityEngine;

public class HelpContastsContainer : MonoBehaviour {

	public UIButton button1;
	public UIButton button2;
	public UIButton button3;
	public UIButton button4;
	public UIButton button5;
	public UIButton button6;
	public UIButton button7;
	public UIButton button8;
	public UIButton button9;
	public UIButton button10;
	public UIButton button11;
	public UIButton button12;
	public UIButton button13;
	public UIButton button14;
	public UIButton button15;
	public UIButton button16;

	/// <summary>
	/// _Help.OnSnapped reads this to choose the pagination point, and _Help passes 0 here for the
	/// contents page.
	/// </summary>
	public int pageNumber;
	
	/// <summary>
	/// This must run before any button is pressed. Each delegate captures scrollList, so later
	/// presses act on the list given here, and every jump uses a scroll time of 1.0.
	/// </summary>
	public void Init(UIScrollList scrollList, int Page){
		pageNumber = Page;

		button1.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			// Example: pressing button1 scrolls to item 1, the first help page after the contents.
			scrollList.ScrollToItem(1,1.0f);
		});

		button2.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(2,1.0f);
		});

		button3.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(3,1.0f);
		});

		button4.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(4,1.0f);
		});

		button5.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(5,1.0f);
		});

		button6.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(6,1.0f);
		});

		button7.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(7,1.0f);
		});

		button8.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(8,1.0f);
		});

		button9.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(9,1.0f);
		});

		button10.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(10,1.0f);
		});

		button11.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(11,1.0f);
		});

		button12.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(12,1.0f);
		});

		button13.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(13,1.0f);
		});

		button14.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(14,1.0f);
		});

		button15.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(15,1.0f);
		});

		button16.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			scrollList.ScrollToItem(16,1.0f);
		});

	}
}
