/*
 * Shows one collection as a reward frame. It displays the name, how many times the player has
 * completed it (blank when zero), the icon at half alpha when zero, and the exp and silver reward
 * amounts. The component's Init caches the collection and registers with a
 * PlayerCollectionChangedHandler on the same object, so a change for this id re-runs
 * Controls.Init. Animate plays the same scale pulse and particle burst on the icon as the element
 * frame does. Reset clears only the name and count, leaving the icon and reward texts unchanged.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

[AddComponentMenu("Game/Collection/Price Collection Frame")]
public class PriceCollectionFrame : MonoBehaviour, IGameObject, IDataView<Veltafen.DataResources.CollectionData>
{
	[System.Serializable]
	public class Controls
	{
		public SpriteText nameText;
		public SpriteText countText;
		public SpriteBase icon;
		
		private Veltafen.DataResources.CollectionData data;
		private IGameObject parent;
		
		public SpriteText expReward;
		public SpriteText silverReward;
		
		public void Init(Veltafen.DataResources.CollectionData data, IGameObject parent)
		{
			this.data = data;
			this.parent = parent;
			
			nameText.Text = data.GetName();
			int collCount = Game.GetPlayerCollectionManager().GetCollectionsCount(data.GetId());
			if(collCount == 0) {
				countText.Text = string.Empty;
			} else {
				countText.Text = collCount.ToString();
			}
			icon.SetTexture(data.GetTexture());
			// The UVs are set to the full unit rectangle so the whole texture is shown on the
			// icon.
			icon.SetUVs(new Rect(0, 0, 1, 1));
			if(collCount == 0) {
				icon.SetColor(new Color(1, 1, 1, 0.5f));
			} else {
				icon.SetColor(new Color(1, 1, 1, 1));
			}
			// A reward type the collection lacks is shown as blank text rather than zero.
			ExpReward expReward = data.GetRewards().GetRewardOfType<ExpReward>(RewardType.exp);
			SilverReward silverReward = data.GetRewards().GetRewardOfType<SilverReward>(RewardType.silver);
			if(expReward != null) {
				this.expReward.Text = expReward.GetCount().ToString();
			} else {
				this.expReward.Text = string.Empty;
			}
			if(silverReward != null) {
				this.silverReward.Text = silverReward.GetCount().ToString();
			} else {
				this.silverReward.Text = string.Empty;
			}
		}
		
		public void Reset()
		{
			nameText.Text = string.Empty;
			countText.Text = string.Empty;
		}
	}
	
	public Controls controls;
	private Veltafen.DataResources.CollectionData initCollectionData;
	private PlayerCollectionChangedHandler collectionHandler;
	
	public void Init(Veltafen.DataResources.CollectionData data)
	{
		initCollectionData = data;
		// Init can repeat, so the existing handler component is reused before a new one is added.
		collectionHandler = GetComponent<PlayerCollectionChangedHandler>();
		if(!collectionHandler) {
			collectionHandler = gameObject.AddComponent<PlayerCollectionChangedHandler>();
		}
		collectionHandler.RegisterAction(OnCollectionChanged);
		controls.Init(data, this);
	}
	
	/// <summary>
	/// The handler reports every collection's changes; only a matching id triggers a refresh.
	/// </summary>
	private void OnCollectionChanged(string id, int count)
	{
		if(initCollectionData != null) {
			if(initCollectionData.GetId() == id) {
				controls.Init(initCollectionData, this);
			}
		}
	}
	
	public void Animate(Action completeAction)
	{
		ChargeCollectionAnimatable animatable = controls.icon.GetComponent<ChargeCollectionAnimatable>();
		if(!animatable) {
			animatable = controls.icon.gameObject.AddComponent<ChargeCollectionAnimatable>();
		}
		// The start and end scales are both the icon's current scale, over 0.3 seconds.
		animatable.Animate(controls.icon.transform.localScale, controls.icon.transform.localScale, 0.3f, completeAction);
		GameObject particlesGo = Instantiate(PrefabsHolder.GetChargeParticlesEffectPrefab()) as GameObject;
		particlesGo.AddComponent<ChargeParticlesEffect>();
		particlesGo.GetComponent<ChargeParticlesEffect>().Init(new ChargeParticlesEffect.InitData { Radius = 100.0f, Number = 50, Speed = 80.0f, 
			LifeTime = 1.0f, Color = Color.red, Center = controls.icon.transform.position - Vector3.forward, Size = 40.0f });
		// The particle object is destroyed when its emission completes.
		particlesGo.GetComponent<ChargeParticlesEffect>().Emit(delegate() {
			Destroy(particlesGo);
		});
	}
	
	private void OnDisable()
	{
		// Stops any running icon animation and restores unit scale, so an interrupted pulse does
		// not leave the icon resized.
		if(controls.icon && controls.icon.gameObject) {
			if(controls.icon.animation) {
				controls.icon.animation.Stop();
			}
			controls.icon.transform.localScale = Vector3.one;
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
}
