/*
 * Fills one store page with tool items. Each item is given to the view slot at the same index, and
 * slots without an item are reset. ResetView clears every slot, and items past the slot count stay
 * hidden.
 */
using System;
using Veltafen.DataResources;
using System.Collections.Generic;
using UnityEngine;

public class StoreToolListItemContainer : BaseStoreListItemContainer<IStoreElementData>
{
	public Controls controls;

	[Serializable()]
	public class Controls
	{
		public ToolsStoreView[] views;

		private List<IStoreElementData> data;
		private IGameObject parent;

		public void Init(List<IStoreElementData> items, IGameObject parent)
		{			
			data = items;
			this.parent = parent;
			
			// For example, 4 items and 4 views fill every view, and the reset branch below is
			// skipped.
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
			foreach (ToolsStoreView v in views)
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
		Debug.Log("Destroy  StoreToolListItemContainer");
		controls.views = null;
    }
}
