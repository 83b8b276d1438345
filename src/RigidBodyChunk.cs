/*
 * Groups loose pieces that carry RigidBodyCombine into one physics body. Each added piece loses
 * its own Rigidbody, is reparented under the chunk and counted, and the chunk's mass equals that
 * count. When a chunk is full, the new piece gets a new chunk tied back with a FixedJoint, and
 * touching chunks merge or are jointed by the same rule. Every 250 frames, Update sets drag from
 * the vertical distance to the camera, makes far chunks kinematic and destroys fallen or empty
 * ones; every 1000 frames it prunes duplicate joints. A colorTag of -1 matches any color.
 */
using System.Collections.Generic;
using UnityEngine;

public class RigidBodyChunk : MonoBehaviour {
    public int maxChunkSize = 10;
    /// <summary>
    /// Number of pieces parented here; also used as the Rigidbody mass.
    /// </summary>
    public int currentChunkSize;

    public float dragDeadZone = 10f;
    /// <summary>
    /// About 7.05. With the drag formula in Update, this is reached when the camera is 20 units
    /// beyond the dead zone.
    /// </summary>
    public float kinematicThreshold = Mathf.Atan(2f) * 20f / Mathf.PI;
    public Rigidbody rb = new Rigidbody();

    /// <summary>
    /// Object from the last handled collision, ignored on re-contact until OnCollisionExit clears
    /// it.
    /// </summary>
    private GameObject currentCollidingGo = null;
    private int delay = 0;
    private bool freeze = false;

    /// <summary>
    /// Shared by all chunks and only ever incremented, so each chunk gets a distinct name.
    /// </summary>
    public static int count = 0;

    void Start() {
        count++;
        rb = gameObject.GetComponent<Rigidbody>();
        if (rb == null) {
            rb = gameObject.AddComponent<Rigidbody>();
        }
        name = "Chunk " + count;
    }

    public bool IsOpen() {
        return currentChunkSize < maxChunkSize;
    }

    public bool Add(RigidBodyCombine rbComb) {
        // The result reports only whether there was room; a piece whose rbc is already set is left
        // untouched.
        bool isAdded = IsOpen();
        if (isAdded && rbComb.rbc == null) {
            rbComb.NixRB();
            rbComb.gameObject.transform.SetParent(gameObject.transform);
            rbComb.rbc = this;
            currentChunkSize++;
            if (rb != null) {
                rb = gameObject.GetComponent<Rigidbody>();
                rb.mass = currentChunkSize;
            }
        }
        return isAdded;
    }

    public void FreezeChunk(bool freeze) {
        this.freeze = freeze;
        if (rb != null) {
            rb.isKinematic = freeze;
        }
    }

    public void FreezeChunk() {
        FreezeChunk(true);
    }

    public bool ChunkCanMerge(RigidBodyChunk other) {
        // The test is strictly less than, so chunks of 4 and 6 with a limit of 10 do not merge.
        return currentChunkSize + other.currentChunkSize < maxChunkSize;
    }

    public bool MergeChunks(RigidBodyChunk other) {
        bool merged = ChunkCanMerge(other);
        if (merged) {
            // Children are copied out first because reparenting inside the loop would shift the
            // child indices.
            Transform[] children = new Transform[other.gameObject.transform.childCount];
            for (int i = 0; i < children.Length; i++) {
                children[i] = other.gameObject.transform.GetChild(i);
            }
            for (int i = 0; i < children.Length; i++) {
                children[i].SetParent(gameObject.transform);
                children[i].GetComponent<RigidBodyCombine>().rbc = this;
            }            
            currentChunkSize += other.currentChunkSize;
            rb.mass = currentChunkSize;
            Destroy(other.gameObject);
        }
        return merged;
    }

    // Update is called once per frame
    void Update() {
        if (!freeze && rb != null) {
            delay++;
            // The height check runs once every 250 unfrozen frames.
            if (delay % 250 == 0) {
                if (transform.position.y < -15f || transform.childCount == 0) {
                    Destroy(gameObject);
                } else if (Mathf.Abs(CameraController.Instance.transform.position.y - transform.position.y) >= dragDeadZone) {
                    // Example with dragDeadZone 10: camera 15 above gives atan(0.5) = 0.464, so
                    // drag is about 2.95; camera 30 above gives atan(2), so drag reaches the
                    // kinematic threshold. The signed dead zone makes the result the same below
                    // the camera, and drag approaches 10 as the gap grows.
                    float currDragDeadZone = dragDeadZone;
                    float dist = CameraController.Instance.transform.position.y - transform.position.y;
                    currDragDeadZone *= Mathf.Sign(dist);
                    rb.drag = Mathf.Abs(Mathf.Atan((dist - currDragDeadZone) / 10f)) * 20f / Mathf.PI;
                    rb.isKinematic = rb.drag >= kinematicThreshold;
                }
            }
            if (delay >= 1000) {
                delay = 0;
                OptimizeChunk();
            }
        }
    }

    private void OnCollisionEnter(Collision collision) {
        if (collision.gameObject != currentCollidingGo) {
            RigidBodyCombine newCat = collision.gameObject.GetComponent<RigidBodyCombine>();
            RigidBodyChunk newChunk = collision.gameObject.GetComponent<RigidBodyChunk>();
            if (newCat != null) {
                foreach (ContactPoint point in collision.contacts) {
                    CatReference thisCat = point.thisCollider.gameObject.GetComponent<CatReference>();
                    int thisSticky = thisCat.catGameObject.GetComponent<RigidBodyCombine>().colorTag;

                    int newSticky = newCat.colorTag;

                    // Equal tags, or -1 on either side, make the piece stick.
                    if ((thisSticky == -1 || newSticky == -1 || thisSticky == newSticky)) {
                        // When this chunk is full, a new chunk forms around the piece and is
                        // joined to this body.
                        if (!Add(newCat)) {
                            RigidBodyChunk chunk = RigidBodyChunk.GenerateChunk(newCat);
                            FixedJoint fj = chunk.gameObject.AddComponent<FixedJoint>();
                            fj.connectedBody = rb;
                        }
                        newCat.PlayCollisionSFX(true);
                        thisCat.PlayCollisionParticles(Mathf.Min(thisSticky, newSticky), point.point, point.normal);
                        CameraController.Instance.GetComponentInChildren<CatCannon>().RewardAnimation();
                        break;
                    } else {
                        newCat.PlayCollisionSFX(false);
                    }
                }

            } else if (newChunk != null) {
                foreach (ContactPoint point in collision.contacts) {
                    int thisSticky = point.thisCollider.gameObject.GetComponent<CatReference>().
                        catGameObject.GetComponent<RigidBodyCombine>().colorTag;

                    int newSticky = point.otherCollider.gameObject.GetComponent<CatReference>().
                        catGameObject.GetComponent<RigidBodyCombine>().colorTag;

                    // For chunk against chunk, act only if this side's piece is a wildcard, or the
                    // colors match and this chunk is the lower one, so just one of the pair does
                    // the merge.
                    if (!(thisSticky == -1 || (thisSticky == newSticky && transform.position.y < collision.transform.position.y))) {
                        continue;
                    }
                    if (!MergeChunks(newChunk)) {
                        FixedJoint fj = gameObject.AddComponent<FixedJoint>();
                        fj.connectedBody = newChunk.rb;
                    }
                    break;
                }
            }            
            // Recorded even when nothing stuck, so the object is not reconsidered until contact
            // ends.
            currentCollidingGo = collision.gameObject;
        }
    }

    private void OnCollisionExit(Collision collision) {
        if (collision.gameObject == currentCollidingGo) {
            currentCollidingGo = null;
        }
    }

    /// <summary>
    /// Start runs later on the new chunk, increments count and finds the Rigidbody added here.
    /// </summary>
    public static RigidBodyChunk GenerateChunk(RigidBodyCombine rbComb) {
        GameObject newChunk = new GameObject();
        newChunk.transform.position = rbComb.transform.position;

        RigidBodyChunk rbc = newChunk.AddComponent<RigidBodyChunk>();
        rbc.Add(rbComb);
        rbc.rb = rbc.gameObject.AddComponent<Rigidbody>();
        return rbc;
    }

    private void OptimizeChunk() {
        // Keeps the first FixedJoint to each connected body and destroys any others.
        FixedJoint[] joints = gameObject.GetComponents<FixedJoint>();
        List<Rigidbody> jointedRigidbodies = new List<Rigidbody>();

        foreach (FixedJoint fj in joints) {
            if (!jointedRigidbodies.Contains(fj.connectedBody)) {
                jointedRigidbodies.Add(fj.connectedBody);
            } else {
                Destroy(fj);
            }
        }
    }
}
