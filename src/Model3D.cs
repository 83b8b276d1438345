/*
 * Spins its GameObject steadily about the Y axis.
 */
using UnityEngine;

public class Model3D : MonoBehaviour {

	private void Start () {
		
	}
	
	private void FixedUpdate () {
		// Turns half a degree each fixed step in local space, regardless of frame rate.
		transform.Rotate(new Vector3(0, 0.5f, 0));
	}
}
