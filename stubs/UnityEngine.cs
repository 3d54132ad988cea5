// Stand-in for the Unity engine, which is not on these machines and is not rebuilt: only the members that
// the game's scripts, the example and the tests call, and Engine, a small driver that plays the engine's
// part (load a level, run a frame). No physics, rendering or sound: renderers and sounds only keep flags.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies the object (or the component's object) with its children and its components' field values.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject ?? (original as Component).gameObject;
			// The copy keeps its name and is always active. Unity adds a (Clone) suffix to the
			// name, gives the clone the original's active state and runs Awake at once. Here Awake
			// waits for the next frame.
			var copy = source.Copy (null, true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(original is Component c ? copy.components [source.components.IndexOf (c)] : (Object)copy);
		}

		public static void Destroy (Object obj)
		{
			// Only a GameObject is accepted here, and a component throws InvalidCastException;
			// Unity would remove just that component.
			Engine.doomed.Add ((GameObject)obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public bool activeSelf => active;
		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) => active = value;

		public T AddComponent<T> () where T : Component, new () => (T)Attach (new T ());

		Component Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public static GameObject Find (string name) => Engine.scene.Find (g => g.name == name && g.activeInHierarchy);

		public void SendMessage (string methodName, object value)
		{
			// A method name that no component declares is ignored silently; Unity by default logs
			// an error for a message with no receiver.
			foreach (var c in components.ToArray ())
				c.GetType ().GetMethod (methodName, Engine.Any)?.Invoke (c, new [] { value });
		}

		internal GameObject Copy (Transform parent, bool active)
		{
			var copy = new GameObject (name) { tag = tag, active = active };
			foreach (var c in components.Skip (1))
				copy.Attach (c.Clone ());
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			foreach (var child in transform.children)
				child.gameObject.Copy (copy.transform, child.gameObject.active);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

		internal virtual Component Clone () => (Component)MemberwiseClone ();
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		Vector3 place;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		// World position; children follow their parent's moves.
		public Vector3 position {
			get => place;
			set {
				foreach (var child in children)
					child.position += value - place;
				place = value;
			}
		}

		public Transform GetChild (int index) => children [index];

		public Transform Find (string name) => children.Find (c => c.gameObject.name == name);

		public void Translate (Vector3 translation, Space relativeTo) => position += translation;

		// Turns the forward axis (z) toward the point: a turn about y, then a tilt about x.
		public void LookAt (Vector3 worldPosition)
		{
			var d = worldPosition - position;
			float yaw = MathF.Atan2 (d.x, d.z) / 2, tilt = MathF.Atan2 (-d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)) / 2;
			(float sy, float cy, float st, float ct) = (MathF.Sin (yaw), MathF.Cos (yaw), MathF.Sin (tilt), MathF.Cos (tilt));
			rotation = new Quaternion (cy * st, sy * ct, -sy * st, cy * ct);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		bool started;
		List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)> ();

		public static void print (object message) => Console.WriteLine (message);

		public void StartCoroutine (IEnumerator routine)
		{
			// A routine that yields null or anything other than WaitForSeconds is due at once, so
			// one started in Update resumes later in the same Tick; Unity resumes it on the next
			// frame.
			if (routine.MoveNext ())
				waiting.Add ((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// One frame: Awake and Start the first time, then Update, then the coroutines whose wait is over.
		internal void Tick ()
		{
			if (!started) {
				started = true;
				Call ("Awake");
				// Start runs even when enabled is false; Unity delays Start until the script is
				// enabled.
				Call ("Start");
			}
			if (enabled)
				Call ("Update");
			foreach (var w in waiting.ToArray ())
				if (Time.time >= w.at) {
					waiting.Remove (w);
					StartCoroutine (w.routine);
				}
		}

		void Call (string method) => GetType ().GetMethod (method, Engine.Any, Type.EmptyTypes)?.Invoke (this, null);

		internal override Component Clone ()
		{
			var copy = (MonoBehaviour)base.Clone ();
			copy.started = false;
			copy.waiting = new List<(IEnumerator, float)> ();
			return copy;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material material => own ??= new Material ();

		internal override Component Clone ()
		{
			var copy = (Renderer)base.Clone ();
			copy.own = new Material { color = material.color };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Camera : Behaviour { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play () => isPlaying = true;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

		public static Color white => new Color (1, 1, 1, 1);
	}

	public enum KeyCode { Escape }

	public enum Space { World }

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type type) { }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		internal static float time;
	}

	public static class Input
	{
		internal static KeyCode [] down = new KeyCode [0];

		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
	}

	public static class Random
	{
		static System.Random source = new System.Random ();

		public static int Range (int min, int max) => source.Next (min, max);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints [key] = value;
		/// <summary>
		/// Save writes nothing here, and the values live only in memory for the run; Unity stores
		/// them on disk.
		/// </summary>
		public static void Save () { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void OpenURL (string url) => Console.WriteLine ("Application.OpenURL: " + url);
		public static void Quit () => Console.WriteLine ("Application.Quit");
	}

	// The engine's own part: loads a level and runs frames.
	public static class Engine
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();

		public static void LoadLevel (string name)
		{
			scene.Clear ();
			doomed.Clear ();
			Application.loadedLevelName = name;
		}

		// One frame of `step` seconds (scaled by Time.timeScale) with these keys pressed; what was destroyed
		// in it leaves the scene at its end.
		public static void Frame (float step, params KeyCode [] keys)
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.down = keys;
			foreach (var g in scene.ToArray ())
				if (g.activeInHierarchy)
					foreach (var b in g.components.OfType<MonoBehaviour> ().ToArray ())
						b.Tick ();
			foreach (var g in doomed) {
				g.transform.parent = null;
				Remove (g);
			}
			doomed.Clear ();
			Input.down = new KeyCode [0];
		}

		static void Remove (GameObject g)
		{
			scene.Remove (g);
			foreach (var child in g.transform.children)
				Remove (child.gameObject);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
