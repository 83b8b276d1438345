/*
 * Lets two loose pieces start a chunk when they collide. The lower piece acts if it is not yet in
 * a chunk and the colors are compatible (-1 matches any): it creates a RigidBodyChunk around
 * itself, adds the other piece and pushes the chunk. Otherwise it only plays a non-sticky sound,
 * as it also does on hitting objects tagged "Box".
 */
using UnityEngine;

public class RigidBodyCombine : MonoBehaviour {
    public int colorTag;
    public Rigidbody rb;
    public RigidBodyChunk rbc;
    public Shader ogShader;

    private bool hasGlowed = false;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
        ogShader = gameObject.GetComponent<Renderer>().material.shader;

    }

    private void OnCollisionEnter(Collision collision) {
        RigidBodyCombine combine = collision.gameObject.GetComponent<RigidBodyCombine>();
        if (combine != null && rbc == null && rb != null) {          
            // Check if the position is less than the other one
            if (transform.position.y < collision.gameObject.transform.position.y) {
                // Check colors and create chunk
                if (colorTag == combine.colorTag || colorTag == -1 || combine.colorTag == -1) {
                    rbc = RigidBodyChunk.GenerateChunk(this);
                    rbc.Add(combine);

                    // Unity defers Destroy to the end of the frame, so both velocities can still
                    // be read after Add removed the Rigidbodies. Their sum is applied as a single
                    // impulse.
                    Vector3 force = rb.velocity + combine.rb.velocity;
                    rbc.rb.AddForce(force, ForceMode.Impulse);

                    GetComponent<CatReference>().PlayCollisionSFX(true, true);
                    GetComponent<CatReference>().PlayCollisionParticles(Mathf.Min(colorTag, combine.colorTag), collision.contacts[0].point, collision.contacts[0].normal);
                } else {
                    GetComponent<CatReference>().PlayCollisionSFX(false, true);
                }
            }
        } else if (collision.gameObject.CompareTag("Box")) {
            GetComponent<CatReference>().PlayCollisionSFX(false, false);
        }
    }

    public void PlayCollisionSFX(bool sticky=false) {
        GetComponent<CatReference>().PlayCollisionSFX(sticky, true);
    }

    public void NixRB() {
        Destroy(rb);
    }
}
