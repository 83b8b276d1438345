using UnityEngine;
using Xunit;

// J20: objects that enter a CombineVolume are merged by CombineMesh2.
public class CombineMeshTests : GameTest
{
	static GameObject MeshObject(string name, Vector3 position, Material material)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		Mesh mesh = new Mesh();
		mesh.vertices = new[] { Vector3.zero, Vector3.up, Vector3.right };
		mesh.triangles = new[] { 0, 1, 2 };
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>().sharedMaterials = new[] { material };
		go.AddComponent<MeshCollider>();
		return go;
	}

	[Fact]
	public void CombineVolumeMergesMeshesMaterialsAndFacesIntoTheFirstObject()
	{
		Material red = new Material((Shader)null), blue = new Material((Shader)null);
		GameObject first = MeshObject("first", Vector3.zero, red);
		GameObject second = MeshObject("second", new Vector3(2, 0, 0), blue);
		GameObject face = new GameObject("face");
		face.AddComponent<Face>();
		face.transform.SetParent(second.transform);
		CombineVolume volume = new GameObject("volume").AddComponent<CombineVolume>();

		volume.SendMessage("OnTriggerEnter", first.AddComponent<BoxCollider>());
		volume.SendMessage("OnTriggerEnter", second.AddComponent<BoxCollider>());
		EngineHost.Run(0.1f);

		Mesh combined = first.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(6, combined.vertices.Length);
		Assert.Equal(new Vector3(3, 0, 0), combined.vertices[5]);
		Assert.Equal(new[] { red, blue }, first.GetComponent<MeshRenderer>().sharedMaterials);
		Assert.Equal(new[] { 3, 4, 5 }, combined.GetTriangles(1));
		Assert.Same(combined, first.GetComponent<MeshCollider>().sharedMesh);
		Assert.Same(first.transform, face.transform.parent);
		Assert.True(second == null);
	}
}
