using UnityEngine;
using Xunit;

// J20: cats that enter a CombineVolume are merged by CombineMesh2.
public class CombineMeshTests : GameTest
{
	[Fact]
	public void TwoThrownCatsInACombineVolumeEndAsOne()
	{
		StartGame();
		PastTutorial();
		Do("tap 540 960");
		GameObject first = Cats()[0], second = Cats()[1];
		int verticesFirst = first.GetComponent<MeshFilter>().sharedMesh.vertices.Length;
		int verticesSecond = second.GetComponent<MeshFilter>().sharedMesh.vertices.Length;
		Transform face = second.GetComponentInChildren<Face>().transform;
		CombineVolume volume = new GameObject("volume").AddComponent<CombineVolume>();
		Do("wait 0.1");

		volume.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
		volume.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
		Do("wait 7.5");

		Mesh combined = first.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(verticesFirst + verticesSecond, combined.vertices.Length);
		Assert.Same(combined, first.GetComponent<MeshCollider>().sharedMesh);
		Assert.Same(first.transform, face.parent);
		Assert.True(second == null);
		Assert.Single(Cats());
	}
}
