/*
 * Plays an assigned video clip with its sound, then loads the scene named 0To1_Info after 56
 * seconds, or as soon as Escape is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;


public class VideoPlay : MonoBehaviour
{
    public RawImage rawImage;
    private VideoPlayer videoPlayer;
    public VideoClip videoClip;
    private VideoSource videoSource;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the game, and so the video, running when the window loses focus.
        Application.runInBackground = true;
        StartCoroutine(playVideo());
    }

    IEnumerator playVideo()
    {
        videoPlayer = GetComponent<VideoPlayer>();
        audioSource = GetComponent<AudioSource>();

        videoPlayer.playOnAwake = false;
        audioSource.playOnAwake = false;
        audioSource.Pause();

        // Routes audio track 0 of the clip through this object's AudioSource, so sound and picture
        // are started together by the two Play calls below.
        videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
        videoPlayer.EnableAudioTrack(0, true);
        videoPlayer.SetTargetAudioSource(0, audioSource);

        videoPlayer.source = VideoSource.VideoClip;
        videoPlayer.clip = videoClip;
        videoPlayer.Prepare();

        WaitForSeconds waitTime = new WaitForSeconds(1);
        while(!videoPlayer.isPrepared)
        {
            yield return waitTime;
            break;

        }

        videoPlayer.Play();
        audioSource.Play();
        Invoke("NextSence", 56F);

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            NextSence();
        }
    }

    void NextSence()
    {
        // Clears the pending 56 s call, so that after an Escape skip the timed load does not run a
        // second time.
        CancelInvoke();

        Application.LoadLevel("0To1_Info");
        
    }
}
