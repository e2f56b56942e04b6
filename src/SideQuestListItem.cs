/*
 * Row view for one quest in a UI list: Init keeps the quest wrapper and shows the quest's name as
 * the row text, ResetView blanks the text, and GetData returns the wrapper so that selection
 * handlers can recover the quest.
 */
using UnityEngine;

[AddComponentMenu("Quests/Side Quest List item")]
[RequireComponent(typeof(UIListItem))]
public class SideQuestListItem : MonoBehaviour, IGameObject, IDataView<SideQuestListItem.Data>
{
    public class Data
    {
        public Veltafen.Quests.Quest Quest { get; set; }
    }
    private Data questData;
    #region IDataView implementation
    public void Init (Data data)
    {
        this.questData = data;
        GetComponent<UIListItem>().Text = data.Quest.GetData().GetName();
    }
    public void ResetView ()
    {
        GetComponent<UIListItem>().Text = string.Empty;
    }
    public GameObject GetGameObject()
    {
        return gameObject;
    }
    public Data GetData ()
    {
        return questData;
    }
    #endregion
}
