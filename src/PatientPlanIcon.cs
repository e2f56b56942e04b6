/*
 * Drives a patient marker on the plan map. Init gives the object a unique name, then gets or adds
 * a path-looping animator and loads two step prefabs. If a PlanBackground exists, it parents the
 * marker there, loops it along the room's path and starts an endless coroutine that drops
 * alternating step objects. Tapping the marker while input is unlocked and no window is open
 * spawns a PatientRewardPanel for this patient and room.
 */
using System;
using UnityEngine;
using System.Collections;
using Veltafen.DataResources;
using System.Collections.Generic;

/// <summary>
/// Класс реализующий поведение пациента по плану на карте.
/// </summary>
public class PatientPlanIcon : MonoBehaviour, IPatientIcon
{
    /// <summary>
    /// Пациент.
    /// </summary>
    private PatientData data;

    /// <summary>
    /// Идентификатор комнаты.
    /// </summary>
    private int roomId;
    
    /// <summary>
    /// Массив префабов - шагов.
    /// </summary>
    private GameObject[] stepPrefabs;

    /// <summary>
    /// Reused if already on the object, otherwise added in Init; CorSteps reads its current and
    /// next positions.
    /// </summary>
    private LoopByPathAnimatable loop;

    /// <summary>
    /// Подготовка перед запуском.
    /// </summary>
    private void InitSteps() 
    {
        // Filled through ref by Utils.LoadPrefab from the two resource paths.
        GameObject step1 = null;
        GameObject step2 = null;
        
        Utils.LoadPrefab(ref step1, "Prefabs/Step1");
        Utils.LoadPrefab(ref step2, "Prefabs/Step2");
        
        // CorSteps alternates between these two in order.
        stepPrefabs = new GameObject[] { step1, step2 };
    }

    /// <summary>
    /// Инициализация.
    /// </summary>
    /// <param name='data'>
    /// Данные об пациенте.
    /// </param>
    /// <param name='roomId'>
    /// Идентификатор комнаты.
    /// </param>
    public void Init(PatientData data, int roomId) 
    {
        // добавляем случайное значение, чтобы иметноа разные имена
        name += Guid.NewGuid().ToString();
        
        this.data = data;
        this.roomId = roomId;
        // GetComponent followed by AddComponent on a false result, so there is never a second
        // animator.
        this.loop = GetComponent<LoopByPathAnimatable>();
        if (!(bool)loop)
        {
            this.loop = gameObject.AddComponent<LoopByPathAnimatable>();
        }
        
        InitSteps();

        PlanBackground planBackground = Singleton<PlanBackground>.GetSingleton();
        // Without a plan background the marker neither moves nor drops steps, though the touch
        // handler is still registered.
        if ((bool)planBackground) {
            Vector3[] path = Singleton<PatientManager>.GetSingleton().GetPlanPath(roomId);
            transform.parent = planBackground.transform;
            // One value per path point, all 8; for example, a five-point path gets {8, 8, 8, 8,
            // 8}.
            this.loop.Animate(path, this.GetArray(path.Length, 8));
            StartCoroutine(CorSteps());
        }
        
        // InputHandler must already be on the object, since it is fetched, not added.
        GetComponent<InputHandler>().RegisterAction(OnTouch);
    }
    
    /// <summary>
    /// Builds an array of len copies of initValue; for example, (3, 8) gives {8, 8, 8}, and len 0
    /// gives an empty array.
    /// </summary>
    public float[] GetArray(int len, float initValue)
    {
        float[] res = new float[len];
        for (int i = 0; i < res.Length; i++)
        {
            res[i] = initValue;
        }
        return res;
    }

    /// <summary>
    /// Возвращает идентификатор комнаты.
    /// </summary>
    /// <returns>
    /// Идентификатор комнаты.
    /// </returns>
    public int GetRoomId()
    {
        return roomId;
    }

    /// <summary>
    /// Возвращает данные об пациенте.
    /// </summary>
    /// <returns>
    /// Данные об пациенте.
    /// </returns>
    public PatientData GetData()
    {
        return this.data;
    }
    
    /// <summary>
    /// Обработка нажатия.
    /// </summary>
    /// <param name='position'></param>
    private void OnTouch(Vector2 position) 
    {
        // Touches are ignored while game state locks input.
        if (Game.GetGameState().IsInputLocked()) return;
        
        string raycastName = SceneUtils.PinchCameraRaycastName(position);
        // The raycast result is compared by name, which works per patient because Init appended a
        // GUID to each marker's name.
        if (raycastName == name) 
        {
            // Opens only when there is no reward panel and no other registered window.
            if (!Game.GetWindowState().ExistWindow(PatientRewardPanel.PANEL_NAME) &&
                    !Game.GetWindowState().ExistWindows())
            {
                // The panel is placed at z -35 and initialized before Show.
                GameObject panelGameObj = (GameObject)Instantiate(
                    PrefabsHolder.GetPatientRewardPanelPrefab(),
                    new Vector3(0f, 120f, -35f),
                    Quaternion.identity);
                panelGameObj.GetComponent<PatientRewardPanel>().Init(
                    new PatientRewardPanel.InitData()
                    { 
                       Patient = data,
                       RoomId = roomId
                    });
                panelGameObj.GetComponent<PatientRewardPanel>().Show(null);
            }
        }
    }

    /// <summary>
    /// Отрисовка шагов.
    /// </summary>    
    private IEnumerator CorSteps() 
    {
        // Counter cycles 0, 1, 0, 1 over the two step prefabs; it is reset before indexing, so it
        // never goes out of range.
        int counter = 0;
        
        // Loops forever; it ends only when Unity stops the coroutine, such as when this object is
        // destroyed or deactivated.
        while (true) 
        {
            if (counter == stepPrefabs.Length) counter = 0;
            // Each step is reparented under the background and placed 50 units below the marker
            // and 0.1 further along z, on the Pinch layer.
            GameObject step = ObjectUtils.CreateGameObject(stepPrefabs[counter], 0, 0, 100);
            step.transform.parent = Singleton<PlanBackground>.GetSingleton().transform;
            step.transform.localPosition =
                transform.localPosition + Vector3.down * 50 + Vector3.forward * 0.1f;
            step.layer = LayerMask.NameToLayer("Pinch");
            
            ++counter;
            // Per room id the third StartStep argument and the wait are: 8 → 4 and 1 s, 1 → 4 and
            // 2 s, 2 → 4 and 1 s, 5 → 2 and 1 s, 3 → 6 and 2.5 s, any other → 2 and 1 s.
            if (roomId == 8)
            {
                step.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4.0f);
                yield return new WaitForSeconds(1f);
            }
            else if (roomId == 1)
            {
                step.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4.0f);
                yield return new WaitForSeconds(2f);
            }
            else if (roomId == 2)
            {
                step.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4.0f);
                yield return new WaitForSeconds(1f);
            }
            else if (roomId == 5)
            {
                step.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 2f);
                yield return new WaitForSeconds(1f);
            }
            else if (roomId == 3)
            {
                step.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 6f);
                yield return new WaitForSeconds(2.5f);
            }
            else
            {
                step.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 2f);
                yield return new WaitForSeconds(1f);
            }
        }
    }
}
