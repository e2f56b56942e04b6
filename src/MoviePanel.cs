/*
 * Lists an intro trailer entry and every story collection the player has collected as buttons in a
 * scroll list, over a dark backdrop. Create passes all collections to Init and then calls Show.
 * Update calls Init only when it has not yet run, which covers an instance that was not made
 * through Create. Show and Hide follow the same register, backdrop, transition and destroy
 * sequence as the other panels.
 */
using System;
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

[RequireComponent(typeof (UIPanel))]
public class MoviePanel : Singleton<MoviePanel>, IPanel, IHudPanel<MoviePanel.Data>
{
    private DarkTextureManager dark = new DarkTextureManager();
    private bool initialized;
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private GameObject listItemPrefab;
    [SerializeField]
    private UIScrollList movieList;
    public const string PANEL_NAME = "MOVIE_PANEL";

    public static void Create()
    {
        GameObject obj2 = ObjectUtils.CreateGameObject(PrefabsHolder.GetMoviePanelPrefab(), 0f, 20f, -35f);
        obj2.GetComponent<MoviePanel>().Init(new Data { Collections = Res.GetStoryCollectionManager().GetAllCollections() });
        obj2.GetComponent<MoviePanel>().Show(null);
    }

    public void Hide(Action<object> completeAction)
    {
        this.Panel().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t)
        {
            Game.GetWindowState().RemoveWindow("MOVIE_PANEL");
            this.dark.Destroy();
            if (completeAction != null)
            {
                completeAction(null);
            }
            UnityEngine.Object.Destroy(base.gameObject);
        });
        if (Singleton<SoundManager>.GetSingleton(false) != null)
        {
            Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
        }
        this.Panel().DismissForward();
    }

    public void Init(Data data)
    {
        this.closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClose));
        // The trailer item is always created first, so it sits at index 0 ahead of every
        // collection item.
        IUIListObject obj2 = this.movieList.CreateItem(this.listItemPrefab);
        obj2.gameObject.GetComponentInChildren<MovieButton>().Init_Trailer();
        foreach (StoryCollectionData data2 in data.Collections)
        {
            Debug.Log(data2);
            // Collections whose set is not collected get no item, so the list holds one item plus
            // one per collected set.
            if (Game.GetPlayerStoryCollectionManager().IsCollectedSet(data2.GetId()))
            {
                IUIListObject obj3 = this.movieList.CreateItem(this.listItemPrefab);
                Debug.Log(obj3.gameObject.GetComponent<MovieScrollContainer>());
                obj3.gameObject.GetComponent<MovieScrollContainer>().GetMovieButton().Init(new MovieButton.Data { collection = data2 });
            }
        }
        // Set before scrolling so Update stops calling Init; a second Init call would append the
        // items again.
        this.initialized = true;
        // Scrolls to index 1, the first collection item after the trailer, taking one second.
        this.movieList.ScrollToItem(1, 1f);
    }

    public bool IsInitialized()
    {
        return this.initialized;
    }

    private void OnClose(IUIObject btn)
    {
        this.Hide(null);
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow("MOVIE_PANEL");
        this.dark.Create(StandardPositions.GetCenterVectorOnZ(base.transform.position.z + 1f));
        this.Panel().AddTempTransitionDelegate(delegate (UIPanelBase p, EZTransition t)
        {
            if (completeAction != null)
            {
                completeAction();
            }
        });
        if (Singleton<SoundManager>.GetSingleton(false) != null)
        {
            Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
        }
        this.Panel().BringInForward();
    }

    private void Update()
    {
        if (!this.IsInitialized())
        {
            this.Init(new Data { Collections = Res.GetStoryCollectionManager().GetAllCollections() });
        }
    }

    public class Data
    {
        public List<StoryCollectionData> Collections { get; set; }

        public int GetTotalCount()
        {
            int num = 0;
            // A null Collections counts as 0.
            if (this.Collections != null)
            {
                num = this.Collections.Count;
            }
            return num;
        }
    }
}
