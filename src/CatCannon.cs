/*
 * Launches cats from the cannon toward a point on screen, tracks how high the stack has grown, and
 * shows a reward popup above the last launched cat. The no-argument LaunchCat raises the tutorial
 * flag so the launch gate opens, aims at the screen centre, and then sets the flag to 1. The
 * positional LaunchCat takes a cat from NextCat at the cannon's pose, pushes its rigidbody toward
 * the world point under the input, and schedules UpdateHeight three seconds later. UpdateHeight
 * and UpdateTrunk share maxHeight: the first raises it, and the second uses it to freeze cats near
 * the stack's central axis and then resets it. RewardAnimation is gated by isAnimPlaying, which
 * stays true until EndAnimation runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CatCannon : MonoBehaviour
{
	/// <summary>
	/// Base launch strength, applied to the unit direction before it is scaled by the parent's x
	/// scale and the per-axis factors.
	/// </summary>
	private float launchVelocity = 5.0f;
	private int physicsPace = 10;
	private GameObject cat;
	private NextCat nextCat;
	private StarGenerator starGenerator;
	private bool isAnimPlaying;

	/// <summary>
	/// Highest cat y found so far, kept between calls. UpdateHeight only raises it, and UpdateTrunk
	/// sets it back to zero when it finishes.
	/// </summary>
	float maxHeight;

	int physicsToken;

	[SerializeField] GameObject ameowzing;
	[SerializeField] GameObject good;
	[SerializeField] GameObject rad;

	// Use this for initialization
	void Start ()
	{
		nextCat = FindObjectOfType<NextCat>();
		starGenerator = FindObjectOfType<StarGenerator>();
	}

	public void LaunchCat()
	{
		// Setting the flag to 2 lets the positional overload pass its "greater than 1" gate.
		// Afterwards the flag is always left at 1, whatever it held before.
		GameManager.Instance.gameplayData.tutorialIsDone = 2;

		LaunchCat(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));

		GameManager.Instance.gameplayData.tutorialIsDone = 1;
	}

	public void LaunchCat(Vector3 inputPos)
	{
		// When tutorialIsDone is 0 or 1, nothing happens: no cat is counted, spawned or pushed.
		if(GameManager.Instance.gameplayData.tutorialIsDone > 1)
		{
			GameManager.Instance.roundData.AddCats (1);

			cat = nextCat.GetNextCat (this.transform.position, transform.rotation);
			Rigidbody rb = cat.GetComponent<Rigidbody> ();

			Vector2 originScreen = new Vector2(0, 0);
			Vector2 catStart = new Vector2(transform.position.x, transform.position.z);
			// The depth for ScreenToWorldPoint is the length of the cannon's (x, z) position. For
			// example, a cannon at x=3, z=4 unprojects the input at depth 5.
			inputPos.z = (originScreen - catStart).magnitude; //distance between screen origin and cannon x and z coords
			Vector3 target = Camera.main.ScreenToWorldPoint (inputPos);

			Vector3 diff = (target - gameObject.transform.position);
			// Adding 2 upward before normalizing tilts every shot upward, even when the target is
			// level with the cannon.
			diff.y += 2f;

			diff.Normalize ();
			diff *= launchVelocity * this.transform.parent.localScale.x;
			// The force is the unit direction times 5 times the parent x scale, then scaled by 75
			// horizontally and 100 vertically. A straight-up shot at scale 1 gives a force of (0,
			// 500, 0).
			diff.Scale (new Vector3 (75, 100, 75));
			rb.AddForce (diff);

			// Round types 1 and 2 each increment physicsToken; any other round type leaves it
			// unchanged.
			switch(GameManager.Instance.roundData.roundType)
			{
				case 1:
					physicsToken++;
					break;

				case 2:
					physicsToken++;
					break;
			}
				
			// The height check waits three seconds so the launched cat has time to land first.
			Invoke ("UpdateHeight", 3f);
		}
	}

	void UpdateHeight()
	{
		if(cat != null && starGenerator != null)
		{
			// Stars follow the y position of the most recently launched cat at the moment of the
			// check.
			starGenerator.UpdateStars (cat.transform.position.y);
		}
		GameObject[] catContainer = FindObjectsOfType<GameObject> ();

		//determine the highest currently placed cat
		foreach(GameObject element in catContainer)
		{
			if(element != null)
			{
				if(element.CompareTag ("Cat"))
				{
					// Only cats less than 3 above the current maxHeight count, and the window
					// moves up as maxHeight grows during the loop. With maxHeight 4, a cat at 8 is
					// skipped, but a cat at 6.5 raises maxHeight to 6.5.
					if(element.transform.position.y < maxHeight + 3)
					{
						maxHeight = Math.Max (element.transform.position.y, maxHeight);
					}
				}
			}
		}

		// The camera target sits one unit above the stack. The cast truncates, so a height of 6.9
		// is stored as 6.
		CameraController.Instance.maxHeight = maxHeight + 1;
		GameManager.Instance.roundData.SetHeight ((int)maxHeight);
	}


	IEnumerator UpdateTrunk()
	{
		GameObject[] catContainer = FindObjectsOfType<GameObject>();
		float radius = 1.0f;
		ArrayList trunkLow = new ArrayList();
		ArrayList trunkMid = new ArrayList();
		ArrayList trunkTop = new ArrayList();

		var avgTrunkLow = new Vector2();
		var avgTrunkMid = new Vector2();
		var avgTrunkTop = new Vector2();

		// Below a height of 2, no cats are sorted and all three lists stay empty.
		if(maxHeight >= 2)
		{
			//sort the cats into the low, middle and top thirds of the stack height
			foreach (GameObject element in catContainer)
			{
				if (element != null)
				{
					if (element.CompareTag("Cat"))
					{
						// The bands are [0, 0.33h], (0.33h, 0.66h] and (0.66h, h]. Cats below 0 or
						// above maxHeight fall into none. With h=9, the bands end at 2.97, 5.94
						// and 9.
						if((element.transform.position.y >= 0) && (element.transform.position.y <= 0.33f * maxHeight))
						{
							trunkLow.Add(element);
						}
						

						if((element.transform.position.y > 0.33f * maxHeight) && (element.transform.position.y <= 0.66f * maxHeight))
						{
							trunkMid.Add(element);
						}


						if((element.transform.position.y > 0.66f * maxHeight) && (element.transform.position.y <= maxHeight))
						{
							trunkTop.Add(element);
						}

					}
				}
			}
		} // end if(maxHeight >= 2)


		yield return new WaitForSeconds(1f);

		foreach (GameObject element in trunkLow)
		{
			if(element != null)
			{
				avgTrunkLow.x += element.transform.position.x;
				// In these averages, the Vector2's y holds the world z coordinate.
				avgTrunkLow.y += element.transform.position.z;
			}
		}
		// The divisor is the number of list entries, which includes any entry skipped by the null
		// check above.
		avgTrunkLow.x /= trunkLow.Count;
		avgTrunkLow.y /= trunkLow.Count;

		yield return new WaitForSeconds(1f);

		foreach (GameObject element in trunkMid)
		{
			if(element != null)
			{
				avgTrunkMid.x += element.transform.position.x;
				avgTrunkMid.y += element.transform.position.z;
			}
		}
		avgTrunkMid.x /= trunkMid.Count;
		avgTrunkMid.y /= trunkMid.Count;

		yield return new WaitForSeconds(1f);

		foreach (GameObject element in trunkTop)
		{
			if(element != null)
			{
				avgTrunkTop.x += element.transform.position.x;
				avgTrunkTop.y += element.transform.position.z;
			}
		}
		avgTrunkTop.x /= trunkTop.Count;
		avgTrunkTop.y /= trunkTop.Count;

		// The trunk axis passes through 10%, 50% and 90% of maxHeight, placed over the averaged x
		// and z of the low, middle and top groups.
		var trunkPointBottom = new Vector3(avgTrunkLow.x, maxHeight * 0.1f, avgTrunkLow.y);
		var trunkPointMiddle = new Vector3(avgTrunkMid.x, maxHeight * 0.5f, avgTrunkMid.y);
		var trunkPointTop = new Vector3(avgTrunkTop.x, maxHeight * 0.9f, avgTrunkTop.y);

		yield return new WaitForSeconds(1f);


		//foreach cat in the scene, freeze it if it lies within the radius of the bottom or top trunk segment
		foreach (GameObject element in catContainer)
		{
			if (element != null)
			{
				if (element.CompareTag("Cat"))
				{
					Vector3 catPos = element.transform.position;

					float distanceFromBottomSegment = CalculateCylinderContactPt(trunkPointBottom, trunkPointMiddle, catPos, radius);
					float distanceFromTopSegment = CalculateCylinderContactPt(trunkPointMiddle, trunkPointTop, catPos, radius);

					// Making the body kinematic stops physics from moving the cat any further.
					if (distanceFromBottomSegment < radius || distanceFromTopSegment < radius)
					{
						Rigidbody rigidbody = element.GetComponent<Rigidbody>();
						if (rigidbody != null)
						{
							rigidbody.isKinematic = true;
						}
					}

				}
			}
		}

		// After this reset, the next UpdateHeight starts its window at 0 to 3 and climbs from
		// there.
		maxHeight = 0f;
		yield return new WaitForSeconds(1f);

	}


	/// <summary>
	/// Returns the perpendicular distance from the cat to the infinite line through both caps; the
	/// distance is not clamped to the segment. For caps (0,0,0) and (0,2,0) and a cat at (1,5,0),
	/// the result is 1.
	/// </summary>
	float CalculateCylinderContactPt(Vector3 cylinderCapA, Vector3 cylinderCapB, Vector3 _catPos, float _radius)
	{
		//calculate the distance between the cat and the cylinder's central axis
		Vector3 cylinder = cylinderCapB - cylinderCapA;
		cylinder.Normalize();

		Vector3 rayV = _catPos - cylinderCapA;

		//component of the cat's offset perpendicular to the cylinder axis
		Vector3 leftOver = _catPos - ((Vector3.Dot(cylinder, rayV) * cylinder) + cylinderCapA);

		float distanceToAxis = leftOver.magnitude;

		return distanceToAxis;
	}
		

	float DotProduct(Vector3 a, Vector3 b)
	{
		//generic dot product function
		return (a.x * b.x) + (a.y * b.y) + (a.z * b.z);
	}


	IEnumerator DrawLine(Vector3 _capA, Vector3 _capB)
	{

		Debug.Log("boop?");
		//this is for debugging purposes
		int lifespan = 2000;
		// Draws the line every frame for 2000 frames.
		while (lifespan > 0)
		{
			Debug.DrawLine(_capA, _capB);
			lifespan--;
			yield return null;
		}

	}

	public void RewardAnimation()
	{
		if (!isAnimPlaying)
		{
			// The popup depends on totalScore modulo 20: 5 shows good, 10 shows rad, and 0 shows
			// ameowzing. So 25 shows good, 40 shows ameowzing, and 15 shows nothing.
			if (GameManager.Instance.roundData.totalScore % 20 == 5)
			{
				PlayAnimation(good, 2.0835f);
			}
			else
			if (GameManager.Instance.roundData.totalScore % 20 == 10)
			{
				PlayAnimation(rad, 2.0835f);
			}
			else if (GameManager.Instance.roundData.totalScore % 20 == 0)
			{
				PlayAnimation(ameowzing, 2.0835f);
			}
		}
	}

	private void PlayAnimation(GameObject animObj, float animLength)
	{
		// Blocks further popups until EndAnimation runs, animLength seconds later.
		isAnimPlaying = true;
		GameObject newAnim = Instantiate(animObj);
		Animator animator = newAnim.GetComponent<Animator>();
		// Shrinks the copy's x and y scale by 0.7 each and leaves z unchanged.
		newAnim.transform.localScale += new Vector3(-0.7f, -0.7f, 0f);

		// Places the popup 2 units above the cat from the most recent launch.
		newAnim.transform.position = new Vector3(cat.transform.position.x, cat.transform.position.y + 2f, cat.transform.position.z);
		animator.SetTrigger("Start");
		Destroy(newAnim, animLength);
		Invoke("EndAnimation", animLength);
	}

	private void EndAnimation()
	{
		isAnimPlaying = false;
	}
}
