/*
 * Fills one page of bonus inventory views. Init gives each view the data item at the same index
 * and resets the views beyond the data, while ResetView resets every view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Veltafen.DataResources;
using UnityEngine;


public class InventoryBonusListItemContainer : BaseInventoryListItemContainer<BonusData>
{
    [Serializable]
    public class Controls
    {
	    public BonusInventoryView[] views;


		private List<BonusData> data;
        private IGameObject parent;

		public void Init(List<BonusData> items, IGameObject parent)
		{
			data = items;
		    this.parent = parent;

		    // Stops at the shorter of the two lengths, so with 6 items and 4 views only items 0 to
		    // 3 are shown.
		    for (int i = 0, l = Math.Min(data.Count, views.Length); i < l; i++)
		    {
			    views[i].Init(data[i]);
		    }

            if (data.Count < views.Length)
            {
                for (int i = data.Count; i < views.Length; i++)
                {
                    views[i].ResetView();	                
                }
            }

		}

	    public void Reset()
	    {
		    foreach (var view in views)
		    {
			    view.ResetView();	    
		    }	    
	    }


	}

	public Controls controls;

    private void OnDestroy()
    {
        // Drops the views array when the component is destroyed.
        controls.views = null;
    }
	
	public override void Init( List<BonusData> data )
	{
		controls.Init(data, this);
	}

	public override void ResetView()
	{
		controls.Reset();
	}
}
