/*
 * Binds a volume control to the music or SFX settings. On Awake it shows the stored level on a
 * Slider, or the mute state on a Toggle when there is no Slider. It then reapplies the stored
 * level and mute through GameManager.VolumeControl. While running, it keeps any Toggle in step
 * with the mute flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeUI : MonoBehaviour {
    Slider slider;
    Toggle toggle;

    public bool isMusic = false;

    void Awake()
    {
        slider = GetComponent<Slider>();
        toggle = GetComponent<Toggle>();
        float volume = isMusic ? VolumeControl.musicVolume : VolumeControl.sfxVolume;
        bool volumeMuted = isMusic ? VolumeControl.musicMuted : VolumeControl.sfxMuted;
        // Without a Slider, the object is expected to carry a Toggle. The toggle is on when the
        // sound is not muted.
        if (slider == null)
        {
            toggle.isOn = !volumeMuted;
        }
        else
        {
            slider.value = volume;
        }

        if (isMusic)
        {
            // The same stored values are passed back, so the audio matches the UI from the first
            // frame.
            GameManager.VolumeControl.SetMusicVolume(volume, volumeMuted);
        }
        else
        {
            GameManager.VolumeControl.SetSFXVolume(volume, volumeMuted);
        }
    }

    void Update()
    {
        // The toggle is re-read every frame, so a mute changed elsewhere shows up here.
        if(toggle != null)
        {
            bool volumeMuted = isMusic ? VolumeControl.musicMuted : VolumeControl.sfxMuted;
            toggle.isOn = !volumeMuted;
        }
    }
}
