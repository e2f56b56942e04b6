/*
 * Test panel with one button in grid cell (0,0) that asks the XCODE singleton for a multi-request
 * dialog.
 */
using Veltafen.Quests;
using Veltafen.DataResources;
using UnityEngine;

public class FacebookTest : BaseTest
{
    public override void OnGUI()
    {
        button(getRect(0,0),"multirequest",() =>
        {
            XCODE.GetSingleton().CreateMultiRequestDialog();
        });
    }
}
