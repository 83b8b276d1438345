/*
 * Reveals an intro comic panel by panel, one step per pointer press, and then starts the game.
 * Start looks up each panel by child name under Page1 and Page2, so every named child must exist
 * or Start fails. Each press increments tapTracker, and ShowNextFrame turns on the panels for that
 * count. Presses 1 to 4 fill page one, press 5 swaps to page two, presses 6 and 7 fill it, and
 * press 8 resets the game, shows the loading screen and loads the Game scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class IntroComic : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	/// <summary>
	/// The count is never reset after Start, so presses past 8 match no case and change nothing.
	/// </summary>
	private int tapTracker = 0;
	//page 1 requires 9 gameobjects:
	private GameObject TopLeft1;
	private GameObject TopRight1;
	private GameObject Star1;
	private GameObject MiddleLeft1;
	private GameObject MiddleRight1;
	private GameObject BottomLeft1;
	private GameObject BottomMiddle1;
	private GameObject BottomRight1;
	private GameObject VeryBottom1;
	
	//page2:
	private GameObject TopLeft2;
	private GameObject TopRightDOWN2;
	private GameObject TopRightUP2;
	private GameObject Middle2;
	private GameObject BottomLeft2;
	private GameObject BottomRight2;

	public GameObject Page1;
	public GameObject Page2;
	public GameObject PlayButton;
	public GameObject TutorialTap;

	void Start () {
		
		tapTracker = 0;
		//page one
		TopLeft1 = Page1.transform.Find("TopLeftFrame").gameObject;
		TopRight1 = Page1.transform.Find("TopRightFrame").gameObject;
		Star1 = Page1.transform.Find("Star").gameObject;
		MiddleLeft1 = Page1.transform.Find("MiddleLeftFrame").gameObject;
		MiddleRight1 = Page1.transform.Find("MiddleRightFrame").gameObject;
		BottomLeft1 = Page1.transform.Find("BottomLeftFrame").gameObject;
		BottomMiddle1 = Page1.transform.Find("BottomMiddleFrame").gameObject;
		BottomRight1 = Page1.transform.Find("BottomRightFrame").gameObject;
		VeryBottom1 = Page1.transform.Find("VeryBottomFrame").gameObject;

		//page 2:
		TopLeft2 = Page2.transform.Find("TopLeftFrame").gameObject;
		TopRightDOWN2 = Page2.transform.Find("TopRightLookDown").gameObject;
		TopRightUP2 = Page2.transform.Find("TopRightLookUp").gameObject;
		Middle2 = Page2.transform.Find("MiddleFrame").gameObject;
		BottomLeft2 = Page2.transform.Find("BottomLeftFrame").gameObject;
		BottomRight2 = Page2.transform.Find("BottomRightFrame").gameObject;

	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		tapTracker++;
		ShowNextFrame(tapTracker);

	}
	
	/// <summary>
	/// Required by IPointerUpHandler; releases do nothing here.
	/// </summary>
	public void OnPointerUp(PointerEventData eventData)
	{

	}

	public void ShowNextFrame(int tapNum){

		if (tapNum == 1) {
			
			TopRight1.SetActive (true);
			TutorialTap.SetActive (false);
			// The play button is visible only while page one is shown, from the first press until
			// the fifth.
			PlayButton.SetActive(true);
			
		}
		if (tapNum == 2) {
			
			Star1.SetActive (true);
			MiddleLeft1.SetActive (true);
		}


		if (tapNum == 3) {
			
			MiddleRight1.SetActive (true);
			BottomLeft1.SetActive (true);
			BottomMiddle1.SetActive (true);

		}

		if (tapNum == 4) {
			
			BottomRight1.SetActive (true);
			VeryBottom1.SetActive (true);
			
		}

		if (tapNum == 5) {
			PlayButton.SetActive(false);


			//take away page one, show page two
			Page1.SetActive(false);
			Page2.SetActive(true);
			TopRightDOWN2.SetActive(true);
		}

		if (tapNum == 6) {
	
			TopRightUP2.SetActive (true);
			Middle2.SetActive (true);
			
		}
		if (tapNum == 7) {
			
			BottomLeft2.SetActive (true);
			BottomRight2.SetActive (true);
		}
		if (tapNum == 8) {
			GameManager.Instance.ResetGame();
			UIManager.Instance.ShowLoadingScreen(true);
			SceneManager.LoadScene("Game");
		}

	}
}
