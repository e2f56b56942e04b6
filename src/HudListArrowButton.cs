/*
 * Animates a HUD arrow button and scrolls the HUD list when it is clicked. Start hooks up the
 * click delegate and starts a coroutine. The coroutine first fades the material in, then leaves a
 * looping colour pulse running. A click scrolls to the first item for a left arrow or to the last
 * item for a right arrow.
 */
using UnityEngine;
using System.Collections;

public class HudListArrowButton : MonoBehaviour 
{
	#region Fields
	public ButtonArrowType arrowType;
	/// <summary>
	/// Channels are given in 0–255 and divided by 255 to reach Color's 0–1 range. For example,
	/// END_COLOR's red is 177/255, about 0.694.
	/// </summary>
	private readonly Color START_COLOR = new Color(150, 150, 150, 255) / 255f;
	private readonly Color END_COLOR = new Color(177, 245, 255, 255) / 255f;
	#endregion

	#region MonoBehaviour

	void Start ()
	{
		GetComponent<UIButton>().SetValueChangedDelegate(OnClick);
		StartCoroutine(CorAnimate());
	}

	#endregion

	#region EZGUI delegate handlers

	private void OnClick (IUIObject btn)
	{
		// The list is taken from the HudButtonsList singleton, so that singleton must exist before
		// the first click.
		var scrollList = HudButtonsList.GetSingleton().GetComponent<UIScrollList>();
		if (arrowType == ButtonArrowType.left)
			scrollList.ScrollToItem(scrollList.GetItem(0), 0.5f);
		if (arrowType == ButtonArrowType.right)
			scrollList.ScrollToItem(scrollList.GetItem(scrollList.Count - 1), 0.5f);
	}

	#endregion

	#region Coroutines

	#region Animation

	private IEnumerator CorAnimate ()
	{
		// A legacy Animation component is added if one is missing, because the clips below are
		// played through it.
		if (!animation)
			gameObject.AddComponent<Animation>();
		// The material's current colour is the base for both clips, so the colour set on the
		// material decides where the pulse starts.
		Color c = renderer.material.GetColor("_Color");
		// The red, green and blue curves stay flat during the show clip, while alpha rises from 0
		// to 1 over 0.5 seconds.
		AnimationCurve rCurve = AnimationCurve.EaseInOut(0, c.r, 0.5f, c.r);
		AnimationCurve gCurve = AnimationCurve.EaseInOut(0, c.g, 0.5f, c.g);
		AnimationCurve bCurve = AnimationCurve.EaseInOut(0, c.b, 0.5f, c.b);
		var aCurve = AnimationCurve.EaseInOut(0, 0, 0.5f, 1);
		var clip = new AnimationClip();
		clip.SetCurves(typeof(Material), 
		               new string[]{"_Color.r", "_Color.g", "_Color.b", "_Color.a"}, 
		               new AnimationCurve[]{rCurve, gCurve, bCurve, aCurve});
		animation.AddClip(clip, "show");
		// The show clip runs on layer 1 and the pulse on layer 2, so both play together. Where
		// they animate the same property, the higher layer takes precedence.
		animation["show"].layer = 1;
		animation.Play("show");
		// The pulse is built only after the half-second fade-in has finished.
		yield return new WaitForSeconds(0.5f);
		// Over 3 seconds the colour eases from the base colour to END_COLOR. Alpha stays at 1.
		rCurve = AnimationCurve.EaseInOut(0, c.r, 3f, END_COLOR.r);
		gCurve = AnimationCurve.EaseInOut(0, c.g, 3f, END_COLOR.g);
		bCurve = AnimationCurve.EaseInOut(0, c.b, 3f, END_COLOR.b);
		aCurve = AnimationCurve.EaseInOut(0, 1, 3, 1);
		var clip2 = new AnimationClip();
		clip2.SetCurves(typeof(Material), 
		               new string[]{"_Color.r", "_Color.g", "_Color.b", "_Color.a"}, 
		               new AnimationCurve[]{rCurve, gCurve, bCurve, aCurve});
		// PingPong makes the clip run forward and then back without end, so the button pulses
		// between the base colour and END_COLOR.
		clip2.wrapMode = WrapMode.PingPong;
		animation.AddClip(clip2, "pulse");
		animation["pulse"].layer = 2;
		animation.Play("pulse");
	}

	#endregion

	#endregion

	#region Nested types

	public enum ButtonArrowType
	{
		left,
		right
	}
	#endregion
}
