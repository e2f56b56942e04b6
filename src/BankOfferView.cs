/*
 * Abstract MonoBehaviour base; subclasses supply Init and a protected buy-button handler receiving
 * an IUIObject.
 */
using UnityEngine;

public abstract class BankOfferView : MonoBehaviour
{
    public abstract void Init();
    protected abstract void OnBuyButton(IUIObject btn);
}
