/*
 * Keeps a mixed list of store data and filters it by store data type into charge elements, weapons
 * and story charge elements. Lookups scan in list order, so when ids repeat the first entry wins.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources {
	public class DifferentResourceManager {
		private List<DifferentData> diffs;
		public DifferentResourceManager (List<DifferentData> diffs) {
			this.diffs = diffs;
		}
		
		public DifferentData GetData(string id) {
			foreach(DifferentData diff in diffs) {
				if(diff.GetId() == id) {
					return diff;
				}
			}
			
			return null;
		}
		
		public List<DifferentData> GetDiffs() {
			return this.diffs;
		}
		
		public List<DifferentData> GetChargeableObjects() {
			List<DifferentData> objects = new List<DifferentData>();
			foreach(DifferentData diff in diffs) {
				if(diff.GetStoreDataType() == StoreDataType.charge_element) {
					objects.Add(diff);
				}
			}
			
			return objects;
		}
		
		public List<WeaponData> GetWeaponObjects() {
			List<WeaponData> weapons = new List<WeaponData>();
			foreach(DifferentData diff in diffs) {
				if(diff.GetStoreDataType() == StoreDataType.weapon) {
					// Any entry whose type is weapon must be a WeaponData, or this cast throws
					// InvalidCastException.
					weapons.Add((WeaponData)diff);
				}
			}
			
			return weapons;
		}
		
		public List<DifferentData> GetStoryChargeableObjects() {
			List<DifferentData> objects = new List<DifferentData>();
			foreach(DifferentData diff in diffs) {
				if(diff.GetStoreDataType() == StoreDataType.charge_story_collection_element) {
					objects.Add(diff);
				}
			}
			
			return objects;
		}
		
		/// <summary>
		/// Appends rather than replaces, and creates the list first if the manager was built with
		/// null. A null argument makes AddRange throw.
		/// </summary>
		public void AddList(List<DifferentData> d) {
			if(diffs == null) {
				diffs = new List<DifferentData>();
			}
			
			diffs.AddRange(d);
		}
	}
}
