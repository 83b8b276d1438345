/*
 * When two objects carrying Sticky collide, welds them with a fully locked ConfigurableJoint if
 * their colors match or this one is a black cat. Non-box objects play a random cat sound when
 * created. Boxes start sticking to any color after 25 seconds.
 */
using UnityEngine;

public class Sticky : MonoBehaviour {
    public bool isBlackCat;
    public bool isBox;

    public Color color;

    private float timer;
	
    private void Awake() {
        if (!isBox) {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.outputAudioMixerGroup = GameManager.VolumeControl.SFX;

            // Loads every clip under the resource folder and picks one at random.
            AudioClip[] clips = Resources.LoadAll<AudioClip>("Sounds/Cat Sounds/");

            int clipnum = Random.Range(0, clips.Length);

            source.clip = clips[clipnum];
            source.Play();
        }
    }
    void Start () {
        timer = 25;
    }

    void Update () {
        timer -= Time.deltaTime;
        // After 25 seconds a box counts as a black cat and joins on any contact.
        if (timer <= 0 && isBox) {
            isBlackCat = true;
        }
	}

    private void OnCollisionEnter(Collision collision) {
        Sticky otherSticky = collision.gameObject.GetComponent<Sticky>();
        if (otherSticky != null) {
            if (otherSticky.color == color || isBlackCat) {
                ConfigurableJoint internalJoint = gameObject.AddComponent<ConfigurableJoint>();

                internalJoint.connectedBody = collision.rigidbody;

                ConfigurableJointMotion motion = ConfigurableJointMotion.Locked;
                internalJoint.xMotion = motion;
                internalJoint.yMotion = motion;
                internalJoint.zMotion = motion;
                internalJoint.angularXMotion = motion;
                internalJoint.angularYMotion = motion;
                internalJoint.angularZMotion = motion;
                // enableCollision keeps the two joined bodies colliding with each other.
                internalJoint.enableCollision = true;

            }
        }
    }

}
