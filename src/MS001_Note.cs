/*
 * A scene object for stage 8 of quest MS001. While the stage is 8 it blinks and waits for a tap on
 * itself. A tap opens its image. Closing the image opens a note; closing the note logs
 * MS001_REC_11 and opens a thought; closing the thought logs MS001_REC_12 and sets the stage to 9.
 * At any other stage, Awake deactivates the object and its children.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MS/MS001/Note")]
[RequireComponent(typeof(InputHandler))]
public class MS001_Note : MonoBehaviour 
{
	void Awake () 
	{
        if(Singleton<MSManager>.GetSingleton().GetStage("MS001") == 8)
        {
            StartCoroutine(CorLight());
            GetComponent<InputHandler>().RegisterAction((pos) => {
                // The action fires only when the name returned for the tap position equals this
                // GameObject's name, so two scene objects sharing that name would both respond.
                if(SceneUtils.PinchCameraRaycastName(pos) == name)
                {
                    MSItemPanel.Create(new MSItemPanel.Data {
                        Tex = TexturesHolder.GetTexture("Textures/MS/MS001_Note"),
                        CloseAction = (t) => {
                            Singleton<MSManager>.GetSingleton().ShowNote(new NotePanel.Data {
                                Text = Veltafen.DataResources.Localization.GetText("MS001_11"),
                                CloseAction = (t1) => {
                                    Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_11");
                                    Singleton<MSManager>.GetSingleton().ShowMind(new MSPlayerMindPanel.Data {
                                        Text = Veltafen.DataResources.Localization.GetText("MS001_12"),
                                        CloseAction = (s) => {
                                            Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_12");
                                            Singleton<MSManager>.GetSingleton().SetStage("MS001", 9);
                                        }
                                    }, 0f);
                                }
                            }, 0f);
                        }
                    });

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
    /// Blink cycle: wait 10 s, tint light grey (0.9) for 1.5 s, restore the saved colour, repeat.
    /// Flashes therefore start at 10 s, 21.5 s, 33 s and so on. renderer.material gives this
    /// renderer its own material instance, so the tint does not reach other objects that share the
    /// asset.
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
