/*
 * Squashes and stretches a mesh along its direction of travel. A lagging point chases the
 * Rigidbody position, and the gap between them sets both the direction and the amount of stretch.
 * Each frame, the original vertices and non-collider children are transformed by the matrix from
 * AxisAngle. Once the gap drops below threshold and the wait has passed, the component removes
 * itself.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(MeshFilter))]

public class SquashStretch : MonoBehaviour {
    
    public float scaleFactor = 1.0f;
    public float laggFactor = 0.01f;
    public float damping = 0.02f;
    public float theta = 2.0f;
    public bool stopUnderThreshold = true;
    public bool removeUnderThreshold = true;
    public float threshold = 0.01f;
    public float wait = 1f;
    private Rigidbody rb;
    private Mesh mesh;
    private Vector3[] verts;
    private Vector3[] childPos;
    private Vector3 laggPos;
    private Vector3 laggVel;
    private Vector3 laggAccel;
    /// <summary>
    /// Counts frames up to wait / deltaTime, about wait seconds' worth, before self-removal is
    /// allowed.
    /// </summary>
    private int counter;

    
	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
        mesh = GetComponent<MeshFilter>().mesh;
        // Original vertices, kept so each frame's deformation starts fresh instead of compounding.
        verts = mesh.vertices;

        laggPos = rb.position;
        laggVel = Vector3.zero;
        laggAccel = Vector3.zero;

        childPos = new Vector3[transform.childCount];
        for (int i = 0; i < transform.childCount; i++) {
            childPos[i] = transform.GetChild(i).localPosition;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (counter < wait / Time.deltaTime) {
            counter++;
        }
        Vector3 f = rb.position - laggPos;
        float threshold = this.threshold;
        if (!stopUnderThreshold) {
            // Every magnitude is at least -1, so the mesh always deforms and the component is
            // never removed.
            threshold = -1;
        }
        if (f.magnitude >= threshold) {
            laggAccel = f * (laggFactor / 10f);
            laggVel += (laggAccel) / Mathf.Pow(Time.deltaTime + 1, 2);
            float laggVelMagnitude = laggVel.magnitude;
            // The speed is compressed logarithmically. With theta 2 and damping 0.02, a speed of 1
            // becomes ln 2 × 1.82 × 0.0198 ≈ 0.025.
            laggVelMagnitude = Mathf.Log(laggVelMagnitude + 1) * (theta / Mathf.Log(theta + 1)) * Mathf.Log(damping + 1);                      
            laggVel.Normalize();
            laggVel *= laggVelMagnitude;
            laggPos += laggVel;

            float angle = f.magnitude;

            // Example: a gap of 0.2 at 60 fps gives 0.2 / 1.0167² ≈ 0.193. AxisAngle then
            // stretches by 1.193 along the gap and shrinks the other axes by 1 / 1.193.
            Matrix4x4 m = AxisAngle(f.normalized, (angle * scaleFactor / Mathf.Pow(Time.deltaTime + 1, 2)));
            Vector3[] transformedVertices = new Vector3[verts.Length];
            for (int i = 0; i < verts.Length; i++) {
                transformedVertices[i] = m.MultiplyPoint3x4(verts[i]);                
            }
            for (int i = 0; i < childPos.Length; i++) {
                // Children that have colliders are left in place.
                if (transform.GetChild(i).GetComponent<Collider>()) {
                    continue;
                }
                Vector3 transformedPos = m.MultiplyPoint3x4(childPos[i]);
                transform.GetChild(i).localPosition = transformedPos;
            }
            mesh.vertices = transformedVertices;
        } else if (removeUnderThreshold && counter >= wait / Time.deltaTime) {
            Destroy(this);
        }
    }

    /// <summary>
    /// Builds a local-space matrix that rotates the gap direction onto the object's up axis,
    /// stretches y by 1 + scaleFactor and x and z by its inverse, then rotates back.
    /// </summary>
    Matrix4x4 AxisAngle(Vector3 input, float scaleFactor) {
        Matrix4x4 w2l = transform.worldToLocalMatrix;
        // Clearing the translation column means only the axis direction is converted into local
        // space.
        w2l.SetColumn(3, new Vector4(0, 0, 0, 1));
        Vector3 a = Vector3.Cross(transform.up, input);
        float angle = -Mathf.Acos(Vector3.Dot(input, transform.up));

        a = w2l.MultiplyPoint3x4(a);
        a.Normalize();
        float c = Mathf.Sin(angle / 2);
        Quaternion q = new Quaternion(a.x * c, a.y * c, a.z * c, Mathf.Cos(angle / 2));

        Matrix4x4 rotH = new Matrix4x4();
        float xx = q.x * q.x;
        float xy = q.x * q.y;
        float xz = q.x * q.z;
        float xw = q.x * q.w;
        float yy = q.y * q.y;
        float yz = q.y * q.z;
        float yw = q.y * q.w;
        float zz = q.z * q.z;
        float zw = q.z * q.w;
        rotH.m00 = 1 - 2 * (yy + zz);
        rotH.m01 = 2 * (xy - zw);
        rotH.m02 = 2 * (xz + yw);
        rotH.m10 = 2 * (xy + zw);
        rotH.m11 = 1 - 2 * (xx + zz);
        rotH.m12 = 2 * (yz - xw);
        rotH.m20 = 2 * (xz - yw);
        rotH.m21 = 2 * (yz + xw);
        rotH.m22 = 1 - 2 * (xx + yy);
        rotH.m03 = rotH.m13 = rotH.m23 = rotH.m30 = rotH.m31 = rotH.m32 = 0;
        rotH.m33 = 1;

        scaleFactor += 1;

        Matrix4x4 scale = new Matrix4x4();
        scale.m00 = 1 / scaleFactor;
        scale.m11 = scaleFactor;
        scale.m22 = 1 / scaleFactor;


        return rotH.inverse * scale * rotH;
    }
}
