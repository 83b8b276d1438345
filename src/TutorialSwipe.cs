/*
 * Slides the hint to the right while fading it, one cycle per second, and loops until the gameplay
 * tutorial counter reaches 2, then hides the hint and its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialSwipe : MonoBehaviour {

	float startPosX;
	float startPosY;
	float endPosX;
	float endPosY;

	float lerpTime;
	float placeholderZPos;
	float placeHolderR;
	float placeHolderG;
	float placeHolderB;
	Image iconImage;
	public bool hasSwiped;
	public GameObject swipeText;

	void OnEnable () {
		startPosX = transform.position.x;
		startPosY = transform.position.y;
		// The end x is three times the start, e.g. a start of 100 gives 300; y stays fixed.
		endPosX = startPosX + startPosX * 2;
		endPosY = startPosY;
		iconImage = gameObject.GetComponent<Image>();
		placeholderZPos = transform.position.z;
	}

	void Update () {
		lerpTime += Time.deltaTime;
		float xPos = Mathf.Lerp(startPosX, endPosX, lerpTime);
		float yPos = Mathf.Lerp(startPosY, endPosY, lerpTime);
		// Lerp clamps the time to 0..1, so alpha falls from 3 to 0 and only drops below 1 after
		// two thirds of a cycle.
		float alpBlend = Mathf.Lerp(3f, 0f, lerpTime);
		transform.position = new Vector3(xPos, yPos, placeholderZPos);
		iconImage.color = new Color(1f, 1f, 1f, alpBlend);
		if (lerpTime >= 1f){
			if (GameManager.Instance.gameplayData.tutorialIsDone < 2) {
				lerpTime = 0f;
			}
			else{
				gameObject.SetActive (false);		
				swipeText.SetActive(false);	
			}
		}
	}

	void OnDisable(){
		PlayerPrefs.SetInt("tutorialIsDone", 1);	
	}

}
