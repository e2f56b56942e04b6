/*
 * Panel that shows a note text. The accept button and a tap on the back collider both call Hide
 * with CloseAction. Create registers the back-collider tap only in Show's completion callback, so
 * the tap cannot close the panel while it is still opening.
 */
using System;
using Veltafen.DataResources;
using Veltafen.MS;
using UnityEngine;

[AddComponentMenu ("MS/Note Panel")]
public class NotePanel : BasePanel<NotePanel.Data>
{
    public class Data
    {
        public string Text { get; set; }
        public Action<object> CloseAction { get; set; }
    }
	
	[SerializeField] private ControlBase noteText = null;
	public UIButton acceptButton;
	[SerializeField] private BoxCollider backCollider = null;
	
	/// <summary>
	/// Makes the back-collider tap close the panel once, even if more taps arrive while it hides.
	/// </summary>
	bool touched;

	public override string GetPanelName ()
	{
		return "NOTE_PANEL";
	}

	public override void Init (Data initData)
	{
		base.Init (initData);
		noteText.Text = GetPanelData ().Text;
		acceptButton.SetValueChangedDelegate (delegate(IUIObject btn) {
			Hide (GetPanelData ().CloseAction);
			});
	}

	public void InitBackCollider()
	{
		backCollider.GetComponent<InputHandler>().RegisterAction((Vector2 pos)=>{
			// Acts only when the main camera ray at the tap hits an object with the back
			// collider's name.
			if(SceneUtils.MainCameraRaycastName(pos) == backCollider.name && !touched){
				touched = true;
				Hide (GetPanelData ().CloseAction);
			}
		});
	}

    public static void Create (Data d)
    {
        GameObject nObj = ObjectUtils.CreateGameObject (PrefabsHolder.GetNotePanelPrefab (), 0, 120, -60);
        nObj.GetComponent<NotePanel> ().Init (d);
        nObj.GetComponent<NotePanel> ().Show (()=>{
			nObj.GetComponent<NotePanel>().InitBackCollider();
        });
    }
}
