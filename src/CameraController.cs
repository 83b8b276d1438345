/*
 * Moves the camera rig at the tower's foot, which holds the camera and the cat cannon. Pan moves
 * the rig up or down between 0 and maxHeight, Rotate turns it about the vertical axis and Zoom
 * changes its uniform scale, smaller as the fingers spread, between minZoom and maxZoom. Deltas
 * are in screen pixels. StartCamShake jolts the attached camera for a moment and puts it back.
 */
using System.Collections;
using UnityEngine;

public class CameraController : MonoBehaviour, IInputTarget
{
    public static CameraController Instance;

    public Camera attachedCamera;
    public float maxHeight = 0f;

    float panSpeed = 0.01f;     // units per pixel
    float rotateSpeed = 0.2f;   // degrees per pixel
    float zoomSpeed = 0.005f;   // scale per pixel
    float minZoom = 0.5f;
    float maxZoom = 2f;

    int shakeSteps = 6;
    float shakeStepTime = 0.05f;
    float shakeAmount = 0.1f;
    bool shaking = false;

    void Awake ()
    {
        Instance = this;
    }

    public void Pan (float delta)
    {
        Vector3 pos = transform.position;
        pos.y = Mathf.Clamp(pos.y + delta * panSpeed, 0, maxHeight);
        transform.position = pos;
    }

    public void Rotate (float delta)
    {
        transform.Rotate(Vector3.up, delta * rotateSpeed);
    }

    public void Zoom (float delta)
    {
        // Spreading the fingers gives a positive delta, which shrinks the rig and brings the view in.
        float scale = Mathf.Clamp(transform.localScale.x - delta * zoomSpeed, minZoom, maxZoom);
        transform.localScale = new Vector3(scale, scale, scale);
    }

    public void StartCamShake ()
    {
        // A shake already running keeps its rest position, so overlapping kills do not move the camera.
        if (!shaking)
        {
            StartCoroutine(CamShake());
        }
    }

    IEnumerator CamShake ()
    {
        shaking = true;
        Transform cam = attachedCamera.transform;
        Vector3 rest = cam.localPosition;
        for (int i = 0; i < shakeSteps; i++)
        {
            cam.localPosition = rest + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shakeAmount;
            yield return new WaitForSeconds(shakeStepTime);
        }
        cam.localPosition = rest;
        shaking = false;
    }
}
