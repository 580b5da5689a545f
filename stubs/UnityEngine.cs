// Stand-in for the Unity engine (UnityEngine): the members the scripts call, and Engine, which plays
// the engine's part (scene, frames, coroutines, triggers). No physics, renderer or audio is rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => default;
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a - b, a - b));
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject {
		public string name, tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Unlike Unity, SetActive only sets the flag: no OnEnable or OnDisable is sent.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Unlike Unity, which throws for a tag that is not defined, an unknown tag gives null
		/// here.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				received |= script.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent {
			get => parentTransform;
			set { var p = position; parentTransform = value; position = p; }
		}
		public Vector3 position {
			// Unlike Unity, only the parent's position counts: parent rotation and scale are
			// ignored.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		/// <summary>
		/// Uses this transform's own rotation only, not the parents', unlike Unity.
		/// </summary>
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class Behaviour : Component {
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }

		// Runs this script's method of that name, private ones too; a coroutine is started.
		internal bool Call(string methodName, object value) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			try {
				if (method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
					StartCoroutine(routine);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
			return true;
		}
	}

	public class Light : Behaviour { }
	public class Camera : Behaviour { }
	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Component {
		public bool isTrigger;
		/// <summary>
		/// Unlike Unity, a collider that is not a sphere has size 0 here, so rays and triggers
		/// treat it as a point.
		/// </summary>
		internal float size => (this as SphereCollider)?.radius ?? 0;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = default;
			direction = direction * (1 / MathF.Sqrt(Vector3.Dot(direction, direction)));
			float nearest = maxDistance;
			foreach (var c in Engine.Active<Collider>()) {
				var m = origin - c.transform.position;
				float b = Vector3.Dot(m, direction), inside = Vector3.Dot(m, m) - c.size * c.size;
				if (inside <= 0 || b * b < inside)
					continue;
				float t = -b - MathF.Sqrt(b * b - inside);
				if (t >= 0 && t <= nearest) {
					nearest = t;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static int frameCount { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class QualitySettings {
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() => level;
	}

	public static class Application {
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CityDriving");
		// Set by Quit; the start stops when it sees it.
		public static bool quitRequested;
		/// <summary>
		/// Unlike Unity, which finishes a level load in a later frame, the level is replaced at
		/// once, before this call returns.
		/// </summary>
		public static void LoadLevel(int index) { Engine.Load(index); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		// Nothing is rendered: a blank file stands in for the capture, written as the next frame begins.
		public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot " + filename); Engine.capture = Path.Combine(persistentDataPath, filename); }
		public static void Quit() { Debug.Log("Quit"); quitRequested = true; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
			? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
			: new();

		static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
		}

		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static float GetFloat(string key) => Values.TryGetValue(key, out var s) ? float.Parse(s, CultureInfo.InvariantCulture) : 0;
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) => Values.TryGetValue(key, out var s) ? int.Parse(s) : 0;
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void DeleteAll() { values = new(); Save(); }
	}

	// Stand-in only: plays Unity's part. The start registers the level builders and runs the frames.
	public static class Engine {
		public static readonly List<GameObject> objects = new();
		public static Action[] levels;
		static readonly List<(IEnumerator routine, float due)> routines = new();
		static HashSet<(Collider trigger, Collider other)> touching = new();
		internal static string capture;

		// The components of type T on active objects.
		public static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		internal static void Load(int index) {
			objects.Clear();
			routines.Clear();
			touching.Clear();
			levels[index]();
		}

		internal static void Resume(IEnumerator routine) {
			try {
				if (routine.MoveNext())
					routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			} catch (Exception e) {
				Debug.Log(e);
			}
		}

		/// <summary>
		/// Unlike Unity, where trigger messages come from the physics step before Update and need a
		/// Rigidbody on one side, triggers here are found after Update from centre distance alone.
		/// </summary>
		public static void Frame(float seconds) {
			Time.frameCount++;
			if (capture != null) {
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllBytes(capture, new byte[0]);
				capture = null;
			}
			Time.time += seconds;
			var scripts = Active<MonoBehaviour>().Where(s => s.enabled).ToList();
			foreach (var s in scripts.Where(s => !s.awoken)) { s.awoken = true; s.Call("Awake", null); }
			foreach (var s in scripts.Where(s => !s.started)) { s.started = true; s.Call("Start", null); }
			foreach (var s in scripts.Where(s => s.isActiveAndEnabled)) s.Call("Update", null);
			foreach (var r in routines.Where(r => r.due <= Time.time).ToList()) {
				routines.Remove(r);
				Resume(r.routine);
			}
			var colliders = Active<Collider>();
			var now = (from trigger in colliders where trigger.isTrigger
				from other in colliders where other != trigger && Vector3.Distance(trigger.transform.position, other.transform.position) < trigger.size + other.size
				select (trigger, other)).ToHashSet();
			foreach (var p in now.Except(touching)) p.trigger.gameObject.SendMessage("OnTriggerEnter", p.other, SendMessageOptions.DontRequireReceiver);
			foreach (var p in touching.Except(now)) p.trigger.gameObject.SendMessage("OnTriggerExit", p.other, SendMessageOptions.DontRequireReceiver);
			touching = now;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}
}
