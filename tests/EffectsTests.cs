/*
 * The tests check timed visual effects by waiting fixed spans and reading scale, colour, position
 * and whether an object still exists. They also check the far-chunk physics rules and the chunk
 * merge and join rule by driving RigidBodyChunk directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Tutorial hints, effects, far chunks settling, and the chunk merge rule.
public class EffectsTests : GameTest
{
	[Fact]
	public void TheTapHintPulsesAndTheSwipeHintStaysUntilTheSwipe()
	{
		// Only the host starts here, so the tap hint is checked before the intro's eight taps.
		Host.Start();
		Transform hint = Named("TutorialTap").transform;
		Do("wait 0.5");
		// The precision of 1 compares after rounding to one decimal: after 0.5 s the hint is at
		// scale 1.5 and half alpha.
		Assert.Equal(1.5f, hint.localScale.x, 1);
		Assert.Equal(0.5f, hint.GetComponent<Image>().color.a, 1);
		for (int i = 0; i < 8; i++) Do("tap 10 10");
		Do("click Throw", "wait 2");
		Assert.True(Named("TutorialSwipe").activeSelf);
		// A horizontal drag of 600 px is the swipe that hides both swipe hints.
		Do("drag 100 900 700 900", "wait 1");
		Assert.False(Named("TutorialSwipe").activeSelf);
		Assert.False(Named("SwipeText").activeSelf);
	}

	[Fact]
	public void CatEffectsBlinkSquashCleanUpAndFade()
	{
		StartGame();
		PastTutorial();
		Do("tap 540 960", "land");
		GameObject cat = Cats().Last();
		// After landing, the cat's mesh no longer matches the NextCat bean mesh at vertex 1.
		Assert.NotEqual(Object.FindObjectOfType<NextCat>().BeanCat.GetComponent<MeshFilter>().sharedMesh.vertices[1], cat.GetComponent<MeshFilter>().sharedMesh.vertices[1]);
		Do("tap 540 960");
		GameObject still = Cats().Last();
		// Exactly one collision particle clone exists, tinted with catColors[1], the colour that
		// tutorial-era cats use.
		ParticleSystem bump = Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "CollisionParticles(Clone)");
		Assert.Equal(Object.FindObjectOfType<NextCat>().catColors[1], bump.startColor);
		Do("wait 1.1");
		// Within 1.1 s the particles are destroyed and the still-flying cat has no SquashStretch
		// left.
		Assert.True(bump == null);
		Assert.Null(still.GetComponent<SquashStretch>());
		Do("wait 5");
		// Over 5 s the cat's animation plays at least twice, and its audio sources and
		// CleanAudioSources are gone.
		Assert.True(cat.GetComponentInChildren<Animation>().playCount >= 2);
		Assert.Empty(cat.GetComponents<AudioSource>());
		Assert.Null(cat.GetComponent<CleanAudioSources>());
	}

	[Fact]
	public void HudEffectsRiseFadePulseAndCount()
	{
		StartGame();
		Text scrolling = Named("ScrollingText").GetComponent<Text>();
		float y = scrolling.transform.position.y;
		Do("wait 1");
		// The scrolling text rises 50 units in the first second, fading to between 0.2 and 0.5
		// alpha, and is destroyed by 1.6 s.
		Assert.Equal(y + 50, scrolling.transform.position.y, 0);
		Assert.InRange(scrolling.color.a, 0.2f, 0.5f);
		Do("wait 0.6");
		Assert.True(scrolling == null);

		// A time bonus shows Bonus for less than 0.6 s.
		GameManager.Timer.TimeBonus(5);
		Assert.True(Named("Bonus").activeSelf);
		Do("wait 0.6");
		Assert.False(Named("Bonus").activeSelf);

		// A change of lives pulses the Lives text above 1.2 scale within 0.2 s; it settles back to
		// 1 and black by 2.2 s.
		Game.roundData.lives = 8;
		Do("wait 0.2");
		Assert.True(Named("Lives").transform.localScale.x > 1.2f);
		Do("wait 2");
		Assert.Equal(1, Named("Lives").transform.localScale.x, 1);
		Assert.Equal(Color.black, Named("Lives").GetComponent<Text>().color);

		// The banner reaches its target within 0.5 s and counts up to 40 by 2.5 s, showing "+40"
		// as the gain. It returns to where it started by 3.5 s.
		UIManager.Instance.ShowResults(0);
		Do("wait 0.1");
		StardustBanner banner = Named("StardustBanner").GetComponent<StardustBanner>();
		Vector3 home = banner.transform.position;
		Game.Stardust = 40;
		banner.UpdateStardust();
		Do("wait 0.5");
		Assert.Equal(banner.target.position, banner.transform.position);
		Do("wait 2");
		Assert.Equal("40", TextOf("BannerText"));
		Assert.Equal("+40", TextOf("BannerBonus"));
		Do("wait 1");
		Assert.Equal(home, banner.transform.position);
	}

	[Fact]
	public void PopupsGrowInAndShrinkAway()
	{
		StartGame();
		Game.Stardust = 500;
		Do("click CollectionButton", "click Buy:skin_cyan_socks");
		Transform popup = Named("Buy").transform;
		// The popup opens at 0.001 scale and grows to full size within 0.5 s; confirming shrinks
		// it, and it is hidden 0.15 s later.
		Assert.Equal(0.001f, popup.localScale.x, 3);
		Do("wait 0.5");
		Assert.Equal(1, popup.localScale.x, 2);
		Do("click BuyConfirm", "wait 0.05");
		Assert.True(popup.localScale.x < 1);
		Do("wait 0.1");
		Assert.False(Named("BuyPopup").activeSelf);
	}

	[Fact]
	public void TheSkyFollowsTheCameraAndTheDecorationStaysInView()
	{
		StartGame();
		Transform comet = Named("Comet").transform;
		Vector3 p = comet.localPosition;
		// The comet sits 15 units from its parent horizontally, between 5 and 30 up, and within
		// 18.5 degrees of the +z direction.
		Assert.Equal(15, new Vector2(p.x, p.z).magnitude, 3);
		Assert.InRange(p.y, 5, 30);
		Assert.InRange(Mathf.Atan2(p.z, p.x) * Mathf.Rad2Deg, 90 - 18.5f, 90 + 18.5f);
		// The yaw is (450 - angle) % 360; for example, an angle of 90 degrees gives 360 % 360 = 0.
		Assert.Equal((450 - Mathf.Atan2(p.z, p.x) * Mathf.Rad2Deg) % 360, comet.eulerAngles.y, 2);

		// With the camera at y = 20, the stars are expected at local y = 18, the gradient tint at
		// 20% toward black, and the clouds at render queue 1999.
		CameraController.Instance.transform.position = new Vector3(0, 20, 0);
		Do("wait 0.1");
		Assert.Equal(18, Named("Stars").transform.localPosition.y, 3);
		Assert.Equal(Color.Lerp(Color.cyan, Color.black, 0.2f), Named("Gradient").GetComponent<Renderer>().material.GetColor("_Tint"));
		Assert.Equal(1999, Named("Clouds").GetComponent<Renderer>().material.renderQueue);
	}

	// A chunk of two cats, made by landing one on the other.
	static RigidBodyChunk Chunk()
	{
		// One tap and a landing put a second cat of the same colour onto the first, so the newest
		// cat's parent is their chunk.
		Do("tap 540 960", "land");
		return Cats().Last().transform.parent.GetComponent<RigidBodyChunk>();
	}

	[Fact]
	public void FarChunksDragThenStopAndDropDuplicateJoints()
	{
		StartGame();
		PastTutorial();
		RigidBodyChunk chunk = Chunk();
		Rigidbody other = new GameObject("other").AddComponent<Rigidbody>();
		// The chunk gets three joints, two to the same body and one to its own rigidbody; after
		// the far phase, two are left.
		for (int i = 0; i < 2; i++) chunk.gameObject.AddComponent<FixedJoint>().connectedBody = other;
		chunk.gameObject.AddComponent<FixedJoint>().connectedBody = chunk.rb;
		CameraController.Instance.transform.position = new Vector3(0, 30, 0);
		// 250 frames at 60 fps with the camera at y = 30.
		EngineHost.Run(250 / 60f);
		// The expected drag is atan(1.9) * 20 / pi, about 6.9, while the chunk is not yet
		// kinematic.
		Assert.Equal(Mathf.Atan((29 - 10) / 10f) * 20 / Mathf.PI, chunk.rb.drag, 1);
		Assert.False(chunk.rb.isKinematic);
		CameraController.Instance.transform.position = new Vector3(0, 45, 0);
		// With the camera at y = 45, a further 750 frames make the chunk kinematic.
		EngineHost.Run(750 / 60f);
		Assert.True(chunk.rb.isKinematic);
		Assert.Equal(2, chunk.GetComponents<FixedJoint>().Length);
	}

	[Fact]
	public void ChunksOfOneColourMergeAndFullOnesAreJoined()
	{
		StartGame();
		PastTutorial();
		RigidBodyChunk lower = Chunk();
		Do("tap 540 960", "tap 540 960");
		GameObject[] cats = Cats();
		RigidBodyChunk upper = RigidBodyChunk.GenerateChunk(cats[cats.Length - 2].GetComponent<RigidBodyCombine>());
		upper.Add(cats[cats.Length - 1].GetComponent<RigidBodyCombine>());
		upper.transform.position = lower.transform.position + Vector3.up * 3;
		// Two contact points: the chunks still merge, or are joined, once.
		ContactPoint contact = new ContactPoint { thisCollider = lower.GetComponentInChildren<Collider>(), otherCollider = upper.GetComponentInChildren<Collider>() };
		// The same contact listed twice must still cause a single merge.
		Collision touch = new Collision { gameObject = upper.gameObject, contacts = new[] { contact, contact } };
		lower.SendMessage("OnCollisionEnter", touch);
		Do("wait 0.1");
		Assert.True(upper == null);
		// Two cats in lower and two in upper merge into one chunk of 4, and upper is destroyed.
		Assert.Equal(4, lower.currentChunkSize);
		Assert.Equal(4, lower.transform.childCount);

		Do("tap 540 960");
		RigidBodyChunk big = RigidBodyChunk.GenerateChunk(Cats().Last().GetComponent<RigidBodyCombine>());
		// A chunk whose size is set to 7 is joined to lower by one FixedJoint instead of being
		// merged.
		big.currentChunkSize = 7;
		big.transform.position = lower.transform.position + Vector3.up * 3;
		Do("wait 0.1");
		touch.gameObject = big.gameObject;
		touch.contacts[0].otherCollider = touch.contacts[1].otherCollider = big.GetComponentInChildren<Collider>();
		// An empty Collision must be ignored without error before the real touch arrives.
		lower.SendMessage("OnCollisionEnter", new Collision());
		lower.SendMessage("OnCollisionEnter", touch);
		Assert.Same(big.rb, lower.GetComponents<FixedJoint>().Single().connectedBody);
	}
}
