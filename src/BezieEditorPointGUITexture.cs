/*
 * A draggable editor handle: while the left mouse button is held over its GUITexture, it follows
 * the cursor in viewport coordinates and tells its owning line to refresh.
 */
using UnityEngine;

public class BezieEditorPointGUITexture : MonoBehaviour {

    Bezier2EditorLine controller;

    public void Init(Bezier2EditorLine controller)
    {
        this.controller=controller;
    }

	void Update () {
	    if( Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition))
        {
            transform.position = Camera.main.ScreenToViewportPoint(Input.mousePosition);
	        
            if(controller)
                controller.OnPointPositionChanged();
        }
	}
}
