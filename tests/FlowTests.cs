using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class VideoTests : SceneTest
{
    GameObject Video()
    {
        GameObject go = Make("Video");
        go.AddComponent<VideoPlayer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<VideoPlay>().videoClip = new VideoClip();
        return go;
    }

    [Fact]
    public void IntroVideoPlaysThenLoadsTheFirstInfoPageAfter56Seconds()
    {
        GameObject go = Video();
        Engine.Run(2f);
        Assert.True(go.GetComponent<VideoPlayer>().isPlaying);
        Assert.True(go.GetComponent<AudioSource>().isPlaying);
        Engine.Run(53f);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(2f);
        Assert.Equal("0To1_Info", Application.loadedLevelName);
    }

    [Fact]
    public void EscapeSkipsTheIntroVideo()
    {
        Video();
        Engine.Run(0.5f);
        Tap(KeyCode.Escape);
        Assert.Equal("0To1_Info", Application.loadedLevelName);
    }
}
