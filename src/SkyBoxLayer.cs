/*
 * Base class for parallax sky layers. A layer sits at its starting local position plus the camera
 * position scaled by trackCamera. Child meshes can be moved earlier in the render queue.
 */
using UnityEngine;

public class SkyBoxLayer : MonoBehaviour {
    /// <summary>
    /// A value of 1 moves the layer fully with the camera; 0 keeps it still.
    /// </summary>
    public float trackCamera;
    public int renderOrder = 0;

    protected Vector3 camPos;
    protected Vector3 offset;
    private bool useSharedMat;

    protected virtual void Start() {
        offset = transform.localPosition;
        // A lower renderQueue value draws these meshes before others in the same queue.
        if (renderOrder > 0) {
            MeshRenderer[] childRenderers = GetComponentsInChildren<MeshRenderer>();
            if (childRenderers != null) {
                foreach (MeshRenderer renderer in childRenderers) {
                    if (useSharedMat) {
                        renderer.sharedMaterial.renderQueue -= renderOrder;
                    } else {
                        renderer.material.renderQueue -= renderOrder;
                    }
                }
            }
        }
    }

    public virtual void setCamInfo(Vector3 pos, Vector3 scale) {
        camPos = pos;
        transform.localPosition = offset + camPos * trackCamera;
    }
}
