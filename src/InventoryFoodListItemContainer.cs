/*
 * Shows one page of food items in a fixed array of FoodInventoryView slots. Init binds item k to
 * slot k and resets the slots that have no item, and ResetView resets every slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Veltafen.DataResources;
using UnityEngine;

public class InventoryFoodListItemContainer : BaseInventoryListItemContainer<FoodData>
{
    [Serializable]
    public class Controls
    {
        public FoodInventoryView[] views;


        private List<FoodData> data;
        private IGameObject parent;

        public void Init(List<FoodData> items, IGameObject parent)
        {
            data = items;
            this.parent = parent;

            // With 6 items and 4 views, views 0 to 3 are filled and items 4 and 5 have no view.
            for (int i = 0, l = Math.Min(data.Count, views.Length); i < l; i++)
            {
                views[i].Init(data[i]);
            }

            if (data.Count < views.Length)
            {
                // Starts at data.Count, so with 1 item every view from index 1 onward is reset.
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
        Debug.Log("Destroy  InventoryFoodListItemContainer");
        controls.views = null;
    }

    public override void Init(List<FoodData> data)
    {
        controls.Init(data, this);
    }

    public override void ResetView()
    {
        controls.Reset();
    }
}
