/*
 * Fills one page of gift slots: Init gives the i-th gift to the i-th GiftView and resets any slot
 * without a gift, and Reset blanks every slot.
 */
using Veltafen.Network;
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Network/Gift/Gift View Container")]
public class GiftViewContainer : MonoBehaviour, IGameObject, IDataView<List<GiftData>>
{
	public GiftViewContainer.Controls controls;

	public void Init (List<GiftData> data)
	{
		this.controls.Init (data, (IGameObject)this);
	}

	public void ResetView ()
	{
		this.controls.Reset ();
	}

	public GameObject GetGameObject ()
	{
		return this.gameObject;
	}

	private void OnDestroy ()
	{
		UnityEngine.Debug.Log ((object)"OnDestroy GiftViewContainer");
		this.controls.views = (GiftView[])null;
		this.controls = (GiftViewContainer.Controls)null;
	}
	[Serializable]
	public class Controls : BaseViewControls<List<GiftData>>
	{
		public GiftView[] views;

		public override void Init (List<GiftData> data, IGameObject parent)
		{
			base.Init (data, parent);
			// With eight views and three gifts, views 0 to 2 show gifts and views 3 to 7 are
			// reset; gifts past views.Length are not shown.
			for (var i = 0; i < views.Length; i++) {
				if (i < data.Count) {
					views[i].Init(data[i]);
				} else {
					views[i].ResetView();
				}
			}
		}

		public override void Reset () {
			for (var i = 0; i < views.Length; i++) {
				views[i].ResetView();
			}
		}
	}
}
