/*
 * Makes a room's enemy tappable and opens the kill-enemy panel when it is tapped. Init must run
 * first: it stores the enemy data and room id that the getters and the tap handler read, gives the
 * object a unique name and registers OnTouch with the InputHandler on the same object.
 */
using UnityEngine;
using System.Collections;
using Veltafen.DataResources;
using Veltafen.Quests;

public class EnemyGameObject : MonoBehaviour, IEnemyIcon
{
    private EnemyData data;
    private int roomId;

    public void Init(EnemyData enemy, int RoomId)
    {
        // The appended GUID makes the name unique, so OnTouch can tell that the raycast hit this
        // enemy and not another one.
        name += System.Guid.NewGuid().ToString();

        data = enemy;
        roomId = RoomId;

        GetComponent<InputHandler>().RegisterAction(OnTouch);

        StartCoroutine(CorSound());
    }
    IEnumerator CorSound()
    {
        yield return new WaitForSeconds(Random.value * 2);
        if ((bool)Singleton<SoundManager>.GetSingleton(false))
        {
        }
    }

    public EnemyData GetData()
    {
        return data;
    }

    public int GetRoomId()
    {
        return roomId;
    }

    public void CreateArrow()
    {
        Debug.Log(data.GetId());

        // The arrow with this id is removed every time, but a new one is created only for enemy
        // E0001 while quest MQ0004 is running.
        ManualArrow.DestroyArrow(666);
        if (data.GetId() == "E0001")
            if (Game.GetQuestManager().GetQuest("MQ0004").IsRunning())
            {
                
                ManualArrow.ManualArrowData manArrow = new ManualArrow.ManualArrowData();
                manArrow.NeedDestroy = false;
                manArrow.MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown;
                manArrow.Type = ManualArrow.ArrowType.Tap;
                manArrow.ArrowId = 666;
                ManualArrow.Create(manArrow, new Vector3(40f, 400f, -0.2f), transform);
                SceneUtils.FindObjectOfType<ManualArrow>().gameObject.layer = gameObject.layer; //иначе уведёт панель;
            }
    }


    private void OnTouch(Vector2 position)
    {
        if (SceneUtils.PinchCameraRaycastName(position) == name)
        {
            // The panel opens only when no window is open and the main camera ray hits nothing.
            if (!Game.GetWindowState().ExistWindows() && string.IsNullOrEmpty(SceneUtils.MainCameraRaycastName(position)))
            {
                EnemyManager.CreateKillEnemyPanel(GetData(), (WeaponData)Res.GetStoreResourceManager().GetDiffManager().GetData(GetData().GetWeaponId()), GetRoomId());
            }
        }
    }
}
