/*
 * Tints the next-cat icon from GameManager's nextColor code each frame and shows the sparkles only
 * for code 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextCatPing : MonoBehaviour
{
    public GameObject sparkles;
	float startScaleX;
	float startScaleY;
	float endScaleX;
	float endScaleY;

	float lerpTime;
    float placeholderZ;
    float placeHolderR;
    float placeHolderG;
    float placeHolderB;

    Image iconImage;


	void Start ()
	{
		startScaleX = transform.localScale.x;
		startScaleY = transform.localScale.y;
		endScaleX = startScaleX + 1;
		endScaleY = startScaleY + 1;
        placeholderZ = transform.localScale.z;
		lerpTime = 0.0f;
        iconImage = gameObject.GetComponent<Image>();
	}


	void Update()
	{
        if (iconImage != null) {
            // Codes outside 0–5 leave the previous tint in place.
            switch (GameManager.Instance.nextColor)
            {
                case 0:
                    iconImage.color = Color.black;
                    break;
                case 1:
                    iconImage.color = Color.cyan;
                    break;
                case 2:
                    iconImage.color = Color.magenta;
                    break;
                case 3:
                    iconImage.color = Color.red;
                    break;
                case 4:
                    iconImage.color = Color.blue;
                    break;
                case 5:
                    iconImage.color = Color.green;
                    break;
            }
            // Sparkles follow the code even when it is outside the switch's cases. This runs only
            // when the object has an Image.
            sparkles.SetActive(GameManager.Instance.nextColor == 0);
        }
    }
}
