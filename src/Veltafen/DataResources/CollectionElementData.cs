/*
 * Describes one collectible element: its id, a localized name key, a lazily loaded texture, and
 * per-location infos saying where it can appear, from which rank and with what probability.
 * CollectionDataManager filters elements by calling ExistLocationInfo and then GetLocationInfo for
 * the same location. Both methods scan the info list in order.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.DataResources {
	public class CollectionElementData:ICollectionInfo {
		private string id;
		private string nameId;
		private string texturePath;
		private Texture2D texture;

		private List<CollectionElementLocationInfo> locationInfos;
		
		public CollectionElementData(string id, string nameId, string texturePath, List<CollectionElementLocationInfo> lInfos) {
			this.id = id;
			this.nameId = nameId;
			this.texturePath = texturePath;

			this.locationInfos = lInfos;
		}
		
		#region ICollectionInfo implementation
		public string GetId() {
			return id;
		}

		public string GetName() {
			return Localization.GetText(this.nameId);
		}
		
		/// <summary>
		/// The texture is cached only once Resources.Load finds something; a missing path is loaded
		/// again on every call.
		/// </summary>
		public Texture2D GetTexture() {
			if(texture == null)
			{
				texture = (Texture2D)Resources.Load (texturePath,typeof(Texture2D));
			}
			return texture;
		}

		public CollectionInfoType GetInfoType(){
			return CollectionInfoType.CollectionElement;
		}
		#endregion

		/// <summary>
		/// Returns false for an empty list; returns true as soon as any info names the location,
		/// even if several do.
		/// </summary>
		public bool ExistLocationInfo(int locationId) {
			foreach(CollectionElementLocationInfo locInfo in this.locationInfos) {
				if(locInfo.GetLocationId() == locationId) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the first info for the location, so a second entry for the same location is
		/// never seen. Returns null when none match, which callers avoid by checking
		/// ExistLocationInfo first.
		/// </summary>
		public CollectionElementLocationInfo GetLocationInfo(int locationId) {
			foreach(CollectionElementLocationInfo locInfo in this.locationInfos){
				if(locInfo.GetLocationId() == locationId) {
					return locInfo;
				}
			}
			return null;
		}

        public List<CollectionElementLocationInfo> GetLocationInfos() {
            return this.locationInfos;
        }

		/// <summary>
		/// Writes one header line with the element id, then one line per location info.
		/// </summary>
		public override string ToString ()
		{
            StringBuilder locationInfosBuilder = new StringBuilder();
			locationInfosBuilder.AppendFormat("==========Element id: {0}", this.id);
            locationInfosBuilder.AppendLine();
            foreach (CollectionElementLocationInfo info in this.locationInfos)
            {
                locationInfosBuilder.AppendLine(info.ToString());
            }
            return locationInfosBuilder.ToString();
		}
	}
}
