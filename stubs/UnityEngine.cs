// Stand-in for the Unity engine, which is not rebuilt: plain classes that hold what the game's
// scripts set and read, under Unity's names, and Player, which plays frames as Unity does.
// There is no physics, rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The host's side: the scene's objects, one call a frame, the touches, the scene list and its
	/// builder, and the controls drawn in the last frame.
	/// </summary>
	public static class Player {
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Vector3> touches = new List<Vector3>();
		public static bool began;
		public static string[] scenes = new string[0];
		public static Action<string> build;
		public static List<string> drawn = new List<string>();
		internal static int pending = -1;
		static List<(MonoBehaviour owner, IEnumerator routine, float wait)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

		public static void Frame (){
			// Every frame is a fixed 0.02 s scaled by timeScale, whereas Unity measures the real
			// time the frame took.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			// Awake comes at the start of the frame after an object is made; Unity calls it as
			// soon as the object is loaded.
			Send("Awake", b => !b.awoken && (b.awoken = true));
			Send("Start", b => !b.started && (b.started = true));
			// FixedUpdate runs exactly once a frame here, where Unity runs it zero or more times
			// on its own fixed step.
			foreach (var message in new[] { "Update", "FixedUpdate", "LateUpdate" })
				Send(message, b => b.started);
			// Coroutines of removed objects end; a wait is over within 0.1 ms, as 0.02 s steps do not add up exactly.
			var live = routines.Where(r => objects.Contains(r.owner.gameObject)).Select(r => (r.owner, r.routine, wait: r.wait - Time.deltaTime)).ToList();
			routines = live.Where(r => r.wait > 1e-4f).ToList();
			foreach (var r in live.Where(r => r.wait <= 1e-4f))
				Step(r.owner, r.routine);
			drawn.Clear();
			Send("OnGUI", b => b.started);
			if (pending >= 0) {
				int level = pending;
				pending = -1;
				foreach (var o in objects.Where(o => !o.kept).ToArray())
					Object.Destroy(o);
				Application.loadedLevel = level;
				Application.loadedLevelName = scenes[level];
				Time.timeSinceLevelLoad = 0;
				build(scenes[level]);
			}
		}

		static void Send (string message, Func<MonoBehaviour, bool> when){
			foreach (var o in objects.ToArray())
				foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
					if (o.activeSelf && o.components.Contains(b) && when(b))
						Call(b, message, null);
		}

		internal static void Call (MonoBehaviour b, string message, object value){
			var method = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == message);
			var result = method?.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine)
				b.StartCoroutine(routine);
		}

		internal static void Step (MonoBehaviour owner, IEnumerator routine){
			if (routine.MoveNext())
				routines.Add((owner, routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
		}
	}

	public class Object {
		public string name;
		public static void Destroy (Object target){
			if (target is GameObject g) {
				// Removal takes effect at once; Unity destroys objects at the end of the frame.
				Player.objects.Remove(g);
				g.components.Clear();
			}
			else if (target is Component c)
				c.gameObject.components.Remove(c);
		}
		public static void DontDestroyOnLoad (Object target){ ((GameObject)target).kept = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal bool kept;
		internal List<Component> components = new List<Component>();
		public GameObject (string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public void SetActive (bool value){ activeSelf = value; }
		public T AddComponent<T> () where T : Component, new(){
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T> (){ return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T> (){ return components.OfType<T>().ToArray(); }
		public static GameObject Find (string name){ return Player.objects.FirstOrDefault(o => o.activeSelf && o.name == name); }
		public void SendMessage (string methodName, object value){
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				Player.Call(b, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T> (){ return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		public void StartCoroutine (IEnumerator routine){ Player.Step(this, routine); }
	}

	public class Transform : Component {
		public Vector3 position, localPosition;
		public Quaternion rotation = Quaternion.identity;
	}

	public class Collider : Component {}
	public class WheelCollider : Collider { public float rpm, motorTorque, brakeTorque, steerAngle; }
	public class Rigidbody : Component { public Vector3 centerOfMass, velocity; public float drag; }
	public class CharacterJoint : Component { public Rigidbody connectedBody; public Vector3 connectedAnchor; }
	public class AudioClip : Object {}
	public class AudioSource : Component {
		public AudioClip clip;
		public bool mute;
		public void PlayOneShot (AudioClip clip, float volumeScale){}
	}
	public class ParticleSystem : Component { public float emissionRate; }
	public class Camera : Component {}
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture {
		public Texture2D (int width, int height){ this.width = width; this.height = height; }
	}
	public class TextAsset : Object { public string text; }

	public static class Resources {
		/// <summary>Reads Resources/NAME.xml beside the program; null when there is none.</summary>
		public static Object Load (string path){
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static int loadedLevel;
		public static void LoadLevel (int index){ Player.pending = index; }
		/// <summary>
		/// An unknown name gives index -1, which leaves nothing pending, so nothing loads and no
		/// error appears; Unity logs an error.
		/// </summary>
		public static void LoadLevel (string name){ LoadLevel(Array.IndexOf(Player.scenes, name)); }
		public static void OpenURL (string url){ Console.WriteLine("OpenURL " + url); }
	}

	public static class Screen { public static int width = 1280, height = 720, sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class Time { public static float timeScale = 1, deltaTime, timeSinceLevelLoad; }

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt (string key){ return GetInt(key, 0); }
		/// <summary>
		/// Values live in memory only and end with the program, whereas Unity keeps them between
		/// runs.
		/// </summary>
		public static int GetInt (string key, int defaultValue){ return values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt (string key, int value){ values[key] = value; }
		public static void DeleteAll (){ values.Clear(); }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds){ this.seconds = seconds; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public override string ToString (){ return $"({x}, {y}, {z})"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public override string ToString (){ return $"({x}, {y}, {z}, {w})"; }
		/// <summary>Rotates z degrees about z, then x about x, then y about y, as Unity does.</summary>
		public static Quaternion Euler (float x, float y, float z){
			Func<float, float> s = a => (float)Math.Sin(a * Math.PI / 360), c = a => (float)Math.Cos(a * Math.PI / 360);
			return new Quaternion(0, s(y), 0, c(y)) * new Quaternion(s(x), 0, 0, c(x)) * new Quaternion(0, 0, s(z), c(z));
		}
		public static Quaternion operator * (Quaternion a, Quaternion b){
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	/// <summary>Only translation and scale: what the scripts' GUI layouts use.</summary>
	public struct Matrix4x4 {
		public float m00, m11, m03, m13;
		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s){ return new Matrix4x4 { m00 = s.x, m11 = s.y, m03 = pos.x, m13 = pos.y }; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public static class Mathf {
		public static float Round (float f){ return (float)Math.Round(f); }
		public static float Clamp (float value, float min, float max){ return Math.Min(Math.Max(value, min), max); }
	}

	/// <summary>
	/// Controls map their Rect through matrix to screen pixels. Button is true when a touch begins
	/// inside it, RepeatButton while a touch is held inside it.
	/// </summary>
	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		/// <summary>
		/// True in the frame a touch begins inside; Unity's GUI.Button answers true when the press
		/// is released over it.
		/// </summary>
		public static bool Button (Rect position, string text){ return Touched(Draw("Button", text, position)) && Player.began; }
		/// <summary>
		/// The image's name stands in for the picture and the style is ignored; Unity draws the
		/// texture with that style.
		/// </summary>
		public static bool Button (Rect position, Texture image, GUIStyle style){ return Button(position, image.name); }
		public static bool RepeatButton (Rect position, string text){ return Touched(Draw("RepeatButton", text, position)); }
		public static void Label (Rect position, string text, GUIStyle style){ Draw("Label", text, position); }
		public static void Box (Rect position, Texture image, GUIStyle style){ Draw("Box", image.name, position); }

		static Rect Draw (string kind, string text, Rect r){
			var s = new Rect(r.x * matrix.m00 + matrix.m03, r.y * matrix.m11 + matrix.m13, r.width * matrix.m00, r.height * matrix.m11);
			Player.drawn.Add($"{kind} \"{text}\" at {s.x},{s.y} size {s.width}x{s.height}");
			return s;
		}

		static bool Touched (Rect s){
			return Player.touches.Any(t => t.x >= s.x && t.x < s.x + s.width && t.y >= s.y && t.y < s.y + s.height);
		}
	}
}
