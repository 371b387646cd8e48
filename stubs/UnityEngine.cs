// Stand-in for the Unity engine (UnityEngine): objects and transforms, the player loop (Awake, Start,
// Update, Invoke, SendMessage), input and screen set by the host, PlayerPrefs kept in a file, box
// colliders with rays and a little gravity, an orthographic camera. Nothing is drawn. Engine is the
// stand-in's own door for the host: it steps the loop one frame at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

		public static void Reset() {
			objects.Clear();
			doomed.Clear();
			invokes.Clear();
			DG.Tweening.Tweener.all.Clear();
			Time.time = Time.realtimeSinceStartup = 0;
			Input.held = Input.wasHeld = false;
			Screen.width = 1080;
			Screen.height = 1920;
		}

		internal static List<T> Active<T>() {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		public static void Step(float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			Time.realtimeSinceStartup = Time.time;
			foreach (Rigidbody body in Active<Rigidbody>()) {
				if (!body.isKinematic) {
					body.Fall(dt);
				}
			}
			List<MonoBehaviour> scripts = Active<MonoBehaviour>();
			foreach (MonoBehaviour s in scripts) {
				Wake(s);
			}
			foreach (MonoBehaviour s in scripts) {
				if (s.enabled && !s.started && !s.Dead) {
					s.started = true;
					s.Call("Start");
				}
			}
			foreach (MonoBehaviour s in scripts) {
				if (s.enabled && s.started && !s.Dead && s.gameObject.activeInHierarchy) {
					s.Call("Update");
				}
			}
			foreach (var c in invokes.Where(c => c.due <= Time.time).OrderBy(c => c.due).ToList()) {
				invokes.Remove(c);
				if (!c.target.Dead) {
					c.target.Call(c.method);
				}
			}
			DG.Tweening.Tweener.UpdateAll(dt);
			foreach (Object o in doomed) {
				if (o is GameObject g) {
					g.transform.parent?.children.Remove(g.transform);
					Kill(g);
				}
			}
			doomed.Clear();
			Input.wasHeld = Input.held;
		}

		static void Kill(GameObject g) {
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform child in g.transform.children) {
				Kill(child.gameObject);
			}
		}

		internal static void Wake(MonoBehaviour s) {
			if (!s.awoken) {
				s.awoken = true;
				s.Call("Awake");
			}
		}

		internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.activeSelf = original.activeSelf;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1)) {
				Component k = c.Clone();
				k.gameObject = copy;
				if (k is MonoBehaviour m) {
					m.awoken = m.started = false;
				}
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}

	public class Object
	{
		/// <summary>
		/// A component's name here is its own field, null unless set. In Unity it is its
		/// GameObject's name.
		/// </summary>
		public string name;
		internal bool destroyed;

		internal virtual bool Dead { get { return destroyed; } }

		public static bool operator ==(Object a, Object b) {
			bool noA = a is null || a.Dead, noB = b is null || b.Dead;
			return noA || noB ? noA && noB : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied in this stub. Unity also accepts a component and
			// returns the copy's matching component.
			GameObject copy = Engine.Copy(original as GameObject, null, map);
			copy.name += "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(Engine.Any | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(c) is Object v && map.ContainsKey(v)) {
							f.SetValue(c, map[v]);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour s in map.Values.OfType<MonoBehaviour>()) {
				if (s.gameObject.activeInHierarchy) {
					Engine.Wake(s);
				}
			}
			return copy as T;
		}

		public static void Destroy(Object o) {
			// The frame loop destroys only GameObjects, so a component passed here stays in this
			// stub. Unity removes it.
			Engine.doomed.Add(o);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name, params Type[] types) {
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) {
				AddComponent(t);
			}
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			// This stub only sets the flag, and Awake waits for the next frame. Unity wakes
			// scripts that have not yet woken the moment the object is activated.
			activeSelf = value;
		}

		public Component AddComponent(Type type) {
			// Awake here runs on the next frame. Unity calls it within AddComponent when the
			// object is active.
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string method) {
			bool heard = false;
			foreach (Component c in components.ToList()) {
				if (c.GetType().GetMethod(method, Engine.Any, null, Type.EmptyTypes, null) != null) {
					heard = true;
					c.Call(method);
				}
			}
			if (!heard) {
				Debug.LogError("SendMessage " + method + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal override bool Dead { get { return destroyed || gameObject.Dead; } }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string method) {
			gameObject.SendMessage(method);
		}

		internal Component Clone() {
			return (Component)MemberwiseClone();
		}

		static HashSet<string> logged = new HashSet<string>();

		// Calls a method by name as Unity does, private ones too; what it throws is logged, each error once
		// (as the console's Collapse does), and play goes on.
		internal void Call(string method) {
			try {
				GetType().GetMethod(method, Engine.Any, null, Type.EmptyTypes, null)?.Invoke(this, null);
			} catch (TargetInvocationException e) {
				string error = e.InnerException.Message + e.InnerException.StackTrace.Split('\n')[0];
				if (logged.Add(error)) {
					Debug.LogError(error);
				}
			}
		}
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		/// <summary>
		/// In this stub, nothing is stopped. Unity stops the coroutine started with that method
		/// name.
		/// </summary>
		public void StopCoroutine(string methodName) {
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentT; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				parentT?.children.Add(this);
				position = p;
				rotation = r;
				localScale = value is null ? s : Divide(s, value.lossyScale);
			}
		}

		public Vector3 lossyScale {
			get { return parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentT is null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentT is null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 TransformPoint(Vector3 p) {
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			return Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		}

		static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// In this stub, the anchored position and size are kept apart from position. In Unity they
		/// move the transform.
		/// </summary>
		public Vector3 anchoredPosition3D;
		public Vector2 sizeDelta;
	}

	public static class Time
	{
		/// <summary>
		/// In this stub, realtimeSinceStartup follows the stepped game time. In Unity it follows
		/// the real clock.
		/// </summary>
		public static float deltaTime, time, realtimeSinceStartup;
	}

	// The host sets the pointer's position and whether it is held; down and up follow from the last frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool held;
		internal static bool wasHeld;

		public static bool GetMouseButtonDown(int button) {
			// The button number is ignored in this stub, and every button reads the one pointer
			// the host holds. Unity tells the buttons apart.
			return held && !wasHeld;
		}

		public static bool GetMouseButton(int button) {
			return held;
		}

		public static bool GetMouseButtonUp(int button) {
			return !held && wasHeld;
		}
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) {
			// The change takes effect at once here, and fullscreen and refresh rate are ignored.
			// In Unity, the change applies when the current frame ends.
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		// The host names the file that keeps the prefs from one start to the next.
		public static void Load(string path) {
			file = path;
			values.Clear();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					string[] kv = line.Split('\t');
					values[kv[0]] = kv[1];
				}
			}
		}

		static void Set(string key, string value) {
			values[key] = value;
			// The file is rewritten on every set in this stub. Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + kv.Value));
		}

		public static int GetInt(string key) {
			// Ints and floats share one store here, so a value set with SetFloat is truncated (2.7
			// gives 2). In Unity, reading a key of the other type gives the default 0.
			return (int)GetFloat(key);
		}

		public static float GetFloat(string key) {
			return values.ContainsKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : 0;
		}

		public static void SetInt(string key, int value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1);
				} while (v.magnitude > 1);
				return v;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("error: " + message);
		}
	}

	public static class Application
	{
		public static int targetFrameRate;

		public static void OpenURL(string url) {
			// In this stub, the link is only logged. Unity opens it.
			Debug.Log("open link: " + url);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : MonoBehaviour
	{
		public AudioClip lastPlayed;

		public void PlayOneShot(AudioClip clip) {
			// In this stub, the clip is only recorded and nothing is heard. Unity plays it.
			lastPlayed = clip;
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) {
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
	}

	// Textures are blank: nothing is drawn, so there are no pixels to read.
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Camera : MonoBehaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get { return Engine.Active<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		/// <summary>
		/// Every camera is treated as orthographic in this stub: rays run parallel along its
		/// forward axis, each starting from a point on the camera's plane. In Unity, a perspective
		/// camera's rays spread out from its position.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) {
			Quaternion r = transform.rotation;
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 origin = transform.position + r * new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, 0);
			return new Ray(origin, r * new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float unit = orthographicSize * 2 / Screen.height;
			return new Vector3(v.x / unit + Screen.width / 2f, v.y / unit + Screen.height / 2f, v.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}

	public static class Physics
	{
		// The nearest box hit; inactive objects and layer 2 (Ignore Raycast) are passed over.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (BoxCollider box in Engine.Active<BoxCollider>()) {
				float t = box.gameObject.layer == 2 ? -1 : box.Hit(ray);
				if (t >= 0 && t <= best) {
					best = t;
					hitInfo.transform = box.transform;
					hitInfo.point = ray.origin + ray.direction * t;
				}
			}
			return hitInfo.transform is not null;
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal float Hit(Ray ray) {
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float half = (i == 0 ? size.x : i == 1 ? size.y : size.z) / 2;
				if (Math.Abs(di) < 1e-9f) {
					if (Math.Abs(oi) > half) {
						return -1;
					}
					continue;
				}
				float t1 = (-half - oi) / di, t2 = (half - oi) / di;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && far >= 0 ? Math.Max(near, 0) : -1;
		}

		internal void Bounds(out Vector3 min, out Vector3 max) {
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -1 * min;
			for (int i = 0; i < 8; i++) {
				Vector3 c = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
				min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
				max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		// Falls under gravity until its box rests on the top of a box beneath it.
		internal void Fall(float dt) {
			Vector3 min, max;
			GetComponent<BoxCollider>().Bounds(out min, out max);
			float top = float.NegativeInfinity;
			foreach (BoxCollider other in Engine.Active<BoxCollider>()) {
				Vector3 a, b;
				other.Bounds(out a, out b);
				if (!other.isTrigger && other.gameObject != gameObject && a.x < max.x - 1e-4f && b.x > min.x + 1e-4f && a.z < max.z - 1e-4f && b.z > min.z + 1e-4f && b.y <= min.y + 1e-3f) {
					top = Math.Max(top, b.y);
				}
			}
			velocity.y -= 9.81f * dt;
			// This stub only moves bodies straight down until they rest on a box below, with no
			// bounce, sideways contact or turning, unlike Unity's physics.
			if (min.y + velocity.y * dt <= top) {
				transform.position += new Vector3(0, top - min.y, 0);
				velocity = Vector3.zero;
			} else {
				transform.position += velocity * dt;
			}
		}
	}
}
