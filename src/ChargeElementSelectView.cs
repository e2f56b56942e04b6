/*
 * Chooses which right-hand view of a charge ingredient is visible: the buy view when the player
 * has fewer items than required, otherwise the available marker; Reset hides both.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

/// <summary>
/// Выбор элемента для правой части ChargeElementInfoView
/// </summary>
[AddComponentMenu("Game/Panels/ChargeElementsInfoPanel/Select View")]
public class ChargeElementSelectView : MonoBehaviour, IGameObject, IDataView<ChargeElementInfo>
{
	public Controls controls;				// Контролы
	
	public void Init(ChargeElementInfo data)
	{
		controls.Init(data, this);
	}

	public void ResetView()
	{
		controls.Reset();
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}
	
	[Serializable]
	public class Controls : BaseViewControls<ChargeElementInfo>
	{
		public GameObject availableView;				// Объект со спрайтом отображения информации "доступно"
		public ChargeElementBuyPanView chargeBuyPanView;// Объект charge pan отображения
		
		public override void Init(ChargeElementInfo data, IGameObject parent)
		{
			base.Init(data, parent);
			
			// Counts are read once, at Init. Example: has 0 and total 2 activate and initialize
			// the buy view and hide the marker; has 2 and total 2 show only the marker.
			int has = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.GetData().GetId());
			int total = data.GetCount();
			
			if (has < total)
			{
				chargeBuyPanView.gameObject.SetActiveRecursively(true);
				chargeBuyPanView.Init(data);
				
				availableView.SetActiveRecursively(false);
			}
			else
			{
				chargeBuyPanView.gameObject.SetActiveRecursively(false);
				availableView.gameObject.SetActiveRecursively(true);
			}
		}

		public override void Reset()
		{
			chargeBuyPanView.gameObject.SetActiveRecursively(false);
			availableView.SetActiveRecursively(false);
		}
	}
}
