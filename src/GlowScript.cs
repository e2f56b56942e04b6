using UnityEngine;

public class GlowScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The TRS of zero offset, identity rotation and unit scale is the identity, so m equals
		// projection times view times model. That takes this object's local space to clip space.
		Matrix4x4 m = 
			Matrix4x4.TRS(new Vector3(0,0,0), 
			              Quaternion.identity,
			              new Vector3(1,1,1))
			* Camera.main.projectionMatrix
			* Camera.main.worldToCameraMatrix
			* transform.localToWorldMatrix;
		// This runs every frame so the matrix follows both camera and object movement.
		renderer.material.SetMatrix("ViewIXf", m);
	}
}
