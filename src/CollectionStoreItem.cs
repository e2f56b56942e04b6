/*
 * Store item that sells one collection element. The element data is resolved once in the
 * constructor, and Give adds one of that element to the player's collection by its data id.
 */
using UnityEngine;
using Veltafen.DataResources;

public class CollectionStoreItem : GameStoreItem {

	private string collectionItemId;
	private CollectionElementData collectionItem;

	/// <summary>
	/// The store id is always "_", and the price is whatever the caller passes.
	/// </summary>
	public CollectionStoreItem(string id ,string item_id,float realPrice) : base(id,GameStoreItemType.collectionItem,"_",realPrice) {
		this.collectionItemId = collectionItemId;
		this.collectionItem = Game.GetCollectionResourceManager().GetCollectionElementData(item_id);
		Debug.Log(this.collectionItem);
	}

	public override void Give () 
	{
		Game.GetPlayerCollectionManager().AddCollectionElement(collectionItem.GetId(),1);
	}

	public Texture2D GetTexture() {
		return this.collectionItem.GetTexture();
	}

	public string GetDescription() {
		return this.collectionItem.GetName();
	}
}
