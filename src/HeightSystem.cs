/*
 * Labels the height unit, "m" when GameManager's metric flag is set and "ft" otherwise, once at
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeightSystem : MonoBehaviour
{
    [SerializeField]
    Text height;

    void Start()
    {
        height = GetComponent<Text>();
        if (!GameManager.Instance.metric)
        {
            height.text = "ft";
        }
        else
        {
            height.text = "m";
        }
    }
}
