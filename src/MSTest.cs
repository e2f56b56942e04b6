/*
 * Test panel with one button that resets the MS001 entry and then the MS journal.
 */
using UnityEngine;

public class MSTest : BaseTest
{
    
    public override void OnGUI()
    {
        button(new Rect(10,10,200,50),"Reset MS",() =>
        {
            Game.GetMSManager().GetMS001().Reset();
            Game.GetMSJournalManager().Reset();
        });
    }
}
