/*
 * A scene object for stage 5 of quest MS001. When tapped, it shows its image and then a thought
 * panel. Closing the thought logs MS001_REC_8 and moves the quest to stage 6. The stage is read
 * once in Awake, so at any other stage the object and its children are switched off until the
 * scene loads again.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(InputHandler))]
[AddComponentMenu("MS/MS001/Ampul")]
public class MS001_Ampul : MonoBehaviour
{
    void Awake()
    {
        if(Singleton<MSManager>.GetSingleton().GetStage("MS001") == 5)
        {
            StartCoroutine(CorLight());
            GetComponent<InputHandler>().RegisterAction((pos) => {
                if(SceneUtils.PinchCameraRaycastName(pos) == name)
                {
                    MSItemPanel.Create(new MSItemPanel.Data {
                        Tex = TexturesHolder.GetTexture("Textures/MS/MS001_Ampul"),
                        CloseAction = (t) => {
                            Singleton<MSManager>.GetSingleton().ShowMind(new MSPlayerMindPanel.Data {
                                Text = Veltafen.DataResources.Localization.GetText("MS001_8"),
                                CloseAction = (s) => {
                                    Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_8");
                                    Singleton<MSManager>.GetSingleton().SetStage("MS001", 6);
                                }
                            }, 0f);
                        }
                    });

                    // The blink stops and the object is destroyed at tap time, before any panel
                    // closes. The close callbacks touch only singletons and Game, so they still
                    // run after this component is gone.
                    StopAllCoroutines();
                    Destroy(gameObject);
                }
            });
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Runs until StopAllCoroutines or destruction ends it. If that happens mid-flash, the saved
    /// colour is never put back.
    /// </summary>
    IEnumerator CorLight()
    {
        while (true) {
            yield return new WaitForSeconds(10);
            Color oldColor = renderer.material.GetColor("_Color");
            renderer.material.SetColor("_Color", new Color(.9f, .9f, .9f, 1));
            yield return new WaitForSeconds(1.5f);
            renderer.material.SetColor("_Color", oldColor);
        }
    }
}
