/*
 * A scene object for stage 1 of quest MS001, reached after MS001_QUEST's opening chain sets stage
 * 1. A tap shows its image, then a thought panel. Closing the thought logs MS001_REC_4 and sets
 * stage 2, where MS001_QUEST.CompleteStage2 takes over.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(InputHandler))]
[AddComponentMenu("MS/MS001/MS001 Symbol")]
public class MS001_Symbol : MonoBehaviour
{
	void Awake () 
	{
		if(Singleton<MSManager>.GetSingleton().GetStage("MS001") == 1)
		{
			StartCoroutine(CorLight());
            GetComponent<InputHandler>().RegisterAction((pos) => {
                // ExistWindows is tested first, so while it reports a window the raycast is never
                // made and the tap is ignored.
                if (!Game.GetWindowState().ExistWindows() && SceneUtils.PinchCameraRaycastName(pos) == name)
                {
                    MSItemPanel.Create(new MSItemPanel.Data
                    {
                        Tex = TexturesHolder.GetTexture("Textures/MS/MS001_Symbol"),
                        CloseAction = (t) => {
                            Singleton<MSManager>.GetSingleton().ShowMind(new MSPlayerMindPanel.Data
                            {
                                Text = Veltafen.DataResources.Localization.GetText("MS001_4"),
                                CloseAction = (t1) =>
                                {
                                    Game.GetMSJournalManager().AddEntryRecord("MS001", "MS001_REC_4");
                                    Singleton<MSManager>.GetSingleton().SetStage("MS001", 2);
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
	/// Same 10 s wait and 1.5 s light-grey flash as the other MS001 scene objects, with one
	/// material instance per renderer.
	/// </summary>
	IEnumerator CorLight()
	{
		while (true) {
			yield return new WaitForSeconds (10);
			Color oldColor = renderer.material.GetColor("_Color");
			renderer.material.SetColor ("_Color", new Color(.9f, .9f, .9f, 1));
			yield return new WaitForSeconds (1.5f);
			renderer.material.SetColor("_Color", oldColor);
		}
	}
}
