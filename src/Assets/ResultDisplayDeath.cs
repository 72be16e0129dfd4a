/*
 * Shows the death count on a results screen: the count is copied once at Start, Update writes it
 * each frame, and LetDisplay makes the canvas and audio active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultDisplayDeath : MonoBehaviour
{

    Canvas canvas;
    AudioSource myAudio;

    DontDestroyPlayerSelected getResultData;
    public GameObject deathTime;
    int deathCount;

    void Start()
    {
        canvas = GetComponent<Canvas>();
        myAudio = GetComponent<AudioSource>();

        getResultData = FindObjectOfType<DontDestroyPlayerSelected>().GetComponent<DontDestroyPlayerSelected>();

        deathCount = getResultData.deathCount;
    }

    void Update()
    {
        // Pads to two digits: 7 shows as 07 and 12 as 12.
        if (deathCount > 9)
            deathTime.GetComponent<Text>().text = "" + deathCount;
        else
            deathTime.GetComponent<Text>().text = "0" + deathCount;

    }

    public void LetDisplay()
    {
        canvas.enabled = true;
        myAudio.enabled = true;
    }

}
