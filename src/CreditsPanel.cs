/*
 * Shows the credits panel. Create instantiates the prefab and calls Show, which registers the
 * window and brings the panel in; its temporary transition delegate runs the callback, starts the
 * text scroll and lets Update fade the background shader's _Age from ageStart to ageEnd over
 * fadeTime. A later touch on the background clears the text and runs the reverse fade, whose end
 * calls Hide, which dismisses the panel and then unregisters the window, calls back and destroys
 * the object.
 */
using UnityEngine;
using System;
[AddComponentMenu("Game/Panels/Credits Panel")]
[RequireComponent(typeof(UIPanel))]
public class CreditsPanel : Singleton<CreditsPanel>, IPanel, IHudPanel<System.Object>
{
	public const string PANEL_NAME = "CREDITS_PANEL";
    [SerializeField]
    private TextScroller textScroller;
    [SerializeField]
    private GameObject back;
    [SerializeField]
    private float ageStart = 27f;
    [SerializeField]
    private float ageEnd = -21f;
    [SerializeField]
    private float fadeTime = 4f;
    private bool inStarted = false;
    private bool outStarted = false;
    private float timer = 0;
    private bool clicked = false;

	public void Init(System.Object initData)
	{
        textScroller.StartScroll(Veltafen.DataResources.Res.GetDevelopersString());
	}
	
	public void Show(System.Action completeAction)
	{
        Game.GetWindowState().AddWindow(PANEL_NAME);

			this.Panel().AddTempTransitionDelegate( (p, t) => { if (null != completeAction) { completeAction(); } Init(null); timer = 0; inStarted = true;});


		this.Panel().BringInForward();
	}
	
	public void Hide(Action<System.Object> completeAction)
	{
	
		this.Panel().AddTempTransitionDelegate( (p, t) => { Game.GetWindowState().RemoveWindow(PANEL_NAME); if(null != completeAction) { completeAction(null);} DestroyObject(gameObject); });


		this.Panel().DismissForward();
		
	}

    void Update()
    {
        if (inStarted)
        {
            timer += Time.deltaTime;
            // Mathf.Lerp clamps its fraction, so with the defaults, 27 to -21 over 4 s, the value
            // is 3 at 2 s and holds at -21 afterwards.
            float age = Mathf.Lerp(ageStart, ageEnd, (timer / fadeTime));
            back.renderer.material.SetFloat("_Age", age);

            if (timer >= fadeTime)
            {
                inStarted = false;
                // Touches are only taken once the fade-in ends.
                back.GetComponent<InputHandler>().RegisterAction(OnTouch);
            }
        }
        if (outStarted)
        {
            timer += Time.deltaTime;
            float age = Mathf.Lerp(ageEnd, ageStart, (timer / fadeTime));
            back.renderer.material.SetFloat("_Age", age);

            if (timer >= fadeTime)
            {
                outStarted = false;
                Hide(null);
            }
        }
    }

    private void OnTouch(Vector2 pos)
    {
        string selection = SceneUtils.MainCameraRaycastName(pos);
        // clicked is never reset, so only the first touch on the background starts the fade-out.
        if (selection == back.name && !clicked)
        {
            clicked = true;
            timer = 0;
            textScroller.EmptyText();
            outStarted = true;
        }
    }

    public static void Create()
    {
        GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetCreditsPanelPrefab(), 0.0f, 0.0f, -400.0f);

        go.GetComponent<CreditsPanel>().Show(null);
    }
}
