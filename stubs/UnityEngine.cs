// Stand-in for the Unity engine (UnityEngine): a plain stand-in that lets the game's scripts run
// without Unity. Objects, components, the messages Unity sends by name, coroutines and level loads
// are kept here; UnityPlayer is what Unity's player does around them, for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		string _name;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : _name; }
			set { if (this is Component c) c.gameObject.name = value; else _name = value; }
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a._destroyed;
			bool bNull = (object)b == null || b._destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Only a GameObject can be copied here, and any other original fails the cast. Unity also
		/// instantiates a component by copying its game object and returning the copied component.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if ((object)original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			Transform source = ((GameObject)original).transform;
			return Instantiate(original, source.position, source.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject source = (GameObject)original;
			GameObject copy = source.CloneTree(null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) UnityPlayer.Activate(copy);
			return copy;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : (GameObject)target;
			go._dontDestroyOnLoad = true;
		}

		/// <summary>
		/// Destruction happens at once here, and its messages are sent during this call. Unity
		/// delays the destruction done by Destroy until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) UnityPlayer.DestroyObject(go);
			else if (obj is Component c) UnityPlayer.DestroyComponent(c);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in UnityPlayer.Objects)
				if (go.activeInHierarchy)
					foreach (Component c in go._components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _dontDestroyOnLoad;
		internal readonly bool _asset;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			_asset = asset;
			Transform t = new Transform();
			t._gameObject = this;
			_components.Add(t);
			if (!asset) UnityPlayer.Register(this);
		}

		public Transform transform { get { return (Transform)_components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == _activeSelf) return;
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			if (_asset || UnityPlayer.Building || wasActive == activeInHierarchy) return;
			if (value) UnityPlayer.Activate(this); else UnityPlayer.Deactivate(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in _components) if (c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : Component { return _components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy) return null;
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform._children.ToList())
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			if (!_asset && activeInHierarchy && !UnityPlayer.Building) UnityPlayer.Wake(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>
		/// A message no component answers is dropped silently here, while Unity's SendMessage by
		/// default logs an error when it finds no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in _components.ToList())
				if (c is MonoBehaviour mb) UnityPlayer.Send(mb, methodName, value == null ? new object[0] : new object[] { value });
		}

		internal GameObject CloneTree(Transform parent)
		{
			GameObject copy = new GameObject(name, false);
			copy.tag = tag;
			copy.layer = layer;
			copy._activeSelf = _activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in _components.Skip(1)) copy._components.Add(c.CloneTo(copy));
			foreach (Transform child in transform._children.ToList()) child.gameObject.CloneTree(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return _gameObject.GetComponentInChildren<T>(); }

		internal virtual Component CloneTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c._gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool _awoken;
		internal bool _started;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (value == _enabled) return;
				_enabled = value;
				if (_awoken && gameObject.activeInHierarchy && this is MonoBehaviour mb)
					UnityPlayer.Send(mb, value ? "OnEnable" : "OnDisable", new object[0]);
			}
		}

		internal override Component CloneTo(GameObject owner)
		{
			Behaviour b = (Behaviour)base.CloneTo(owner);
			b._awoken = false;
			b._started = false;
			return b;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<UnityPlayer.Routine> _routines = new List<UnityPlayer.Routine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			UnityPlayer.Routine r = new UnityPlayer.Routine(this, routine);
			_routines.Add(r);
			r.Advance();
			return r.Handle;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = UnityPlayer.FindMethod(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopAllCoroutines() { _routines.Clear(); }

		public static void print(object message) { Debug.Log(message); }

		internal override Component CloneTo(GameObject owner)
		{
			MonoBehaviour mb = (MonoBehaviour)base.CloneTo(owner);
			mb._routines = new List<UnityPlayer.Routine>();
			return mb;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool _done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent._children.Remove(this);
				_parent = value;
				if (value != null) value._children.Add(this);
			}
		}

		/// <summary>
		/// World position is the parent's position plus the local one, ignoring the parent's
		/// rotation and scale, which Unity applies.
		/// </summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		/// <summary>
		/// World and local rotation are the same value here, while Unity composes the parents'
		/// rotations.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		// The stand-in keeps the forces added, as the physics step would apply them.
		public Vector3 force;

		public void AddForce(float x, float y, float z) { force = force + new Vector3(x, y, z); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once set here, while in Unity it turns false when the animation
		/// ends.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop here, while Unity clears it when a non-looping clip
		/// finishes.
		/// </summary>
		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying) UnityPlayer.Played.Add(clip);
		}
		public void Stop() { isPlaying = false; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// The size is ignored here, while Unity makes a texture of the given width and height.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		// No physics scene here: nothing stands between two points.
		public static bool Linecast(Vector3 start, Vector3 end) { return false; }
	}

	public static class Debug
	{
		/// <summary>
		/// Always true here, while Unity gives false in a player that is not a development build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing here, while in Unity the line shows in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Preferences live only in this process's memory here, while Unity keeps them on the
		/// device across runs.
		/// </summary>
		static readonly Dictionary<string, object> _prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return _prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { _prefs[key] = value; }
		public static string GetString(string key) { return _prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { _prefs[key] = value; }
		public static void DeleteAll() { _prefs.Clear(); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(int index) { UnityPlayer._pendingLevel = index; }

		public static NetworkReachability internetReachability
		{
			get { return WWW.Proxy() == null ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return UnityPlayer._keyDown == key; }
		/// <summary>
		/// No mouse here, so every button reads as not held.
		/// </summary>
		public static bool GetMouseButton(int button) { return false; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Resources
	{
		// Assets live in the Resources folder shipped beside the game's code; a prefab loads as a blank object.
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Path.GetFileName(path);
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, file + ".*").Length == 0) return null;
			return new GameObject(file, true);
		}
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>
		/// Layer numbers come from this fixed table, while Unity reads them from the project's
		/// layer settings; an unknown name gives -1 in both.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				case "NGUI": return 8;
				default: return -1;
			}
		}
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld
	{
		public static bool activityIndicatorShown { get; private set; }
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { activityIndicatorShown = true; }
		public static void StopActivityIndicator() { activityIndicatorShown = false; }
	}

	// What Unity's player does around the scripts: the levels of the build, frames, keys, pause.
	public static class UnityPlayer
	{
		public class Level
		{
			public Level(string name, Action build) { Name = name; Build = build; }
			public string Name { get; private set; }
			public Action Build { get; private set; }
		}

		public static List<Level> Levels = new List<Level>();
		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Action> _later = new List<Action>();
		internal static int _pendingLevel = -1;
		internal static KeyCode _keyDown;
		internal static bool Building;

		public static IEnumerable<GameObject> Objects { get { return _objects.ToList(); } }
		// The clips the device's speaker played, in order, until whoever listens clears them.
		public static readonly List<AudioClip> Played = new List<AudioClip>();

		// Starts the game anew: every object ends and level 0 loads.
		public static void Launch()
		{
			foreach (GameObject go in Objects) if (go.transform.parent == null) DestroyObject(go);
			_later.Clear();
			_keyDown = KeyCode.None;
			Time.timeScale = 1f;
			Time.time = 0;
			Load(0);
		}

		// One frame of the given length: a pending level load, answers due, Start, Update, coroutines.
		public static void Frame(float seconds)
		{
			LoadPending();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Action> due = _later.ToList();
			_later.Clear();
			foreach (Action a in due) a();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (!mb._started && IsLive(mb)) { mb._started = true; Send(mb, "Start", new object[0]); }
			foreach (MonoBehaviour mb in live)
				if (mb._started && IsLive(mb)) Send(mb, "Update", new object[0]);
			foreach (MonoBehaviour mb in Behaviours())
				foreach (Routine r in mb._routines.ToList())
					if (mb._routines.Contains(r) && r.Ready()) r.Advance();
			_keyDown = KeyCode.None;
			LoadPending();
		}

		// Frames of the given length for the given time.
		public static void Run(float seconds, float frame)
		{
			for (float t = 0; t < seconds - frame / 2; t += frame) Frame(frame);
		}

		// The key is down during the next frame.
		public static void PressKey(KeyCode key) { _keyDown = key; }

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (IsLive(mb)) Send(mb, "OnApplicationPause", new object[] { paused });
		}

		internal static void Later(Action action) { _later.Add(action); }

		internal static void Register(GameObject go) { _objects.Add(go); }

		static bool IsLive(MonoBehaviour mb) { return !mb._destroyed && mb._awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			return _objects.Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<MonoBehaviour>()).Where(mb => mb._awoken).ToList();
		}

		static void LoadPending()
		{
			if (_pendingLevel < 0) return;
			int index = _pendingLevel;
			_pendingLevel = -1;
			foreach (GameObject go in Objects)
				if (go.transform.parent == null && !go._dontDestroyOnLoad) DestroyObject(go);
			Load(index);
		}

		static void Load(int index)
		{
			Application.loadedLevel = index;
			Application.loadedLevelName = Levels[index].Name;
			int first = _objects.Count;
			Building = true;
			try { Levels[index].Build(); }
			finally { Building = false; }
			foreach (GameObject go in _objects.Skip(first).ToList())
				if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (!mb._awoken) { mb._awoken = true; Send(mb, "Awake", new object[0]); }
			if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable", new object[0]);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go._components.ToList()) if (go.activeInHierarchy) Wake(c);
			foreach (Transform child in go.transform._children.ToList())
				if (child.gameObject._activeSelf) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go._components.ToList())
				if (c is MonoBehaviour mb && mb._awoken)
				{
					mb._routines.Clear();
					if (mb.enabled) Send(mb, "OnDisable", new object[0]);
				}
			foreach (Transform child in go.transform._children.ToList())
				if (child.gameObject._activeSelf) Deactivate(child.gameObject);
		}

		internal static void DestroyObject(GameObject go)
		{
			if (go._destroyed) return;
			if (go.activeInHierarchy) Deactivate(go);
			foreach (Transform child in go.transform._children.ToList()) DestroyObject(child.gameObject);
			go._destroyed = true;
			foreach (Component c in go._components) c._destroyed = true;
			_objects.Remove(go);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb._awoken && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable", new object[0]);
				mb._routines.Clear();
			}
			c.gameObject._components.Remove(c);
			c._destroyed = true;
		}

		internal static MethodInfo FindMethod(Type type, string name, int arguments)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == arguments) return m;
			return null;
		}

		// Sends a message as Unity does: by name, to a method of any access; an exception is logged and play goes on.
		internal static void Send(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null && args.Length == 1) { m = FindMethod(mb.GetType(), name, 0); args = new object[0]; }
			if (m == null) return;
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}

		internal class Routine
		{
			readonly MonoBehaviour _owner;
			readonly IEnumerator _body;
			float _until;
			public readonly Coroutine Handle = new Coroutine();

			public Routine(MonoBehaviour owner, IEnumerator body) { _owner = owner; _body = body; }

			public bool Ready()
			{
				object current = _body.Current;
				if (current is WaitForSeconds) return Time.time >= _until;
				if (current is WWW www) return www.isDone;
				if (current is Coroutine c) return c._done;
				return true;
			}

			public void Advance()
			{
				bool more;
				try { more = _body.MoveNext(); }
				catch (Exception e) { Console.WriteLine(e); more = false; }
				if (!more) { _owner._routines.Remove(this); Handle._done = true; return; }
				if (_body.Current is WaitForSeconds w) _until = Time.time + w._seconds;
			}
		}
	}
}
