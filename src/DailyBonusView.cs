/*
 * One reward slot: Init shows the count and day text and picks the colour or gray medal from
 * Received. The inspector-set day is the key the panel uses to fetch this slot's bonus data.
 */
using Veltafen.DataResources;
using UnityEngine;

[AddComponentMenu("Game/DailyBonus/View")]
public class DailyBonusView : MonoBehaviour, IGameObject, IDataView<DailyBonusView.Data>
{
	public int day;
	public SpriteText countText;
	public SpriteText dayText;
	public SpriteBase medalTexture;
	
	public void Init(DailyBonusView.Data data)
	{
		countText.Text = data.BonusData.GetCount().ToString();
		print(data.BonusData.GetDayText());
		dayText.Text = data.BonusData.GetDayText();
		if (data.Received)
			medalTexture.SetTex(data.BonusData.GetColorTexture());
		else
			medalTexture.SetTex(data.BonusData.GetGrayTexture());
	}
	
	public void ResetView() {}
	
	public GameObject GetGameObject() 
	{
		return gameObject;
	}
	
	public int GetDay()
	{
		return day;
	}
	
	public class Data
	{
		public DailyBonusData BonusData { get; set; }
		public bool Received { get; set; }
	}
}
