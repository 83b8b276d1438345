/*
 * Shows GameManager's MostCats count in this object's Text, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MostCats : MonoBehaviour
{
	Text mostCats;

	void Start ()
	{
		mostCats = GetComponent<Text>();
	}

	void Update ()
	{
		mostCats.text = GameManager.Instance.MostCats.ToString();
	}
}
