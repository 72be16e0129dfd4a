/*
 * Shows the play time on a results screen: hour, minute and second are copied once at Start,
 * Update writes each as two digits into its own text object, and LetDisplay turns on the canvas
 * and audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultDisplayTime : MonoBehaviour
{

    Canvas canvas;
    AudioSource myAudio;

    DontDestroyPlayerSelected getResultData;
    int hour, min, second;
    
    public GameObject playTime;
    public GameObject hourG, minG, secG, centerRight, centerLeft;

    void Start()
    {
        canvas = GetComponent<Canvas>();
        myAudio = GetComponent<AudioSource>();

        getResultData = FindObjectOfType<DontDestroyPlayerSelected>().GetComponent<DontDestroyPlayerSelected>();

        hour = getResultData.hour;
        min = getResultData.min;
        second = getResultData.second;
    }

    void Update()
    {
        // Each part under 10 gets a leading zero, so 1 h 5 min 30 s shows as 01, 05 and 30.
        if (second > 9)
            secG.GetComponent<Text>().text = "" + second;
        else
            secG.GetComponent<Text>().text = "0" + second;

        if (min > 9)
            minG.GetComponent<Text>().text = "" + min;
        else
            minG.GetComponent<Text>().text = "0" + min;

        if (hour > 9)
            hourG.GetComponent<Text>().text = "" + hour;
        else
            hourG.GetComponent<Text>().text = "0" + hour;
    }

        public void LetDisplay()
    {
        canvas.enabled = true;
        myAudio.enabled = true;
    }

}
