/*
 * Shows the secret result on a results screen: Start copies isSecretComplete once from
 * DontDestroyPlayerSelected, Update writes its label each frame, and LetDisplay reveals the canvas
 * and turns on its audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultDisplayCheat : MonoBehaviour
{

    Canvas canvas;
    AudioSource myAudio;

    DontDestroyPlayerSelected getResultData;
    public GameObject cheatAnswer;
    int isSecretComplete;

    void Start()
    {
        canvas = GetComponent<Canvas>();
        myAudio = GetComponent<AudioSource>();

        getResultData = FindObjectOfType<DontDestroyPlayerSelected>().GetComponent<DontDestroyPlayerSelected>();

        isSecretComplete = getResultData.isSecretComplete;
    }

    void Update()
    {
        // Values other than 0, 1 or 2 leave the text unchanged.
        if (isSecretComplete == 0)
            cheatAnswer.GetComponent<Text>().text = "NO";
        else if (isSecretComplete == 1)
            cheatAnswer.GetComponent<Text>().text = "Life";
        else if (isSecretComplete == 2)
            cheatAnswer.GetComponent<Text>().text = "Life EX";
    }
        public void LetDisplay()
    {
        canvas.enabled = true;
        myAudio.enabled = true;
    }

}
