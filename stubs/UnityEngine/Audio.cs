// Stand-in for the Unity engine's audio (AudioSource, AudioClip, UnityEngine.Audio.AudioMixer),
// written from what the game's scripts call. Nothing is heard: a source records each clip it
// plays, in its own list and in Host.Sounds, and a mixer keeps the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        internal readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            StandIn.Host.sounds.Add(clip == null ? "(none)" : clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            StandIn.Host.sounds.Add(clip == null ? "(none)" : clip.name);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
    }
}
