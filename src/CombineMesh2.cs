/*
 * Merges targObj's mesh into thisObj's mesh and then destroys targObj. It moves Face children
 * across, builds a material list with thisObj's materials first, and maps each merged material
 * index to targObj's submeshes that use it. It then moves targObj's vertices into thisObj's local
 * space, appends them, and assigns the result to thisObj's MeshFilter and MeshCollider.
 */
using System.Collections.Generic;
using UnityEngine;

//script that combines two meshes, ideally from those colliding within a defined collider volume

public class CombineMesh2 : MonoBehaviour
{
    //takes the mesh filter of each and combines them into a new mesh on thisObj, then destroys targObj
    public static void CombineMeshes(GameObject thisObj, GameObject targObj)
    {
        //validate components
        if (!ValidateGameObject(thisObj) || !ValidateGameObject(targObj))
        {
            // Returns before changing anything if either object lacks a MeshFilter or a
            // MeshRenderer.
            Debug.LogError("one of the supplied gameObjects was not valid!");
            return;
        }

        //reparent faces to thisObj if the targObj has any faces to reparent
        if (targObj.GetComponentInChildren<Face>() != null)
        {
            Face[] faces = targObj.GetComponentsInChildren<Face>();
            for(int i = 0; i < faces.Length; i++)
            {
                GameObject face = faces[i].gameObject;
                print(face.name);
                // Passing true keeps each face at its current world position and orientation.
                face.transform.SetParent(thisObj.transform, true);
            }
        }

        Dictionary<int, List<int>> combinedSubMeshes = new Dictionary<int, List<int>>();
        List<Material> distinctMaterials = new List<Material>();

        foreach (Material mat in thisObj.GetComponent<MeshRenderer>().sharedMaterials)
        {
            // thisObj's materials are kept in order, including duplicates, so its submesh i still
            // matches material i.
            distinctMaterials.Add(mat);
        }
        foreach (Material mat in targObj.GetComponent<MeshRenderer>().sharedMaterials)
        {
            // Materials from targObj are appended only when the same material is not already in
            // the list.
            if (!distinctMaterials.Contains(mat))
            {
                distinctMaterials.Add(mat);
            }
        }

        var arrayDistinct = distinctMaterials.ToArray();

        //map each distinct material index to the matching submeshes of the other object
        var arrayOther = targObj.GetComponent<MeshRenderer>().sharedMaterials;
        for (int i = 0; i < arrayDistinct.Length; i++)
        {
            for (int j = 0; j < arrayOther.Length; j++)
            {
                // Example: this has [A,B] and targ has [B,C]. The merged list is [A,B,C] and the
                // map is {1:[0], 2:[1]}.
                if (arrayDistinct[i] == arrayOther[j])
                {
                    if (!combinedSubMeshes.ContainsKey(i)) combinedSubMeshes.Add(i, new List<int>());
                    combinedSubMeshes[i].Add(j);
                    print("this: " + i + ", targ: " + j);
                }
            }
        }

        thisObj.GetComponent<MeshRenderer>().sharedMaterials = arrayDistinct;

        Mesh meshThis = thisObj.GetComponent<MeshFilter>().sharedMesh;
        Mesh meshOther = targObj.GetComponent<MeshFilter>().sharedMesh;
            
        Vector3[] verticesOther = meshOther.vertices;

        //basically, this gives us the local non-transformed coordinates of both meshes equally
        Matrix4x4 gatheredTransforms = thisObj.transform.worldToLocalMatrix * targObj.transform.localToWorldMatrix;
        for (int i = 0; i < verticesOther.Length; i++)
        {
            verticesOther[i] = gatheredTransforms.MultiplyPoint3x4(verticesOther[i]);
        }

        Mesh combinedMesh = new Mesh();

        //assimilate meshes by array extension
        combinedMesh.vertices = CombineArrays(meshThis.vertices, verticesOther);
        combinedMesh.tangents = CombineArrays(meshThis.tangents, meshOther.tangents);
        combinedMesh.colors = CombineArrays(meshThis.colors, meshOther.colors);

        //assimilate submeshes
        combinedMesh.subMeshCount = distinctMaterials.Count;

        for (int i = 0; i < distinctMaterials.Count; i++)
        {
			int[] submesh_i;
            // Merged indices beyond thisObj's submesh count are materials only targObj had, so
            // they start with no triangles.
            if (i < meshThis.subMeshCount)
            {
                submesh_i = meshThis.GetTriangles(i);
            }
            else
            {
                submesh_i = new int[0];
            }

            if (combinedSubMeshes.ContainsKey(i))
            {
                int[] temp_array = new int[0];
                // Several target submeshes that share one material are joined into one list.
                foreach (int j in combinedSubMeshes[i]) temp_array = CombineArrays(temp_array, meshOther.GetTriangles(j));
                for (int j = 0; j < temp_array.Length; j++)
                {
                    // Target vertices follow thisObj's vertices in the combined array, so each
                    // index is shifted by that count. With 24 vertices in thisObj, target index 0
                    // becomes 24.
                    temp_array[j] += meshThis.vertices.Length;
                }
                combinedMesh.SetTriangles((CombineArrays(submesh_i, temp_array)), i);
            }
            else
            {
                combinedMesh.SetTriangles(submesh_i, i);
            }
        }
        combinedMesh.RecalculateBounds();
        // Normals are rebuilt from the triangles; the source meshes' normals are not copied.
        combinedMesh.RecalculateNormals();

        combinedMesh.uv = CombineArrays(meshThis.uv, meshOther.uv);

        combinedMesh.name = "combined mesh";

        thisObj.GetComponent<MeshFilter>().mesh = combinedMesh;
        thisObj.GetComponent<MeshCollider>().sharedMesh = combinedMesh;
        //a mesh made by an earlier combine belongs to nothing else now
        if (meshThis.name == "combined mesh") Destroy(meshThis);


        // Destroy takes effect at the end of the frame, after the merged mesh is in place.
        Destroy(targObj);

    }


    /// <summary>
    /// Returns arr1 followed by arr2; for example, [1,2] and [3] give [1,2,3].
    /// </summary>
    public static T[] CombineArrays<T>(T[] arr1, T[] arr2)
    {
        T[] newArray = new T[arr1.Length + arr2.Length];

        arr1.CopyTo(newArray, 0);
        arr2.CopyTo(newArray, arr1.Length);

        return newArray;

    }

    /// <summary>
    /// True only when both a MeshFilter and a MeshRenderer are present.
    /// </summary>
    public static bool ValidateGameObject(GameObject go)
    {
        bool validity = true;
        validity &= (go.GetComponent<MeshFilter>() != null);
        validity &= (go.GetComponent<MeshRenderer>() != null);

        return validity;
    }
}
