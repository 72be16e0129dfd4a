/*
 * Caches the AudioSource on this object when the scene starts.
 */
using UnityEngine;

public class BossZone_Music : MonoBehaviour {
	public AudioSource BG_Audio;

	void Start () {
		BG_Audio = GetComponent<AudioSource> ();

	}
	
	void Update ()
    {
		
	}
}
