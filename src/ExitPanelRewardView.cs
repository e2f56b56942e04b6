/*
 * Fills the exit panel's experience and silver reward labels from the current room reward data
 * held by GamePlay. Each label gets its base amount, and a signed modifier label is coloured by
 * direction. If there is no reward data, the base labels keep their prior text and the modifiers
 * are untouched. The fail path and Reset blank labels through ObjectUtils instead of reading
 * reward data.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

[AddComponentMenu("Game/EnterRoom/Exit Panle Reward View")]
public class ExitPanelRewardView : MonoBehaviour, IGameObject, IDataView<Location>
{
	#region Public fields
	#region Controls class
	[Serializable]
	public class Controls : BaseViewControls<Location>
	{
		public SpriteText expCount;
		public SpriteText silverCount;
		
		public SpriteText expMod;
		public SpriteText silverMod;
		
		/// <summary>
		/// The shown modifier is GetExpDiff() plus BonusExpAddition, and likewise for silver. For
		/// example, a diff of 4 plus a bonus of -7 gives -3, which is shown as "-3" in red. A total
		/// of exactly 0 clears the modifier text and moves the base count down instead.
		/// </summary>
		public override void Init (Location data, IGameObject parent)
		{
			base.Init (data, parent);
			
			if (GamePlay.GetRoomRewardData() != null)
			{
				expCount.Text = GamePlay.GetRoomRewardData().BaseExp.ToString();
				silverCount.Text = GamePlay.GetRoomRewardData().BaseSilver.ToString();
			}
			
			if (GamePlay.GetRoomRewardData() == null)
				return;
			
			int expDiff = GamePlay.GetRoomRewardData().GetExpDiff();
			int silverDiff = GamePlay.GetRoomRewardData().GetSilverDiff();
			
			int expBonus = GamePlay.GetExpBonusModifiedValue(GamePlay.GetRoomRewardData().BaseExp) - GamePlay.GetRoomRewardData().BaseExp;
			int silverBonus = GamePlay.GetSilverBonusModifiedValue(GamePlay.GetRoomRewardData().BaseSilver) - GamePlay.GetRoomRewardData().BaseSilver;

			expDiff += GamePlay.GetRoomRewardData().BonusExpAddition;
			silverDiff += GamePlay.GetRoomRewardData().BonusSilverAddition;

			if (expDiff != 0)
			{
				// Math.Abs is used so the prefix is the only sign, giving "-5" and not "--5".
				expMod.Text = (expDiff > 0 ? "+" : "-") + Math.Abs(expDiff).ToString();

				if (expDiff > 0)
				{
					// Gains get this fixed green-dominant RGB tint and losses get pure red.
					expMod.SetColor(new Color(0x12 / (float)0xff, 0x39 / (float)0xff, 0x12 / (float)0xff));
				}
				else
				{
					expMod.SetColor(new Color(1, 0, 0));
				}
			}
			else
			{
				expMod.Text = string.Empty;
				
				// The 14-unit shift is relative to the current position, so it is applied again on
				// every Init that reaches this branch.
				expCount.transform.localPosition = new Vector3(expCount.transform.localPosition.x, expCount.transform.localPosition.y - 14.0f, expCount.transform.localPosition.z);
			}

			if (silverDiff != 0)
			{
				silverMod.Text = (silverDiff > 0 ? "+" : "-") + Math.Abs(silverDiff).ToString();
				
				if (silverDiff > 0)
				{
					silverMod.SetColor(new Color(0x12 / (float)0xff, 0x39 / (float)0xff, 0x12 / (float)0xff));
				}
				else
				{
					silverMod.SetColor(new Color(1, 0, 0));
				}
			}
			else
			{
				silverMod.Text = string.Empty;

				silverCount.transform.localPosition = new Vector3(silverCount.transform.localPosition.x, silverCount.transform.localPosition.y - 14.0f, silverCount.transform.localPosition.z);
			}

		}
		
		/// <summary>
		/// Only the two base counts are cleared here; the modifier labels keep their text unless
		/// InitWithFail runs.
		/// </summary>
		public override void Reset ()
		{
			ObjectUtils.SetEmptySpriteTexts(new SpriteText[] { expCount, silverCount });
		}		
		
		public void InitWithFail()
		{
			ObjectUtils.SetEmptySpriteTexts(new SpriteText[] { expCount, silverCount, expMod, silverMod });
		}
	}
	#endregion
	public Controls controls;
	#endregion
	
	#region Methods

	public void Init (Location data)
	{
		controls.Init (data, this);
	}
	
	public void ResetView ()
	{
		controls.Reset();
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
	
	public void InitWithFailStatus()
	{
		controls.InitWithFail();
	}
	
	#endregion
}
