/*
 * The engine's part of a run, driven by the player's commands: it loads the first scene, runs
 * frames at 60 a second, delivers pointer input to the topmost target and decides the physics
 * (a cat landing on the tower, falling into the kill volume, staying in a star).
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	// Panels that cover the play area: a tap on them reaches no cat cannon.
	static readonly string[] overlays = { "Results", "PopupPanel", "UnlockPopup", "Menu", "Settings Menu", "Collection" };

	public static void Start()
	{
		Application.isMobilePlatform = true;
		Scenes.Register();
		SceneManager.LoadScene("Intro");
		EngineHost.Frame();
		EngineHost.Frame();
	}

	public static void Command(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = word.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0).ToArray();
		switch (word.Length > 0 ? word[0] : "")
		{
			case "tap": Tap(new Vector2(n[0], n[1])); break;
			case "drag": Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3])); break;
			case "pinch": Pinch(n[0]); break;
			case "click": Click(string.Join(" ", word.Skip(1))); break;
			case "slide": Slide(word[1], n[1]); break;
			case "wait": EngineHost.Run(n[0]); break;
			case "land": Land(); break;
			case "fall": Fall(); break;
			case "star": CatchStar(); break;
			case "show": Show(); break;
			default: Console.WriteLine("Commands: tap X Y, drag X1 Y1 X2 Y2, pinch D, click NAME, slide NAME VALUE, wait S, land, fall, star, show"); break;
		}
	}

	static MonoBehaviour PointerTarget()
	{
		UIManager ui = UIManager.Instance;
		if (ui.BlockInput.activeInHierarchy) return null;
		if (ui.transform.Cast<Transform>().Any(t => overlays.Contains(t.name) && t.gameObject.activeSelf)) return null;
		return (MonoBehaviour)UnityEngine.Object.FindObjectOfType<IntroComic>() ?? UnityEngine.Object.FindObjectOfType<InputController>();
	}

	static void Tap(Vector2 at)
	{
		MonoBehaviour target = PointerTarget();
		if (target == null) return;
		PointerEventData e = new PointerEventData { position = at, pressPosition = at };
		((IPointerDownHandler)target).OnPointerDown(e);
		EngineHost.Frame();
		((IPointerUpHandler)target).OnPointerUp(e);
		EngineHost.Frame();
	}

	// Fingers moved over ten frames, each with its delta of the frame, then lifted.
	static void Move(PointerEventData[] fingers, Vector2[] steps)
	{
		MonoBehaviour target = PointerTarget();
		if (target == null) return;
		foreach (PointerEventData f in fingers) ((IPointerDownHandler)target).OnPointerDown(f);
		for (int frame = 0; frame < 10; frame++)
		{
			for (int i = 0; i < fingers.Length; i++)
			{
				fingers[i].delta = steps[i];
				fingers[i].position += steps[i];
			}
			EngineHost.Frame();
		}
		foreach (PointerEventData f in fingers.Reverse())
		{
			f.delta = Vector2.zero;
			((IPointerUpHandler)target).OnPointerUp(f);
		}
		EngineHost.Frame();
	}

	static void Drag(Vector2 from, Vector2 to)
	{
		Move(new[] { new PointerEventData { position = from, pressPosition = from } }, new[] { (to - from) * 0.1f });
	}

	static void Pinch(float apart)
	{
		Vector2 left = new Vector2(Screen.width / 2 - 100, Screen.height / 2), right = new Vector2(Screen.width / 2 + 100, Screen.height / 2);
		Vector2 step = new Vector2(apart / 20, 0);
		Move(new[] { new PointerEventData { position = left, pressPosition = left }, new PointerEventData { position = right, pressPosition = right } }, new[] { step * -1, step });
	}

	// The active object of that name, or null with a word to the player.
	static GameObject Active(string name)
	{
		GameObject go = UnityEngine.Object.FindObjectsOfType<GameObject>().LastOrDefault(g => g.name == name);
		if (go == null) Console.WriteLine("No active object named " + name);
		return go;
	}

	// Presses and releases the active object of that name, then clicks it.
	static void Click(string name)
	{
		GameObject go = Active(name);
		if (go == null) return;
		PointerEventData e = new PointerEventData { position = go.transform.position, pressPosition = go.transform.position };
		foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
		foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
		foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(e);
		EngineHost.Frame();
	}

	// Drags the handle of the active slider of that name to the value: its onValueChanged runs.
	static void Slide(string name, float value)
	{
		GameObject go = Active(name);
		if (go == null) return;
		go.GetComponent<Slider>().value = value;
		EngineHost.Frame();
	}

	static GameObject[] Cats()
	{
		return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.CompareTag("Cat")).ToArray();
	}

	static Collision Contact(GameObject other, Collider self, Collider with, Vector3 point, Vector3 normal)
	{
		return new Collision
		{
			gameObject = other,
			rigidbody = other.GetComponent<Rigidbody>(),
			collider = with,
			contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = with } }
		};
	}

	// The newest cat comes to rest on top of the tower (or on the box) and both feel the contact;
	// a cat in a chunk feels it through the chunk, which holds the rigidbody.
	static void Land()
	{
		GameObject[] cats = Cats();
		if (cats.Length == 0) return;
		GameObject cat = cats[cats.Length - 1];
		GameObject below = cats.Take(cats.Length - 1).OrderBy(c => c.transform.position.y).LastOrDefault() ?? UnityEngine.Object.FindObjectsOfType<GameObject>().First(g => g.CompareTag("Box"));
		cat.transform.position = below.transform.position + Vector3.up;
		Rigidbody body = cat.GetComponent<Rigidbody>();
		if (body != null) body.velocity = Vector3.zero;
		Collider catCollider = cat.GetComponent<Collider>(), belowCollider = below.GetComponent<Collider>();
		Vector3 point = below.transform.position + Vector3.up * 0.5f;
		cat.SendMessage("OnCollisionEnter", Contact(below, catCollider, belowCollider, point, Vector3.up));
		RigidBodyChunk chunk = below.transform.parent != null ? below.transform.parent.GetComponent<RigidBodyChunk>() : null;
		GameObject receiver = chunk != null ? chunk.gameObject : below;
		receiver.SendMessage("OnCollisionEnter", Contact(cat, belowCollider, catCollider, point, Vector3.down));
		EngineHost.Frame();
	}

	static void Fall()
	{
		GameObject[] cats = Cats();
		if (cats.Length == 0) return;
		KillCats volume = UnityEngine.Object.FindObjectOfType<KillCats>();
		cats[cats.Length - 1].transform.position = volume.transform.position;
		volume.SendMessage("OnTriggerEnter", cats[cats.Length - 1].GetComponent<Collider>());
		EngineHost.Frame();
	}

	// The newest cat moves into the nearest star and stays there until the star is caught.
	static void CatchStar()
	{
		GameObject[] cats = Cats();
		Star[] stars = UnityEngine.Object.FindObjectsOfType<Star>();
		if (cats.Length == 0 || stars.Length == 0) return;
		GameObject cat = cats[cats.Length - 1];
		Star star = stars.OrderBy(s => (s.transform.position - cat.transform.position).magnitude).First();
		cat.transform.position = star.transform.position;
		star.SendMessage("OnTriggerEnter", cat.GetComponent<Collider>());
		for (int frame = 0; frame < 600 && star != null; frame++) EngineHost.Frame();
		EngineHost.Frame();
	}

	// Every active Text, with the path of its object.
	static void Show()
	{
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			string path = text.name;
			for (Transform t = text.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
			Console.WriteLine(path + ": " + text.text.Replace("\n", " | ").Replace("\r", ""));
		}
	}
}
