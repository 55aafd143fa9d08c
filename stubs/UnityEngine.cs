// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): plain objects with no
// art, rendering or sound, holding only what the scripts of src/ call, and Engine, the player loop that the host
// (the example and its tests) drives. What a player would see or hear is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})"); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// The identity here is all zeros. Unity's identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public enum KeyCode { Escape }

	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// The object leaves the scene at once in this stub. Unity delays destruction until the end
		/// of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g)
				g.Remove();
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		// A copy named "X(Clone)", with the original's tag, transform values and components (field values copied).
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here: a component throws an invalid cast. Children
			// are not copied either. Unity clones a component along with its object, and copies
			// the whole child hierarchy.
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = source.transform.position;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				k.started = false;
				copy.components.Add(k);
			}
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			// The rotation argument is ignored in this stub and the copy gets zero rotation. Unity
			// applies the rotation given.
			copy.transform.eulerAngles = new Vector3();
			return copy;
		}

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public class GameObject : Object
	{
		// The loaded scene's objects, oldest first; templates (prefabs) are not among them.
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public GameObject() : this("New Game Object") { }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent need in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(need.type.IsInstanceOfType))
					AddComponent(need.type);
			// No Awake or OnEnable runs when a component is added in this stub; Start comes in the
			// next Frame. Unity calls Awake at once on an active object.
			var c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// The transform is not in components, so GetComponent&lt;Transform&gt;() gives null here.
		/// Unity returns the transform.
		/// </summary>
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return scene.Find(g => g.name == name && g.activeInHierarchy); }

		public static GameObject FindGameObjectWithTag(string tag) { return scene.Find(g => g.tag == tag && g.activeInHierarchy); }

		// Reaches each component's method of that name, private ones too, that takes the value or no parameter.
		public void SendMessage(string methodName, object value)
		{
			// A message that no component receives does nothing here. Unity's default logs an
			// error for a missing receiver.
			foreach (var c in components.ToArray())
				if (!c.gone)
					Engine.Call(c, methodName, value);
		}

		internal void Remove()
		{
			if (destroyed)
				return;
			destroyed = true;
			scene.Remove(this);
			foreach (var child in transform.children.ToArray())
				child.gameObject.Remove();
			transform.SetParent(null);
		}
	}

	public class Component : Object
	{
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal bool gone { get { return destroyed || gameObject.destroyed; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Positions against the parent's position; scale and rotation stay the object's own. Only z rotation is used.
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition, eulerAngles, localScale = Vector3.one;
		public Transform parent { get; private set; }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }

		public void SetParent(Transform p)
		{
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = world;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class BoxCollider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Console.WriteLine("sound " + name + " plays"); }
		public void Stop() { isPlaying = false; Console.WriteLine("sound " + name + " stops"); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 here. Unity reports the real window size.
		/// </summary>
		public static readonly int width = 1024, height = 768;
	}

	// An orthographic camera showing 10 world units of height over the screen.
	public class Camera : Component
	{
		const float unitsPerPixel = 10f / 768;

		public static Camera main
		{
			// The first active object with a Camera is taken, whatever its tag. Unity's main
			// camera is the one tagged MainCamera.
			get { return GameObject.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unitsPerPixel + Screen.width / 2f, (p.y - c.y) / unitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Texture2D : Object
	{
		readonly int width, height;
		readonly Color[] pixels, shown;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			shown = new Color[width * height];
		}

		// Coordinates off the texture are clamped to its edge. SetPixel changes only the texture's copy in memory;
		// the screen shows it after Apply.
		public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }
		public void Apply() { pixels.CopyTo(shown, 0); }
		// Not Unity's: the host's view of the pixel that the screen shows.
		public Color ShownPixel(int x, int y) { return shown[Index(x, y)]; }
		int Index(int x, int y) { return Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1); }
	}

	public static class Input
	{
		internal static bool held, down;
		internal static KeyCode? key;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetKey(KeyCode code) { return key == code; }
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 s here. Unity measures the real time between frames.
		/// </summary>
		public static readonly float deltaTime = 1 / 60f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loaded; } }
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
		public static void Quit() { Engine.quit = true; Console.WriteLine("quit"); }
	}

	// The host's part of Unity: scenes in build order, the frame loop, and the mouse and keys.
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;

			public bool Next()
			{
				if (!steps.MoveNext())
					return false;
				wait = steps.Current is WaitForSeconds w ? w.seconds : 0;
				return true;
			}
		}

		static readonly List<Routine> routines = new List<Routine>();
		static GameObject grabbed;
		internal static int pending = -1;
		public static Action[] scenes;
		public static int loaded;
		public static bool quit;

		public static void Load(int index)
		{
			foreach (var g in GameObject.scene.ToArray())
				if (!g.kept)
					g.Remove();
			loaded = index;
			pending = -1;
			Console.WriteLine("scene " + index + " loaded");
			scenes[index]();
		}

		// Each frame: Start once for each new component, then Update, then tweens and coroutines; a scene load
		// asked for during the frame happens at its end.
		public static void Frame()
		{
			foreach (var c in Behaviours())
				if (!c.started && !c.gone)
				{
					c.started = true;
					Call(c, "Start", null);
				}
			if (grabbed != null && !grabbed.destroyed)
				grabbed.SendMessage("OnMouseDrag", null);
			foreach (var c in Behaviours())
				if (c.started && !c.gone)
					Call(c, "Update", null);
			DG.Tweening.Tweener.StepAll();
			foreach (var r in routines.ToArray())
			{
				r.wait -= Time.deltaTime;
				if (r.owner.gone || r.wait <= 1e-5f && !r.Next())
					routines.Remove(r);
			}
			Input.down = false;
			if (pending >= 0)
				Load(pending);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60) && !quit; i++)
				Frame();
		}

		// The mouse goes down at a world point; OnMouseDown reaches the target when it has a BoxCollider.
		public static void MouseDown(GameObject target, Vector3 point)
		{
			MouseMove(point);
			Input.held = Input.down = true;
			grabbed = target != null && target.GetComponent<BoxCollider>() != null ? target : null;
			grabbed?.SendMessage("OnMouseDown", null);
		}

		public static void MouseMove(Vector3 point) { Input.mousePosition = Camera.main.WorldToScreenPoint(point); }

		public static void MouseUp()
		{
			Input.held = false;
			if (grabbed != null && !grabbed.destroyed)
				grabbed.SendMessage("OnMouseUp", null);
			grabbed = null;
		}

		public static void Key(KeyCode code)
		{
			Input.key = code;
			Frame();
			Input.key = null;
		}

		// A template, like a prefab: kept out of the scene, so Find does not see it, and only its copies play.
		public static GameObject Prefab(GameObject template)
		{
			GameObject.scene.Remove(template);
			return template;
		}

		// The scene's object of that name, active or not.
		public static GameObject Named(string name) { return GameObject.scene.Find(g => g.name == name); }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			if (r.Next())
				routines.Add(r);
		}

		internal static void Call(Component c, string name, object value)
		{
			foreach (var m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				var p = m.GetParameters();
				if (m.Name == name && (p.Length == 0 || p.Length == 1 && p[0].ParameterType.IsInstanceOfType(value)))
				{
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { value }, null);
					return;
				}
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Application.loadedLevel }; }
	}
}
