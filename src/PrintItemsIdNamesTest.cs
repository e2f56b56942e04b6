/*
 * Test panel with one button that logs the id and name of every tool, food and bonus from the
 * store resource manager. Each group is logged under its own header line.
 */
using Veltafen.DataResources;
using UnityEngine;

public class PrintItemsIdNamesTest : BaseTest
{
    public void Print()
    {
        Debug.Log("Tools: ");
        foreach (var element in Res.GetStoreResourceManager().GetToolManager().GetTools())
        {
            // Each item is a separate log entry of the form ==>id : name.
            Debug.Log(string.Format("==>{0} : {1}",element.GetId() ,element.GetName()));
        }

        Debug.Log("Foods: ");
        foreach (var element in Res.GetStoreResourceManager().GetFoodManager().GetFoods())
        {
            Debug.Log(string.Format("==>{0} : {1}", element.GetId(), element.GetName()));
        }

        Debug.Log("Bonuses: ");
        foreach (var element in Res.GetStoreResourceManager().GetBonusManager().GetBonuses())
        {
            Debug.Log(string.Format("==>{0} : {1}", element.GetId(), element.GetName()));
        }
    }

    public override void OnGUI()
    {
        button(new Rect(10, 10, 200, 50), "print items", () =>
        {
            Print();
        });
    }
}
