/*
 * Keeps one persistent scroll list of icons for active enemies. AddEnemyIcon looks up the enemy's
 * data and attaches an EnemyMapIcon holding that data and the room id. RemoveEnemy finds an icon
 * by room id and enemy id, and selecting an item asks its icon to show an info dialog. The first
 * instance survives scene loads, and later copies destroy themselves.
 */
using UnityEngine;
using Veltafen.DataResources;

public class ActiveEnemiesPanel : Singleton<ActiveEnemiesPanel>
{
    [SerializeField]
    private UIScrollList scrollList;

    /// <summary>
    /// Static, so it is shared by all instances: only the first Awake keeps its object and
    /// registers the selection delegate, and every later copy is destroyed.
    /// </summary>
    private static bool created = false; //решает проблему уникальности

    void Awake()
    {
        if (!created)
        {
            created = true;
            DontDestroyOnLoad(gameObject);
            scrollList.SetValueChangedDelegate(OnSelected);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void RemoveAllEnemies()
    {
        scrollList.ClearList(true);
    }
    public void AddEnemyIcon(ActiveEnemy ae)
    {
        // An id unknown to the resource manager gives null, and then nothing is added.
        EnemyData data = Res.GetNpcResourceManager().GetEnemy(ae.EnemyId);

        if (data != null)
        {
            GameObject resPrefab = data.GetListIconPrefab();
            IUIListObject item = scrollList.CreateItem(resPrefab);
            item.gameObject.AddComponent<EnemyMapIcon>().Init(data, ae.RoomId);

            // After each add the list scrolls to its first item.
            scrollList.ScrollToItem(scrollList.GetItem(0), 1f);
        }
    }

    public void RemoveEnemy(string enemyId, int roomId)
    {
        IUIListObject removeItem = null;
        for (int i = 0; i < scrollList.Count; ++i)
        {
            IUIListObject curItem = scrollList.GetItem(i);
            EnemyMapIcon curObj = curItem.gameObject.GetComponent<EnemyMapIcon>();

            // Matches room first and then enemy id, and stops at the first hit, so duplicate icons
            // for the same pair need one call each.
            if (curObj.GetRoomId() == roomId)
            {
                if (curObj.GetData().GetId() == enemyId)
                {
                    removeItem = curItem;
                    break;
                }
            }
        }

        if (removeItem != null)
        {
            scrollList.RemoveItem(removeItem, true);
        }
    }

    private void OnSelected(IUIObject list)
    {
        // The value-changed delegate can fire with no selection, so the icon is looked up only
        // when an item is selected.
        if (scrollList.SelectedItem != null)
            scrollList.SelectedItem.gameObject.GetComponent<EnemyMapIcon>().ShowInfo();
    }
}
