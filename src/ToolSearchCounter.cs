/*
 * Shows how many of one tool the player holds: the count is read from the tool manager at start,
 * then kept current through inventory change events.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteText))]
[RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
[AddComponentMenu("Search/Tool Search Counter")]
public class ToolSearchCounter : MonoBehaviour {

    [SerializeField]
    public string toolId;

    SpriteText text;
	// Use this for initialization
	void Start () {
        text = GetComponent<SpriteText>();

        GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryItemChangedCount);

        text.Text = Game.GetInventoryManager().GetToolManager().GetItemCount(toolId).ToString();
	}

    /// <summary>
    /// Events for other items, and for non-tool items that share this id, are ignored.
    /// </summary>
    void OnInventoryItemChangedCount(string itemId, int count, InventoryItemType itemType)
    {
        if (itemType == InventoryItemType.tool && itemId == toolId)
            text.Text = count.ToString();
    }
}
