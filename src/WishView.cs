/*
 * Shows one wishlist slot with the wished item's icon and a delete button. Deleting removes the
 * item from the user's wishlist in the wishlist manager, writes that wishlist through
 * NetworkManager, and then redraws the singleton WishlistView from the updated list, so the
 * remaining items move up into earlier slots.
 */
using UnityEngine;
using Veltafen.DataResources;

[AddComponentMenu("Network/Wall/Wish View")]
public class WishView : MonoBehaviour, IGameObject, IDataView<WishView.InitData>
{
    public class InitData
    {
        public long UserId { get; set; }
        public ICollectionInfo Element { get; set; }
    }

    [System.Serializable]
    public class Controls : IViewControls<InitData>
    {
        public SpriteBase icon;
        public UIButton deleteButton;

        private InitData data;
        private IGameObject parent;

        /// <summary>
        /// Expects data with a non-null Element, because it is used without a check; the delete
        /// button is enabled on every Init.
        /// </summary>
        public void Init(InitData data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            icon.SetTex(data.Element.GetTexture());
            icon.SetTex(data.Element.GetTexture());

            deleteButton.controlIsEnabled = true;
            deleteButton.SetValueChangedDelegate(OnDeleteButton);
        }

        /// <summary>
        /// Detaches the delete handler and disables the button, so an empty slot cannot delete
        /// anything.
        /// </summary>
        public void Reset()
        {
            icon.SetTex(TexturesHolder.GetTransparentTexture());
            deleteButton.SetValueChangedDelegate(null);
            deleteButton.controlIsEnabled = false;
        }

        /// <summary>
        /// The order matters. The redraw reads the wishlist back from the manager, so the removal
        /// must happen before the WishlistView Init call.
        /// </summary>
        private void OnDeleteButton(IUIObject btn)
        {
            NetworkManager.GetSingleton().GetWishlistManager().Remove(data.UserId, data.Element.GetId());
            NetworkManager.GetSingleton().WriteWishlist(data.UserId);

            WishlistView.GetSingleton().Init(NetworkManager.GetSingleton().GetWishlistManager().GetWishlist(data.UserId));
        }
    }



    public Controls controls;

    public void Init(InitData data)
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
