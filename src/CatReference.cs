/*
 * Gives each cat the audio clips and particle prefab of the CatReference on catGameObject, and
 * shares a collision AudioSource and a NextCat reference with it. The first Awake for an object
 * without an AudioSource adds one source that plays a random cat sound and a second one for
 * collisions; later Awakes reuse the collision source stored on catRef. PlayCollisionSFX picks a
 * clip from the collision flags, and PlayCollisionParticles spawns a particle copy tinted from
 * NextCat's colours.
 */
using UnityEngine;

public class CatReference : MonoBehaviour {

    public GameObject catGameObject;
    public AudioClip catCollision;
	public AudioClip stickyCollision;
    public AudioClip boxCollision;
    private AudioSource collisionSource;

    public ParticleSystem collisionParticles;

    private NextCat nextCat;

    private int counter;


    // Use this for initialization
    void Awake () {
        CatReference catRef = catGameObject.GetComponent<CatReference>();
        this.catCollision = catRef.catCollision;
        this.stickyCollision = catRef.stickyCollision;
        this.boxCollision = catRef.boxCollision;
        this.collisionParticles = catRef.collisionParticles;

        // An object that has no AudioSource yet is set up here: one source for a greeting sound
        // and one for collisions.
        if (this.catGameObject.GetComponent<AudioSource>() == null)
        {
            AudioSource newAudioSource = this.catGameObject.AddComponent<AudioSource>();
            newAudioSource.outputAudioMixerGroup = GameManager.VolumeControl.SFX;

            AudioClip[] sounds = Resources.LoadAll<AudioClip>("Sounds/Cat Sounds/");

			// Random.Range with int arguments excludes the upper bound, so every index in the
			// loaded array can be picked.
			newAudioSource.clip = sounds[Random.Range(0, sounds.Length)];

            newAudioSource.Play();

            this.collisionSource = this.catGameObject.AddComponent<AudioSource>();
            this.collisionSource.outputAudioMixerGroup = GameManager.VolumeControl.SFX;
        }
        else
		{
			// This copies catRef's collisionSource, which holds a value only if catRef's own Awake
			// already created it.
			this.collisionSource = catRef.collisionSource;
        }
        if (catRef.nextCat == null)
        {
            // The NextCat lookup is cached on catRef, so later cats that share it skip the scene
            // search.
            catRef.nextCat = FindObjectOfType<NextCat>();
        } 
        nextCat = catRef.nextCat;
	}

    public void PlayCollisionSFX( bool sticky = false, bool cat = true)
	{
        if (this.collisionSource != null)
        {
			AudioClip clip = sticky ? this.stickyCollision : this.catCollision;
            // When cat is false, the box clip wins regardless of sticky. When cat is true, sticky
            // chooses between the sticky and cat clips.
            clip = cat ? clip : this.boxCollision;
            this.collisionSource.PlayOneShot(clip);
        }
    }

    public void PlayCollisionParticles(int colorIndex, Vector3 pos, Vector3 normal)
    {
        ParticleSystem newParticles =  Instantiate(this.collisionParticles);
        // A colorIndex of -1 means white; any other value indexes NextCat.catColors.
        Color col = ( colorIndex == -1 ) ? Color.white : nextCat.catColors[colorIndex];
        newParticles.startColor = col;
		newParticles.transform.position = pos;
        newParticles.transform.forward = normal;
    }
	

}
