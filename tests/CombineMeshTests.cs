/*
 * Thrown cats and a plain block are pushed into a CombineVolume by delivering OnTriggerEnter
 * directly. The test then checks the merged mesh, its collider, the reparented face and the
 * removed objects.
 */
using UnityEngine;
using Xunit;

// Cats that enter a CombineVolume are merged by CombineMesh2.
public class CombineMeshTests : GameTest
{
	[Fact]
	public void TwoThrownCatsInACombineVolumeEndAsOne()
	{
		StartGame();
		PastTutorial();
		Do("tap 540 960");
		GameObject first = Cats()[0], second = Cats()[1];
		// The vertex counts are taken before the merge; the combined mesh must hold their sum.
		int verticesFirst = first.GetComponent<MeshFilter>().sharedMesh.vertices.Length;
		int verticesSecond = second.GetComponent<MeshFilter>().sharedMesh.vertices.Length;
		Transform face = second.GetComponentInChildren<Face>().transform;
		CombineVolume volume = new GameObject("volume").AddComponent<CombineVolume>();
		Do("wait 0.1");

		volume.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
		volume.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
		// A 7.5 s wait gives the volume time to merge both cats.
		Do("wait 7.5");

		Mesh combined = first.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(verticesFirst + verticesSecond, combined.vertices.Length);
		Assert.Same(combined, first.GetComponent<MeshCollider>().sharedMesh);
		Assert.Same(first.transform, face.parent);
		// A destroyed engine object compares equal to null, so this shows the second cat was
		// removed.
		Assert.True(second == null);
		Assert.Single(Cats());

		// One material on two submeshes: both submeshes' triangles join it.
		GameObject block = new GameObject("block", typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
		// The block has three vertices and two submeshes of three indices each. Sharing one
		// material, they add 6 triangle indices to the merged mesh.
		Mesh mesh = new Mesh { vertices = new Vector3[3], subMeshCount = 2 };
		mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
		mesh.SetTriangles(new[] { 2, 1, 0 }, 1);
		block.GetComponent<MeshFilter>().sharedMesh = mesh;
		Material stone = new Material(Shader.Find("Standard"));
		block.GetComponent<MeshRenderer>().sharedMaterials = new[] { stone, stone };
		int triangles = combined.triangles.Length;
		volume.SendMessage("OnTriggerEnter", block.GetComponent<Collider>());
		Do("wait 7");
		Assert.True(block == null);
		Assert.Equal(triangles + 6, first.GetComponent<MeshFilter>().sharedMesh.triangles.Length);
	}
}
