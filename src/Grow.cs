/*
 * Pops an object into view by scaling its x and y from a thousandth of the authored scale up to
 * the full scale, and shrinks it back before deactivating it. Awake records the authored scale
 * once. OnEnable resets the object to the tiny size and schedules width growth at 0.1 s and height
 * growth at 0.13 s. Update eases each axis toward its current target every frame and keeps z
 * unchanged.
 */
using UnityEngine;

public class Grow : MonoBehaviour {

	//have the cat matter pop up from nothing. 
	private bool hasParent = false;

	private float startHeight;
	private float currentHeight;
	private float finalHeight;
	private float startWidth;
	private float currentWidth;
	private float finalWidth;
	private float zPlaceHolder;

	private float startScale = 0.001f;
	private bool expandOut = false;
	private bool expandUp = false;
	private bool shrinkX = false;
	private bool shrinkY = false;

	void Awake(){
		
		finalHeight = gameObject.transform.localScale.y;
		finalWidth = gameObject.transform.localScale.x;
		zPlaceHolder = gameObject.transform.localScale.z;
		startHeight = gameObject.transform.localScale.y * startScale;
		startWidth = gameObject.transform.localScale.x * startScale;
	}
	
	void OnEnable(){

		gameObject.transform.localScale = new Vector3(startWidth, startHeight, zPlaceHolder);
		currentHeight = startHeight;
		currentWidth = startWidth;
		Invoke("ExpandOut", 0.1f);
		Invoke("ExpandUp", 0.13f);

	}
	void ExpandOut(){
		
		shrinkX = false;
		expandOut = true;
	}
	void ExpandUp(){
		
		shrinkY = false;
		expandUp = true;
		
	}
	
	void Update(){
		
		if (expandUp == true) {
			
			// A Lerp factor of deltaTime times 20 closes a fixed share of the remaining gap each
			// frame, about a third at 60 fps, so the size approaches the target without ever
			// exactly reaching it.
			currentHeight = Mathf.Lerp (currentHeight, finalHeight, Time.deltaTime * 20f);
		} else if (shrinkY == true) {
			
			currentHeight = Mathf.Lerp(currentHeight, startHeight, Time.deltaTime * 20f);
		}
		if (expandOut == true) {
			
			currentWidth = Mathf.Lerp (currentWidth, finalWidth, Time.deltaTime * 20f);
		} else if(shrinkX == true){
			
			currentWidth = Mathf.Lerp(currentWidth, startWidth, Time.deltaTime * 20f);
		}
		
		transform.localScale = new Vector3(currentWidth, currentHeight, zPlaceHolder);
		
	}
	
	public void HideMe(bool parent = false){
		hasParent = parent;
		expandOut = false;
		expandUp = false;
		shrinkX = true;
		shrinkY = true;
		Invoke("Disable", 0.1f);
		
	}
	
	void Disable(){
		// When parent is true, the parent object is deactivated instead; either way this runs 0.1
		// s after the shrink starts.
		GameObject obj = (hasParent) ? transform.parent.gameObject : gameObject;
		obj.SetActive(false);
		
	}

}
