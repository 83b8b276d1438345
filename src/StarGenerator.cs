/*
 * Spawns stars in horizontal sections 5 units tall, in non-singleplayer rounds only. Start fills
 * up to a height of 20, and each UpdateStars call adds one more section while the given height is
 * within 20 of the top. Each section gets fewer stars than the one before until density reaches
 * GameVars.Stars.minDensity.
 */
using UnityEngine;

public class StarGenerator : MonoBehaviour {
    public GameObject Star;

    private float starDensity;
    private float currentMaxHeight;

    private float sectionHeight = 5f;
    private float smallRadius = 2f;
    private float largeRadius = 5f;
    private float centerConcentration = 0.5f;
    private float startingMaxHeight = 20f;

    // Use this for initialization
    void Start () {
        if (GameManager.Instance.roundData.roundType != RoundType.Singleplayer) {
            starDensity = GameVars.Stars.maxDensity;

            float newHeight = 0f;
            while (newHeight < startingMaxHeight) {
                newHeight = currentMaxHeight + sectionHeight;
                GenerateStars(currentMaxHeight, newHeight);
                currentMaxHeight = newHeight;
            }
        }
    }

    public void UpdateStars(float newHeight) {
        // Adds at most one section per call, however far newHeight has moved.
        if (GameManager.Instance.roundData.roundType != RoundType.Singleplayer && newHeight + startingMaxHeight >= currentMaxHeight) {
            newHeight = currentMaxHeight + sectionHeight;
            GenerateStars(currentMaxHeight, newHeight);
            currentMaxHeight = newHeight;
        }
    }

    public void GenerateStars(float minHeight, float maxHeight) {
        // The count is section height times density, truncated: a density of 2.5 over 5 units
        // gives 12 stars.
        int amtToCreate = (int)((maxHeight - minHeight) * starDensity);
        Vector3 position;
        for (int i = 0; i < amtToCreate; i++) {
            // About half the stars, per centerConcentration, land within ±2 of the center on x and
            // z; the rest land within ±5.
            float radius = (Random.Range(0f,1f) < centerConcentration) ? smallRadius : largeRadius;
            position = new Vector3();
            position.x = Random.Range(-radius, radius);
            position.z = Random.Range(-radius, radius);
            position.y = Random.Range(minHeight, maxHeight);
            GameObject newStar = Instantiate(Star);
            newStar.transform.parent = transform;
            newStar.transform.position = position;
        }

        if (starDensity > GameVars.Stars.minDensity) {
            starDensity -= GameVars.Stars.densityIncrement * (sectionHeight / GameVars.Stars.heightIncrement);
        } else {
            starDensity = GameVars.Stars.minDensity;
        }
    }
}
