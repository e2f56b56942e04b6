using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// What every store entry shares: its localized name and description, its price (in gold when a gold
	/// price is set, else in silver), its icon prefab and its texture, both loaded on first use.
	/// </summary>
	public abstract class StoreElementData : IStoreElementData
	{
		private string id;
		private string nameId;
		private string descriptionId;
		private int silver;
		private int gold;
		private string iconPath;
		private string texturePath;
		private Texture2D texture;

		protected StoreElementData(string id, string nameId, string descriptionId, int silver, int gold, string iconPath, string texturePath)
		{
			this.id = id;
			this.nameId = nameId;
			this.descriptionId = descriptionId;
			this.silver = silver;
			this.gold = gold;
			this.iconPath = iconPath;
			this.texturePath = texturePath;
		}

		public string GetId()
		{
			return id;
		}

		public string GetName()
		{
			return Localization.GetText(nameId);
		}

		public string GetDescription()
		{
			return Localization.GetText(descriptionId);
		}

		public MoneyType GetMoneyType()
		{
			return gold > 0 ? MoneyType.gold : MoneyType.silver;
		}

		public int GetPrice()
		{
			return gold > 0 ? gold : silver;
		}

		public GameObject GetIconPrefab()
		{
			return (GameObject)Resources.Load(iconPath, typeof(GameObject));
		}

		public abstract StoreDataType GetStoreDataType();

		public Texture2D GetTexture()
		{
			if (texture == null)
			{
				texture = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
			}
			return texture;
		}
	}
}
