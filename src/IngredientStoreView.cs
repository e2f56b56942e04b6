/*
 * Shows one store ingredient entry. Init passes the data and this view to the nested Controls.
 * Controls fills in the name, description and price, sets the item sprite and a gold or silver
 * money icon, and wires the buy button to run this view's transaction on that data. Reset and
 * ResetView both hand off to the controls' reset.
 */
using Veltafen.DataResources;

public class IngredientStoreView : UnityEngine.MonoBehaviour, IGameObject, ITransactionHolder<IStoreElementData>, IDataView<IStoreElementData> {
    public Controls viewControls;
    /// <summary>
    /// Created once per view, so every buy click on this entry goes through the same transaction
    /// object.
    /// </summary>
    private ITransaction<IStoreElementData> transaction = new StoreIngredientsElementTransaction();

    #region Transaction
    public ITransaction<IStoreElementData> GetTransaction() {
	return transaction;
    }
    #endregion
    
    public void Init(IStoreElementData data) {
	viewControls.Init(data, this);
    }

    public void Reset() {
	viewControls.Reset();
    }

    public UnityEngine.GameObject GetGameObject() {
	return this.gameObject;
    }

    public void ResetView()
    {
	viewControls.Reset();
    }
    
    [System.Serializable]
    public class Controls : StoreViewControls<IStoreElementData>
    {
	public override void Init(IStoreElementData data, IGameObject parent)
	{
	    this.data = data;
	    this.parent = parent;
	    nameText.Text = data.GetName();
	    descriptionText.Text = data.GetDescription();
	    priceText.Text = data.GetPrice().ToString();
	    viewSprite.SetTexture(data.GetTexture());
	    // UVs from 0,0 to 1,1 map the whole texture onto the sprite.
	    viewSprite.SetUVs(new UnityEngine.Rect(0.0f, 0.0f, 1.0f, 1.0f));
	    // Any money type other than gold falls back to the silver icon.
	    if(data.GetMoneyType() == MoneyType.gold)
	    {
		moneySprite.SetTexture(TexturesHolder.GetGoldTexture());
		moneySprite.SetUVs(new UnityEngine.Rect(0.0f, 0.0f, 1.0f, 1.0f));
	    }
	    else
	    {
		moneySprite.SetTexture(TexturesHolder.GetSilverTexture());
		moneySprite.SetUVs(new UnityEngine.Rect(0.0f, 0.0f, 1.0f, 1.0f));
	    }
	    // The click handler casts parent, so the parent passed to Init must implement
	    // ITransactionHolder<IStoreElementData> or the click throws InvalidCastException.
	    buyButton.SetValueChangedDelegate((btn) => {((ITransactionHolder<IStoreElementData>)parent).GetTransaction().Transaction(data);});
	}//Init

	public override void Reset()
	{
	    base.Reset();
	}
    }
}
