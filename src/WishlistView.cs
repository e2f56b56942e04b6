/*
 * Singleton that lays a wishlist out over a fixed array of WishView slots. Init fills slot i with
 * item i and resets the slots left over, so items beyond the number of slots are not shown. The
 * change button hides the network panel and, once it is hidden, triggers the HUD's collection
 * button.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Network;
using UnityEngine;

[AddComponentMenu("Network/Wall/WishlistView")]
public class WishlistView : Singleton<WishlistView>, IGameObject, IDataView<WishlistData>
{
    [System.Serializable]
    public class Controls : IViewControls<WishlistData>
    {
        public WishView[] views;
        public UIButton changeButton;


        private WishlistData data;
        private IGameObject parent;

        public void Init(WishlistData data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            List<ICollectionInfo> l = data.GetItems();
            // Example: with 5 slots and 3 items, slots 0 to 2 are filled and slots 3 and 4 are
            // reset; with 7 items, the last two are not shown. Every slot takes the wishlist's
            // user id, which WishView's delete uses.
            for (int i = 0; i < views.Length; i++)
            {
                if (i < l.Count)
                {
                    views[i].Init(new WishView.InitData() { UserId = data.GetUserId(), Element = l[i] });
                }
                else
                {
                    views[i].ResetView();
                }
            }

            // Set on every Init, so calling Init again replaces the delegate rather than adding
            // one.
            changeButton.SetValueChangedDelegate(OnChangeButton);
        }

        public void Reset()
        {
            for (int i = 0; i < views.Length; i++)
            {
                views[i].ResetView();
            }

            changeButton.SetValueChangedDelegate(null);
        }

        private void OnChangeButton(IUIObject btn)
        {
            // The collection screen is opened from Hide's callback, so it runs only after the
            // network panel has been hidden.
            NetworkPanel.GetSingleton().Hide(t =>
                                                 {
                                                     HUDPanel.GetSingleton().CollectionButtonClick();
                                                 });
        }
    }



    public Controls controls;

    public void Init(WishlistData data)
    {
        controls.Init(data, this);
    }

    public void ResetView()
    {
        controls.Reset();
    }

    #region IGameObject methods


    public GameObject GetGameObject()
    {
        return gameObject;
    }

    #endregion
}
