// Stand-in for the Unity engine, not the engine itself: game objects, components, behaviours and
// the frame loop that example/Program.cs drives, with only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeSelf && component is MonoBehaviour behaviour) {
				behaviour.Wake();
			}
			return component;
		}
		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}
		/// <summary>
		/// Activating here only sends Awake, once per behaviour, and deactivating sends nothing;
		/// Unity also sends OnEnable and OnDisable.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			if (value) {
				foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
					behaviour.Wake();
				}
			}
		}
		/// <summary>
		/// The name must match exactly here, unlike Unity's Find, which also accepts a path with
		/// slashes.
		/// </summary>
		public static GameObject Find(string name) {
			return Host.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}
	}

	public enum Space { World }

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Vector3 forward {
			get {
				double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
				return new Vector3((float)(Math.Cos(x) * Math.Sin(y)), (float)-Math.Sin(x), (float)(Math.Cos(x) * Math.Cos(y)));
			}
		}
		public void Translate(Vector3 translation, Space relativeTo) {
			position = position + translation;
		}
	}

	public class MonoBehaviour : Component {
		class Pending {
			public string method;
			public double due;
			public float rate;
		}
		readonly List<Pending> pending = new List<Pending>();
		bool awake;
		internal bool started;

		internal void Wake() {
			if (!awake) {
				awake = true;
				Call("Awake");
			}
		}
		// Unity finds the message methods by name, private ones too.
		internal void Call(string method) {
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			pending.Add(new Pending { method = methodName, due = Time.now + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) {
			pending.RemoveAll(p => p.method == methodName);
		}
		internal void RunInvokes() {
			foreach (Pending p in pending.ToList()) {
				while (pending.Contains(p) && p.due <= Time.now + 1e-6) {
					if (p.rate > 0) {
						p.due += p.rate;
					} else {
						pending.Remove(p);
					}
					Call(p.method);
				}
			}
		}
		public static void print(object message) {
			Console.WriteLine(message);
		}
		public static void DontDestroyOnLoad(GameObject target) {
			target.kept = true;
		}
	}

	/// <summary>
	/// The player loop: the scenes that the host registers by build index, the live objects and
	/// the frames, each a fixed 0.02 s of real time scaled by Time.timeScale.
	/// </summary>
	public static class Host {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static int scene;
		public static bool quit;
		internal static int? next;
		internal static AsyncOperation loading;

		public static void Reset() {
			objects.Clear();
			scenes.Clear();
			PlayerPrefs.values.Clear();
			quit = false;
			next = null;
			loading = null;
			Input.key = null;
			Time.timeScale = 1;
			Time.now = 0;
		}
		public static void Load(int index) {
			objects.RemoveAll(o => !o.kept);
			scene = index;
			next = null;
			loading = null;
			Time.levelStart = Time.now;
			scenes[index]();
			// The scene's behaviours start before it is first seen.
			Active<MonoBehaviour>().ForEach(Begin);
		}
		public static void Frame() {
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.now += 0.02 * Time.timeScale;
			foreach (Rigidbody2D body in Active<Rigidbody2D>()) {
				body.Step(Time.deltaTime);
			}
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>()) {
				if (!behaviour.gameObject.activeSelf) {
					continue;
				}
				Begin(behaviour);
				behaviour.Call("Update");
			}
			foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) {
				behaviour.RunInvokes();
			}
			Input.key = null;
			EndFrame();
		}
		// A scene switch asked for during the frame happens at its end.
		public static void EndFrame() {
			if (loading != null && loading.allowSceneActivation) {
				next = loading.scene;
			}
			if (next != null) {
				Load(next.Value);
			}
		}
		static void Begin(MonoBehaviour behaviour) {
			if (!behaviour.started) {
				behaviour.started = true;
				behaviour.Call("Start");
			}
		}
		static List<T> Active<T>() {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
		}
	}
}
