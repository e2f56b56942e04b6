/*
 * Turns a scene object into a collectable search item. Activate marks it active, hooks its touch
 * handler and attaches the pulse, curve, spin and path components that the take sequence uses. A
 * touch whose raycast lands on this object, with no window open and the tutorial step allowing it,
 * deactivates the object and starts its flight: particles stream to its slot in the SearchableList
 * while it shrinks, spins and moves along a path, and CorTake then reports the take to
 * SearchManager and destroys it. CorExplode runs the same flight with a burst effect instead of a
 * touch.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Объект, отвечающий за активацию\деактивацию объекта.
/// </summary>
[AddComponentMenu("Search/Searchable Object")]
public class SearchableObject : MonoBehaviour, ISearchable
{
    // Уникальный индификатор объекта поиска
    public string elementId;
    /// <summary>
    /// Cleared as soon as a take begins, so further touches during the flight are ignored by
    /// OnTouch.
    /// </summary>
    private bool isActive = false; 
    IPulseAnimatable pulseAnimatable;
    GameObject soParticles;
    TakeParticlesEmitter emitter;

    #region ISearchable
    public bool IsActive() { return isActive; }


    public void Activate()
    {

        isActive = true;
        GetComponent<InputHandler>().RegisterAction(OnTouch);
        // Appending a GUID makes the object's name unique, which OnTouch relies on when it
        // compares the raycast hit's name with its own.
        name += System.Guid.NewGuid().ToString();

        // Следующие компоненты принадлежат всем searchable object
        if (!GetComponent<PulseAnimatable>())
            this.pulseAnimatable = gameObject.AddComponent<PulseAnimatable>();
        else
            this.pulseAnimatable = GetComponent<PulseAnimatable>();
        if (!GetComponent<Bezier2Animatable>())
            gameObject.AddComponent<Bezier2Animatable>();
        if (!GetComponent<RotationBySpeedAnimatable>())
            gameObject.AddComponent<RotationBySpeedAnimatable>();
        if (!GetComponent<SOPathObject>())
            gameObject.AddComponent<SOPathObject>();
    }

    /// <summary>
    /// Обработка события сенсорного ввода, когда он исходит непосредственно
    /// от данного элемента поиска
    /// </summary>
    private void OnTouch(Vector2 position)
    {
        // Исключаем ложные срабатывания!
        if (SceneUtils.PinchCameraRaycastName(position) == name && !Game.GetWindowState().ExistWindows() && IsActive())
        {
            // During this tutorial step the touch is reported to the manual manager, and the take
            // still goes ahead.
            if (Game.GetManualManager().GetCurrentStep() == "ms_104")
            {
                Game.GetManualManager().click_on_search_object_when_ms_104();
            }
            // Необходимо заблокировать взятие объекта поиска, если он не соответствует текущей константе: 
            //'106_afterMagnifierFound_tutorial' && SoId == 'maglass'
            if (Game.GetManualManager().GetCurrentStep() == "ms_106")
            {
                // During this tutorial step the take is refused until the magnifier has been
                // clicked; isActive stays true, so a later touch can still succeed.
                if (Game.GetManualManager().IsMagnifierClicked() == false)
                {
                    Debug.Log("before click on magnifier tool");
                    return;
                }
            }
            isActive = false;



            // Удаление подсвеченого источника света в начале клика по объекту

            ObjectUtils.DeleteToolLights();



            // X, Y в pinch диапазоне
            Vector3 xyStart = SceneUtils.FromPinchPointToDefaultPoint(transform.position);
            // Xyz10=0
            Vector3 xyzStart = new Vector3(xyStart.x, xyStart.y, -50); // z тут 10, без анимаций 0 :/

            // Мировые координаты точки назначения
            Vector3 xyEnd=Singleton<SearchableList>.GetSingleton(false).GetGlobalSlotPosition(elementId);
            // Xyz10=0
            Vector3 xyzEnd=new Vector3(xyEnd.x, xyEnd.y, -50);

            // Создаем эмит движения частиц
            emitter = new TakeParticlesEmitter(xyzStart,xyzEnd,0.8f); // Примерное время одинаково с полетом SO
            // The particle trail flies for 0.8 s while the object's own path takes 1.6 s; both run
            // at z = -50, the start converted from pinch-layer coordinates and the end taken from
            // the list slot's world position.
            emitter.Emit();

            // Немного приподнимаем объект
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z-20);

            // Свечение такое же как при наведении на объект курсором
            soParticles = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetSOParticlesPrefab());
            soParticles.layer = LayerMask.NameToLayer("Pinch");
            // Parented to the object at its origin so the glow moves with it throughout the
            // flight.
            soParticles.transform.parent = transform;
            soParticles.transform.localPosition = Vector3.zero;

            // Shrinks to 70% over 0.5 s, e.g. a scale of 1 ends at 0.7; the empty callback means
            // nothing follows the pulse.
            pulseAnimatable.Animate(transform.localScale, transform.localScale * 0.7f, 0.5f, () => { });

            GetComponent<SOPathObject>().Move(xyzStart, xyzEnd, 1.6f);

            // Вращение объекта
            GetComponent<RotationBySpeedAnimatable>().Animate(new RotationBySpeedAnimatable.Data { AngleAcceleration = 200, StartSpeed = 700, Time = 0.9f });

            // Проигрывание звука попадания в объект
            if (Singleton<SoundManager>.GetSingleton(false))
                Singleton<SoundManager>.GetSingleton(false).PlayObjectHit();

            // The take is reported 0.6 s in, before the 1.6 s path ends; CorTake then waits 0.8 s
            // more, so the object is destroyed about 1.4 s after the touch.
            StartCoroutine(CorTake(0.6f));
        }
    }
    #endregion

    /// <summary>
    /// Same flight as a touch take but with no input, window or tutorial checks: the object grows
    /// to 150% and circles are emitted before CorTake runs with the caller's delay. pulseAnimatable
    /// is set only in Activate, so Activate must have run first.
    /// </summary>
    public IEnumerator CorExplode(float delay)
    {
        isActive = false;

        // X, Y в pinch диапазоне
        Vector3 xyStart = SceneUtils.FromPinchPointToDefaultPoint(transform.position);
        // Xyz10=0
        Vector3 xyzStart = new Vector3(xyStart.x, xyStart.y, -50); // z тут 10, без анимаций 0 :/

        // Мировые координаты точки назначения
        Vector3 xyEnd = Singleton<SearchableList>.GetSingleton(false).GetGlobalSlotPosition(elementId);
        // Xyz10=0
        Vector3 xyzEnd = new Vector3(xyEnd.x, xyEnd.y, -50);
        
        // Создаем эмит движения частиц
        emitter = new TakeParticlesEmitter(xyzStart, xyzEnd, 0.8f); // Примерное время одинаково с полетом SO
        emitter.Emit();

        pulseAnimatable.Animate(transform.localScale, transform.localScale * 1.5f, 0.5f, () => {});

        // Запуск эффекта взрыва
        CirclesEffect.InitData ceData = new CirclesEffect.InitData
        {
            MinRadius = 100,
            NumberParticles = 50,
            NumberCircles = 4,
            DelayBetweenCircles = 0.3f,
            Center = new Vector3(transform.position.x, transform.position.y, -10),
            ParticleSize = 35,
            ParticleEnergy = 3,
            ParticleColor = new Color(0.95f, 0.2f, 0.05f, 0.7f),
            Speed = 100,
        };
        // Four rings of 50 particles each, started 0.3 s apart, so the last ring begins 0.9 s
        // after the first.
        new CirclesEffectManager().Emit("Pinch", ceData);

        // Полет объекта
        yield return StartCoroutine(CorTake(delay));
    }

    public void Take()
    {
        // Reports this element's id to SearchManager.
        Singleton<SearchManager>.GetSingleton(false).Take(this.elementId);
    }

    /// <summary>
    /// Order of steps: wait, report the take, wait 0.4 s, detach and stop the glow, wait another
    /// 0.4 s, then destroy the object.
    /// </summary>
    public IEnumerator CorTake(float delay)
    {
        // Небольшая задержка, пока объект будет лететь
        yield return new WaitForSeconds(delay);
        // Высещиваем весь СВОЙ список, спрятавшись за завесой
        Take();
        yield return new WaitForSeconds(0.4f);

        // Анимированное исчезание объекта поиска
        if (soParticles)
        {
            // Unparented first, otherwise destroying this object would destroy the glow too; its
            // remaining particles get 5 s to fade out on their own.
            soParticles.transform.parent = null;
            soParticles.GetComponent<ParticleEmitter>().emit = false;
            UnityEngine.Object.Destroy(soParticles, 5f);
        }
        yield return new WaitForSeconds(0.4f);
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public string GetId() { return elementId; }

    public void Highlight()
    {
        StartCoroutine(CorHightlight());
    }

    /// <summary>
    /// Flashes the material white for 0.5 s, then restores the colour it had when the flash began.
    /// </summary>
    private IEnumerator CorHightlight()
    {
        var oldColor = renderer.material.GetColor("_Color");

        renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));

        yield return new WaitForSeconds(0.5f);

        renderer.material.SetColor("_Color", oldColor);
    }

    /// <summary>
    /// One-shot particle trail: Emit spawns the prefab at Start and translates it to End over Time;
    /// on arrival emission stops and the instance is destroyed a second later so live particles can
    /// finish.
    /// </summary>
    public class TakeParticlesEmitter : IEffect<TakeParticlesEmitter.InitData>
    {
        /// <summary>
        /// Public so the owning object can drop this reference in its OnDestroy.
        /// </summary>
        public GameObject particlesInstance;

        InitData data;

        public TakeParticlesEmitter(Vector3 defaultLayerStartPoint, Vector3 defaultLayerEndPoint, float time)
        {
            Init(new InitData { Start=defaultLayerStartPoint, End=defaultLayerEndPoint, Time=time });
        }

        public class InitData
        {
            public Vector3 Start { get; set; }
            public Vector3 End { get; set; }
            public float Time { get; set; }
        }

        public void Init(InitData data)
        {
            this.data=data;
        }

        public void Emit()
        {
            particlesInstance = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetTakeSearchableObjectParticlesPrefab(), data.Start, Quaternion.identity);
            particlesInstance.gameObject.AddComponent<TranslateAnimatable>();
            particlesInstance.GetComponent<TranslateAnimatable>().Animate(data.Start, data.End, data.Time, () => {
                particlesInstance.particleEmitter.emit = false;
                UnityEngine.Object.Destroy(particlesInstance, 1f);
            });
        }
    }

    /// <summary>
    /// Drops held references and asks PrefabsHolder to unload the particle prefabs used by the take
    /// effects.
    /// </summary>
    private void OnDestroy()
    {
        pulseAnimatable = null;
        soParticles = null;
        if (emitter != null)
            emitter.particlesInstance = null;
        emitter = null;
        PrefabsHolder.UnloadSearchableObjectParticlesPrefab();
        PrefabsHolder.UnloadSOParticlePrefab();
    }
}
