/*
 * List item for one news entry. Init hands the NewsData to the serialized Controls, which fill the
 * title and content texts, and ResetView empties both texts.
 */
using UnityEngine;
using Veltafen;
using Veltafen.Network;

public class NewsContainer : MonoBehaviour, IGameObject, IDataView<NewsData> {
	
	public Controls controls;
	
	public void Init(NewsData data) {
		controls.Init(data, this);
	}

	public void ResetView() {
		controls.Reset();
	}
	
	public GameObject GetGameObject() {
		return gameObject;
	}
	
	#region Controls 
	[System.Serializable]
	public class Controls : BaseViewControls<NewsData> {
		
		public SpriteText title;
		
		public SpriteText content;
		
		/// <summary>
		/// data must not be null, because its title and content strings go straight into the two
		/// SpriteTexts.
		/// </summary>
		public override void Init(NewsData data, IGameObject parent) {
			base.Init(data, parent);
			title.Text = data.GetTitle();
			content.Text = data.GetContent();
		}
		
		public override void Reset() {
			ObjectUtils.SetEmptySpriteTexts(title, content);
		}
	}
	#endregion
}
