/*
 * Shows GameManager's MostStars value once at Start; later changes aren't displayed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MostStars : MonoBehaviour
{
	Text mostStars;

	void Start ()
	{
		mostStars = GetComponent<Text>();
		mostStars.text = GameManager.Instance.MostStars.ToString();
	}
}
