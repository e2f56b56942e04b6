/*
 * One fixed position in the search list that shows at most one element's text. CreateText fills an
 * empty slot by spawning a label, animating it in and looking up the element's text; DestroyText
 * animates the label out, destroys it when that animation ends, and frees the slot immediately for
 * reuse.
 */
using System;
using UnityEngine;

[Serializable]
public class SearchableTextSlot
{
    public Vector3 localPosition;

    private SearchableListTextObject textObject;

    #region state
    // Представляет все возможные состояния
    private State currentState;

    public enum State
    {
        Empty,
        Filled
    };

    public State GetState()
    {
        return currentState;
    }
    #endregion

    private Veltafen.DataResources.ISearchableInitData initData;

    /// <summary>
    /// Empty slots report an empty id.
    /// </summary>
    public string GetTextId()
    {
        if (initData != null)
            return initData.GetId();
        return string.Empty;
    }

    public void DestroyText()
    {
        if(textObject)
        {
            GameObject go = textObject.gameObject;

            // The local go is captured because textObject is cleared below, before the back
            // animation finishes.
            textObject.Back(() =>
            {
                UnityEngine.Object.Destroy(go); 
            });

            textObject = null;
            initData = null;
            currentState = State.Empty;
        }
    }

    public void CreateText(string elementId)
    {
        // A filled slot ignores the call, so calling it twice never spawns a second label.
        if (currentState == State.Empty)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(PrefabsHolder.GetSearchableSpriteTextPrefab());
            go.AddComponent<SearchableListTextObject>();
            go.transform.parent = Singleton<SearchableList>.GetSingleton(false).transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = localPosition;
            go.GetComponent<SearchableListTextObject>().Forward();

            go.GetComponent<SpriteText>().SetCharacterSize(37);

            initData = Veltafen.DataResources.Res.GetSearchDataManager().GetInitData(elementId);

            go.GetComponent<SpriteText>().Text = TransformTextByEnemy(initData.GetText());

            textObject = go.GetComponent<SearchableListTextObject>();

            currentState = State.Filled;
        }
    }

    /// <summary>
    /// When the named enemy affects the current scene, the text is scrambled with ShuffleString
    /// before display; otherwise it is returned unchanged.
    /// </summary>
    private string TransformTextByEnemy(string source)
    {
        string enemyId = "E0004";
        if (Singleton<EnemyManager>.GetSingleton(false).ExistEnemyWhichAffectOnLocation(enemyId, Singleton<SceneManager>.GetSingleton(false).GetSceneId()))
        {
            Debug.Log(string.Format("Enemy with id: {0} which affect on Location: {1} founded", enemyId, Singleton<SceneManager>.GetSingleton(false).GetSceneId()));
            source = TextUtils.ShuffleString(source, 2);
        }
        return source;
    }
}
