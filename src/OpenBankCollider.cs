/*
 * Opens the bank when a touch raycast from the main camera hits this object, unless a BANK_PANEL
 * window already exists.
 */
using UnityEngine;

[RequireComponent(typeof(InputHandler))]
public class OpenBankCollider : MonoBehaviour
{
    void Start () {
        GetComponent<InputHandler>().RegisterAction(OnTouch);
	}
    
    void OnTouch(Vector2 pos){
        if(SceneUtils.MainCameraRaycastName(pos) == name &&
            !Game.GetWindowState().ExistWindow("BANK_PANEL")){
            Bank.ShowBank();
        }
    }
}
