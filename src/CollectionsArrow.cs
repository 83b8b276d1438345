/*
 * Hides this arrow once either collection list has moved up more than 0.1 world units from where
 * it started.
 */
using UnityEngine;

public class CollectionsArrow : MonoBehaviour {
	public GameObject catScroll;
	public GameObject itemScroll;
	private Transform catPos;
	private Transform itemPos;
	private double catStart;
	private double itemStart;

	// Use this for initialization
	void Start () {
		catPos = catScroll.gameObject.transform;
		itemPos = itemScroll.gameObject.transform;
		// Records the starting heights that Update compares against.
		catStart = catPos.position.y;
		itemStart = itemPos.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(catPos.position.y - catStart > 0.1 || itemPos.position.y - itemStart > 0.1)
		{
			gameObject.SetActive(false);
		}
	}
}
