/*
 * Fills one store page with bonus items. Init gives each item to the view slot at the same index,
 * and ResetView clears every slot. Items past the number of slots are not shown, and slots past
 * the number of items are reset.
 */
using System;
using Veltafen.DataResources;
using System.Collections.Generic;
using UnityEngine;

public class StoreBonusListItemContainer : BaseStoreListItemContainer<IStoreElementData>
{
	public Controls controls;

	[Serializable()]
	public class Controls
	{
		public BonusStoreView[] views;

		private List<IStoreElementData> data;
		private IGameObject parent;

		public void Init(List<IStoreElementData> items, IGameObject parent)
		{			
			data = items;
			this.parent = parent;
			
			// For example, 2 items and 4 views initialize views 0 and 1, then reset views 2 and 3.
			for (int i = 0; i < Math.Min(data.Count, views.Length); i++)
			{
				views[i].Init(data[i]);
			}

			if (data.Count < views.Length)
			{
                for (int i = data.Count; i < views.Length; i++)
                {
					Debug.Log("call reset on BonusInventoryView");
					views[i].ResetView();
				}
			}
		}

		public void Reset()
		{
			foreach (BonusStoreView v in views)
			{
				v.ResetView();
			}
		}
	}

    public override void Init(List<IStoreElementData> data)
    {
		controls.Init(data, this);
    }

    public override void ResetView()
    {
		controls.Reset();
    }

    private void OnDestroy()
    {
		Debug.Log("Destroy  StoreBonusListItemContainer");
		controls.views = null;
    }
}
