/*
 * The game's two scenes, "Intro" and "Game", built in code as the engine would load them from its
 * scene files: the objects with the game's scripts, their fields and the buttons' persistent
 * listeners. Art is a blank placeholder. Each builder makes its root objects inactive, fills them,
 * then turns them on, so Awake and OnEnable run once the scene is whole, as in the engine.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the scene under construction in two static fields, so only one scene can be built at a
/// time: roots and canvas are overwritten by each Build and each UICanvas call.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Filled only by Obj when it makes an object with no parent; cleared at the start of every
	/// Build, so it holds only the current builder's roots.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Set as a side effect of UICanvas and used as the parent by most helpers, so UICanvas has to
	/// run before any of them; until then it still points at the previous scene's Canvas.
	/// </summary>
	static GameObject canvas;

	/// <summary>
	/// Host.Start calls this before SceneManager.LoadScene("Intro"), so both names are known by the
	/// time the first scene is loaded; each load runs its builder through Build.
	/// </summary>
	public static void Register()
	{
		SceneManager.Register("Intro", () => Build(Intro));
		SceneManager.Register("Game", () => Build(Game));
	}

	/// <summary>
	/// Roots are switched on in the order the builder made them. In Game that gives 8 roots
	/// (NewRound, Prefabs, CameraRig, Box, KillCats, Sky, Canvas, StarGenerator), and 7 of them are
	/// activated.
	/// </summary>
	static void Build(Action scene)
	{
		roots.Clear();
		scene();
		foreach (GameObject root in roots)
		{
			// "Prefabs" stays inactive, so the objects under it exist only as references held in
			// other scripts' fields (cat shapes, the star, reward animators, particles).
			if (root.name != "Prefabs") root.SetActive(true);
		}
	}

	// A new object under parent, or a new root (inactive until the scene is whole).
	static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		// An object gets a RectTransform when one is requested or when its parent has one. So
		// everything under the Canvas is a RectTransform and the later casts hold: "Score" gets
		// one, a cat's "Face" does not. A null parent makes the `is` test false.
		bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0 || parent?.transform is RectTransform;
		// The loop below skips RectTransform, so a requested one is not added twice.
		GameObject go = new GameObject(name, rect ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
		if (parent == null)
		{
			// Children are not deactivated themselves; they are inactive in the hierarchy through
			// this root until Build turns it on.
			go.SetActive(false);
			roots.Add(go);
		}
		else
		{
			// worldPositionStays false keeps local values, so later localPosition settings are
			// offsets from the parent.
			go.transform.SetParent(parent.transform, false);
		}
		foreach (Type t in components)
		{
			if (t != typeof(RectTransform)) go.AddComponent(t);
		}
		return go;
	}

	/// <summary>
	/// Returns its argument so a field can be filled and turned off in one expression. An object
	/// switched off here stays off when its root is activated, because Build activates only roots.
	/// </summary>
	static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text label = Obj(name, parent, typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// With text given, the object also gets a Text holding it: Script&lt;Lives&gt;("Lives",
	/// canvas, "9") makes an object with Text "9" and Lives. An empty string still adds a Text;
	/// null adds none.
	/// </summary>
	static T Script<T>(string name, GameObject parent, string text = null) where T : Component
	{
		GameObject go = Obj(name, parent);
		if (text != null) go.AddComponent<Text>().text = text;
		return go.AddComponent<T>();
	}

	// A button with its label, its pressed-text effect and the persistent listeners (target, method,
	// argument) that the scene holds.
	static Button Button(string name, GameObject parent, string label, params object[] calls)
	{
		GameObject go = Obj(name, parent, typeof(Image));
		Button button = go.AddComponent<Button>();
		go.AddComponent<ButtonPressText>().textElement = Label(name + "Label", go, label);
		// calls is read in triples of target, method name and argument, so its length must be a
		// multiple of three. The Throw button passes one triple, one listener; GiveUp passes nine
		// values, three listeners, run in that order.
		for (int i = 0; i < calls.Length; i += 3) button.onClick.AddPersistentListener((UnityEngine.Object)calls[i], (string)calls[i + 1], calls[i + 2]);
		return button;
	}

	static void Set(object target, string field, object value)
	{
		// Reaches public or non-public instance fields by name. If the name is not found, GetField
		// returns null and SetValue throws, so renaming a target field breaks the scene build.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	static Material Colour(string name, Color color)
	{
		// Only _Color is set, on a material with no shader.
		Material m = new Material((Shader)null) { name = name };
		m.SetColor("_Color", color);
		return m;
	}

	/// <summary>
	/// Puts the vertices on a circle of radius 0.5, with y alternating 0 and 1 by index. Shape(4)
	/// gives (0.5,0,0), (0,1,0.5), (-0.5,0,0), (0,1,-0.5). Only one triangle, 0-1-2, is made, so at
	/// least three vertices are needed.
	/// </summary>
	static Mesh Shape(int vertices)
	{
		Mesh mesh = new Mesh();
		Vector3[] points = new Vector3[vertices];
		Color[] colors = new Color[vertices];
		for (int i = 0; i < vertices; i++)
		{
			float a = i * 2 * Mathf.PI / vertices;
			points[i] = new Vector3(Mathf.Cos(a) * 0.5f, i % 2, Mathf.Sin(a) * 0.5f);
			colors[i] = Color.white;
		}
		mesh.vertices = points;
		mesh.colors = colors;
		mesh.triangles = new[] { 0, 1, 2 };
		return mesh;
	}

	static Gradient Fade(Color from, Color to)
	{
		Gradient g = new Gradient();
		// Both alpha keys are 1, so the gradient is opaque from end to end; only the colour
		// changes.
		g.SetKeys(new[] { new GradientColorKey(from, 0), new GradientColorKey(to, 1) }, new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
		return g;
	}

	static AudioClip Clip(string name) { return new AudioClip(name, 1f); }

	static void Intro()
	{
		// GameManager and VolumeControl share one root, which exists only in Intro; Game builds no
		// GameManager.
		GameObject manager = Obj("GameManager", null, typeof(GameManager), typeof(VolumeControl));
		manager.GetComponent<VolumeControl>().SFX = new AudioMixerGroup();

		UIManager ui = UICanvas();
		ui.loadingScreen = Off(Obj("LoadingScreen", canvas, typeof(Image)));
		Label("LoadingText", ui.loadingScreen, "Loading...");

		IntroComic comic = Script<IntroComic>("Comic", canvas);
		comic.gameObject.AddComponent<Image>();
		comic.Page1 = Obj("Page1", comic.gameObject);
		comic.Page2 = Off(Obj("Page2", comic.gameObject));
		// Page1 gets nine frames and Page2 six, and only TopLeftFrame is shown on each. Page2
		// itself starts off.
		foreach (string frame in new[] { "TopLeftFrame", "TopRightFrame", "Star", "MiddleLeftFrame", "MiddleRightFrame", "BottomLeftFrame", "BottomMiddleFrame", "BottomRightFrame", "VeryBottomFrame" })
		{
			// The caption joins page and frame names, so Host's show command prints a line such as
			// "Canvas/Comic/Page1/Star/StarCaption: Page1 Star".
			Comic(frame, comic.Page1, frame == "TopLeftFrame");
		}
		foreach (string frame in new[] { "TopLeftFrame", "TopRightLookDown", "TopRightLookUp", "MiddleFrame", "BottomLeftFrame", "BottomRightFrame" })
		{
			Comic(frame, comic.Page2, frame == "TopLeftFrame");
		}
		// Starts hidden; its one listener calls comic.ShowNextFrame with argument 8.
		comic.PlayButton = Off(Button("PlayButton", canvas, "Play", comic, "ShowNextFrame", 8).gameObject);
		comic.TutorialTap = Obj("TutorialTap", canvas, typeof(Image), typeof(TutorialTap));
		// While BlockInput is active in the hierarchy, Host.PointerTarget returns null and taps,
		// drags and pinches reach nothing.
		ui.BlockInput = Off(Obj("BlockInput", canvas, typeof(Image)));
	}

	// A comic frame: a blank picture with its name as a caption.
	static void Comic(string name, GameObject page, bool shown)
	{
		GameObject frame = Obj(name, page, typeof(Image));
		Label(name + "Caption", frame, page.name + " " + name);
		frame.SetActive(shown);
	}

	static UIManager UICanvas()
	{
		canvas = Obj("Canvas", null, typeof(RectTransform), typeof(UIManager), typeof(AudioSource));
		((RectTransform)canvas.transform).rect = new Rect(0, 0, Screen.width, Screen.height);
		return canvas.GetComponent<UIManager>();
	}

	/// <summary>
	/// The order of calls below is needed. UICanvas comes before Cats because the NextCat icon goes
	/// under canvas. Results comes before Popups and Menus, which use its TotalScore, and Popups
	/// comes before Collection, which adds a button to ui.newUnlockPopup.
	/// </summary>
	static void Game()
	{
		Obj("NewRound", null, typeof(NewRoundScript));
		GameObject prefabs = Obj("Prefabs", null);

		// The camera rig at the tower's foot, with the camera and the cannon.
		CameraController rig = Obj("CameraRig", null, typeof(CameraController)).GetComponent<CameraController>();
		// The camera and cannon are children of the rig, so CameraController's moves carry both.
		// At rig scale 0.5 the camera sits at (0,2,-6) from the rig instead of (0,4,-12).
		GameObject cam = Obj("Main Camera", rig.gameObject, typeof(Camera), typeof(FmodScript));
		// The MainCamera tag is what Unity's Camera.main looks up.
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 4, -12);
		cam.GetComponent<FmodScript>().GameMusicEvent = "event:/Music/Game";
		rig.attachedCamera = cam.GetComponent<Camera>();
		CatCannon cannon = Script<CatCannon>("CatCannon", rig.gameObject);
		cannon.transform.localPosition = new Vector3(0, 2, -8);
		foreach (string reward in new[] { "good", "rad", "ameowzing" })
		{
			// The reward objects are stored through reflection by field name, so the fields must
			// be named exactly good, rad and ameowzing.
			Set(cannon, reward, Obj(reward, prefabs, typeof(Animator)));
		}

		GameObject ground = Obj("Box", null, typeof(BoxCollider));
		// Host's land command falls back to the object with this tag when there is no other cat to
		// land on.
		ground.tag = "Box";
		ground.AddComponent<Sticky>().isBox = true;
		GameObject kill = Obj("KillCats", null, typeof(BoxCollider), typeof(KillCats));
		// Host's fall command moves the newest cat to this position and sends OnTriggerEnter to
		// the KillCats component here.
		kill.transform.position = new Vector3(0, -10, 0);
		Obj("Screams", kill, typeof(AudioSource));

		// The sky layers and a decoration on a cylinder around the tower.
		GameObject sky = Obj("Sky", null, typeof(SkyBoxLayerController));
		SkyBoxLayer layer = Script<SkyBoxLayer>("Stars", sky);
		layer.trackCamera = 0.9f;
		SkyBoxGradientLayer gradient = Script<SkyBoxGradientLayer>("Gradient", sky);
		SkyBoxDecoLayer deco = Script<SkyBoxDecoLayer>("Clouds", sky);
		// The array is typed SkyBoxGradientLayer, which compiles only because SkyBoxDecoLayer
		// converts to it. Both layers get the same tracking, render order, gradient, and a white
		// material named after their object.
		foreach (SkyBoxGradientLayer g in new[] { gradient, deco })
		{
			g.trackCamera = 0.5f;
			g.renderOrder = 1;
			g.gradient = Fade(Color.cyan, Color.black);
			g.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Colour(g.name, Color.white);
		}
		RandomizeAnimationLocationCylinder comet = Script<RandomizeAnimationLocationCylinder>("Comet", sky);
		comet.radius = 15;
		comet.minHeight = 5;
		comet.maxHeight = 30;

		UIManager ui = UICanvas();
		NextCat nextCat = Cats(prefabs);
		Stars(prefabs);
		Hud(ui, nextCat, cannon);
		TotalScore total = Results(ui);
		Popups(ui, total);
		Menus(ui, total);
		Collection(ui);
		ui.BlockInput = Off(Obj("BlockInput", canvas, typeof(Image)));
	}

	static NextCat Cats(GameObject prefabs)
	{
		// One particle system is shared by all five cats' CatReference.
		ParticleSystem bump = Obj("CollisionParticles", prefabs, typeof(ParticleSystem), typeof(ParticlesDie)).GetComponent<ParticleSystem>();
		GameObject[] shapes = new GameObject[5];
		string[] names = { "Bean", "Loaf", "Sphere", "Tall", "Torus" };
		for (int i = 0; i < names.Length; i++)
		{
			GameObject cat = Obj(names[i] + "Cat", prefabs, typeof(Rigidbody), typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider), typeof(RigidBodyCombine));
			cat.tag = "Cat";
			// The chained assignment gives the filter and the collider the same mesh. The vertex
			// count grows with the index: 4 for Bean, up to 8 for Torus.
			cat.GetComponent<MeshFilter>().sharedMesh = cat.GetComponent<MeshCollider>().sharedMesh = Shape(4 + i);
			CatReference reference = cat.AddComponent<CatReference>();
			reference.catGameObject = cat;
			reference.catCollision = Clip("CatBump");
			reference.stickyCollision = Clip("CatStick");
			reference.boxCollision = Clip("BoxBump");
			reference.collisionParticles = bump;
			cat.AddComponent<Sticky>();
			cat.AddComponent<ParticleSystem>().playOnAwake = false;
			ItemManager items = cat.AddComponent<ItemManager>();
			// One mount point is made for every value of Item.Type, named after it, for example
			// the value's name plus "Mount".
			foreach (Item.Type type in Enum.GetValues(typeof(Item.Type)))
			{
				Obj(type + "Mount", cat, typeof(ItemMountPoint)).GetComponent<ItemMountPoint>().type = type;
			}
			cat.AddComponent<SquashStretch>();
			cat.AddComponent<CleanAudioSources>();
			Obj("Face", cat, typeof(Face), typeof(Animation), typeof(RandomBlink));
			shapes[i] = cat;
		}

		// The icon sits under canvas, so canvas must already be this scene's Canvas.
		GameObject icon = Obj("NextCat", canvas, typeof(Image));
		NextCat next = icon.AddComponent<NextCat>();
		next.BeanCat = shapes[0];
		next.LoafCat = shapes[1];
		next.SphereCat = shapes[2];
		next.TallCat = shapes[3];
		next.TorusCat = shapes[4];
		next.BeanCatIcon = new Sprite { name = "Bean" };
		next.LoafCatIcon = new Sprite { name = "Loaf" };
		next.SphereCatIcon = new Sprite { name = "Sphere" };
		next.TallCatIcon = new Sprite { name = "Tall" };
		next.TorusCatIcon = new Sprite { name = "Torus" };
		next.StickyOutline = Colour("StickyOutline", Color.black);
		next.CyanOutline = Colour("CyanOutline", Color.cyan);
		next.PurpOutline = Colour("PurpleOutline", Color.magenta);
		next.RedOutline = Colour("RedOutline", Color.red);
		next.BlueOutline = Colour("BlueOutline", Color.blue);
		next.GreenOutline = Colour("GreenOutline", Color.green);
		// The sparkles start switched off.
		icon.AddComponent<NextCatPing>().sparkles = Off(Obj("Sparkles", icon, typeof(Image)));
		return next;
	}

	static void Stars(GameObject prefabs)
	{
		// Built under Prefabs, this star is never activated itself; StarGenerator holds it as a
		// reference.
		GameObject star = Obj("Star", prefabs, typeof(Star), typeof(AudioSource), typeof(SphereCollider));
		star.GetComponent<AudioSource>().clip = Clip("StarHum");
		Obj("StarMesh", star, typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshFilter>().sharedMesh = Shape(24);
		Star script = star.GetComponent<Star>();
		script.gradient = Fade(Color.yellow, Color.white);
		script.shadow = Fade(Color.grey, Color.black);
		script.starCatchEffect = Obj("StarCatch", prefabs, typeof(ParticleSystem), typeof(ParticlesDie)).GetComponent<ParticleSystem>();
		// UIPrefabs requests a RectTransform explicitly, since Prefabs has none, so StarCollect
		// inherits one and the cast below holds.
		script.starCollectAnim = Obj("StarCollect", Obj("UIPrefabs", prefabs, typeof(RectTransform)), typeof(Image), typeof(StarCollectAnim)).GetComponent<StarCollectAnim>();
		((RectTransform)script.starCollectAnim.transform).anchorMax = new Vector2(0.9f, 0.95f);
		// StarGenerator is a root, so Build activates it, unlike the star it references.
		Obj("StarGenerator", null, typeof(StarGenerator)).GetComponent<StarGenerator>().Star = star;
	}

	static void Hud(UIManager ui, NextCat nextCat, CatCannon cannon)
	{
		// InputController is what Host.PointerTarget falls back to. As first sibling under the
		// Canvas, every later HUD element comes after it in the hierarchy.
		Obj("InputPanel", canvas, typeof(Image), typeof(InputController)).transform.SetAsFirstSibling();
		Score score = Script<Score>("Score", canvas, "0");
		// Height and Cats are children of Score, and HeightUnit with "m" sits under Height.
		score.Height = Script<Height>("Height", score.gameObject, "0").gameObject;
		Script<HeightSystem>("HeightUnit", score.Height, "m");
		score.Cats = Script<Cats>("Cats", score.gameObject, "0").gameObject;
		Script<Lives>("Lives", canvas, "9");
		Script<StarScore>("StarScore", canvas, "0");
		Script<Stardust>("Stardust", canvas, "0");
		GameObject timerPanel = Obj("TimerPanel", canvas);
		Timer timer = Script<Timer>("Timer", timerPanel, "2:00");
		timer.gameObject.AddComponent<AudioSource>().clip = Clip("Beep");
		Bonus bonus = Script<Bonus>("Bonus", timer.gameObject, "");
		bonus.bonusColor = Color.green;
		bonus.malusColor = Color.red;
		// The timer bonus starts hidden.
		bonus.gameObject.SetActive(false);
		Script<ScrollingText>("ScrollingText", canvas, "Tap to throw a cat!");

		// One persistent listener calls cannon.LaunchCat with a null argument.
		Button("Throw", canvas, "Throw", cannon, "LaunchCat", null);
		TutorialSwipe swipe = Obj("TutorialSwipe", canvas, typeof(Image)).AddComponent<TutorialSwipe>();
		swipe.swipeText = Label("SwipeText", canvas, "Swipe to look around").gameObject;
		nextCat.tutImage = Obj("TutorialImage", canvas, typeof(Image));
		Label("TutorialText", nextCat.tutImage, "New colours appear as the tower grows!");
		// Runs ui.Continue and then hides the tutorial image, in that order.
		Button("CloseTutorial", nextCat.tutImage, "OK", ui, "Continue", null, nextCat.tutImage, "SetActive", false);
		nextCat.tutImage.AddComponent<TutorialImage>();
		// The image is hidden only after TutorialImage has been added.
		nextCat.tutImage.SetActive(false);
	}

	static TotalScore Results(UIManager ui)
	{
		// The name "Results" is in Host's overlay list, so while this panel is active, taps no
		// longer reach the InputController.
		ui.resultsPanel = Off(Obj("Results", canvas, typeof(Image)));
		GameObject results = ui.resultsPanel;
		TotalScore total = Script<TotalScore>("TotalScore", results, "0");
		total.gameObject.AddComponent<AudioSource>().clip = Clip("Tally");
		total.sfxNewUnlock = Clip("NewUnlock");
		total.tallyFinale = Clip("Finale");
		total.tallyFinaleSad = Clip("FinaleSad");
		// The skipper's Text reads "Tap to skip".
		total.skipTally = Script<ScoreTallySkipper>("Skip", results, "Tap to skip");
		Script<Blurbs>("Blurb", results, "");
		Script<TimeLeft>("TimeLeft", results, "");
		Script<HighScore>("HighScore", results, "0");
		Script<HighestHeight>("HighestHeight", results, "0");
		Script<MostCats>("MostCats", results, "0");
		Script<MostStars>("MostStars", results, "0");
		Script<TotalCats>("TotalCats", results, "0");
		Script<TotalStars>("TotalStars", results, "0");
		StardustBanner banner = Script<StardustBanner>("StardustBanner", results);
		Label("BannerText", banner.gameObject, "0");
		Script<Bonus>("BannerBonus", banner.gameObject, "").gameObject.SetActive(false);
		banner.target = Obj("BannerTarget", results).transform;
		banner.target.position = new Vector3(540, 1500, 0);
		// No triples are passed, so the button has no persistent listeners. The runtime listener
		// resets the game and reloads "Game", which runs Build(Game) again and builds a new
		// Canvas.
		Button("PlayAgain", results, "Play again").onClick.AddListener(() =>
		{
			GameManager.Instance.ResetGame();
			SceneManager.LoadScene("Game");
		});
		return total;
	}

	static void Popups(UIManager ui, TotalScore total)
	{
		GameObject panel = Off(Obj("PopupPanel", canvas, typeof(Image)));
		PopupAd popup = Script<PopupAd>("PopupAd", panel);
		popup.gameObject.AddComponent<AudioSource>();
		popup.sfxContinueReward = Clip("ContinueReward");
		popup.sfxStardustReward = Clip("StardustReward");
		popup.text = Label("PopupText", popup.gameObject, "");
		// includeInactive true is needed because the Results panel is switched off at this point.
		StardustBanner banner = total.transform.parent.GetComponentInChildren<StardustBanner>(true);
		// OK hides the whole panel and then calls banner.UpdateStardust.
		popup.okButton = Button("OK", popup.gameObject, "OK", panel, "SetActive", false, banner, "UpdateStardust", null).gameObject;
		popup.yesButton = Button("Yes", popup.gameObject, "Yes", popup, "WatchAd", null).gameObject;
		popup.noButton = Button("No", popup.gameObject, "No", panel, "SetActive", false).gameObject;
		total.popupAd = popup;
		// The button sits on the canvas and opens the popup through ShowMe with argument 100.
		Button("FreeStardust", canvas, "Free stardust", popup, "ShowMe", 100);

		// "UnlockPopup" is also an overlay name in Host, blocking pointer input while shown.
		ui.newUnlockPopup = Off(Obj("UnlockPopup", canvas, typeof(Image)));
		Label("UnlockTitle", ui.newUnlockPopup, "New unlocks!");
		ui.newUnlockText = Label("UnlockText", ui.newUnlockPopup, "");
		Button("UnlockOK", ui.newUnlockPopup, "OK", ui.newUnlockPopup, "SetActive", false);
	}

	// The pause menu and the settings menu slide in and out; their buttons' other actions wait until
	// the panel has slid back.
	static void Menus(UIManager ui, TotalScore total)
	{
		// "Menu" and "Settings Menu" match Host's overlay names. Each panel gets its own
		// GameIsPaused and MenuMotion.
		GameObject menu = Off(Obj("Menu", canvas, typeof(Image), typeof(GameIsPaused), typeof(MenuMotion)));
		GameObject settings = Off(Obj("Settings Menu", canvas, typeof(Image), typeof(GameIsPaused), typeof(MenuMotion)));
		MenuMotion menuMotion = menu.GetComponent<MenuMotion>(), settingsMotion = settings.GetComponent<MenuMotion>();
		// MenuButton gets no SlideBack: it activates the menu and then plays its slide-in.
		Button("MenuButton", canvas, "Menu", menu, "SetActive", true, menuMotion, "PlayAnim", true);
		SlideBack(Button("Resume", menu, "Resume", menu.GetComponent<GameIsPaused>(), "Resume", null, menu, "SetActive", false), menuMotion);
		// The Settings button's own three listeners come before the two that SlideBack appends.
		SlideBack(Button("Settings", menu, "Settings", settings, "SetActive", true, settingsMotion, "PlayAnim", true, menu, "SetActive", false), menuMotion);
		// GaveUp, ShowResults(0f), and hiding the menu run in that order.
		SlideBack(Button("GiveUp", menu, "Give up", total, "GaveUp", null, ui, "ShowResults", 0f, menu, "SetActive", false), menuMotion);
		SlideBack(Button("Back", settings, "Back", settings, "SetActive", false), settingsMotion);

		// Each lambda captures its own copy of music, since a foreach variable is fresh for every
		// iteration in current C#.
		foreach (bool music in new[] { true, false })
		{
			string name = music ? "Music" : "SFX";
			Slider slider = Obj(name + "Slider", settings, typeof(Slider)).GetComponent<Slider>();
			// The mute flag is read when the value changes. Host's "slide MusicSlider 0.3" sets
			// Slider.value, and this calls SetMusicVolume(0.3, VolumeControl.musicMuted).
			slider.onValueChanged.AddListener(v => Volume(music, v, music ? VolumeControl.musicMuted : VolumeControl.sfxMuted));
			slider.gameObject.AddComponent<VolumeUI>().isMusic = music;
			Toggle toggle = Obj(name + "Toggle", settings, typeof(Toggle)).GetComponent<Toggle>();
			// A toggle that is on means not muted, so it passes !on together with the current
			// stored volume.
			toggle.onValueChanged.AddListener(on => Volume(music, music ? VolumeControl.musicVolume : VolumeControl.sfxVolume, !on));
			toggle.gameObject.AddComponent<VolumeUI>().isMusic = music;
		}
		FlushFont flush = Obj("FlushFontHolder", settings, typeof(FlushFont)).GetComponent<FlushFont>();
		flush.fontResource = new Font { name = "GameFont" };
		SlideBack(Button("FlushFont", settings, "Flush font", flush, "ClearDynamicFont", null, settings, "SetActive", false), settingsMotion);
	}

	static void Volume(bool music, float volume, bool muted)
	{
		if (music) GameManager.VolumeControl.SetMusicVolume(volume, muted);
		else GameManager.VolumeControl.SetSFXVolume(volume, muted);
	}

	// The button slides its panel back first: MenuMotion holds its other actions until then.
	static void SlideBack(Button button, MenuMotion motion)
	{
		// Both listeners are appended after the button's own ones, so they run last; SetButton
		// receives the button itself.
		button.onClick.AddPersistentListener(motion, "SetButton", button);
		button.onClick.AddPersistentListener(motion, "PlayAnim", false);
	}

	static void Collection(UIManager manager)
	{
		// "Collection" is the last of Host's overlay names.
		GameObject collection = Off(Obj("Collection", canvas, typeof(Image)));
		Button("CollectionButton", canvas, "Collection", collection, "SetActive", true);
		// Adds a button to the unlock popup, so Popups must already have set ui.newUnlockPopup.
		Button("UnlockView", manager.newUnlockPopup, "See it", collection, "SetActive", true);
		Button("CloseCollection", collection, "Close", collection, "SetActive", false);

		CollectiblesUI ui = Script<CollectiblesUI>("CollectiblesUI", collection);
		ui.catsTab = Obj("CatsTab", ui.gameObject, typeof(Image));
		ui.catsTab.GetComponent<Image>().sprite = new Sprite { name = "FrontTab" };
		ui.itemsTab = Obj("ItemsTab", ui.gameObject, typeof(Image));
		ui.itemsTab.GetComponent<Image>().sprite = new Sprite { name = "BackTab" };
		Button("ItemsTabButton", ui.itemsTab, "Hats", ui, "ShowItems", true);
		// The cats list is shown first: CatsView stays on, while ItemsView and the button that
		// returns to cats start off.
		Off(Button("CatsTabButton", ui.catsTab, "Cats", ui, "ShowItems", false).gameObject);
		ui.catsNewDeco = Obj("CatsNew", collection, typeof(Image));
		ui.itemsNewDeco = Obj("ItemsNew", collection, typeof(Image));
		ui.catsView = Obj("CatsView", collection, typeof(ScrollRect));
		ui.itemsView = Off(Obj("ItemsView", collection, typeof(ScrollRect)));

		// The PopupLocked script sits on a child of LockedPopup, so the close button hides the
		// parent panel, not only the child.
		PopupLocked locked = Script<PopupLocked>("Locked", Off(Obj("LockedPopup", collection, typeof(Image))));
		locked.text = Label("LockedText", locked.gameObject, "");
		Button("LockedClose", locked.gameObject, "OK", locked.transform.parent.gameObject, "SetActive", false);
		PopupLocked buy = Script<PopupLocked>("Buy", Off(Obj("BuyPopup", collection, typeof(Image))));
		buy.purchaseConfirmation = true;
		buy.text = Label("BuyText", buy.gameObject, "");
		buy.gameObject.AddComponent<Grow>();
		Button("BuyConfirm", buy.gameObject, "Buy", buy, "Buy", null);
		Button("BuyCancel", buy.gameObject, "Cancel", buy.transform.parent.gameObject, "SetActive", false);
		PopupUnlocked unlocked = Off(Obj("UnlockedPopup", collection, typeof(Image))).AddComponent<PopupUnlocked>();
		unlocked.image = Obj("UnlockedImage", unlocked.gameObject, typeof(Image)).GetComponent<Image>();
		unlocked.itemName = Label("UnlockedName", unlocked.gameObject, "");
		unlocked.unlockedText = Label("UnlockedHow", unlocked.gameObject, "");
		unlocked.blurb = Label("UnlockedBlurb", unlocked.gameObject, "");
		Button("UnlockedClose", unlocked.gameObject, "OK", unlocked.gameObject, "SetActive", false);

		// Both lists share the same three popups, and their content objects feed the arrow.
		GameObject catList = Entries(ui.catsView, new List<Unlockable>(Unlockables.AllCatSkins.Values), locked, buy, unlocked);
		GameObject itemList = Entries(ui.itemsView, new List<Unlockable>(Unlockables.AllItems.Values), locked, buy, unlocked);
		CollectionsArrow arrow = Obj("CollectionsArrow", collection, typeof(Image)).AddComponent<CollectionsArrow>();
		arrow.catScroll = catList;
		arrow.itemScroll = itemList;
		Obj("Model3D", collection, typeof(MeshFilter), typeof(Model3D));
	}

	// One entry for each unlockable: its picture (details when unlocked) under its lock (how to
	// unlock it, its price and buy button), which hides itself once unlocked.
	static GameObject Entries(GameObject view, List<Unlockable> unlockables, PopupLocked locked, PopupLocked buy, PopupUnlocked unlocked)
	{
		GameObject content = Obj(view.name + "Content", view);
		view.GetComponent<ScrollRect>().content = (RectTransform)content.transform;
		((RectTransform)content.transform).rect = new Rect(0, 0, 1000, 200 * unlockables.Count);
		for (int i = 0; i < unlockables.Count; i++)
		{
			string key = unlockables[i].key;
			GameObject entry = Obj("Entry:" + key, content);
			((RectTransform)entry.transform).anchoredPosition = new Vector2(0, -200 * i - 100);
			((RectTransform)entry.transform).rect = new Rect(0, 0, 1000, 200);
			// Object names carry the key, so Host's click command can reach one entry, as "Lock:"
			// followed by the key.
			GameObject picture = Button("Picture:" + key, entry, unlockables[i].name).gameObject;
			picture.GetComponent<Image>().sprite = new Sprite { name = key };
			picture.GetComponent<Button>().onClick.AddPersistentListener(unlocked, "ShowMe", picture);
			// The lock is added after the picture, so it follows it among the entry's children.
			GameObject lockObject = Button("Lock:" + key, entry, "?").gameObject;
			lockObject.GetComponent<Button>().onClick.AddPersistentListener(locked, "ShowMe", lockObject);
			UnlockMe unlockMe = lockObject.AddComponent<UnlockMe>();
			unlockMe.unlockableKey = key;
			unlockMe.newDeco = Obj("New:" + key, lockObject, typeof(Image));
			unlockMe.unlockValueText = Label("Price:" + key, lockObject, "");
			// The buy button has an empty label and opens the buy popup with the lock object as
			// argument.
			unlockMe.buyButton = Button("Buy:" + key, lockObject, "", buy, "ShowMe", lockObject);
		}
		return content;
	}
}
