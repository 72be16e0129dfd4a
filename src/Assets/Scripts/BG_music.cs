using UnityEngine;

public class BG_music : MonoBehaviour
{
    public AudioSource BG_Audio;
    // Use this for initialization
    void Start()
    {
        // Replaces any inspector-assigned source with this object's own AudioSource.
        BG_Audio = GetComponent<AudioSource>();
    }
}
