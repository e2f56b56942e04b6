/*
 * Shows a single text panel at a fixed position. Create instantiates the prefab, Init fills the
 * text from Data, and the close button hides the panel, passing CloseAction to Hide.
 */
using System;
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("MS/Player Mind Panel")]
public class MSPlayerMindPanel : BasePanel<MSPlayerMindPanel.Data>
{
    public class Data
    {
        public string Text { get; set; }
        public Action<object> CloseAction { get; set; }
    }

    [SerializeField] private UIListItemContainer textContainer = null;
    [SerializeField] private UIButton closeButton = null;

	public override string GetPanelName ()
    {
        return "MS_PLAYER_MIND_PANEL";
    }

    public override void Init (Data initData)
    {
        base.Init (initData);
        textContainer.Text = GetPanelData ().Text;
        // The handler reads GetPanelData at click time, so it uses the data given to the latest
        // Init.
        closeButton.SetValueChangedDelegate(delegate(IUIObject b) {
            Hide(GetPanelData().CloseAction);
        });
    }

    public static void Create (Data d)
    {
        GameObject nObj = ObjectUtils.CreateGameObject (PrefabsHolder.GetMSPlayerMindPanelPrefab (), 0, 208, -30);
        nObj.GetComponent<MSPlayerMindPanel> ().Init (d);
        nObj.GetComponent<MSPlayerMindPanel> ().Show (null);
    }
}
