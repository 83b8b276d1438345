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
        float startedAt, startPosition, timeValue;

        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public AudioMixerGroup outputAudioMixerGroup;

        // Host side: the last clip PlayOneShot was given.
        public AudioClip lastOneShot { get; private set; }

        // Seconds into the clip: where the next Play starts, or where playback is while playing.
        public float time
        {
            get { return isPlaying ? Position : timeValue; }
            set
            {
                if (isPlaying) { startPosition = value; startedAt = Time.time; }
                else timeValue = value;
            }
        }

        float Position { get { return startPosition + (Time.time - startedAt) * Mathf.Abs(pitch); } }

        // From Play until Stop, or until the rest of the clip has passed at this pitch.
        public bool isPlaying
        {
            get { return playing && clip != null && isActiveAndEnabled && Position < clip.length; }
        }

        // Starts the clip from time (then back to 0 for the next Play); nothing without a clip or
        // on a source that is not active and enabled.
        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            playing = true;
            startedAt = Time.time;
            startPosition = timeValue;
            timeValue = 0f;
        }

        public void Stop()
        {
            playing = false;
            timeValue = 0f;
        }

        // Sounds over whatever plays; isPlaying does not count it.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            if (isActiveAndEnabled) lastOneShot = clip;
        }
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
