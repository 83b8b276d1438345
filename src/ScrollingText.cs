/*
 * A floating text that fades out over 1.5 s while rising 50 units per second, then destroys
 * itself.
 */
using UnityEngine;

public class ScrollingText : MonoBehaviour
{
	void Start ()
	{
        GetComponent<UnityEngine.UI.Graphic>().CrossFadeAlpha(0f, 1.5f, false);
	}

	void Update ()
	{
        Vector3 temp = transform.position;
        temp.y += (50 * Time.deltaTime );
        transform.position = temp;
        // A new delayed call is queued every frame. The first fires 1.5 s after the first frame,
        // in step with the fade, and destroys the object.
        Invoke("DestroyMe", 1.5f);
	}

    void DestroyMe()
    {
        Destroy(gameObject);
    }
}
