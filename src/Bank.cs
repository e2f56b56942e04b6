/*
 * Base for the bank window, a singleton UIPanel that is spawned from a prefab, registered in the
 * game's window state under PANEL_NAME and shown over a dark overlay. ShowBank calls Init and then
 * Show; subclasses fill their views in Init and add visuals in ShowAddedModule. Hide tears down
 * what Show set up and destroys the object, so each instance is shown once.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

[RequireComponent(typeof(UIPanel))]
public abstract class Bank : Singleton<Bank>
{
    public const string PANEL_NAME = "BANK_PANEL";

    /// <summary>
    /// Set only inside the transition delegates. It turns true after the show transition finishes
    /// and false after the dismiss transition finishes, not at the moment Show or Hide is called.
    /// </summary>
    private bool visible = false;

    protected DarkTextureManager dark = new DarkTextureManager();

    protected Bank()
    {
    }

    public bool IsVisible()
    {
        return visible;
    }

    public static void ShowBank()
    {
        // The window entry stays registered until the dismiss transition ends, so calling this
        // while the bank is open or still closing spawns nothing.
        if (!Game.GetWindowState().ExistWindow(Bank.PANEL_NAME))
        {
            GameObject bank = (GameObject)GameObject.Instantiate(PrefabsHolder.GetBankPrefab(), new Vector3(0.0f, 0.0f, -130.0f), Quaternion.identity);

            bank.GetComponent<Bank>().Init(null);
            bank.GetComponent<Bank>().Show(null);
        }
    }

    public void Show(System.Action completeAction)
    {
        Game.GetWindowState().AddWindow(Bank.PANEL_NAME);

        dark.Create(StandardPositions.LAYER_10 + Vector3.forward);

        GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }

            visible = true;
            return;
        });

        if (SoundManager.GetSingleton(false))
        {
            SoundManager.GetSingleton(false).PlayBankAppear();
        }

        ShowAddedModule();

        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(System.Action<object> completeAction)
    {
        GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
        {
            Game.GetWindowState().RemoveWindow(Bank.PANEL_NAME);

            dark.Destroy();

            if (completeAction != null)
            {
                completeAction(null);
            }

            visible = false;

            MemoryManager.GetSingleton(false).Unload();

            GameObject.Destroy(gameObject);
            return;
        });

        if (SoundManager.GetSingleton(false))
        {
            SoundManager.GetSingleton(false).PlayBankDisappear();
        }

        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    public abstract void Init(List<IBankProductData> initData);

    protected abstract void ShowAddedModule();
}
