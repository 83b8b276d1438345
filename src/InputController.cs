/*
 * Turns pointer events into cat launches and camera moves. The down and up handlers track at most
 * two pointers. A lone pointer released within 0.4 s and 50 pixels of where it went down launches
 * a cat at its position. Each frame, one held pointer pans and rotates the camera and two pointers
 * zoom it, but only once the shared tutorial counter is above zero. A long one-finger drag
 * advances that counter from 1 to 2.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	PointerEventData touch1;
	PointerEventData touch2;
	float touchStartTime;
	
	float touchMovementThreshold = 50f; // The distance in pixels the user can move before it is no longer registered as a tap
	float touchTimeThreshold = 0.4f; // The amount in seconds he user can stop before it is no longer registered as a tap

	/// <summary>
	/// These are static so every instance shares one lookup, made by the first Start that finds
	/// them null.
	/// </summary>
	static CatCannon CatCannon;
	static CameraController CameraController;

	public bool lockTap;
	public bool lockSwipe = true;
	//for cutscenes and such.

	private void Start()
	{
		if (CameraController == null)
		{
			CameraController = FindObjectOfType<CameraController>();
		}
		if (CatCannon == null)
		{
			CatCannon = FindObjectOfType<CatCannon>();
		}
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		if (touch1 != null)
		{
			touch2 = eventData;
			// Zeroing the start time makes Time.time minus touchStartTime large, so the pointer
			// left after a two-finger gesture does not count as a tap when it is released.
			touchStartTime = 0;
		}
		else
		{
			touch1 = eventData;
			touchStartTime = Time.time;
		}
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		if (touch2 != null)
		{
			// If the first pointer lifts, the second takes its place so that one-finger handling
			// continues with it.
			if (eventData == touch1)
			{
				touch1 = touch2;
			}
			touch2 = null;
		}
		else
		{
			if (!lockTap) {
				if (((touch1.position - touch1.pressPosition).magnitude < touchMovementThreshold) && (Time.time - touchStartTime < touchTimeThreshold)) {
					CatCannon.LaunchCat(touch1.position);
				}
			}
			touch1 = null;
		}
	}
	
	void OnDisable()
	{
		touch1 = null;
		touch2 = null;
	}
	
	void Update()
	{
		if (touch1 != null)
		{
			// Calculate our delta depending on platform
			Vector2 delta = touch1.delta;
			
			if (touch2 != null)
			{//Multi-touch
				if (GameManager.Instance.gameplayData.tutorialIsDone > 0) {
				
					if (Application.isMobilePlatform)
					{ // Android
						Vector2 prevTouch1 = touch1.position - touch1.delta;
						Vector2 prevTouch2 = touch2.position - touch2.delta;
						
						float prevDist = Vector2.Distance(prevTouch1, prevTouch2);
						float dist = Vector2.Distance(touch1.position, touch2.position);
						
						// The value is positive when the fingers spread: 200 px apart last frame
						// and 230 px now gives a zoom of 30.
						float zoom = dist - prevDist;
						if (Mathf.Abs(zoom) > 0)
						{
							CameraController.Zoom(zoom);
						}
					}
					else // DEBUG
					{
						// Without real multi-touch, the larger of the two pointer deltas drives
						// the zoom through its vertical component.
						if (touch2.delta.magnitude > delta.magnitude)
						{
							delta =touch2.delta;
						}
						if (Mathf.Abs(delta.y) > 0)
						{
							CameraController.Zoom(delta.y);   		
						}
					}
				}
			}
			else
			{ // One finger touch (aka dragging)
				// Dragging with more than one "touch" doesn't trigger pan and rotation.
				if (delta.magnitude > 0)
				{
					if (GameManager.Instance.gameplayData.tutorialIsDone == 1) {
						// A drag of more than a fifth of the screen width from the press point,
						// over 216 px on a 1080-wide screen, marks this tutorial step done.
						if ((touch1.pressPosition - touch1.position).magnitude > Screen.width * 0.2f) {

							GameManager.Instance.gameplayData.tutorialIsDone = 2;

						}
					}
					if (GameManager.Instance.gameplayData.tutorialIsDone > 0) {

						if (Mathf.Abs(delta.y) > 0)
						{
							// The deltas are negated so the camera moves opposite to the finger.
							CameraController.Pan(delta.y * -1);
						}
						if (Mathf.Abs(delta.x) > 0)
						{
							CameraController.Rotate(delta.x * -1);
						}
					}
				}
			}
		}
	}

	public void setLockTap(bool locked){
		lockTap = locked;
	}
	public void setLockSwipe(bool swiped){
		lockSwipe = swiped;
	}
}
