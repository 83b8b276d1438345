/*
 * A collectible star in non-singleplayer rounds. It spins in place, grows while any cat collider
 * overlaps its trigger and shrinks back when none do; its sound starts at a point matching how far
 * it has grown. Once it passes twice its start size, it grants a star, a time bonus and
 * height-scaled stardust, starts the UI collect animation and a particle effect, and destroys
 * itself. Start tints its vertex colors by height.
 */
using System.Collections.Generic;
using UnityEngine;

public class Star : MonoBehaviour {
    private int starPoints = 5;
    public Gradient gradient;
    public Gradient shadow;
    public ParticleSystem starCatchEffect;
    public StarCollectAnim starCollectAnim;
    private AudioSource starSound;
    private Vector3 startScale;
    /// <summary>
    /// Number of cat colliders inside the trigger, kept by the enter and exit handlers.
    /// </summary>
    private int catColliderCount = 0;
    private float maxSize = 2.5f;
    private float growSpeed = 1.5f;
    private float shrinkSpeed = 10f;
    private bool hasCollided = false;
    private float rotationSpeed = 10f;
    private float rotationSpeedModifier = 10f;
    /// <summary>
    /// Seconds of fast spinning left after a cat touches the star.
    /// </summary>
    private float collisionCounter = 1f;
    private bool rewarded = false;

    // Use this for initialization
    void Start () {
		if (GameManager.Instance.roundData.roundType == RoundType.Singleplayer) {
            Destroy(gameObject);
        }

        startScale = transform.localScale;
        starSound = GetComponent<AudioSource>();
        // Integer division steps the tint every 10 units: y = 25 gives 2 × 0.05 = 0.1.
        float height = ((int)transform.position.y / 10) * 0.05f;
        Mesh mesh = GetComponentInChildren<MeshFilter>().mesh;
        List<Color32> col = new List<Color32>();
        for (int i = 0; i < mesh.colors32.Length; i++) {
            // The first 20 vertex colors come from shadow and the rest from gradient.
            if (i >= 20) {
                col.Add(gradient.Evaluate(height));
            } else {
                col.Add(shadow.Evaluate(height));
            }
            
        }
        mesh.SetColors(col);
    }

    private void OnTriggerEnter(Collider collider) {
        GameObject cat = GetCatObject(collider);
        bool isCat = cat != null && cat.tag.Equals("Cat");
        // Any non-cat collider entering while no cat overlaps removes the star. GetCatObject
        // returns null for colliders without CatReference.
        if (!isCat && catColliderCount <= 0) {
            Destroy(gameObject);
        } else {
            if (isCat) {
                catColliderCount++;
                hasCollided = true;
                // Example: a star halfway between its start size and full size resumes its clip at
                // half the clip's length.
                if (catColliderCount == 1) {
                    float scaleDifference = (transform.localScale - startScale).magnitude;
                    float maxScaleDifference = (startScale * maxSize - startScale).magnitude;
                    float scalePercent = scaleDifference / maxScaleDifference;

                    starSound.time = starSound.clip.length * scalePercent;
                    starSound.Play();
                }
            }

        }
    }

	private void OnTriggerExit(Collider collider) {
        GameObject cat = GetCatObject(collider);
        if (cat != null && cat.tag.Equals("Cat")) {
            catColliderCount--;
            if (catColliderCount <= 0) {
                starSound.Stop();
            }
        }
    }

    private void OnTriggerStay(Collider collider) { 
        GameObject cat = GetCatObject(collider);
        if (cat != null && cat.tag.Equals("Cat")) { 
        } 
    }

    private GameObject GetCatObject(Collider collider) {
        CatReference catReference = collider.gameObject.GetComponent<CatReference>();
        if (catReference != null) {
            return catReference.catGameObject;
        }
        Debug.LogWarning("Something went wrong!");
        return null; 
    }


    // Update is called once per frame
    void Update () {
        if (Time.timeScale <= 0f) {
            starSound.Stop();
        }
        if (!hasCollided) {
            gameObject.transform.Rotate(new Vector3(0f, 1f, 0f), Time.deltaTime * 10f * rotationSpeed);
        } else {
            // For the first half second the spin runs at 10 times its base speed. After that the
            // multiplier drops by 0.5 each frame until the counter runs out and everything resets.
            if (hasCollided && collisionCounter > 0.5) {
                gameObject.transform.Rotate(new Vector3(0f, 1f, 0f), Time.deltaTime * 10f * (rotationSpeed * rotationSpeedModifier));
                collisionCounter -= Time.deltaTime;
            } else if (hasCollided && collisionCounter > 0f && collisionCounter < 0.5) {
                gameObject.transform.Rotate(new Vector3(0f, 1f, 0f), Time.deltaTime * 10f * (rotationSpeed * rotationSpeedModifier));
                collisionCounter -= Time.deltaTime;
                rotationSpeedModifier -= 0.5f;
            }

            if (collisionCounter <= 0f) {
                hasCollided = false;
                collisionCounter = 1f;
                rotationSpeedModifier = 10f;
            }
        }
        if (catColliderCount <= 0) {
            // Shrinks only while larger than the start scale, snapping to it once within 0.01.
            if (transform.localScale.magnitude - startScale.magnitude > 0f) {
                transform.localScale = Vector3.Lerp(transform.localScale,startScale,shrinkSpeed*(Time.deltaTime));
                if ((transform.localScale - startScale).magnitude < 0.01) {
                    transform.localScale = startScale;
                }
            }
        }
        if (catColliderCount > 0) {
            transform.localScale = Vector3.Lerp(transform.localScale,startScale*maxSize,growSpeed*(Time.deltaTime));
            // With maxSize 2.5, this holds once the scale's length exceeds twice the start length.
            if ((startScale*maxSize).magnitude - transform.localScale.magnitude < .5f*startScale.magnitude) {
                if (!rewarded) {
                    GameManager.Instance.roundData.AddStars(1);
                    if (GameManager.Instance.roundData.roundType != RoundType.Singleplayer) {
                        // The bonus falls by bonusIncrement for each started heightIncrement of
                        // height, with minBonus as the floor. For a heightIncrement of 10, y = 25
                        // gives (25 + 9) / 10 = 3 steps.
                        int bonus = GameVars.Time.maxBonus - (GameVars.Time.bonusIncrement * ((int)(transform.position.y + GameVars.Time.heightIncrement - 1) / (int)GameVars.Time.heightIncrement));
                        bonus = Mathf.Max(bonus, GameVars.Time.minBonus);
                        GameManager.Timer.TimeBonus(bonus);
                    }
                    // Five points per started 10 units: y = 25 gives 5 × 3 = 15.
                    int starVarPoints = starPoints * (((int)transform.position.y + 9) / 10);
                    starVarPoints = Mathf.Min(starVarPoints, 100); // cap at 100
                    GameManager.Instance.roundData.AddStardust(starVarPoints);
                    GameManager.Instance.Stardust += starVarPoints;
                    UIManager.Instance.StarCollect(starCollectAnim, this.transform.position);

                    Instantiate(starCatchEffect, transform.position, Quaternion.identity);
                    Destroy(this.gameObject);

                }
                rewarded = true;
            }       
        }
    }
}
