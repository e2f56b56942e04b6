using System;
using Veltafen.DataResources;
using UnityEngine;

/// <summary>
/// Скрипт созданный для отображения области экрана в которой показаны все:
/// текст Charge,
/// элементы, необходимые для создания коллекции
/// элемент, который отобразит собранную коллекцию по смешиванию ингредиентов на экране
///</summary>
[AddComponentMenu("Game/Collection/Collection Area")]
public class CollectionArea : MonoBehaviour, IGameObject, IDataView<CollectionData>
{
	public Controls controls;						// Контролы экрана
	CollectionData cData;
	bool chargeProcessStarted;
	
	/// <summary>
	/// Включить обработку charge
	/// </summary>
	public void SetChargeProcess(bool status)
	{
		// Scrolling stays blocked for the whole charge animation, so the area can't scroll away
		// mid-sequence.
		chargeProcessStarted = status;
		
		if (chargeProcessStarted)
			Singleton<ScrollBlocker>.GetSingleton().BlockScroll();
		else
			Singleton<ScrollBlocker>.GetSingleton().UnblockScroll();			
	}
	
	public bool GetChargeProcess()
	{
		return chargeProcessStarted;
	}
	
	public void Init(CollectionData data)
	{
		cData = data;
		controls.Init(data, this);
		
		// QUEST
		if (data.GetId() == "C00001") {
			Debug.Log("INIT DATA ");
			
			Veltafen.Quests.Quest quest = Game.GetQuestManager().GetQuest("MQ0006");
			if (quest.IsRunning() && quest.GetStage() < 20) {
				Game.GetManualManager().GetMQ0006Controller().ShowCollectionsDialog();
			}
			else if (quest.IsRunning() && quest.GetStage() < 30) {
				Game.GetManualManager().GetMQ0006Controller().CreateChargeCollectionArrow();
			}
		}
	}

	public void ResetView()
	{
		controls.Reset();
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}
	
	public void Animate()
	{
		controls.Animate();
	}
	
	void OnEnable()
	{
	}

	void OnDisable()
	{
		// Leaving the screen always clears the charge flag and unblocks scrolling, even if the
		// animation never finished.
		SetChargeProcess(false);
		
		if (cData != null && cData.GetId() == "C00001")
			Game.GetManualManager().GetMQ0006Controller().DestroyChargeCollectionArrow();
	}

	/// <summary>
	/// Настройки окна
	/// </summary>
	[Serializable]
	public class Controls
	{
		public CollectionElementFrame[] elementFrames;	// Отображение элементов до количества frame elements
		public ChargeCollectionFrame chargeFrame;		// Отображение charge area
		public PriceCollectionFrame priceFrame;			// Отображение приза коллекции
		CollectionData data;							// Данные о коллекции
		IGameObject parent;								// Родительский объект
		
		public void Animate()
		{
			// Дёргаем всех детей
			parent.GetGameObject().GetComponent<CollectionArea>().SetChargeProcess(true);
			
			// The frames play one after another, each starting when the previous one finishes; at
			// least four element frames are required here.
			elementFrames[0].Animate(() => {
				elementFrames[1].Animate(() => {
					elementFrames[2].Animate(() => {
						elementFrames[3].Animate(() => {
							priceFrame.Animate(() => {
								// The charge flag clears only after the price frame finishes,
								// which re-enables charging.
								parent.GetGameObject().GetComponent<CollectionArea>().SetChargeProcess(false);
							});
						});
					});
				});
			});
		}
		
		/// <summary>
		/// Иниициализация
		/// </summary>
		public void Init(CollectionData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			
			// Инициализация элементов коллекции
			var collElemDatas = data.GetCollectionElementDatas();
			
			// Frames beyond the collection's element count are left as they were.
			for (int i = 0; i < elementFrames.Length; ++i) {
				if (i < collElemDatas.Count) {
					elementFrames[i].Init(collElemDatas[i]);
				}
			}
			
			// Инициализация charge frame
			var infos = data.GetChargeElementInfos();
			// The charge frame needs two ingredients; with fewer it is left uninitialized and only
			// an error is logged.
			if (infos.Count >=2 ) {
			    ChargeCollectionFrame.InitData initData = new ChargeCollectionFrame.InitData() 
			    {
				    Info1 = infos[0],
				    Info2 = infos[1],
				    Parent = parent.GetGameObject().GetComponent<CollectionArea>(),
				    Collection = data
			    };
			
			    chargeFrame.Init(initData);
			}
			else {
				Debug.LogError("Charge infos count less than 2");
			}
			
			// Инициализация price frame
			priceFrame.Init(data);
		}
		
		/// <summary>
		/// Сброс
		/// </summary>
		public void Reset()
		{
			foreach(var frame in elementFrames)
				frame.ResetView();
			
			chargeFrame.ResetView();
			priceFrame.ResetView();
		}
	}
}
