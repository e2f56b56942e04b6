/*
 * One candidate set of searchable objects. SearchManager picks one group and asks it for a random
 * subset sized by location rank. During the search it activates members of that group by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Veltafen.DataResources;

[AddComponentMenu("Search/Search Group")]
public class SearchGroup : MonoBehaviour {

    public SearchableObject[] searchableObjects;

    public List<ISearchable> GetSearchableList() {

        List<ISearchable> list = new List<ISearchable>();

        foreach (var so in searchableObjects) {
            list.Add(so as ISearchable);
        }

        return list;
    }

    public void ActivateSearchableObject(string elementId) {
        
        // Every object with a matching id is activated, so duplicate ids all activate together.
        foreach (var so in searchableObjects) {
            if (so.GetId() == elementId) {
                so.Activate();
            }
        }

    }

    public SearchableObject[] GetSearchableObjects(Veltafen.DataResources.LocationRank rank) {

        int count = Res.GetGamePlayResourceManager().GetGroupCount(rank);
        Debug.Log("count = " + count);
        SearchableObject[] selectedObjects = searchableObjects.SelectRandomSubarray(count);

        List<string> selectedIds = selectedObjects.Select(sa => sa.GetId()).ToList();
        foreach (var id in selectedIds) {
            Debug.Log(id);
        }
		
		// Unselected objects lose their input handler, box collider and SearchableObject
		// component. Their GameObjects stay in the scene, but they cannot be tapped, and lookups
		// of SearchableObject no longer find them.
		for(int i = 0; i < searchableObjects.Length; i++) {
			if(!selectedIds.Contains(searchableObjects[i].GetId())) {
				Destroy(searchableObjects[i].GetComponent<InputHandler>());
				Destroy(searchableObjects[i].GetComponent<BoxCollider>());
				GameObject go = searchableObjects[i].gameObject;
				Destroy(go.GetComponent<SearchableObject>());
			}
		}

        return selectedObjects;
    }
	
	public SearchableObject[] GetAllSearchableObjects() {
		return searchableObjects;
	}
}
