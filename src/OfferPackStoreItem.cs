/*
 * Store item for a pack of offer elements read from the store XML. Give hands out each element in
 * list order, and the name and texture are resolved only when asked for.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

public class OfferPackStoreItem : GameStoreItem
{
    private string offerPackId;
    private string name;
    private float realPrice;
    private string appStoreId;
	private List<OfferElement> offerElements;
	private string texturePath;
	private Texture2D texture;

    public OfferPackStoreItem(string id, string name,float realPrice,string storeId , List<OfferElement> offerElements,string texturePath) : base(id,GameStoreItemType.offerPack,storeId,realPrice)
    {
        offerPackId = offerPackId;
        this.name = name;
        this.realPrice = realPrice;
        appStoreId = appStoreId;
		this.offerElements = offerElements;
		this.texturePath = texturePath;
    }

    public override void Give()
    {
		// An empty element list gives nothing.
		foreach(OfferElement element in offerElements){
			element.Give ();
		}
    }

    public Texture2D GetTexture() {
		// The field is passed by ref, so whatever Utils.LoadTexture stores there is kept and
		// returned.
		Utils.LoadTexture(ref texture,this.texturePath);
		return texture;
    }

    public string GetName() {
        // The stored name is passed to Localization.GetText on every call.
        return Localization.GetText(this.name);
    }

	public List<OfferElement> GetOfferElements() {
		return offerElements;
	}
}
