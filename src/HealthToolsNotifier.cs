/*
 * Keeps two persistent reminder icons in step with player state. The health icon shows when health
 * is at or below 40% of maximum, and the tools icon shows when the inventory holds no tools; both
 * show only in search and hallway locations. Each health stat change or tool inventory change
 * starts a refresh delayed by half a second, and a scene load refreshes both icons once the game
 * is initialised. Clicking an icon opens the inventory or the shop on the matching tab, but only
 * when no other window is registered.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Update12/Health Tools Notifier")]
[RequireComponent(typeof(PlayerStatsChangedHandler))]
[RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
public class HealthToolsNotifier : MonoBehaviour
{
    [SerializeField] private HealthToolsNotifierIconPanel healthIcon;
    [SerializeField] private HealthToolsNotifierIconPanel toolsIcon;

    static private bool created = false;

    private void Awake()
    {
        // Setup runs only when ObjectUtils.MakePersistent returns true; the static created flag,
        // passed by reference, is shared by every instance.
        if(ObjectUtils.MakePersistent(gameObject, ref created))
        {
            GetComponent<PlayerStatsChangedHandler>().RegisterAction(OnPlayerStatsChanged);
            GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryChanged);

            healthIcon.Init(() =>
                {
                    if(!Game.GetWindowState().ExistWindows())
                    {
                        if(Game.GetInventoryManager().GetFoodManager().HasAnyItems())
                        {
                            Inventory.Create(OpenedTabType.Foods);
                        }
                        else
                        {
                            Shop.Create(OpenedTabType.Foods);
                        }
                    }
                });

            toolsIcon.Init(()=>
                {
                    if(!Game.GetWindowState().ExistWindows())
                    {
                        Shop.Create(OpenedTabType.Tools);
                    }
                });
        }
    }

    private void OnLevelWasLoaded(int lvl)
    {
        if(Singleton<GameController>.GetSingleton().GameInitialized)
        {
            UpdateTools();
            UpdateHealth();
        }
    }

    private void OnPlayerStatsChanged(Veltafen.PlayerAPI.PlayerStatsParam param)
    {
        if(param.StatsType == Veltafen.PlayerAPI.StatsType.health)
        {
            // Each health event starts its own coroutine, so a burst of changes produces one
            // refresh per event, each half a second later.
            StartCoroutine(CorUpdateHealth());
        }
    }

    private void OnInventoryChanged(string id, int count, InventoryItemType itemType)
    {
        if(itemType == InventoryItemType.tool)
        {
            StartCoroutine(CorUpdateTools());
        }
    }

    private IEnumerator CorUpdateHealth()
    {
        yield return new WaitForSeconds(.5f);

        UpdateHealth();
    }

    private IEnumerator CorUpdateTools()
    {
        yield return new WaitForSeconds(.5f);

        UpdateTools();
    }

    private void UpdateHealth()
    {
        var maxHp = GamePlay.GetMaxHealth();
        var currentHp = Game.GetPlayerStats().GetHealth();
        var isValidLocation = IsValidLocationForIcons();
        if(isValidLocation)
        {
            // The threshold is truncated to int: with maxHp 105 it is 42, so a current health of
            // 42 shows the icon and 43 hides it.
            if(currentHp <= (int)(0.4f * maxHp))
            {
                if(!healthIcon.IsVisible())
                {
                    healthIcon.Show();
                }
                // This return stops the fall-through hide below from undoing the show.
                return;
            }
            else
            {
                if(healthIcon.IsVisible())
                {
                    healthIcon.Hide();
                }
            }
        }

        // Reached when the location is invalid, so outside search and hallway the icon is always
        // asked to hide.
        if(healthIcon.IsVisible())
        {
            healthIcon.Hide();
        }
    }

    private void UpdateTools()
    {
        var totalTools = Game.GetInventoryManager().GetTotalToolsCount();
        // The icon shows only when no tools are owned and the location is valid; every other case
        // asks it to hide.
        if(totalTools == 0 && IsValidLocationForIcons())
        {
            if(!toolsIcon.IsVisible())
            {
                toolsIcon.Show();
            }
        }
        else
        {
            if(toolsIcon.IsVisible())
            {
                toolsIcon.Hide();
            }
        }

    }

    /// <summary>
    /// In search & in hall
    /// </summary>
    private bool IsValidLocationForIcons()
    {
        // A missing singleton or an uninitialised game counts as an invalid location, so refreshes
        // during startup hide the icons.
        if(!Singleton<GameController>.GetSingleton())
        {
            return false;
        }

        if(!Singleton<SceneManager>.GetSingleton())
        {
            return false;
        }

        if((!Singleton<GameController>.GetSingleton().GameInitialized))
        {
            return false;
        }

        var locationType = Veltafen.DataResources.Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId());

        return locationType == Veltafen.DataResources.LocationType.search ||
                locationType == Veltafen.DataResources.LocationType.hallway;

    }
}
