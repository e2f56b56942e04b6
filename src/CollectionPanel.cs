/*
 * Runs a singleton panel that lists every collection, two per scrollable page. Create instantiates
 * the prefab, calls Init with all collections, then calls Show. LoadItems builds one list item per
 * pair of collections and wires list snapping to the page-dot indicator, the close button and the
 * wishlist view. Show and Hide play the panel's transitions. When Hide's transition finishes, the
 * panel hands the ids gathered by AddChargedCollection to the game controller, unloads memory and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;
using Veltafen.DataResources;
using System.Collections.Generic;

[AddComponentMenu("Game/Collection/Collection Panel")]
[RequireComponent(typeof(UIPanel))]
public class CollectionPanel : Singleton<CollectionPanel>, IPanel, IGameObject, IHudPanel<List<CollectionData>>
{	
	public const string PANEL_NAME = "COLLECTION_PANEL";
	
	[System.Serializable]
	public class Controls
	{
		public Vector3 startPagePoint;
		public UIButton closeButton;
		
		private IGameObject parent;
		
		public void Init(IGameObject parent)
		{
			this.parent = parent;
			closeButton.SetValueChangedDelegate(OnClose);
		}
		
		private void OnClose(IUIObject btn)
		{
			parent.GetGameObject().GetComponent<CollectionPanel>().Hide(null);
		}
	}
	
	private List<CollectionData> initData;
	public UIScrollList collectionList;
	public GameObject collectionContainerPrefab;
	public CollectionWishlist collectionWishlist;
	public Controls controls;
	
	private DarkTextureManager dark = new DarkTextureManager();
	private PagePointController pointController = new PagePointController();
	/// <summary>
	/// Ids gathered while the panel is open; Hide passes them to HandleChargedCollections and then
	/// replaces the list with an empty one.
	/// </summary>
	private List<string> chargedCollections = new List<string>();
	
	public void AddChargedCollection(string collectionId)
	{
		chargedCollections.Add(collectionId);
	}
	
	public void Init(List<CollectionData> initData)
	{
		this.initData = initData;
		LoadItems();
	}
	
	public void GoToPage(int page)
	{
		StartCoroutine(CorGoToPage(page));
	}
	
	/// <summary>
	/// The scroll runs at the end of the frame, and a page index at or beyond the item count is
	/// ignored.
	/// </summary>
	private IEnumerator CorGoToPage(int page)
	{
		yield return new WaitForEndOfFrame();
		if(page < collectionList.Count) {
			print("scroll list to page " + (float)page / (float)collectionList.Count);
			collectionList.ScrollToItem(page, 0.01f);
		}
	}
	
	private void LoadItems()
	{
		// Steps by two so each list item holds a pair. With 5 collections, i runs 0, 2 and 4,
		// giving items (0,1), (2,3) and (4,null) on pages 0, 1 and 2.
		for(int i = 0; i < initData.Count; i+= 2) {
			CollectionData data1 = null;
			CollectionData data2 = null;
			if(i < initData.Count)
				data1 = initData[i];
			if(i + 1 < initData.Count)
				data2 = initData[i + 1];
			IUIListObject item = collectionList.CreateItem(collectionContainerPrefab);
			CollectionAreaContainer.InitData data = new CollectionAreaContainer.InitData { Collection1 = data1, Collection2 = data2, Page = i / 2 };
			item.gameObject.GetComponent<CollectionAreaContainer>().Init(data);
		}
		collectionList.AddItemSnappedDelegate(OnSnapped);
		controls.Init(this);
		// The dot count equals the list item count, so there is one dot per page.
		pointController.Init(this, controls.startPagePoint, collectionList.Count);
		if(collectionWishlist != null) {
			// The wishlist loads only for an initialised player with internet; otherwise ResetView
			// shows the connection message and hides the wish controls.
			if(Game.StorageManager.PlayerInitialized() && Singleton<XCODE>.GetSingleton(false).IsInternetReachable()) {
				collectionWishlist.Init(Singleton<NetworkManager>.GetSingleton(false).GetWishlistManager().GetWishlist(Singleton<NetworkManager>.GetSingleton(false).GetUserManager().GetPlayerId()));
			} else {
				collectionWishlist.ResetView();
			}
		}
		StartCoroutine(CorPostLoading());
	}
	
	private IEnumerator CorPostLoading()
	{
		// Two end-of-frame waits pass before the list scrolls back to its start.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		collectionList.ScrollListTo(0.0f);
	}
	
	private void OnSnapped(IUIListObject obj)
	{
		// The page index is the one stored in the container's InitData when LoadItems built the
		// item.
		int page = obj.gameObject.GetComponent<CollectionAreaContainer>().GetInitData().Page;
		if(page >= 0 && page < collectionList.Count) {
			print("SELECT PAGE: " + page);
			pointController.SelectPage(page);
		}
	}
	
	public void Show(System.Action completeAction = null)
	{
		Game.GetWindowState().AddWindow(CollectionPanel.PANEL_NAME);
		dark.Create(new Vector3(0, 0, -30));
		// The temporary transition delegate runs completeAction once the bring-in transition
		// finishes.
		GetComponent<UIPanel>().AddTempTransitionDelegate( delegate(UIPanelBase p, EZTransition t) { if(completeAction != null) completeAction(); } );
		if(Singleton<SoundManager>.GetSingleton(false)) {
			Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
		}
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
	
	public void Hide(System.Action<object> completeAction)
	{
		// First asks the manual manager's MQ0006Controller to destroy its charge collection arrow.
		Game.GetManualManager().GetMQ0006Controller().DestroyChargeCollectionArrow();
		
		// Runs when the dismiss transition ends, in this order: the window is unregistered, the
		// dark overlay is destroyed, the caller is notified, the charged ids are handed off and
		// cleared, memory is unloaded, and finally the panel is destroyed.
		GetComponent<UIPanel>().AddTempTransitionDelegate( delegate(UIPanelBase p, EZTransition t) {
			Game.GetWindowState().RemoveWindow(CollectionPanel.PANEL_NAME);
			dark.Destroy();
			if(completeAction != null) completeAction(null);
			Singleton<GameController>.GetSingleton(false).HandleChargedCollections(chargedCollections);
			chargedCollections = new List<string>();
			Singleton<MemoryManager>.GetSingleton(false).Unload();
			Destroy(gameObject);
		});
		if(Singleton<SoundManager>.GetSingleton(false)) {
			Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
		}
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
	
	private void OnDestroy()
	{
		collectionList = null;
		collectionContainerPrefab = null;
		// Drops the list and prefab references and unloads the panel prefab through PrefabsHolder.
		PrefabsHolder.UnloadCollectionPanelPrefab();
	}
	
	public GameObject GetGameObject()
	{
		return gameObject;
	}
	
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		// Marks startPagePoint in world space; the row of page dots is centred on this point.
		Gizmos.DrawSphere(transform.TransformPoint(controls.startPagePoint), 6.0f);
	}
	
	public static void Create()
	{
    	GameObject panelGo = Instantiate(PrefabsHolder.GetCollectionPanelPrefab(), new Vector3(0, 120, -33), Quaternion.identity) as GameObject;
		panelGo.GetComponent<CollectionPanel>().Init(Game.GetCollectionResourceManager().GetCollections());
		panelGo.GetComponent<CollectionPanel>().Show(null);
	}
}
