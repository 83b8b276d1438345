/*
 * The tests play rounds through taps, drags, pinches and the host's land, fall and star commands.
 * They then read cats, GameManager round data, the timer, the camera rig and HUD texts, or call
 * InputController directly for press timing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Throwing, height and stars, the camera, sticking, losing a cat, catching a star, the timer,
// the HUD, and the rules they rest on.
public class PlayTests : GameTest
{
	/// <summary>
	/// Relies on Cats() listing the newest cat last.
	/// </summary>
	static GameObject Newest() { return Cats().Last(); }

	[Fact]
	public void ATapThrowsThePreviewedCatWithAnUnlockedSkinTowardTheTap()
	{
		StartGame();
		PastTutorial();
		string shape = Named("NextCat").GetComponent<Image>().sprite.name;
		int color = Game.nextColor;
		Do("tap 100 960");
		GameObject cat = Newest();
		// The thrown prefab is named after the previewed sprite, and it starts at the cannon with
		// a skin material from the list for its colour.
		Assert.Equal(shape + "Cat(Clone)", cat.name);
		Assert.Equal(Object.FindObjectOfType<CatCannon>().transform.position, cat.transform.position);
		Material[] materials = cat.GetComponent<Renderer>().sharedMaterials;
		Assert.Contains(materials[0], Unlockables.CatMaterials.Values[color]);
		Assert.Equal(color, cat.GetComponent<RigidBodyCombine>().colorTag);
		Vector3 right = Camera.main.transform.rotation * Vector3.right;
		// A tap left of centre (x = 100 of 1080) throws against the camera's right axis, and a tap
		// at 980 throws along it.
		Assert.True(Vector3.Dot(cat.GetComponent<Rigidbody>().velocity, right) < 0);
		// Two cats: the tutorial's throw and this tap.
		Assert.Equal(2, Game.roundData.totalCats);
		Do("tap 980 960");
		Assert.True(Vector3.Dot(Newest().GetComponent<Rigidbody>().velocity, right) > 0);
	}

	[Fact]
	public void OnlyAShortStillPressThrows()
	{
		StartGame();
		PastTutorial();
		InputController input = Object.FindObjectOfType<InputController>();
		PointerEventData held = new PointerEventData { position = new Vector2(540, 960), pressPosition = new Vector2(540, 960) };
		// A press held for 0.5 s throws nothing, and neither does a press released 60 px away; the
		// single cat is the tutorial's.
		input.OnPointerDown(held);
		Do("wait 0.5");
		input.OnPointerUp(held);
		PointerEventData moved = new PointerEventData { position = new Vector2(600, 960), pressPosition = new Vector2(540, 960) };
		input.OnPointerDown(moved);
		input.OnPointerUp(moved);
		Assert.Single(Cats());
		// With lockTap set, even a plain tap throws nothing.
		input.lockTap = true;
		Do("tap 540 960");
		Assert.Single(Cats());
	}

	[Fact]
	public void EveryFifteenthCatIsStickyAndAThirdColourEndsTheTutorial()
	{
		StartGame();
		PastTutorial();
		for (int i = 0; i < 25; i++) Do("tap 540 960");
		int[] tags = Cats().Select(c => c.GetComponent<RigidBodyCombine>().colorTag).ToArray();
		// The tutorial cat plus 25 taps makes 26 cats; indexes 10 and 25, which are 15 apart,
		// carry the sticky tag -1, and every other cat has colour 1.
		Assert.Equal(new[] { 10, 25 }, Enumerable.Range(0, tags.Length).Where(i => tags[i] == -1));
		Assert.Equal(2, Game.roundData.GenerateEventDict()["Pre-Continue Shticky Cats"]);
		Assert.All(tags.Where(t => t != -1), t => Assert.Equal(1, t));

		// Reaching height 2 makes the next colour 2, saves tutorialIsDone as 5, and shows the
		// tutorial image with input blocked.
		Game.roundData.SetHeight(2);
		Do("tap 540 960");
		Assert.Equal(2, Game.nextColor);
		Assert.Equal(5, PlayerPrefs.GetInt("tutorialIsDone"));
		Assert.True(Named("TutorialImage").activeSelf);
		Assert.True(UIManager.Instance.BlockInput.activeSelf);
		// The tap during the block throws nothing: 26 + 1 = 27 cats, and time is stopped.
		Do("tap 540 960", "wait 0.6");
		Assert.Equal(27, Cats().Length);
		Assert.Equal(0, Time.timeScale);
		// The block lifts within 2 s even with time stopped; closing the tutorial restores the
		// time scale and the next cat is colour 2.
		Do("wait 2");
		Assert.False(UIManager.Instance.BlockInput.activeSelf);
		Do("click CloseTutorial", "tap 540 960");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Named("TutorialImage").activeSelf);
		Assert.Equal(2, Newest().GetComponent<RigidBodyCombine>().colorTag);
	}

	[Fact]
	public void TheTowerHeightLiftsTheCameraLimitAndMakesStarsAbove()
	{
		StartGame();
		PastTutorial();
		int stars = Object.FindObjectsOfType<Star>().Length;
		// One landing raises the tower to 2; the camera limit becomes 3, the HUD shows "2", and
		// new stars appear, some above y = 20.
		Do("tap 540 960", "land", "wait 3");
		Assert.Equal(2, Game.roundData.totalHeight);
		Assert.Equal(3, CameraController.Instance.maxHeight);
		Assert.Equal("2", TextOf("Height"));
		Assert.True(Object.FindObjectsOfType<Star>().Length > stars);
		Assert.Contains(Object.FindObjectsOfType<Star>(), s => s.transform.position.y > 20);
	}

	[Fact]
	public void DragsPanAndTurnTheCameraAndAPinchZoomsIt()
	{
		StartGame();
		Do("click Throw");
		// Throw sets tutorialIsDone to 1; a vertical drag leaves it, and only the 600 px
		// horizontal drag advances it to 2 and turns the rig to a yaw of 240.
		Assert.Equal(1, Game.gameplayData.tutorialIsDone);
		Do("drag 540 1000 540 900");
		Assert.Equal(1, Game.gameplayData.tutorialIsDone);
		Do("drag 100 900 700 900");
		Assert.Equal(2, Game.gameplayData.tutorialIsDone);
		Transform rig = CameraController.Instance.transform;
		Assert.Equal(360f - 120f, rig.eulerAngles.y, 1);

		CameraController.Instance.maxHeight = 3;
		// A long upward drag stops at the maxHeight of 3, and a 100 px downward drag brings the
		// rig to 2.
		Do("drag 540 1500 540 100");
		Assert.Equal(3, rig.position.y);
		Do("drag 540 1000 540 1100");
		Assert.Equal(2, rig.position.y, 3);
		// A pinch of 200 sets the rig scale to 0.5, and a pinch of -40 then sets it to 0.7.
		Do("pinch 200");
		Assert.Equal(0.5f, rig.localScale.x);
		Do("pinch -40");
		Assert.Equal(0.7f, rig.localScale.x, 3);
	}

	[Fact]
	public void SameColoursStickAndOtherColoursBump()
	{
		StartGame();
		PastTutorial();
		Do("tap 540 960", "land");
		// A same-coloured landing locks the new cat's z rotation with a ConfigurableJoint, parents
		// it to a chunk, and plays CatStick on the first cat's second AudioSource.
		Assert.Equal(ConfigurableJointMotion.Locked, Newest().GetComponent<ConfigurableJoint>().angularZMotion);
		GameObject chunk = Newest().transform.parent.gameObject;
		Assert.NotNull(chunk.GetComponent<RigidBodyChunk>());
		Assert.Equal("CatStick", Cats()[0].GetComponents<AudioSource>()[1].lastOneShot.name);
		Do("tap 540 960", "land", "tap 540 960", "land");
		// No reward plays at four cats; the fifth brings a single "good" Animator fired with
		// Start.
		Assert.Empty(Object.FindObjectsOfType<Animator>());
		Do("tap 540 960", "land");
		Assert.Equal(5, chunk.transform.childCount);
		Animator reward = Object.FindObjectsOfType<Animator>().Single();
		Assert.Equal("good(Clone)", reward.name);
		Assert.Equal(new[] { "Start" }, reward.triggers);

		Do("tap 540 960");
		// Changing the flying cat's colour tag to 3 before it lands makes it bump: it stays
		// unparented, the chunk keeps 5 cats, and CatBump plays.
		Newest().GetComponent<RigidBodyCombine>().colorTag = 3;
		Do("land");
		Assert.Null(Newest().transform.parent);
		Assert.Equal(5, chunk.transform.childCount);
		Assert.Equal("CatBump", Newest().GetComponents<AudioSource>()[1].lastOneShot.name);
	}

	[Fact]
	public void ACatInTheKillVolumeIsLostWithAScreamAShakeAndAMalus()
	{
		StartGame();
		PastTutorial();
		Do("tap 540 960");
		float time = GameManager.Timer.time;
		Vector3 rest = CameraController.Instance.attachedCamera.transform.localPosition;
		// Losing a cat removes it, counts it, plays a scream, shakes the camera, takes 20 s off
		// the timer and shows "-20"; the shake ends within a second.
		Do("fall");
		Assert.Single(Cats());
		Assert.Equal(1, Game.roundData.totalCatsLost);
		Assert.Contains(Object.FindObjectOfType<KillCats>().GetComponents<AudioSource>(), a => a.isPlaying && a.clip.name.StartsWith("scream"));
		Assert.NotEqual(rest, CameraController.Instance.attachedCamera.transform.localPosition);
		Assert.Equal(time - 20, GameManager.Timer.time, 1);
		Assert.Contains(GameManager.Timer.GetComponentsInChildren<Text>(), t => t.text == "-20");
		Do("wait 1");
		Assert.Equal(rest, CameraController.Instance.attachedCamera.transform.localPosition);

		Game.roundData.roundType = RoundType.Singleplayer;
		Game.roundData.lives = 1;
		// In single player with 1 life, a fall leaves 0 lives and the results show after 1.1 s.
		Do("tap 540 960", "fall", "wait 1.1");
		Assert.Equal(0, Game.roundData.lives);
		Assert.True(Named("Results").activeSelf);
	}

	[Fact]
	public void ACaughtStarGivesAStarStardustTimeAndAFlyingIcon()
	{
		StartGame();
		PastTutorial();
		Do("tap 540 960");
		float time = GameManager.Timer.time;
		// A caught star counts one star and adds between 5 and 10 stardust, both to the total and
		// to the round. It adds between 19 and 20 s and puts a flying icon under the UI.
		Do("star");
		Assert.Equal(1, Game.roundData.totalStars);
		Assert.InRange(Game.Stardust, 5, 10);
		Assert.Equal(Game.Stardust, Game.roundData.totalStardust);
		Assert.InRange(GameManager.Timer.time, time + 19, time + 20);
		Assert.Equal(Game.Stardust.ToString(), TextOf("Stardust"));
		Assert.Contains(UIManager.Instance.GetComponentsInChildren<StarCollectAnim>(), a => a.name == "StarCollect(Clone)");

		// Anything but a cat takes a star away.
		Star other = Object.FindObjectOfType<Star>();
		// A collider that is not a cat destroys the star.
		other.SendMessage("OnTriggerEnter", new GameObject("rock").AddComponent<BoxCollider>());
		Do("wait 0.1");
		Assert.True(other == null);
	}

	[Fact]
	public void AStarHighUpPaysMoreUpToTheCap()
	{
		StartGame();
		PastTutorial();
		StarGenerator generator = Object.FindObjectOfType<StarGenerator>();
		// Existing stars are removed so that each "star" command catches the star placed here.
		foreach (Star other in Object.FindObjectsOfType<Star>()) Object.Destroy(other.gameObject);
		foreach (float height in new[] { 95f, 300f })
		{
			GameObject star = Object.Instantiate(generator.Star, new Vector3(0, height, 0), Quaternion.identity);
			Do("tap 540 960", "wait 0.1", "star");
			Assert.True(star == null);
		}
		// Stars at heights 95 and 300 pay 150 together.
		Assert.Equal(50 + 100, Game.Stardust);
	}

	[Fact]
	public void TheTimerRunsPastTheTutorialBeepsAtTheEndAndStopsAtZero()
	{
		StartGame();
		Do("wait 2");
		// The timer stays at 120 during the tutorial and counts down 10 s once it is passed.
		Assert.Equal(120, GameManager.Timer.time);
		PastTutorial();
		Do("wait 10");
		Assert.Equal(110, GameManager.Timer.time, 0);

		// Below about 15 s left, the timer's beep plays.
		GameManager.Timer.time = 15.5f;
		Do("wait 0.2");
		Assert.True(GameManager.Timer.GetComponent<AudioSource>().isPlaying);

		// TimeBonus(-1) takes 130 to 100 and 50 to 40.
		GameManager.Timer.time = 130;
		GameManager.Timer.TimeBonus(-1);
		Assert.Equal(100, GameManager.Timer.time);
		GameManager.Timer.time = 50;
		GameManager.Timer.TimeBonus(-1);
		Assert.Equal(40, GameManager.Timer.time);

		// A large malus stops the timer at 0, and the results appear only after a further second.
		GameManager.Timer.TimeBonus(-100);
		Do("wait 0.1");
		Assert.Equal(0, GameManager.Timer.time);
		Assert.False(Named("Results").activeSelf);
		Do("wait 1");
		Assert.True(Named("Results").activeSelf);
	}

	[Fact]
	public void TheHudFollowsTheRound()
	{
		Host.Start();
		// Metric is set before the scene loads, so the height unit reads "m"; the Cats counter
		// stays hidden.
		Game.metric = true;
		for (int i = 0; i < 8; i++) Do("tap 10 10");
		Do("wait 0.1");
		Assert.Equal("m", TextOf("HeightUnit"));
		Assert.False(Named("Cats").activeSelf);
		PastTutorial();
		Do("tap 540 960", "land", "tap 540 960", "star", "wait 3");
		Game.roundData.lives = 8;
		Do("wait 0.1", "show");
		string shown = log.ToString();
		// Carriage returns are stripped so the checks hold with either line ending, and the added
		// "\n" lets a last line match too.
		Assert.Contains("Canvas/Score: 2\n", shown.Replace("\r", "") + "\n");
		Assert.Contains("Canvas/Score/Height: 2\n", shown.Replace("\r", ""));
		Assert.Contains("Canvas/StarScore: 1\n", shown.Replace("\r", ""));
		Assert.Contains("Canvas/Lives: 8\n", shown.Replace("\r", ""));
		Assert.Contains("Canvas/Stardust: " + Game.Stardust + "\n", shown.Replace("\r", ""));
	}
}
