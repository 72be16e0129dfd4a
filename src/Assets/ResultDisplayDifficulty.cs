/*
 * Shows the chosen difficulty on a results screen, reading difficultyStatus once at Start from
 * DontDestroyPlayerSelected, labelling it each frame and turning on the canvas and audio when
 * LetDisplay is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultDisplayDifficulty : MonoBehaviour
{

    Canvas canvas;
    AudioSource myAudio;

    DontDestroyPlayerSelected getResultData;
    public GameObject difficultyType;
    int difficultyStatus;

    void Start()
    {
        canvas = GetComponent<Canvas>();
        myAudio = GetComponent<AudioSource>();

        getResultData = FindObjectOfType<DontDestroyPlayerSelected>().GetComponent<DontDestroyPlayerSelected>();

        // The value is copied, so later changes on the source object do not show here.
        difficultyStatus = getResultData.difficultyStatus;
    }

    void Update()
    {
        // Maps 0 to 3 onto labels; any other value leaves the text as it is.
        if (difficultyStatus == 0)
            difficultyType.GetComponent<Text>().text = "Easy";
        else if (difficultyStatus == 1)
            difficultyType.GetComponent<Text>().text = "Normal";
        else if (difficultyStatus == 2)
            difficultyType.GetComponent<Text>().text = "God Hand";
        else if (difficultyStatus == 3)
            difficultyType.GetComponent<Text>().text = "Extreme";
    }

        public void LetDisplay()
    {
        canvas.enabled = true;
        myAudio.enabled = true;
    }

}
