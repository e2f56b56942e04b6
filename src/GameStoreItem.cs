/*
 * Base for every game store item. It stores the id, type, store id and price passed to its
 * constructor, and each subclass decides in Give what the player receives.
 */
using UnityEngine;
using Veltafen.DataResources;

public enum GameStoreItemType
{
    dollar,
    coins,
    collectionItem,
	offerPack
}

public abstract class GameStoreItem {

	private string id;
	private GameStoreItemType type;
	
	private float price;
	private string storeId;

	public abstract void Give();
	
	public GameStoreItem(string id,GameStoreItemType type,string storeId,float price) {
		this.id = id;
		this.type = type;
		this.storeId = storeId;
		this.price = price;
	}

	public GameStoreItemType getType() {
		return type;
	}

	public string getID() {
		return id;
	}

	public string GetStoreId() {
		return this.storeId;
	}

	public float GetRealPrice() {
		return this.price;
	}

}
