/*
 * Gradient sky layer that also spins about its y axis at a random rate chosen once in Start.
 */
using UnityEngine;

public class SkyBoxDecoLayer : SkyBoxGradientLayer {
    public AnimationCurve verticalDrift = AnimationCurve.Linear(0, 0, 1, 0);
    private float deltaRotation;
    [Range(0, 1)]
    public float randomRotation = 0.1f;
    public int evaluationLength = 100;

    protected override void Start() {
        base.Start();
        // With randomRotation 0.1 the base rate lies between -18 and 18. Update scales it by frame
        // time, by 0.1 and by 1 / trackCamera.
        deltaRotation = Random.Range(-180f * randomRotation, 180f * randomRotation);
    }

    // Update is called once per frame
    void Update () {
        float heightRotation = deltaRotation * Time.deltaTime * (1.0f / trackCamera) * 0.1f;
        transform.Rotate(new Vector3(0f, heightRotation, 0));
	}
}
