/*
 * Destroys every BankWaitPlank object found in the scene when DestroyWaitPlank is called, logging
 * first.
 */
using UnityEngine;

public class NativeXEventHandler : MonoBehaviour
{
    public void DestroyWaitPlank()
    {
        Debug.Log("StoreManager : DestroyWaitPlank");

        BankWaitPlank[] waitPlanks = SceneUtils.FindObjectsOfType<BankWaitPlank>();
        foreach (BankWaitPlank plank in waitPlanks)
        {
            Object.Destroy(plank.gameObject);
        }
    }


   
}
