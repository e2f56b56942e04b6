/*
 * Shows a hall-of-fame panel over a dark backdrop and removes it again when closed. Create
 * instantiates the prefab at a fixed position, wires the close button through Init, then calls
 * Show. Show registers PANEL_NAME in the game's window state, lays the dark texture one unit
 * behind the panel on z, and starts the bring-in transition. Hide undoes all of this only when the
 * dismiss transition calls back. The tutorial methods switch the close button and every
 * FamehallElement found in the scene off or on together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("Game/Panels/Famehall")]
public class Famehall : Singleton<Famehall>, IPanel, IHudPanel<object>
{
    public const string PANEL_NAME = "FAMEHALL";
    /// /////////////////////////////////////////////////////////
    public UIButton closeButton;
	private DarkTextureManager dark = new DarkTextureManager();
    
    public void Init(object initData)
    {
        closeButton.SetValueChangedDelegate(OnClose);
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);
        dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
                completeAction();
        });
        if (Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
        this.Panel().BringInForward();
    }

    public void Hide(Action<object> completeAction)
    {
        // Cleanup runs inside the transition delegate, so the window entry, backdrop and
        // GameObject stay until the dismiss transition reports back; completeAction always
        // receives null.
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();
            if (completeAction != null)
                completeAction(null);
            Destroy(gameObject);
        });
        if (Singleton<SoundManager>.GetSingleton(false))
            Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
        this.Panel().DismissForward();
    }

    private void OnClose (IUIObject btn)
    {
        Hide(null);
    }

    public static void Create()
    {
        GameObject gmo = Instantiate (PrefabsHolder.GetFamehallPrefab (),
                                    new Vector3 (85f, 143f, -30f), Quaternion.identity) as GameObject;
        gmo.GetComponent<Famehall>().Init(null);
        gmo.GetComponent<Famehall>().Show(null);
    }

    public void DisableTutorialElements()
    {
        closeButton.controlIsEnabled = false;

        List<FamehallElement> elements = new List<FamehallElement>(SceneUtils.FindObjectsOfType<FamehallElement>());
        foreach (FamehallElement element in elements)
        {
            // The element with set id SC0001 stays touchable while every other element is
            // disabled, so only that one set can be opened.
            if (element.GetSetId() == "SC0001")
                continue;
            element.DisableElement();
        }
    }

    public void EnableTutorialElements()
    {
        closeButton.controlIsEnabled = true;

        List<FamehallElement> elements = new List<FamehallElement>(SceneUtils.FindObjectsOfType<FamehallElement>());
        foreach (FamehallElement element in elements)
        {
            element.EnableElement();
        }
    }
}
