/*
 * A click makes TotalScore finish its tally at once and hides this object so it can't be clicked
 * again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScoreTallySkipper : MonoBehaviour, IPointerClickHandler {
    private TotalScore totalScore;

    // Use this for initialization
    void Start () {
        totalScore = FindObjectOfType<TotalScore>();
	}

    public void OnPointerClick(PointerEventData eventData) {
        totalScore.UpdateImmediately();
        gameObject.SetActive(false);
    }
}
