// Stand-in for the Unity engine: the state-only components (no drawing, no sound).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool playOnAwake = true;
        [NonSerialized] public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Renderer : Component
    {
        bool enabledState = true;
        public bool enabled { get { return enabledState; } set { enabledState = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public bool flipX;
    }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class RawImage : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    // Four scripts import this namespace; they load scenes with Application.LoadLevel.
    public static class SceneManager { }
}

namespace UnityEngine.Video
{
    public enum VideoAudioOutputMode { None, AudioSource }
    public enum VideoSource { VideoClip, Url }

    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake = true;
        public VideoAudioOutputMode audioOutputMode;
        public VideoSource source;
        public VideoClip clip;
        [NonSerialized] public bool isPrepared, isPlaying;

        /// <summary>
        /// Both calls do nothing in this stub, while Unity enables the track and routes its audio
        /// to the given AudioSource.
        /// </summary>
        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
        /// <summary>
        /// isPrepared is set at once here, while Unity prepares asynchronously and reports the
        /// player as prepared only later.
        /// </summary>
        public void Prepare() { isPrepared = clip != null; }
        public void Play() { isPrepared = clip != null; isPlaying = isPrepared; }
    }
}
