/*
 * Holds the music and sound effect settings beside the GameManager. The static volumes and mute
 * flags are read from PlayerPrefs in Awake, and the saved SFX volume is applied to the mixer there.
 * SetMusicVolume saves the music settings under the keys FmodScript reads and hands them to the
 * score data it passes to the music. SetSFXVolume saves the SFX settings and sets the SFX group's
 * exposed mixer volume in decibels, -80 when muted or at zero.
 */
using UnityEngine;
using UnityEngine.Audio;

public class VolumeControl : MonoBehaviour
{
    public static float musicVolume = 1f;
    public static float sfxVolume = 1f;
    public static bool musicMuted = false;
    public static bool sfxMuted = false;

    public AudioMixerGroup SFX;

    void Awake ()
    {
        musicVolume = PlayerPrefs.GetFloat("gameMusicVolumePref", 1f);
        musicMuted = PlayerPrefs.GetInt("gameMusicMutedPref", 0) == 1;
        sfxVolume = PlayerPrefs.GetFloat("sfxVolumePref", 1f);
        sfxMuted = PlayerPrefs.GetInt("sfxMutedPref", 0) == 1;

        SetSFXVolume(sfxVolume, sfxMuted);
    }

    public void SetMusicVolume (float volume, bool muted)
    {
        musicVolume = volume;
        musicMuted = muted;
        PlayerPrefs.SetFloat("gameMusicVolumePref", volume);
        PlayerPrefs.SetInt("gameMusicMutedPref", muted ? 1 : 0);

        GameManager.Instance.scoreData.gameMusicVolume = volume;
        GameManager.Instance.scoreData.gameMusicMuted = muted ? 1 : 0;
    }

    public void SetSFXVolume (float volume, bool muted)
    {
        sfxVolume = volume;
        sfxMuted = muted;
        PlayerPrefs.SetFloat("sfxVolumePref", volume);
        PlayerPrefs.SetInt("sfxMutedPref", muted ? 1 : 0);

        // 1 is 0 dB and 0.5 about -6 dB; the mixer's floor is -80 dB.
        float decibels = (muted || volume <= 0) ? -80f : Mathf.Max(-80f, 20f * Mathf.Log10(volume));
        SFX.audioMixer.SetFloat("SFXVolume", decibels);
    }
}
