/*
 * Plain stand-in for the engine's sound components: AudioClip (a name and a length), AudioSource
 * (which clip plays, from where and until when, on the scaled clock; no sound is output) and, in
 * UnityEngine.Audio, AudioMixerGroup with its AudioMixer keeping the values set on it.
 */
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip() : this("", 0f) { }

        // Host side: a clip as an asset file would give it.
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;

        public AudioClip clip;
        public float pitch = 1f;
        public float time;
        public AudioMixerGroup outputAudioMixerGroup;

        // Host side: the last clip PlayOneShot was given.
        public AudioClip lastOneShot { get; private set; }

        // From Play until Stop, or until the rest of the clip (from time) has passed.
        public bool isPlaying { get { return playing && Time.time - startedAt < clip.length - time; } }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() { playing = false; }

        // Sounds over whatever plays; isPlaying does not count it.
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        // False, and 0, for a name never set.
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; private set; }

        // Host side: a group of the given mixer, or of a mixer of its own.
        public AudioMixerGroup(AudioMixer mixer = null) { audioMixer = mixer ?? new AudioMixer(); }
    }
}
