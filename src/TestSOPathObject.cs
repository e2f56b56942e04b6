/*
 * Adds a debug button that moves the assigned object's SOPathObject from a random start to a fixed
 * end point, with a duration argument of 1.
 */
using UnityEngine;

public class TestSOPathObject : MonoBehaviour
{
	Vector3 end = new Vector3(-700, -600, -50);
	public GameObject obj;

	void OnGUI()
	{
		if (GUI.Button(new Rect(10, 10, 200, 30), "SO Path "))
		{			
			var x = Utils.RandBetween(-1024, 1024);
			var y = Utils.RandBetween(-768, 768);
			var start = new Vector3(x, y, -50);
			obj.GetComponent<SOPathObject>().Move(start, end, 1f);
		}
	}
}
