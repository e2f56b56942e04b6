/*
 * Keeps one persistent controller that, when asked, waits for a suitable moment and opens the hot
 * offer panel. The coroutine first polls once a second until the current scene's location type is
 * hallway or list. It then waits in 0.1 s steps until no windows are open, and creates the panel
 * unless one already exists.
 */
using System;
using System.Collections;
using UnityEngine;
using Veltafen.DataResources;

public class HotOfferController : Singleton<HotOfferController>
{
    private const string DATE_KEY = "HOT_OFFER_DATE";

    private static bool started = false;

    void Awake()
    {
        // Only the first instance survives scene loads; the static flag makes every later copy
        // destroy itself.
        if (!started)
        {
            started = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    
    public void TestShowHotOfferPanel()
    {
        StartCoroutine(CorShowHotOfferPanel());
    }
    
    IEnumerator CorShowHotOfferPanel()
    {
        if (Game.GetManualManager().IsQuestsGenerationAllowed())
        {
            while (Res.GetLocationManager().
                    GetLocationType(Singleton<SceneManager>.
                        GetSingleton(false).GetSceneId()) != Veltafen.DataResources.LocationType.hallway
                    &&
                    Res.GetLocationManager().
                    GetLocationType(Singleton<SceneManager>.
                        GetSingleton(false).GetSceneId()) != Veltafen.DataResources.LocationType.list)
            {
                yield return new WaitForSeconds(1f);
            }
            // The do-while waits at least 0.1 s even when no window is open.
            do
            {
                yield return new WaitForSeconds(0.1f);
            } 
            while (Game.GetWindowState().ExistWindows());

            if (!Game.GetWindowState().ExistWindow("HOT_OFFER_PANEL"))
                HotOfferPanel.Create();
        }
    }

    private void WriteLastDate()
    {
        SaveManager.SetString(DATE_KEY, DateTime.Now.ToString(), true);
    }
}
