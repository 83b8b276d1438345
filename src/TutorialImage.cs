/*
 * While shown, blocks input for 2.5 real seconds and freezes game time after 0.5 seconds.
 */
using UnityEngine;

public class TutorialImage : MonoBehaviour {
    private float timer;

    void OnEnable() {
        UIManager.Instance.BlockInput.SetActive(true);
        timer = 2.5f;
        Invoke("StopTime", 0.5f);
    }
	
	void Update () {
        // Unscaled time keeps the countdown running after timeScale becomes 0.
        timer -= Time.unscaledDeltaTime;
        if (timer <= 0f) {
            UIManager.Instance.BlockInput.SetActive(false);
        }
	}

    private void StopTime() {
        Time.timeScale = 0f;
    }
}
