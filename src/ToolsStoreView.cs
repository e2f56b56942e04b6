/*
 * Displays one tool for sale and buys it on button press. Controls fills the name, description,
 * price, picture and currency icon from the item. Its buy handler runs this view's
 * StoreToolElementTransaction on that item, reaching it through the parent, which Init sets to
 * this view.
 */
using System;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Game/Store/Tool Store View")]
public class ToolsStoreView : MonoBehaviour, IGameObject, ITransactionHolder<IStoreElementData>, IDataView<IStoreElementData>
{
	public Controls controls;
	private ITransaction<IStoreElementData> transaction = new StoreToolElementTransaction();

	[Serializable()]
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
			// The rect (0, 0, 1, 1) maps the whole texture onto the sprite.
			viewSprite.SetUVs(new Rect(0f, 0f, 1f, 1f));

			// Gold shows the gold icon; every other money type shows the silver one.
			if (data.GetMoneyType() == MoneyType.gold)
            {
				moneySprite.SetTexture(TexturesHolder.GetGoldTexture());
				moneySprite.SetUVs(new Rect(0f, 0f, 1f, 1f));
			}
            else
            {
				moneySprite.SetTexture(TexturesHolder.GetSilverTexture());
				moneySprite.SetUVs(new Rect(0f, 0f, 1f, 1f));
			}

			buyButton.SetValueChangedDelegate(OnBuy);
		}

		/// <summary>
		/// The parent is the ToolsStoreView passed in Init, which implements ITransactionHolder, so
		/// the cast yields its transaction.
		/// </summary>
		private void OnBuy(IUIObject btn)
		{
			(parent as ITransactionHolder<IStoreElementData>).GetTransaction().Transaction(data);
		}

		public override void Reset()
		{
			base.Reset();
		}
	}

    public void Init(IStoreElementData data)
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

    public ITransaction<IStoreElementData> GetTransaction()
    {
        return transaction;
    }
}
