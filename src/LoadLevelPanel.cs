/*
 * Shows a loading panel while a scene loads asynchronously. Load and SimpleLoad both keep the
 * panel alive across the scene change and wait for the bring-in transition. Each then starts a
 * coroutine that drives the progress bar until loading finishes, waits briefly and destroys the
 * panel, whose OnDestroy releases its prefab.
 */
using System.Collections;
using UnityEngine;

public class LoadLevelPanel : Singleton<LoadLevelPanel> {
    public UIProgressBar progress;
    [SerializeField]
    SpriteText tipsText;
	
    public void Load(string level, int prevRoom, bool clear, string tipsString){
        Debug.Log("Load");
        progress.Value = 0f;
        tipsText.Text = string.Empty;
        // The panel is kept across the level load so the coroutine below keeps running and the bar
        // stays visible after the old scene is unloaded.
        DontDestroyOnLoad(gameObject);
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t)=>{
            tipsText.Text = tipsString;
            StartCoroutine(CorLoad(level, prevRoom, clear));
        });
        GetComponent<UIPanel>().BringInForward();
    }
    IEnumerator CorLoad(string level, int prevRoom, bool clear){
        Debug.Log("CorLoad");
        // Room-change listeners are notified and all open windows are removed before the new level
        // starts loading.
        MessageSender.SendRoomWillBeChangedHandler(Singleton<SceneManager>.GetSingleton(false).GetSceneId(), prevRoom);
        Game.GetWindowState().RemoveAllWindows();
        AsyncOperation cleaning = Resources.UnloadUnusedAssets();
        AsyncOperation aop = Application.LoadLevelAsync(level);
        Debug.Log(cleaning);
        Debug.Log(aop);
        // Unloading unused assets and loading the level run together. The bar shows the sum of
        // both progress values, and the loop ends only when both operations are done.
        while(!aop.isDone || !cleaning.isDone){
            yield return new WaitForEndOfFrame();
            progress.Value = aop.progress + cleaning.progress;
        }
        yield return new WaitForSeconds(1.0f);
        Destroy(gameObject);
    }
    
    public void SimpleLoad(string level)
    {
        Debug.Log("SimpleLoad");
        progress.Value = 0f;
        tipsText.Text = string.Empty;
        DontDestroyOnLoad(gameObject);
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
            StartCoroutine(CorSimpleLoad(level));
        });
        GetComponent<UIPanel>().BringInForward();
    }
    IEnumerator CorSimpleLoad(string level)
    {
        Debug.Log("CorSimpleLoad");
        AsyncOperation aop = Application.LoadLevelAsync(level);
        Debug.Log(aop);
        while (!aop.isDone) {
            yield return new WaitForEndOfFrame();
            progress.Value = aop.progress;
        }
        
        yield return new WaitForSeconds(0.4f);
        Destroy(gameObject);
    }
    
    private void OnDestroy() {
        progress = null;
        tipsText = null;
        PrefabsHolder.UnloadLoadLevelPanelPrefab();
    }
}
