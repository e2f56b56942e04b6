/*
 * Drives one tile of the hall: it shows the collected or not-collected texture of its story set,
 * redraws when that set is charged, and opens the set's collection panel on touch. Start draws the
 * texture first, then subscribes to touch and set-charged events. DisableElement and EnableElement
 * swap the touch action that the input handler receives.
 */
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Quests;

[RequireComponent(typeof(SpriteBase))]
[AddComponentMenu("Game/Panels/Famehall/Element")]
public class FamehallElement : MonoBehaviour
{
    public string setId;

    private void Start()
    {
        Init();
        GetComponent<InputHandler>().RegisterAction(OnTouch);
        GetComponent<StorySetWasChargedHandler>().RegisterAction(OnStorySetWasCharged);
    }

    private void Init()
    {
        SpriteBase sprite = GetComponent<SpriteBase>();
        StoryCollectionData collectionData = Res.GetStoryCollectionManager().GetCollection(setId);
        if (Game.GetPlayerStoryCollectionManager().IsCollectedSet(setId))
            sprite.SetTex(collectionData.GetFamehallTexturesData().GetCollectedTexture());
        else
            sprite.SetTex(collectionData.GetFamehallTexturesData().GetNotCollectedTexture());
    }

    private void OnStorySetWasCharged(string sid)
    {
        if (sid == setId)
        {
            Init();
        }
    }

    private void OnTouch(Vector2 pos)
    {
        // The main-camera raycast must hit an object with this tile's name, and an already open
        // story collection panel blocks a second one.
        if (SceneUtils.MainCameraRaycastName(pos) == name)
        {
            if (!Game.GetWindowState().ExistWindow("STORY_COLLECTION_PANEL"))
                StoryCollectionPanel.Create(setId);
        }
    }

    public void DisableElement()
    {
        GetComponent<InputHandler>().RegisterAction(null);
    }

    public void EnableElement()
    {
        GetComponent<InputHandler>().RegisterAction(OnTouch);
    }

    public string GetSetId()
    {
        return setId;
    }
}
