/*
 * Displays a captured screenshot with share and close buttons over a dark backdrop. Init stores
 * the data and puts its texture on the sprite. The share action posts the raw bytes and then
 * hides; ScreenShotFacebookCollider can also trigger it through the singleton. Show and Hide
 * register and unregister the window around the bring-in and dismiss transitions.
 */
using System;
using UnityEngine;

[AddComponentMenu("Game/Panels/Screenshot Panel"), RequireComponent(typeof (UIPanel))]
public class ScreenshotPanel : Singleton<ScreenshotPanel>, IPanel, IHudPanel<ScreenshotPanel.Data>
{
    public const string PANEL_NAME = "SCREENSHOT_PANEL";
    /// <summary>
    /// Kept after Init because sharing needs the byte array, while only the texture is put on
    /// screen.
    /// </summary>
    private Data data;

    [SerializeField]
    private SpriteBase screenshotSprite;

    [SerializeField]
    private UIButton facebookButton;

    [SerializeField]
    private UIButton closeButton;

    private DarkInSearchTextureManager dark = new DarkInSearchTextureManager();

    public static void Create(Data d)
    {
        GameObject obj2 = ObjectUtils.CreateGameObject(PrefabsHolder.GetScreenshotPanelPrefab(), 0f, 120f, -30f);
        obj2.GetComponent<ScreenshotPanel>().Init(d);
        obj2.GetComponent<ScreenshotPanel>().Show(null);
    }

    public void Hide(Action<object> completeAction)
    {
        this.Panel().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t)
        {
            Game.GetWindowState().RemoveWindow("SCREENSHOT_PANEL");
            this.dark.Destroy();
            if (completeAction != null)
            {
                completeAction(null);
            }
            UnityEngine.Object.Destroy(base.gameObject);
        });
        if (Singleton<SoundManager>.GetSingleton(false) != null)
        {
            Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
        }
        this.Panel().DismissForward();
    }

    public void Init(Data initData)
    {
        this.data = initData;
        this.screenshotSprite.SetTex(initData.screenshotTexture);
        this.closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClose));
        this.facebookButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnFacebookButton));
    }

    private void OnClose(IUIObject btn)
    {
        this.Hide(null);
    }

    /// <summary>
    /// Public, and it ignores its argument, because the collider calls it directly with null. Init
    /// must have run first so that data is set.
    /// </summary>
    public void OnFacebookButton(IUIObject btn)
    {
        Singleton<FacebookSceneManager>.GetSingleton(false).PostImage(this.data.screenBytes, string.Empty);
        this.Hide(null);
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow("SCREENSHOT_PANEL");
        this.dark.Create(StandardPositions.GetCenterVectorOnZ(base.transform.position.z + 1f));
        this.Panel().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t)
        {
            if (completeAction != null)
            {
                completeAction();
            }
        });
        if (Singleton<SoundManager>.GetSingleton(false) != null)
        {
            Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
        }
        this.Panel().BringInForward();
    }

    /// <summary>
    /// Carries the same screenshot in two forms: bytes that are posted when sharing and a texture
    /// that the sprite shows.
    /// </summary>
    public class Data
    {
        public byte[] screenBytes;
        public Texture2D screenshotTexture;
    }
}
