/*
 * Stores an integer arrow id that SetId sets and GetId reads.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour
{
	private int arrowId;
	
	public void SetId(int aid)
	{
		arrowId = aid;
	}
	
	public int GetId()
	{
		return arrowId;
	}
}
