/*
 * Shows a purchase confirmation with a title, text, optional image, price and currency icon.
 * ShowDialog instantiates the prefab at LAYER_11's depth, Init hands InitData to the nested
 * Controls, which fill the widgets and wire the buttons, and Show adds a darkening backdrop,
 * registers the panel name and plays the bring-in transition. The buy button hides the dialog with
 * PositiveAction; both close buttons hide it with NegativeAction. When the dismiss transition
 * ends, Hide unregisters the window, removes the backdrop, runs the chosen action with null and
 * destroys the object.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("Game/Panels/Buy Product Dialog")]
public class BuyProductDialog : MonoBehaviour, IPanel, IGameObject, IHudPanel<BuyProductDialog.InitData>
{
    // Inner interface

    public class InitData
    {
        public string DialogTitle { get; set; }
        public string DialogText { get; set; }
        public Texture2D DialogImage { get; set; }
        public Action<object> PositiveAction { get; set; }
        public Action<object> NegativeAction { get; set; }
        public string PositiveButtonTitle { get; set; }
        public string NegativeButtonTitle { get; set; }
        public Veltafen.DataResources.MoneyType MoneyType { get; set; }
        public int Price { get; set; }
    }

    /// <summary>
    /// Holds the inspector-assigned widgets; parent is the owning dialog, cast back to
    /// IHudPanel&lt;InitData&gt; so the button callbacks can call its Hide with the matching
    /// action.
    /// </summary>
    [Serializable]
    public class Controls : IViewControls<InitData>
    {
        // Fields

        [SerializeField] public UIButton buyButton;
        [SerializeField] public UIButton closeBigButton;
        [SerializeField] public UIButton closeSmallButton;
        [SerializeField] public SpriteBase view;
        [SerializeField] public SpriteText dialogTitle;
        [SerializeField] public SpriteText dialogText;
        [SerializeField] public SpriteBase moneyTypeSprite;
        [SerializeField] public SpriteText priceText;

        private InitData data = null;
        private IGameObject parent = null;
       
        // Public methods

        public void Init(InitData data, IGameObject parent)
        {
            this.data = data;
            this.parent = parent;

            // The two big buttons take their titles from InitData; the small close button gets
            // only the negative handler.
            buyButton.EnableButton(OnPositiveButton, data.PositiveButtonTitle);
            closeBigButton.EnableButton(OnNegativeButton, data.NegativeButtonTitle);
            closeSmallButton.SetValueChangedDelegate(OnNegativeButton);

            // A null image falls back to the transparent texture, so the view shows nothing.
            if(data.DialogImage != null)
            {
                view.SetTex(data.DialogImage);
            }
            else
            {
                view.SetTex(TexturesHolder.GetTransparentTexture());
            }

            this.dialogTitle.Text = data.DialogTitle;
            this.dialogText.Text = data.DialogText;

            // Gold and silver get their own icons; any other MoneyType gets the transparent
            // texture, so no icon shows while the price still does.
            if(data.MoneyType == MoneyType.gold)
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetGold2Texture());
            }
            else if(data.MoneyType == MoneyType.silver)
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetSilverTexture());
            }
            else
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetTransparentTexture());
            }

            // The price is written as a plain integer string, e.g. 1500 shows as 1500 with no
            // grouping.
            priceText.Text = data.Price.ToString();
        }
       
        public void Reset() {}

        // Callbacks

        private void OnPositiveButton(IUIObject btn)
        {
            ((IHudPanel<InitData>)parent).Hide(data.PositiveAction);
        }

        private void OnNegativeButton(IUIObject btn)
        {
           ((IHudPanel<InitData>)parent).Hide(data.NegativeAction);
        }
    }

    // Fields

    public const string PANEL_NAME = "BUY_PRODUCT_DIALOG";
    public Controls controls;
    private InitData initData = null;

    private DarkTextureManager dark = new DarkTextureManager();

    // Public methods

    public void Init(InitData initData)
    {
        this.initData = initData;

        controls.Init(initData, this);
    }

    // IPanel implementation

    public void Show(Action completeAction)
    {
        // The backdrop goes one unit along +z from LAYER_11, the same layer whose z ShowDialog
        // uses for the dialog.
        dark.Create(StandardPositions.LAYER_11 + Vector3.forward);

        Game.GetWindowState().AddWindow(PANEL_NAME);

        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }
        });

        if(Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear();
        }

        // The transition is started by name on the UIPanel; the delegate added above fires when it
        // ends.
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction)
    {
        // Everything here waits for the end of the dismiss transition; the action gets null rather
        // than any dialog data.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            
            dark.Destroy();

            if (completeAction != null)
            {
                completeAction(null);
            }
            Destroy(gameObject);
        });

        if(Singleton<SoundManager>.GetSingleton(false))
        {
            Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear();
        }

        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    // Factory methods

    public static void ShowDialog(InitData data)
    {
        // Only z comes from LAYER_11; x 0 and y 120 are fixed values.
        GameObject go = (GameObject)Instantiate(PrefabsHolder.GetBuyProductDialogPrefab(), new Vector3(0.0f, 120.0f, StandardPositions.LAYER_11.z), Quaternion.identity);
        go.GetComponent<BuyProductDialog>().Init(data);
        go.GetComponent<BuyProductDialog>().Show(null);
    }
}
