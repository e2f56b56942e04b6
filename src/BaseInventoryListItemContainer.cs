/*
 * Abstract base for views that show a list of W items; it keeps a page number that callers set and
 * read back, and exposes its own GameObject.
 */
using UnityEngine;
using Veltafen;

public abstract class BaseInventoryListItemContainer<W> : MonoBehaviour, IGameObject, IDataView<System.Collections.Generic.List<W>> {
	
	private int page;
	
	public abstract void Init(System.Collections.Generic.List<W> data);
	
	public abstract void ResetView();	
	
	public void SetPage(int pg) {
		page = pg;
	}
	
	public int GetPage() {
		return page;
	}
	
	public GameObject GetGameObject() {
		return gameObject;
	}
}
