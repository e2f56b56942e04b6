/*
 * Test panel with one button that asks the network manager singleton to read tops.
 */
using UnityEngine;

public class NetworkTest : BaseTest
{
    public override void OnGUI()
    {
        button(new Rect(10,10,200,50),"Read tops",() =>
        {
            NetworkManager.GetSingleton().ReadTops();
        });
    }
}
