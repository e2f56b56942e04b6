/*
 * Fills a page of DifferentInventoryView slots from a list of DifferentData. Init passes item k to
 * view k and resets the views past the end of the list, and ResetView resets all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Veltafen.DataResources;
using UnityEngine;

public class InventoryDifferentListItemContainer : BaseInventoryListItemContainer<DifferentData>
{
    [Serializable]
    public class Controls
    {
        public DifferentInventoryView[] views;


        private List<DifferentData> data;
        private IGameObject parent;

        public void Init(List<DifferentData> items, IGameObject parent)
        {
            data = items;
            this.parent = parent;

            // Bounded by both lengths, so items beyond the number of views are not displayed.
            for (int i = 0, l = Math.Min(data.Count, views.Length); i < l; i++)
            {
                views[i].Init(data[i]);
            }

            // With 2 items and 4 views, views 2 and 3 get ResetView instead of data; an empty list
            // resets all four.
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
        Debug.Log("Destroy  InventoryDifferentListItemContainer");
        controls.views = null;
    }

    public override void Init(List<DifferentData> data)
    {
        controls.Init(data, this);
    }

    public override void ResetView()
    {
        controls.Reset();
    }
}
