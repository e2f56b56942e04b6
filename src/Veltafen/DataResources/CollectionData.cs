/*
 * Describes a collection: its id, a localized name key, a lazily loaded texture, the elements that
 * belong to it, the charge elements it lists with counts, and its rewards. ChargeElementInfo keeps
 * only a store id and a count. It resolves the full ChargeElementData from the store resource
 * manager's diff manager on the first GetData call and caches the result once it is non-null.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources
{
	public class ChargeElementInfo {
		private int count;
		private ChargeElementData elementData;
		private string id;
		
		public ChargeElementInfo(string id, int count) {
			this.id	   = id;
			this.count = count;
		}

		public int GetCount() {
			return this.count;
		}

		public string GetId() {
			return this.id;
		}

		/// <summary>
		/// Casts the looked-up object to ChargeElementData, which throws InvalidCastException if
		/// the id maps to another type. A null result is not cached, so the next call looks it up
		/// again.
		/// </summary>
		public ChargeElementData GetData() {
			if(elementData==null) {
				elementData = (ChargeElementData)Res.GetStoreResourceManager().GetDiffManager().GetData(id);
			}
			return elementData;
		}
	}

	public class CollectionData:ICollectionInfo
	{
		List<CollectionElementData> collectionElements;
		List<ChargeElementInfo> chargeElements;
		List<Reward> rewards;
		
		string collectionId;
		string nameId;
		string texturePath;
		Texture2D texture;
		public CollectionData (
			string collectionId, 
			string nameId, 
			string texturePath,
			List<CollectionElementData> elements, 
			List<ChargeElementInfo> chargeElements,
			List<Reward> rewards)
		{
			this.collectionId= collectionId;
			this.nameId = nameId;
			this.texturePath= texturePath;
			this.collectionElements = elements;
			this.chargeElements = chargeElements;
			this.rewards = rewards;
		}
		
		public List<CollectionElementData> GetCollectionElementDatas()
		{
			return collectionElements;
		}

		public List<ChargeElementInfo> GetChargeElementInfos() {
			return this.chargeElements;
		}

		public List<Reward> GetRewards() {
			return this.rewards;
		}
		#region ICollectionInfo implementation
		public string GetId ()
		{
			return this.collectionId;
		}

		/// <summary>
		/// Resolves the name key through Localization on every call, so the name follows the
		/// current language.
		/// </summary>
		public string GetName ()
		{
			return Localization.GetText(this.nameId);
		}

		public UnityEngine.Texture2D GetTexture ()
		{
			if(texture == null)
			{
				// Resources.Load returns null when nothing exists at the path, so a missing
				// texture is searched for again on each call.
				texture = (Texture2D)Resources.Load (texturePath,typeof(UnityEngine.Texture2D));
			}
			return texture;
		}

		public CollectionInfoType GetInfoType(){
			return CollectionInfoType.Collection;
		}
		#endregion
        /// <summary>
        /// Writes one header line with the collection id, then each element's own multi-line text.
        /// The loop needs collectionElements to be set, but XmlCollectionReader leaves it null for
        /// a collection without an elements node.
        /// </summary>
        public override string ToString ()
		{
            StringBuilder elementsBuilder = new StringBuilder();
			elementsBuilder.AppendFormat("Collection: {0}", this.collectionId);
            elementsBuilder.AppendLine();
            foreach (CollectionElementData element in this.collectionElements)
            {
                elementsBuilder.AppendLine(element.ToString());
            }
            return elementsBuilder.ToString();
		}
	}
}
