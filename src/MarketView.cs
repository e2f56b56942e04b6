/*
 * Shows one store item in a market slot and opens the buy popup when the slot is touched. Init
 * collects every bonus and then every tool from the store resources into one list. It picks an
 * entry at random, shows its icon and description and registers a touch handler. The handler
 * checks that the main-camera raycast hit this slot's collider and that no buy panel is already
 * open before it creates one for the chosen item.
 */
using System.Collections.Generic;
using VeltaFenDataResources = Veltafen.DataResources;

using UnityEngine;

public class MarketView : MonoBehaviour
{
    [SerializeField]
    private SpriteBase elementIcon;
    [SerializeField]
    private SpriteText elementDescription;

    [SerializeField]
    private Collider clickCollider;

    private VeltaFenDataResources.IStoreElementData marketData;
    private string entry_name = string.Empty;

    public void Init(string entry_name)
    {
        List<VeltaFenDataResources.IStoreElementData> storeInfos = new List<VeltaFenDataResources.IStoreElementData>();

        foreach (VeltaFenDataResources.BonusData bonusData in VeltaFenDataResources.Res.GetStoreResourceManager().GetBonusManager().GetBonuses())
        {
            storeInfos.Add(bonusData);
        }

        foreach (VeltaFenDataResources.ToolData toolData in VeltaFenDataResources.Res.GetStoreResourceManager().GetToolManager().GetTools())
        {
            storeInfos.Add(toolData);
        }

        // The random number modulo the list size gives an index into the combined list. For
        // example, with 3 bonuses and 2 tools, a value of 7 gives 7 % 5 = 2, which selects the
        // third bonus.
        VeltaFenDataResources.IStoreElementData data = storeInfos[Utils.Random.Next() % storeInfos.Count];
        marketData = data;

        elementIcon.SetTex(data.GetTexture());
        elementDescription.Text = data.GetDescription();

        this.GetComponent<InputHandler>().RegisterAction(OnTouch);

        this.entry_name = entry_name;
    }

    private void OnTouch(Vector2 pos)
    {
        if (SceneUtils.MainCameraRaycastName(pos) == clickCollider.name)
        {
            print("show buy window");
            // Checking the window state first keeps repeated touches from stacking several
            // BuyElementPanel windows.
            if (!Game.GetWindowState().ExistWindow(BuyElementPanel.PANEL_NAME))
            {
                BuyElementPanel.Create(marketData, entry_name);
            }
        }
    }
}
