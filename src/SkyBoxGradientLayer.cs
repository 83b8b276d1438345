/*
 * Sky layer whose tint follows its height: each camera update maps the layer's rise above its
 * start onto the gradient.
 */
using UnityEngine;

public class SkyBoxGradientLayer : SkyBoxLayer {
    public float maxHeight = 50f;
    public float minHeight;
    public Gradient gradient;
    protected Material mat;

    protected override void Start() {
        base.Start();
        mat = GetComponentInChildren<Renderer>().material;
    }

    public override void setCamInfo(Vector3 pos, Vector3 scale) {
        base.setCamInfo(pos, scale);
        // Example with minHeight 0 and maxHeight 50: a rise of 20 gives 0.4, and any rise past 50
        // clamps to 1.
        double val = Mathf.Max(0f, Mathf.Min(maxHeight - minHeight, transform.localPosition.y - offset.y - minHeight));
        val /= maxHeight - minHeight;
        mat.SetColor("_Tint", gradient.Evaluate((float)val));
    }
}
