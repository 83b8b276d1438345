/*
 * Pulses the tap hint forever: each second it grows by one unit of scale from its starting size
 * while fading from opaque to clear, then snaps back.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTap : MonoBehaviour {

	float startScaleX;
	float startScaleY;
	float endScaleX;
	float endScaleY;
	float lerpTime;
	float placeholderZ;
	float placeHolderR;
	float placeHolderG;
	float placeHolderB;
	Image iconImage;

	void Start () {
		// assign values for lerp
		startScaleX = transform.localScale.x;
		startScaleY = transform.localScale.y;
		endScaleX = startScaleX + 1;
		endScaleY = startScaleY + 1;
		// Keeps the starting z scale so only x and y grow.
		placeholderZ = transform.localScale.z;
		lerpTime = 0;
		iconImage = gameObject.GetComponent<Image>();
	}

	void Update () {
		lerpTime += Time.deltaTime;
		float xScale = Mathf.Lerp (startScaleX, endScaleX, lerpTime);
		float yScale = Mathf.Lerp (startScaleY, endScaleY, lerpTime);
		float alpBlend = Mathf.Lerp (1f, 0f, lerpTime);
		
		transform.localScale = new Vector3 (xScale, yScale, placeholderZ);
		iconImage.color = new Color(1f, 1f, 1f, alpBlend);
		// The reset restarts the pulse; Lerp clamps any overshoot past 1, so the end frame still
		// shows.
		if (lerpTime >= 1f){
			lerpTime = 0;
		}
	}
}
