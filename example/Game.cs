// The host's part, as the Unity editor's scenes and player would play it: builds each scene's blank, named objects
// in code, loads the menu, then plays typed commands, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Runs the menu first, then feeds each input line to Do; the loop ends at the end of input or
	/// as soon as a command makes Engine.quit true, so lines after a quit are never read.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Start()
	{
		// The array position is the scene number: Load(0) builds Menu, and a script's LoadLevel(2)
		// builds Grinding at the end of that frame.
		Engine.scenes = new Action[] { Menu, Loading, Grinding, Brewing, Decorating };
		Engine.Load(0);
	}

	// wait S, click NAME, press NAME, release NAME, drag NAME X Y, tap X Y, key KEY, show NAME
	public static void Do(string line)
	{
		var words = line.Trim().Split(' ');
		var command = words[0];
		// For drag, the last two words are coordinates and stay out of the name: "drag Bag (1) 5
		// -3" takes 5 - 3 = 2 words and gives "Bag (1)". Other commands keep every word after the
		// first, so names with spaces work. For tap and wait the name is just the numbers and goes
		// unused.
		var name = string.Join(" ", words.Skip(1).Take(words.Length - (command == "drag" ? 3 : 1)));
		// Show looks inactive objects up too. The other commands only reach active ones, because
		// Find skips inactive objects.
		var target = command == "show" ? Engine.Named(name) : GameObject.Find(name);
		if (command == "wait")
			Engine.Run(Number(words[1]));
		else if (command == "tap")
		{
			// A tap has no target, so no OnMouseDown is sent. The button is still down and held
			// for exactly one frame, so only scripts polling Input in Update see it.
			Engine.MouseDown(null, new Vector3(Number(words[1]), Number(words[2]), 0));
			Engine.Frame();
			Engine.MouseUp();
		}
		else if (command == "key" && Enum.TryParse(name, out KeyCode key))
			Engine.Key(key);
		else if (!new[] { "click", "press", "release", "drag", "show" }.Contains(command))
			Console.WriteLine("unknown command: " + line);
		else if (target == null)
			Console.WriteLine("no object " + name);
		else if (command == "show")
			Show(target);
		else if (command == "release")
			Engine.MouseUp();
		else
		{
			// Click and press act where the object stands. A drag keeps the start's z and moves
			// only in x and y.
			Vector3 from = target.transform.position, to = command == "drag" ? new Vector3(Number(words[^2]), Number(words[^1]), from.z) : from;
			Engine.MouseDown(target, from);
			// Eleven frames, i = 0 to 10, with the last frame exactly on the target. Dragging from
			// (8, 0) to (5, -3) gives (6.5, -1.5) at i = 5.
			for (int i = 0; command == "drag" && i <= 10; i++)
			{
				Engine.MouseMove(from + (to - from) * (i / 10f));
				Engine.Frame();
			}
			// The extra frame lets Update see the button held between down and up.
			if (command == "click")
				Engine.Frame();
			// Press leaves the button held and the object grabbed, so OnMouseDrag keeps reaching
			// it each frame until a release.
			if (command != "press")
				Engine.MouseUp();
		}
	}

	/// <summary>
	/// Invariant culture, so "1.5" parses the same in every locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static void Show(GameObject g)
	{
		var sprite = g.GetComponent<tk2dSprite>();
		Console.WriteLine(FormattableString.Invariant($"{g.name}: position {g.transform.position} scale {g.transform.localScale} rotation {g.transform.eulerAngles.z:F2}")
			+ (sprite == null ? "" : FormattableString.Invariant($" alpha {sprite.color.a:F2}")) + (g.activeInHierarchy ? " active" : " inactive"));
	}

	static GameObject Add(string name, float x, float y, params Type[] parts)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		foreach (var part in parts)
			g.AddComponent(part);
		return g;
	}

	/// <summary>
	/// The BoxCollider is needed because Engine.MouseDown only sends OnMouseDown to targets that
	/// have one. tk2dButton then sends the action to the target with item as its value.
	/// </summary>
	static GameObject Button(string name, float x, float y, GameObject target, string action, int item = 0)
	{
		var button = Add(name, x, y, typeof(BoxCollider), typeof(tk2dButton)).GetComponent<tk2dButton>();
		button.targetObject = target;
		button.ActionDown = action;
		button.itemNumber = item;
		return button.gameObject;
	}

	static tk2dSprite Sprite(string name, float alpha, GameObject parent)
	{
		var sprite = Add(name, 0, 0, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		sprite.color = new Color(1, 1, 1, alpha);
		// The parent may be null. After SetParent the local position is reset to zero, so the
		// sprite sits exactly on its parent, or at the origin.
		sprite.transform.SetParent(parent?.transform);
		sprite.transform.localPosition = new Vector3();
		return sprite;
	}

	/// <summary>
	/// The camera sits at z -10. Screen and world points then map by x and y alone, with the centre
	/// of the screen on (0, 0).
	/// </summary>
	static void AddCamera(string name) { Add(name, 0, 0, typeof(Camera)).transform.position = new Vector3(0, 0, -10); }

	static void Sounds(params string[] names)
	{
		foreach (var name in names)
			Add(name, 0, 0, typeof(AudioSource));
	}

	static void Menu()
	{
		AddCamera("Camera");
		var scene = Add("Scene1", 0, 0, typeof(Scene1));
		scene.GetComponent<Scene1>().AndroidMoreURL = "https://more.example/apps/";
		// Play and Rate start at zero scale. The menu test expects Rate at scale 1 after one
		// second and Play after two.
		Button("Play", 0, -1, scene, "PlayBtn").AddComponent<ButtonRotation>().transform.localScale = new Vector3();
		Button("Rate", 3, -1, scene, "RateBtn").transform.localScale = new Vector3();
		Button("Policy", -5, 4, scene, "Policy");
		Add("BGSound", 0, 0, typeof(AudioSource), typeof(SoundLive));
		Add("Save", 0, 0, typeof(SaveFile));
	}

	static void Loading()
	{
		AddCamera("Camera");
		var screen = Add("LoadingScreen", 0, 0, typeof(LoadingScreen)).GetComponent<LoadingScreen>();
		screen.Fillbar = Add("Fillbar", 0, -3, typeof(Image)).GetComponent<Image>();
		// Three seconds of loading: the test expects the bar about half full after 1.5 seconds and
		// scene 2 after 3.5.
		screen.time = 3;
	}

	static void Grinding()
	{
		AddCamera("tk2dCamera");
		var scene = Add("Scene2", 0, 0, typeof(Scene2));
		Add("Spoon", 8, 0, typeof(Drag));
		Sprite("SpoonBean", 0, null);
		Sprite("Bag (1)", 1, null);
		Sprite("Bag (2)", 1, null);
		var blender = Add("Blender", -6.4f, -1);
		Sprite("Blend1", 0, blender);
		Sprite("Blend2", 0, blender);
		Sprite("BlendMix", 0, blender);
		// The local offset (6, 2) on a blender at (-6.4, -1) puts the cap at world (-0.4, 1, 0).
		Sprite("BlenderCap", 1, blender).transform.localPosition = new Vector3(6, 2, 0);
		Add("BlenderButton", -6.4f, -3, typeof(BoxCollider));
		// The powder starts at zero scale; the grinding test expects it at 1 once the mix is
		// poured.
		Add("BowlPowder", -12.8f, -1.8f).transform.localScale = new Vector3();
		Add("Bowl", -12.8f, -3);
		Button("NextBtn", -12.8f, 8, scene, "NextBtnPress");
		Sounds("PickBeans", "DropBeans", "GrinderSound");
	}

	static void Brewing()
	{
		AddCamera("Camera");
		var scene = Add("Scene3", 0, 0, typeof(Scene3));
		scene.GetComponent<Scene3>().hint = Add("Hint", 1, 0);
		Add("PowderBowl", 8, 2.75f, typeof(Drag));
		Add("BowlPowder", 8, 2.75f);
		Add("DepthMask", 3.53f, 3);
		Add("CupLayer", 3.53f, -2).transform.localScale = new Vector3();
		Add("CoffeeLayer", 3.53f, -1).transform.localScale = new Vector3();
		Add("MachineHandle", 1, 1, typeof(BoxCollider));
		Add("Needle", 3.5f, 1);
		Button("NextBtn", 5, 8, scene, "NextBtnPress");
		Sounds("Pour", "CoffeeMachineSound");
	}

	// Item buttons are named for Scene4's methods: CupsBtn1, CakeBtn1, ToppingsBtn1, IceCreamBtn1, FaceBtn1 (and 2).
	static void Decorating()
	{
		AddCamera("Camera");
		var scene = Add("Scene4", 0, 0, typeof(Scene4));
		var script = scene.GetComponent<Scene4>();
		string[] kinds = { "Cups", "Cake", "Toppings", "IceCream", "Face" };
		var items = new GameObject[kinds.Length][];
		script.Panels = new GameObject[kinds.Length];
		for (int k = 0; k < kinds.Length; k++)
		{
			script.Panels[k] = Add("Panel" + (k + 1), 0, -4);
			items[k] = new GameObject[2];
			for (int n = 1; n <= 2; n++)
			{
				// Each item is a template outside the scene, seen only through the script's
				// arrays. Cups get a BoxCollider to be clickable, toppings get Drag, and the other
				// kinds get a sprite. The height k * 0.5 - 1 runs from -1 for cups to 1 for faces.
				items[k][n - 1] = Engine.Prefab(Add(kinds[k] + n, 0, k * 0.5f - 1, k == 0 ? typeof(BoxCollider) : k == 2 ? typeof(Drag) : typeof(tk2dSprite)));
				// The buttons sit at x -1 and 1, on the panel's row. Each sends the kind's action
				// with n as the value, so CupsBtn2 sends CupsBtn with 2. Because they are parented
				// to the panel, they are found only while it is active.
				Button(kinds[k] + "Btn" + n, n * 2 - 3, -4, scene, kinds[k] + "Btn", n).transform.SetParent(script.Panels[k].transform);
			}
			// Only the cups panel starts active.
			script.Panels[k].SetActive(k == 0);
		}
		// The tag is set on the templates, and Instantiate carries it to every copy.
		foreach (var cup in items[0])
			cup.tag = "Cup";
		script.Cups = items[0];
		script.Cake = items[1];
		script.toppings = items[2];
		script.IceCream = items[3];
		script.Face = items[4];
		// The starting cup; the decorating test expects it gone once a cup is picked.
		Add("Cup1", 0, -1, typeof(BoxCollider)).tag = "Cup";
		Button("Next", 12.2f, -4.2f, scene, "NextBtn", 2);
		Add("ToppingSet", 0, 0);
		Add("TapToEat", 12, 3.5f);
		var bg = Add("Bg", 0, 0);
		var sets = Add("ButtonSets", 0, 10);
		foreach (var (name, x) in new[] { ("Home", -2f), ("Replay", 0f), ("Rate", 2f) })
			Button(name, x, 14, bg, name).transform.SetParent(sets.transform);
		Add("DepthMask", 0, 0);
		Add("CoffeeLayer", 0, -1);
		Sounds("ButtonSound", "Drinkdown", "Drinkup");
		var paint = Add("Paint", 0, 0, typeof(Paint), typeof(Image));
		// The texture matches the 1024 by 768 screen, one pixel for each screen pixel.
		paint.GetComponent<Paint>().image2d = new Texture2D(Screen.width, Screen.height);
		paint.GetComponent<Paint>().maskimage = paint.GetComponent<Image>();
	}
}
