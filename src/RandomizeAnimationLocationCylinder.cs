/*
 * Places the object on a cylinder of given radius at a random angle and height, turned by the
 * chosen angle. With useCameraFOV, the angle range is limited to the camera's horizontal view,
 * centred on 90 minus the camera's yaw.
 */
using UnityEngine;

public class RandomizeAnimationLocationCylinder : RandomizeAnimationLocation {

	public float radius = 0f;
	public float minHeight = 0f;
	public float maxHeight = 1f;
	public bool useCameraFOV = true;

	protected override void Start () {
		base.Start ();
	}
	
	public override void ChangePosition () {
		if(useCameraFOV && CameraController.Instance.attachedCamera!=null){
			float camFOV = CameraController.Instance.attachedCamera.fieldOfView * Mathf.Deg2Rad;
			// Half the horizontal FOV: vertical 60° at aspect 16/9 gives atan(tan 30° × 1.78) ≈
			// 45.7°, so the range is about ±45.7° around the centre.
			float camLimit = Mathf.Atan(Mathf.Tan(camFOV/2)*CameraController.Instance.attachedCamera.aspect);
			camLimit *= Mathf.Rad2Deg;
			camLimit *= CameraController.Instance.transform.localScale.x;
			rightLimit = -CameraController.Instance.transform.localEulerAngles.y + camLimit + 90;
			leftLimit = -CameraController.Instance.transform.localEulerAngles.y - camLimit + 90;
		}
		// Random.Range accepts the bounds in either order, so right above left still works.
		nextpos = new Vector3(Random.Range(rightLimit, leftLimit), Random.Range(topLimit, botLimit), 0);
		
		Vector3 pos = Vector3.zero;
		float angle = nextpos.x * Mathf.Deg2Rad;
		pos.x = radius * Mathf.Cos(angle);
		pos.y = nextpos.y;
		pos.z = radius * Mathf.Sin(angle);

		transform.localPosition = pos;
		angle = nextpos.x;
		transform.rotation = Quaternion.AngleAxis(-angle + 90, Vector3.up);
	}

	/// <summary>
	/// Without the camera limits, the full circle from 0 to 360 and the min to max height are used.
	/// </summary>
	protected override void setupLimits () {
		topLimit = maxHeight;
		botLimit = minHeight;
		leftLimit = 0;
		rightLimit = 360;
	}
}
