/*
 * Shows one wishlist entry as an icon with a delete button. Init sets the icon and enables the
 * button. Reset shows a transparent texture and disables the button. Deleting removes the element
 * from the user's wishlist and writes the list. It then re-initialises the wishlist singleton,
 * which rebuilds every slot from the updated list.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

[AddComponentMenu("Game/Collection/Collection Wish View")]
public class CollectionWishView : MonoBehaviour, IGameObject, IDataView<CollectionWishView.InitData>
{
	public class InitData
	{
		public long UserId { get; set; }
		public ICollectionInfo Element { get; set; }
	}
	
	[System.Serializable]
	public class Controls : IViewControls<InitData>
	{
		private InitData data;
		private IGameObject parent;
		
		public SpriteBase icon;
		public UIButton deleteButton;
		
		public void Init(InitData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			
			icon.SetTex(data.Element.GetTexture());
			deleteButton.controlIsEnabled = true;
			deleteButton.SetValueChangedDelegate(OnDeleteButton);
		}
		
		public void Reset()
		{
			icon.SetTex(TexturesHolder.GetTransparentTexture());
			// The delegate is cleared as well as the button disabled, so a reset slot holds no
			// delete action.
			deleteButton.SetValueChangedDelegate(null);
			deleteButton.controlIsEnabled = false;
		}
		
		private void OnDeleteButton(IUIObject btn)
		{
			Singleton<NetworkManager>.GetSingleton(false).GetWishlistManager().Remove(data.UserId, data.Element.GetId());
			Singleton<NetworkManager>.GetSingleton(false).WriteWishlist(data.UserId);
			Singleton<CollectionWishlist>.GetSingleton(false).Init(Singleton<NetworkManager>.GetSingleton(false).GetWishlistManager().GetWishlist(data.UserId));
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
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
}
