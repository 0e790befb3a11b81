// Stand-in for the Unity engine (UnityEngine, 4.x API), which can't be had here: only the members that the game's
// scripts, the example and the tests call. Scene objects, the frame loop (Engine), GUI buttons, box raycasts and
// PlayerPrefs do their work for real; there is no renderer, sound or device: art is names, a sound prints its object.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// The copy always starts active, even from an inactive original such as a template,
		/// whereas Unity's clone keeps the original's active state.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Transform ? ((Transform)original).gameObject : (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			// Copies of its components but the first, its Transform: the copy has its own.
			foreach (Component component in source.components.Skip(1))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return original is Transform ? copy.transform : copy;
		}

		/// <summary>
		/// This takes effect at once, while Unity destroys an object only after the current Update
		/// loop.
		/// </summary>
		public static void Destroy(Object target)
		{
			if (target is GameObject gameObject)
			{
				Engine.objects.Remove(gameObject);
				gameObject.activeSelf = false;
			}
			else
			{
				((Component)target).gameObject.components.Remove((Component)target);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { System.Console.WriteLine(message); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { behaviour = this, method = methodName, time = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; internal set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		// Rotation is not modelled: a local direction is the world one.
		public Vector3 TransformDirection(Vector3 direction) { return direction; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// A zero vector gives NaN components here, whereas Unity returns the zero vector for one
		/// too short to normalize.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator -(Vector3 a) { return a * -1; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// This is exact per-component equality, whereas Unity's == counts nearly equal vectors as
		/// equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 delta = target - current;
			float distance = delta.magnitude;
			return distance <= maxDistanceDelta ? target : current + delta * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 800 by 480, whereas Unity reports the display's size.
		/// </summary>
		public const int width = 800, height = 480;
	}

	public static class Time
	{
		/// <summary>
		/// Time follows the frame count at exactly 1/30 s per frame, whereas Unity measures real
		/// elapsed time.
		/// </summary>
		public static float time { get { return Engine.frame / 30f; } }
		public static float deltaTime { get { return 1 / 30f; } }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Material : Object { }
	public class AnimationClip : Object { }

	public class GUIStyle
	{
		public string name;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public void Play() { MonoBehaviour.print("play " + gameObject.name); }
	}

	public class Animation : Behaviour
	{
		string playing;
		public void CrossFade(string animation) { playing = animation; }
		public bool IsPlaying(string animation) { return playing == animation; }
	}

	// An axis-aligned box of the given size around its transform's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest box that the ray enters within maxDistance; a box holding the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
			{
				Collider box = o.GetComponent<Collider>();
				if (box == null)
				{
					continue;
				}
				Vector3 low = o.transform.position - box.size * 0.5f, high = low + box.size;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float a = (low[i] - origin[i]) / direction[i], b = (high[i] - origin[i]) / direction[i];
					enter = System.Math.Max(enter, System.Math.Min(a, b));
					exit = System.Math.Min(exit, System.Math.Max(a, b));
				}
				if (enter > 0 && enter <= exit && enter <= maxDistance)
				{
					maxDistance = enter;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	// Looks along +z from its transform's position, with a 60 degree vertical field of view.
	public class Camera : Behaviour
	{
		const float scale = Screen.height / 2 / 0.57735f;

		/// <summary>
		/// Takes the first Camera on an active object, ignoring its tag and enabled flag, whereas
		/// Unity returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, new Vector3((position.x - Screen.width / 2) / scale, (position.y - Screen.height / 2) / scale, 1).normalized);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(Screen.width / 2 + d.x / d.z * scale, Screen.height / 2 + d.y / d.z * scale, d.z);
		}
	}

	public static class GUI
	{
		internal static bool used;
		static Rect group;

		/// <summary>
		/// Only one group offset is kept: nested groups don't add up, EndGroup returns to no
		/// offset, and nothing is clipped, unlike Unity's nested, clipping groups.
		/// </summary>
		public static void BeginGroup(Rect position) { group = position; }
		public static void EndGroup() { group = new Rect(); }
		public static void DrawTexture(Rect position, Texture image) { Draw("texture " + image.name, position); }
		public static void Box(Rect position, string text, GUIStyle style) { Draw("box " + style.name, position); }

		// True once, when this frame's click falls inside it and no button before took it.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = Draw("button " + style.name + (text == "" ? "" : ":" + text), position);
			Vector3 m = Engine.mouse;
			if (!Engine.clicked || used || m.x < r.x || m.y < r.y || m.x >= r.x + r.width || m.y >= r.y + r.height)
			{
				return false;
			}
			return used = true;
		}

		static Rect Draw(string what, Rect position)
		{
			Rect r = new Rect(position.x + group.x, position.y + group.y, position.width, position.height);
			Engine.drawn.Add(string.Format("{0} {1:0} {2:0} {3:0} {4:0}", what, r.x, r.y, r.width, r.height));
			return r;
		}
	}

	public enum KeyCode { A, N, Escape, F1, F2, F3 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown((KeyCode)System.Enum.Parse(typeof(KeyCode), name, true)); }
		/// <summary>
		/// The button number is ignored and the result is whether this frame had a click, whereas
		/// Unity tests the given button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return Engine.clicked; }
		// Screen coordinates: origin bottom left.
		public static Vector3 mousePosition { get { return new Vector3(Engine.mouse.x, Screen.height - Engine.mouse.y, 0); } }
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.next = index; }
		public static void OpenURL(string url) { MonoBehaviour.print("open " + url); }
		public static void Quit() { Engine.quit = true; }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld
	{
		/// <summary>
		/// The body is empty, so the style is not kept, unlike in Unity.
		/// </summary>
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { MonoBehaviour.print("activity indicator"); }
	}

	// Kept in a small file in the working folder, so they last between runs.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value)); }
	}

	// The frame loop, the Unity player's part around the scripts: the host sets build (it makes a scene's objects),
	// loads a scene, sets this frame's keys or click and runs frames of 1/30 s.
	public static class Engine
	{
		public class Invocation
		{
			public MonoBehaviour behaviour;
			public string method;
			public float time, rate;
		}

		public static System.Action<int> build;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Invocation> invokes = new List<Invocation>();
		public static List<string> drawn = new List<string>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mouse;
		public static bool clicked, quit;
		public static int frame, next = -1;
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();

		public static void Load(int scene)
		{
			next = -1;
			objects.Clear();
			invokes.Clear();
			awoken.Clear();
			started.Clear();
			build(scene);
		}

		public static void Frame()
		{
			drawn.Clear();
			GUI.used = false;
			Each(b => { if (awoken.Add(b)) Call(b, "Awake"); });
			Each(Ready);
			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).ToArray())
			{
				if (invokes.Contains(i) && Live(i.behaviour))
				{
					i.time += i.rate;
					Call(i.behaviour, i.method);
				}
			}
			Each(b => { Ready(b); Call(b, "Update"); });
			Each(b => { Ready(b); Call(b, "OnGUI"); });
			keys.Clear();
			clicked = false;
			frame++;
			if (next >= 0)
			{
				Load(next);
			}
		}

		// Awake and Start come before a behaviour's first Update, also for one activated or made during the frame.
		static void Ready(MonoBehaviour b)
		{
			if (awoken.Add(b)) Call(b, "Awake");
			if (started.Add(b)) Call(b, "Start");
		}

		static bool Live(MonoBehaviour b) { return b.gameObject.activeSelf && b.gameObject.components.Contains(b); }

		static void Each(System.Action<MonoBehaviour> act)
		{
			foreach (GameObject o in objects.ToArray())
			{
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
				{
					if (Live(b) && b.enabled)
					{
						act(b);
					}
				}
			}
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				m.Invoke(b, null);
			}
		}
	}
}
