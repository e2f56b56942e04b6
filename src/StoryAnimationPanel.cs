/*
 * Panel that plays a story set's frame animation and then closes itself. Create instantiates the
 * prefab, initialises it with the set data and a hide callback, and shows it. After the show
 * transition the panel waits half a second, animates the frames, waits one more second and hides.
 * Hiding removes its window entry and dark backdrop, runs the callback and destroys the game
 * object.
 */
using Veltafen.DataResources;
using System;
using System.Collections;
using UnityEngine;

public class StoryAnimationPanel : Singleton<StoryAnimationPanel>, IPanel, IHudPanel<StoryCollectionData>
{
    public const string PANEL_NAME = "STORY_ANIMATION_PANEL";

    public StoryAnimationData[] storyAnimationDataArray;

    public AnimatedTexture texture;

    private StoryCollectionData data;

    DarkTextureManager dark = new DarkTextureManager();

    private Action<object> hideAction;

    /// <summary>
    /// Linear search by set id over the inspector array; it returns null when nothing matches. Init
    /// and CorProcess use the result directly, so every set id passed in needs an entry.
    /// </summary>
    private StoryAnimationData GetData(string setId)
    {
        foreach (StoryAnimationData data in storyAnimationDataArray)
        {
            if (data.setId == setId)
            {
                return data;
            }
        }
        return null;
    }

    public void Init(StoryCollectionData initData)
    {
        this.data = initData;
        var data = GetData(initData.GetId());
        // Only the first frame is shown until the animation starts.
        this.texture.Init(data.textures[0]);
    }

    public void Init(StoryCollectionData initData, Action<object> hideAction)
    {
        Init(initData);
        this.hideAction = hideAction;
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(PANEL_NAME);
        // The dark backdrop is centred at a z one greater than the panel's.
        dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1.0f));
        
        // Runs when the bring-in transition completes: the caller's action first, then the
        // animation coroutine.
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }
            StartCoroutine(CorProcess());
        });
        this.Panel().BringInForward();
    }

    public void Hide(Action<object> completeAction)
    {
        this.Panel().AddTempTransitionDelegate((p, t) =>
        {
            Game.GetWindowState().RemoveWindow(PANEL_NAME);
            dark.Destroy();

            if (completeAction != null)
            {
                completeAction(null);
            }
            // The panel destroys its own game object, so every Create builds a fresh instance.
            Destroy(gameObject);
        });
        this.Panel().DismissForward();
    }

    private IEnumerator CorProcess()
    {
        yield return new WaitForSeconds(0.5f);
        var data = GetData(this.data.GetId());
        // Complete is called when the animation ends, which chains the one-second wait and the
        // hide.
        this.texture.Animate(data.framerate, data.textures, Complete);
    }

    private void Complete()
    {
        StartCoroutine(CorComplete());
    }

    private IEnumerator CorComplete()
    {
        yield return new WaitForSeconds(1f);
        Hide(hideAction);
    }

    public static void Create(string setId,Action<object> hideAction)
    {
        var go = ObjectUtils.CreateGameObject(PrefabsHolder.GetStoryAnimationPanelPrefab(), 5000, 5000, -70);
        var data = Res.GetStoryCollectionManager().GetCollection(setId);
        go.GetComponent<StoryAnimationPanel>().Init(data, hideAction);
        go.GetComponent<StoryAnimationPanel>().Show(null);
    }
}
