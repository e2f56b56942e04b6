/*
 * Abstract sound component: subclasses define playback, and volume setting is shared.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
[AddComponentMenu ("Game/Sound/Sound Source")]
public abstract class SoundSource : MonoBehaviour
{
	public abstract void Play ();
	
	public void SetVolume (float v)
	{
		// RequireComponent keeps an AudioSource on this GameObject for this lookup.
		GetComponent<AudioSource> ().volume = v;
	}
}
