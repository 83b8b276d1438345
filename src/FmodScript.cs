/*
 * Drives an FMOD music event from the game state. Start creates the instance and seeds its
 * parameters. On a fresh game (tutorialIsDone 0), it resets the stored mute and volume preferences
 * to unmuted and full volume, copies the preferences into scoreData, and starts playback. Update
 * then pushes lives, camera height, the timer, pause, volume, mute and 3D position every frame,
 * reading volume and mute from scoreData rather than PlayerPrefs. OnDisable stops and releases the
 * music and stops all events on the player bus.
 */
using UnityEngine;
using System;

public class FmodScript : MonoBehaviour {

    Rigidbody cachedRigidbody;
    private int debugParameters = 0;
    private float debugParametersf = 0.0f;
    Timer gameTimer;

    [FMODUnity.EventRef]
    public string GameMusicEvent;
    FMOD.Studio.EventInstance gameMusic;

    // Use this for initialization
    void Start () {

        cachedRigidbody = gameObject.GetComponent<Rigidbody>();

        gameTimer = FindObjectOfType<Timer>();

        gameMusic = FMODUnity.RuntimeManager.CreateInstance(GameMusicEvent);
        gameMusic.setParameterValue("Lives", GameManager.Instance.roundData.lives);
        // Progress is the height of this object's transform, reached through the Camera component
        // it must carry.
        gameMusic.setParameterValue("Progress", GetComponent<Camera>().transform.position.y);
        // The timer is optional; without one, the Time parameter is never set.
        if (this.gameTimer != null)
        {
            gameMusic.setParameterValue("Time", this.gameTimer.time);
        }
        gameMusic.setParameterValue("isPaused", 0);
        // The reset writes the preferences before they are read below, so a new player starts
        // unmuted at volume 1.
        if (GameManager.Instance.gameplayData.tutorialIsDone == 0)
        {
            PlayerPrefs.SetInt("gameMusicMutedPref", 0);
            gameMusic.setParameterValue("isMuted", 0);
        }
        if (GameManager.Instance.gameplayData.tutorialIsDone == 0)
        {
            PlayerPrefs.SetFloat("gameMusicVolumePref", 1);
            gameMusic.setParameterValue("Volume", 1);
        }
        // The values read here are either the reset ones or the stored ones, and they are mirrored
        // into scoreData for Update to use.
        gameMusic.setParameterValue("isMuted", PlayerPrefs.GetInt("gameMusicMutedPref"));
        GameManager.Instance.scoreData.gameMusicMuted = PlayerPrefs.GetInt("gameMusicMutedPref");
        gameMusic.setParameterValue("Volume", PlayerPrefs.GetFloat("gameMusicVolumePref"));
        GameManager.Instance.scoreData.gameMusicVolume = PlayerPrefs.GetFloat("gameMusicVolumePref");
        gameMusic.start();
    }
    

    void OnDisable()
    {
        // The event is stopped immediately before it is released.
        gameMusic.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        StopAllPlayerEvents();
        gameMusic.release();
    }
	
	void SpawnIntoWorld()
    {
    }

    // Update is called once per frame
    void Update () {

        gameMusic.setParameterValue("Lives", GameManager.Instance.roundData.lives);
        gameMusic.setParameterValue("Progress", GetComponent<Camera>().transform.position.y);
        if (this.gameTimer != null)
        {
            gameMusic.setParameterValue("Time", this.gameTimer.time);
        }
        gameMusic.setParameterValue("isPaused", GameManager.Instance.scoreData.gameIsPaused);
        gameMusic.setParameterValue("Volume", GameManager.Instance.scoreData.gameMusicVolume);
        gameMusic.setParameterValue("isMuted", GameManager.Instance.scoreData.gameMusicMuted);
        gameMusic.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(gameObject, cachedRigidbody));
    }
    
    void TakeDamage()
    {
    }

    void ReceiveHealth(bool restoreAll)
    {
    }

    void StopAllPlayerEvents()
    {
        // Stops every event routed through the "bus:/player" bus.
        FMOD.Studio.Bus playerBus = FMODUnity.RuntimeManager.GetBus("bus:/player");
        playerBus.stopAllEvents(FMOD.Studio.STOP_MODE.IMMEDIATE);
    }
}
