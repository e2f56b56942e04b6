/*
 * Populates one page of IngredientInventoryView slots. Each slot up to the list length gets the
 * matching IngredientData, the remaining slots are reset, and ResetView resets the whole page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Veltafen.DataResources;
using UnityEngine;

public class InventoryIngredientListItemContainer : BaseInventoryListItemContainer<IngredientData>
{
    [Serializable]
    public class Controls
    {
        public IngredientInventoryView[] views;


        private List<IngredientData> data;
        private IGameObject parent;

        public void Init( List<IngredientData> items, IGameObject parent )
        {
            data = items;
            this.parent = parent;

            // The loop ends at whichever runs out first, views or items, so an overlong list is
            // cut off.
            for ( int i = 0, l = Math.Min( data.Count, views.Length ); i < l; i++ )
            {
                views[i].Init( data[i] );
            }

            // With 3 items and 4 views, only view 3 is reset; with 0 items, every view is.
            if ( data.Count < views.Length )
            {
                for ( int i = data.Count; i < views.Length; i++ )
                {
                    views[i].ResetView();
                }
            }

        }

        public void Reset()
        {
            foreach ( var view in views )
            {
                view.ResetView();
            }
        }


    }

    public Controls controls;

    private void OnDestroy()
    {
        Debug.Log( "Destroy InventoryIngedientListIntemContainer" );
        controls.views = null;
    }

    public override void Init( List<IngredientData> data )
    {
        controls.Init( data, this );
    }

    public override void ResetView()
    {
        controls.Reset();
    }
}
