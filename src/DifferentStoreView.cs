/*
 * Shows a single item in the Different store tab. Init passes the data to the nested Controls,
 * which fill in the text fields, the item texture and a gold or silver money icon. Controls then
 * bind the buy button to this view's StoreDifferentElementTransaction through the parent cast to
 * ITransactionHolder. This view keeps no copy of the data and never changes whether the buy button
 * is active.
 */
using System;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Game/Store/Different Store View")]
public class DifferentStoreView : MonoBehaviour, IGameObject, ITransactionHolder<IStoreElementData>,IDataView<IStoreElementData>
{
    [Serializable]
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
            viewSprite.SetUVs(new Rect(0.0f, 0.0f, 1f, 1f));

            // Both money types are compared as ints; any value other than gold shows the silver
            // icon.
            if ((int) data.GetMoneyType() == (int)MoneyType.gold)
            {
                moneySprite.SetTexture(TexturesHolder.GetGoldTexture());
            }
            else
            {
                moneySprite.SetTexture(TexturesHolder.GetSilverTexture());
            }
            
            moneySprite.SetUVs(new Rect(0.0f, 0.0f, 1f, 1f));

            // The parent passed in is this view, so the cast resolves to GetTransaction below.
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

    ITransaction< IStoreElementData > transaction = new StoreDifferentElementTransaction();

    public ITransaction<IStoreElementData> GetTransaction()
    {
        return transaction;
    }

    public void Init(IStoreElementData data)
    {
        viewControls.Init(data, this);
    }

    /// <summary>
    /// Has the same effect as ResetView; both clear the controls through the base Reset.
    /// </summary>
    public void Reset()
    {
        viewControls.Reset();
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public void ResetView()
    {
        viewControls.Reset();
    }
}
