/*
 * A MonoBehaviour whose Start and Update both do nothing.
 */
using UnityEngine;




public class PausedSplash : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
