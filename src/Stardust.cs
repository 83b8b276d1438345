/*
 * Shows GameManager's stardust total, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stardust : MonoBehaviour
{
    Text stardust;

    void Start ()
    {
        stardust = GetComponent<Text>();
    }

    void Update ()
    {
	    stardust.text = GameManager.Instance.Stardust.ToString();
	}
}
