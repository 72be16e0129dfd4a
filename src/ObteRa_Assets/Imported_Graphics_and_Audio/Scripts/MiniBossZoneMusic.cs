using UnityEngine;

public class MiniBossZoneMusic : MonoBehaviour
{

    public AudioSource BG_Audio;

    // Start is called before the first frame update
    void Start()
    {
        // This replaces any AudioSource set in the Inspector with the one on this object.
        BG_Audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
