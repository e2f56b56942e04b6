/*
 * Fills a page of ToolInventoryView slots from ToolData. Init hands item k to slot k and resets
 * the slots that have no item, and ResetView resets every slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Veltafen.DataResources;
using UnityEngine;

public class InventoryToolListItemContainer : BaseInventoryListItemContainer<ToolData>
{
    [Serializable]
    public class Controls
    {
        public ToolInventoryView[] views;


        private List<ToolData> data;
        private IGameObject parent;

        public void Init(List<ToolData> items, IGameObject parent)
        {
            data = items;
            this.parent = parent;

            // Limited by both lengths: 5 items and 4 views fill all four views, and item 4 is not
            // shown.
            for (int i = 0, l = Math.Min(data.Count, views.Length); i < l; i++)
            {
                views[i].Init(data[i]);
            }

            // Reached only when there are fewer items than views; with 0 items, all views are
            // reset.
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
        Debug.Log("Destroy  InventoryToolListItemContainer");
        controls.views = null;
    }

    public override void Init(List<ToolData> data)
    {
        controls.Init(data, this);
    }

    public override void ResetView()
    {
        controls.Reset();
    }
}
