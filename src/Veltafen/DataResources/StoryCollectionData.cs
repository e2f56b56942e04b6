using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// A story set of the Famehall: the chapter that tells it, its elements, the store item that charges it
	/// and its pictures, collected and not, for the Famehall and the story panel.
	/// </summary>
	public class StoryCollectionData
	{
		/// <summary>A pair of pictures, loaded on first use.</summary>
		public class TexturesData
		{
			private string collectedPath;
			private string notCollectedPath;

			public TexturesData(string collectedPath, string notCollectedPath)
			{
				this.collectedPath = collectedPath;
				this.notCollectedPath = notCollectedPath;
			}

			public Texture2D GetCollectedTexture()
			{
				return (Texture2D)Resources.Load(collectedPath, typeof(Texture2D));
			}

			public Texture2D GetNotCollectedTexture()
			{
				return (Texture2D)Resources.Load(notCollectedPath, typeof(Texture2D));
			}
		}

		private string id;
		private string nameId;
		private int chapter;
		private string chargeItemId;
		private List<StoryCollectionElementData> elements;
		private TexturesData famehallTextures;
		private TexturesData storyPanelTextures;

		public StoryCollectionData(string id, string nameId, int chapter, string chargeItemId, List<StoryCollectionElementData> elements,
		                           TexturesData famehallTextures, TexturesData storyPanelTextures)
		{
			this.id = id;
			this.nameId = nameId;
			this.chapter = chapter;
			this.chargeItemId = chargeItemId;
			this.elements = elements;
			this.famehallTextures = famehallTextures;
			this.storyPanelTextures = storyPanelTextures;
		}

		public string GetId()
		{
			return id;
		}

		public string GetName()
		{
			return Localization.GetText(nameId);
		}

		public int GetChapter()
		{
			return chapter;
		}

		public List<StoryCollectionElementData> GetElements()
		{
			return elements;
		}

		public StoryCollectionElementData GetElement(string elementId)
		{
			return elements.Find(e => e.GetId() == elementId);
		}

		public TexturesData GetFamehallTexturesData()
		{
			return famehallTextures;
		}

		public TexturesData GetStoryPanelCollectionTextures()
		{
			return storyPanelTextures;
		}

		/// <summary>The story charge item of the store that charges this set.</summary>
		public DifferentData GetChargeItem()
		{
			return Res.GetStoreResourceManager().GetDiffManager().GetStoryChargeableObjects().Find(d => d.GetId() == chargeItemId);
		}
	}
}
