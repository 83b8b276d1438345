/*
 * Checks the pause and settings menus and the audio they drive, through clicks, slides and waits.
 * The sound test follows the toggles and sliders into PlayerPrefs, the SFXVolume mixer parameter
 * and the last FMOD event instance, which it treats as the game music. The menu test builds an
 * extra button at run time and wires it to MenuMotion and FlushFont. It then counts "Flushed Font"
 * lines in the log to see when, and how often, that button's action runs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Sound settings and pause, sliding menus and pressed buttons.
public class SettingsTests : GameTest
{
	[Fact]
	public void SoundSettingsAreStoredAndReachTheMixerAndTheMusic()
	{
		StartGame();
		// Takes the most recently created FMOD instance as the music, and it must already be
		// playing before any menu opens.
		FMOD.Studio.EventInstance music = FMODUnity.RuntimeManager.Instances.Last();
		Assert.True(music.isPlaying);
		Do("click MenuButton", "wait 0.1");
		Assert.Equal(1, music.getParameterValue("isPaused"));
		// The 5.1 second wait lets the menus slide. After it, the settings menu has replaced the
		// pause menu and gameIsPaused reads 0.
		Do("click Settings", "wait 5.1");
		Assert.True(Named("Settings Menu").activeSelf);
		Assert.False(Named("Menu").activeSelf);
		Assert.Equal(0, Game.scoreData.gameIsPaused);

		Do("click MusicToggle", "click SFXToggle", "wait 0.1");
		Assert.True(VolumeControl.musicMuted);
		Assert.Equal(1, PlayerPrefs.GetInt("gameMusicMutedPref"));
		Assert.Equal(1, music.getParameterValue("isMuted"));
		Assert.True(VolumeControl.sfxMuted);
		GameManager.VolumeControl.SFX.audioMixer.GetFloat("SFXVolume", out float decibels);
		// With effects muted, the mixer's SFXVolume must sit at -80 decibels.
		Assert.Equal(-80, decibels);

		// No active VolumeSlider exists, so that step only logs its absence and the steps after it
		// still run. The second SFXToggle click unmutes effects.
		Do("slide MusicSlider 0.25", "slide SFXSlider 0.5", "slide VolumeSlider 1", "click SFXToggle", "wait 0.1");
		Assert.Contains("No active object named VolumeSlider", log.ToString());
		Assert.Equal(0.25f, music.getParameterValue("Volume"));
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("gameMusicVolumePref"));
		GameManager.VolumeControl.SFX.audioMixer.GetFloat("SFXVolume", out decibels);
		// A slider value of 0.5 becomes 20 * log10(0.5), about -6.02 decibels, checked to two
		// decimals.
		Assert.Equal(-6.02f, decibels, 2);
		// Besides volume, the music instance carries game state: lives, the current timer value
		// and a progress value of 4.
		Assert.Equal(9, music.getParameterValue("Lives"));
		Assert.Equal(GameManager.Timer.time, music.getParameterValue("Time"), 1);
		Assert.Equal(4, music.getParameterValue("Progress"));

		Do("click FlushFont", "wait 5.1");
		Assert.Contains("Flushed Font", log.ToString());
		Assert.False(Named("Settings Menu").activeSelf);
	}

	[Fact]
	public void MenusSlideAndAButtonActsOnceItsPanelSlidBack()
	{
		StartGame();
		MenuMotion motion = Named("Menu").GetComponent<MenuMotion>();
		// Made in the test and placed under Menu. Its three persistent listeners clear the dynamic
		// font, hand the button to MenuMotion, then call PlayAnim(false).
		Button stay = new GameObject("Stay", typeof(RectTransform)).AddComponent<Button>();
		stay.transform.SetParent(Named("Menu").transform, false);
		stay.onClick.AddPersistentListener(Named("FlushFontHolder").GetComponent<FlushFont>(), "ClearDynamicFont");
		stay.onClick.AddPersistentListener(motion, "SetButton", stay);
		stay.onClick.AddPersistentListener(motion, "PlayAnim", false);
		Do("click MenuButton", "wait 2.5");
		RectTransform menu = (RectTransform)Named("Menu").transform;
		// Partway through the slide the menu sits between 900 and 1020, and once the slide ends it
		// rests at 1920.
		Assert.InRange(menu.anchoredPosition.y, 900, 1020);
		Do("wait 2.6");
		Assert.Equal(1920, menu.anchoredPosition.y, 0);

		ButtonPressText press = Named("Resume").GetComponent<ButtonPressText>();
		Transform label = Named("ResumeLabel").transform;
		Vector3 rest = label.position;
		// Pressing moves the label 5 units down, and releasing puts it back exactly where it
		// rested.
		press.OnPointerDown(new PointerEventData());
		Assert.Equal(rest.y - 5, label.position.y);
		press.OnPointerUp(new PointerEventData());
		Assert.Equal(rest, label.position);

		Do("click Resume", "wait 2.5");
		Assert.Equal(1, Game.scoreData.gameIsPaused);
		Assert.True(Named("Menu").activeSelf);
		Assert.InRange(menu.anchoredPosition.y, 900, 1020);
		Do("wait 2.6");
		Assert.Equal(0, Game.scoreData.gameIsPaused);
		Assert.False(Named("Menu").activeSelf);

		// A button that leaves its panel open acts once the panel slid back, and so on each click.
		Do("click MenuButton", "wait 5.1", "click Stay", "wait 10.5");
		// After the long wait the font has been flushed exactly once, and the menu sits at 0
		// again.
		Assert.Single(Regex.Matches(log.ToString(), "Flushed Font"));
		Assert.Equal(0, menu.anchoredPosition.y, 0);
		// A second click logs nothing right away. Its flush shows up only after the 5.1 second
		// wait, as the second match.
		Do("click Stay");
		Assert.Single(Regex.Matches(log.ToString(), "Flushed Font"));
		Do("wait 5.1");
		Assert.Equal(2, Regex.Matches(log.ToString(), "Flushed Font").Count);
	}
}
