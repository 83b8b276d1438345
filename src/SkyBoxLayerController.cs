/*
 * Each frame, passes the camera's position and scale to every SkyBoxLayer found under this object
 * in Start, which drives their parallax and tint.
 */
using UnityEngine;

public class SkyBoxLayerController : MonoBehaviour {
    private Vector3 camPos;
    private Vector3 camScale = Vector3.one;
    private SkyBoxLayer[] layers;

    // Use this for initialization
    void Start () {
        layers = GetComponentsInChildren<SkyBoxLayer>();	
	}
	
	// Update is called once per frame
	void Update () {
        camPos = CameraController.Instance.transform.position;
        camScale = CameraController.Instance.transform.localScale;
        foreach (SkyBoxLayer layer in layers) {
            layer.setCamInfo(camPos, camScale);
        }
	}
}
