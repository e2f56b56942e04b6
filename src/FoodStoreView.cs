/*
 * Shows a single food item. Init keeps the data and passes it to the nested Controls, which fill
 * in the name, description, price, picture and a gold or silver currency icon. Controls reactivate
 * the buy button and bind it to this view's StoreFoodElementTransaction through the parent cast to
 * ITransactionHolder. When no data has been assigned, OnEnable and Update keep the buy button
 * deactivated.
 */
using System;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Game/Store/Food Store View")]
public class FoodStoreView:MonoBehaviour,IGameObject,ITransactionHolder<IStoreElementData>,IDataView<IStoreElementData>
{
    [Serializable]
    public class Controls : StoreViewControls<IStoreElementData>
    {
        public bool IsBuyButtonActive()
        {
            return buyButton.gameObject.active;
        }
             
        public override void Init(IStoreElementData data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;
            nameText.Text = data.GetName();
            descriptionText.Text = data.GetDescription();
            priceText.Text = data.GetPrice().ToString();
            viewSprite.SetTexture(data.GetTexture());
            viewSprite.SetUVs(new Rect(0.0f, 0.0f, 1f, 1f));

            // Any money type other than gold shows the silver icon.
            if (data.GetMoneyType() == MoneyType.gold)
            {
                moneySprite.SetTexture(TexturesHolder.GetGoldTexture());
            }
            else
            {
                moneySprite.SetTexture(TexturesHolder.GetSilverTexture());
            }

            moneySprite.SetUVs(new Rect(0.0f, 0.0f, 1f, 1f));
            // Turns back on the button that was deactivated while the cell was empty.
            buyButton.gameObject.SetActiveRecursively(true);


            buyButton.SetValueChangedDelegate((btn) =>
                                              {
                                                  ((ITransactionHolder<IStoreElementData>)parent).GetTransaction().Transaction(data);
                                              });
        }

        public override void Reset()
        {
            base.Reset();
        }
    }

    public Controls viewControls;

    /// <summary>
    /// Null until Init; this is the only signal the cell uses to tell that it is empty.
    /// </summary>
    IStoreElementData vData;

    ITransaction<IStoreElementData> transaction = new StoreFoodElementTransaction();

    public IStoreElementData GetData()
    {
        return vData;
    }

    public void Init(IStoreElementData data)
    {
        vData = data;
        viewControls.Init(data, this);
    }

    public void ResetView()
    {
        viewControls.Reset();
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    void OnEnable()
    {
        // Hides the buy button on an empty cell as soon as the cell becomes enabled.
        if(vData==null)
        {
            viewControls.DeactivateBuyButton();   
        }
    }

    void Update()
    {
        // A per-frame check that catches a button reactivated while the cell still has no data.
        if(vData == null && viewControls.IsBuyButtonActive())
        {
            viewControls.DeactivateBuyButton();
        }
    }

    public ITransaction<IStoreElementData> GetTransaction()
    {
        return transaction;
    }
}
