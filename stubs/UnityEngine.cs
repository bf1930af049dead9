// Stands in for the Unity engine: objects, components, transforms, scenes and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		private string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		// False for null and for destroyed objects, as `if (obj)` reads in Unity.
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		public static Object Instantiate (Object original) {
			return Engine.Build(((Prefab)original).build);
		}

		public static void Destroy (Object o) {
			o.destroyed = true;
			Component c = o as Component;
			if (c != null)
				c.gameObject.components.Remove(c);
		}
	}

	// A prefab here is the code that builds it; Instantiate runs it into the scene.
	public class Prefab : Object {
		public Func<GameObject> build;
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		// The first type given, if any, is the transform's own (RectTransform for UI objects).
		public GameObject (string name, params Type[] components) {
			this.name = name;
			Engine.objects.Add(this);
			transform = (Transform)AddComponent(components.Length > 0 ? components[0] : typeof(Transform));
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
			if (value)
				Engine.AwakeTree(transform);
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T> () where T : Component {
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Awake(c as MonoBehaviour);
			return c;
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T> () where T : Component {
			return gameObject.GetComponents<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}

		public void StartCoroutine (string methodName) {
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.methods).Invoke(this, null));
		}

		public static void print (object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component {
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform FindChild (string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		internal IEnumerable<Transform> Children () {
			return children.ToArray();
		}

		// Read back in 0..360, in Unity's order: z, then x, then y.
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		// World values ignore scale: scale only sizes what is drawn here.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		// Turns in the object's own axes.
		public void Rotate (Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		// One frame and one physics step: the host runs 60 frames a second.
		public static float fixedDeltaTime = 1 / 60f;

		public static float deltaTime {
			get { return fixedDeltaTime * timeScale; }
		}
	}

	public static class Application {
		public static void LoadLevel (int index) {
			Engine.pendingScene = index;
		}

		public static void OpenURL (string url) {
			Engine.Log("open " + url);
		}
	}

	public static class Resources {
		// The host registers the prefabs that Unity would keep in a Resources folder.
		public static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		public static Object Load (string path) {
			Object o;
			prefabs.TryGetValue(path, out o);
			return o;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Engine.Log(message.ToString());
		}
	}

	// The engine's own loop, driven by the host: one Frame() call is one frame.
	public static class Engine {
		internal const BindingFlags methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static List<GameObject> objects = new List<GameObject>();
		// What has no screen or speaker here: the host prints it and tests read it.
		public static List<string> log = new List<string>();
		// Builders of the scenes by index, registered by the host.
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static int pendingScene = -1;
		static int building;
		static List<Routine> routines = new List<Routine>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		public static void Log (string line) {
			log.Add(line);
		}

		public static void Frame () {
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				Call(b, "FixedUpdate");
			foreach (Rigidbody r in Live<Rigidbody>())
				r.Step();
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.started)
					Call(b, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					continue;
				r.wait -= Time.deltaTime;
				if (r.wait <= 0 && !Step(r))
					routines.Remove(r);
			}
			Input.touches = new Touch[0];
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			if (pendingScene >= 0)
				LoadScene(pendingScene);
		}

		static T[] Live<T> () where T : Component {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		// The old scene goes, with its coroutines; scene index is built in its place.
		public static void LoadScene (int index) {
			pendingScene = -1;
			foreach (MonoBehaviour b in objects.SelectMany(g => g.GetComponents<MonoBehaviour>()))
				if (b.awoken)
					Call(b, "OnDestroy");
			foreach (GameObject g in objects) {
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			objects.Clear();
			routines.Clear();
			Log("scene " + index + " loaded");
			Build(() => { scenes[index](); return null; });
		}

		// Objects built here get their fields set first; then every active one gets Awake.
		internal static GameObject Build (Func<GameObject> build) {
			int first = objects.Count;
			building++;
			GameObject root = build();
			building--;
			for (int i = first; i < objects.Count; i++)
				foreach (MonoBehaviour b in objects[i].GetComponents<MonoBehaviour>())
					Awake(b);
			return root;
		}

		internal static void Awake (MonoBehaviour b) {
			if (b != null && building == 0 && !b.awoken && b.gameObject.activeInHierarchy) {
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		internal static void AwakeTree (Transform t) {
			if (!t.gameObject.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in t.GetComponents<MonoBehaviour>())
				Awake(b);
			foreach (Transform c in t.Children())
				AwakeTree(c);
		}

		// Calls a script's method by name; a script's exception is logged and the frame goes on.
		internal static void Call (MonoBehaviour b, string name, object value = null) {
			MethodInfo m = b.GetType().GetMethod(name, methods);
			if (m == null || !b || !b.enabled || !b.gameObject.activeInHierarchy)
				return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e) {
				Log("exception: " + e.InnerException);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			if (Step(r))
				routines.Add(r);
		}

		static bool Step (Routine r) {
			try {
				if (!r.steps.MoveNext())
					return false;
			}
			catch (Exception e) {
				Log("exception: " + e);
				return false;
			}
			WaitForSeconds w = r.steps.Current as WaitForSeconds;
			r.wait = w == null ? 0 : w.seconds;
			return true;
		}
	}
}
