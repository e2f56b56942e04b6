/*
 * Store item wrapping a single offer element. It carries the offerPack type like the pack class,
 * Give delegates to that one element, and the texture and localized name are fetched on request.
 */
using Veltafen.DataResources;
using UnityEngine;

public class OfferStoreItem : GameStoreItem
{
    private string offerId;
    private string name;
    private float realPrice;
    private string appStoreId;
	private OfferElement offerElement;
	private string texturePath;
	private Texture2D texture;

    public OfferStoreItem(string id, string name,float realPrice,string storeId , OfferElement offerElement,string texturePath) : base(id,GameStoreItemType.offerPack,storeId,realPrice)
    {
        offerId = offerId;
        this.name = name;
        this.realPrice = realPrice;
        appStoreId = appStoreId;
		this.offerElement = offerElement;
		this.texturePath = texturePath;
    }

    public override void Give()
    {
		offerElement.Give ();
    }

    public Texture2D GetTexture() {
		// The texture field is passed by ref, so whatever the loader stores there is returned.
		Utils.LoadTexture(ref texture,this.texturePath);
		return texture;
    }

    public string GetName() {
        return Localization.GetText(this.name);
    }

	public OfferElement GetOfferElement() {
		return offerElement;
	}
}
