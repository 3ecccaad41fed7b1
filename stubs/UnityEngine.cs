// Stand-in for the Unity engine (namespaces UnityEngine, UnityEngine.UI, UnityEngine.SocialPlatforms):
// only the types and members that src/ names, kept plain, and a small runner of scenes, frames,
// coroutines and Invoke. Host, at the end, is not a Unity type: it is how the example and the tests
// play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>
	/// Object.Destroy only queues an object, and Host.Kill, which runs after the frame, does the
	/// destroying.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b ? this == b : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o) { if (o) Host.toDestroy.Add(o); }
		/// <summary>
		/// Marks the root of whatever is given as kept, so a child, or a child's component, keeps
		/// its whole tree through loads. Unity applies DontDestroyOnLoad only to root objects.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) => Host.Root(o).kept = true;

		/// <summary>
		/// Only a GameObject can be cloned here: a component as original fails the cast, and the
		/// rotation is dropped. Unity clones a component's whole object and applies the rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new();
		internal bool kept;
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Host.objects.Add(this);
			transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			foreach (Type t in types.Where(t => t != typeof(RectTransform)))
				AddComponent(t);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T[] GetComponentsInChildren<T>() =>
			!activeInHierarchy ? new T[0] : components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		/// <summary>
		/// Names are matched whole, while Unity's Find also reads a name containing '/' as a path
		/// down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
				Host.Awake(b);
			return c;
		}

		internal GameObject Copy(Transform parent)
		{
			// The clone keeps the original's name, while Unity appends "(Clone)". Its scripts are
			// added without being woken, so no Awake runs, and a clone of a started script also
			// skips Start. Unity calls both on instantiated scripts.
			GameObject copy = new GameObject(name) { activeSelf = activeSelf };
			copy.components.Clear();
			foreach (Component c in components)
			{
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				if (c == transform)
					copy.transform = (Transform)clone;
			}
			copy.transform.children = new List<Transform>();
			copy.transform.parent = null;
			copy.transform.SetParent(parent);
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<IEnumerator> routines = new();
		internal readonly List<(string method, float time)> invokes = new();

		// Runs to the first yield at once; the rest is stepped once a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (Host.Step(routine))
				routines.Add(routine);
		}

		public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time));
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		internal List<Transform> children = new();

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public void SetSiblingIndex(int index)
		{
			parent.children.Remove(this);
			parent.children.Insert(index, this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition, sizeDelta;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public override bool Equals(object o) => o is Vector2 v && this == v;
		public override int GetHashCode() => HashCode.Combine(x, y);
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Rect
	{
		/// <summary>
		/// The arguments are dropped, while Unity's Rect stores its position and size.
		/// </summary>
		public Rect(float x, float y, float width, float height) { }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public override string ToString() => FormattableString.Invariant($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		// Size read from a PNG header; other bytes give an empty size.
		public Texture2D(byte[] data)
		{
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture ? texture.name : null };
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public class AudioSource : Behaviour
	{
		public bool mute, isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		// Finds the first live box collider whose box, a unit square scaled by its object, holds the
		// origin point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is ignored and only the origin point is tested, while Unity casts a
			// ray from the origin along the direction.
			foreach (BoxCollider2D box in Host.Live<BoxCollider2D>())
			{
				Vector3 p = box.transform.position, s = box.transform.localScale;
				if (Math.Abs(origin.x - p.x) <= Math.Abs(s.x) / 2 && Math.Abs(origin.y - p.y) <= Math.Abs(s.y) / 2)
					return new RaycastHit2D { collider = box };
			}
			return new RaycastHit2D();
		}
	}

	public class Camera : Behaviour
	{
		const float orthographicSize = 5;
		/// <summary>
		/// Gives the first live camera, while Unity gives the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => Host.Live<Camera>().FirstOrDefault();

		// An orthographic camera: the screen's height spans twice orthographicSize world units.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
		public static float dpi = 320;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// Takes effect after the current frame, as a scene load does.
		public static void LoadLevel(string name) => Host.nextLevel = name;
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
	}

	public static class Time
	{
		public static int frameCount;
		public static float time;
		/// <summary>
		/// Fixed at one sixtieth of a second, while Unity measures each frame.
		/// </summary>
		public const float deltaTime = 1f / 60;
	}

	public enum KeyCode { Mouse0 = 323 }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool touched;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Mouse0 && touched;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
			Host.Output.Add(message?.ToString());
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier =>
			Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
	}

	// Values kept in memory, and written to the host's prefs file on each change when one is set.
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new();
		internal static string file;

		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		static void Set(string key, object value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(kv => kv.Value.GetType().Name + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		internal static void Load(string path)
		{
			file = path;
			if (!File.Exists(path))
				return;
			foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t', 3)).Where(f => f.Length == 3))
				values[f[1]] = f[0] == "Int32" ? int.Parse(f[2], CultureInfo.InvariantCulture) : f[0] == "Single" ? float.Parse(f[2], CultureInfo.InvariantCulture) : f[2];
		}
	}

	// A real HTTP request, made when the WWW is made and answered before the next frame; a POST when
	// given bytes. Redirect, a setting, sends every request for a host other than this machine to
	// that base URL, keeping path and query.
	public class WWW
	{
		public static string Redirect;
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly byte[] bytes = new byte[0];
		readonly string url;
		Texture2D tex;
		public string text = "";
		public string error;

		public WWW(string url, byte[] postData = null)
		{
			Uri uri = new Uri(url);
			if (Redirect != null && !uri.IsLoopback)
				url = Redirect.TrimEnd('/') + uri.PathAndQuery;
			this.url = url;
			if (Application.internetReachability == NetworkReachability.NotReachable)
				error = "Cannot resolve destination host";
			else
				try
				{
					HttpResponseMessage r = postData == null ? client.GetAsync(url).Result : client.PostAsync(url, new ByteArrayContent(postData)).Result;
					bytes = r.Content.ReadAsByteArrayAsync().Result;
					text = Encoding.UTF8.GetString(bytes);
					if (!r.IsSuccessStatusCode)
						error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.GetBaseException().Message;
				}
			Debug.Log("WWW " + (postData == null ? "GET " : "POST ") + url + " -> " + (error ?? "OK"));
		}

		public Texture2D texture => tex ??= new Texture2D(bytes) { name = url.Substring(url.LastIndexOf('/') + 1) };
	}

	// The Java side is reached by class name: a class of that full name in this assembly (see
	// Android.cs) answers the static calls.
	public class AndroidJavaObject : IDisposable
	{
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type type;

		public AndroidJavaClass(string className)
		{
			type = typeof(AndroidJavaClass).Assembly.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		public T GetStatic<T>(string fieldName) => (T)type.GetField(fieldName).GetValue(null);
		public void CallStatic(string methodName, params object[] args) => type.GetMethod(methodName).Invoke(null, args);
		public T CallStatic<T>(string methodName, params object[] args) => (T)type.GetMethod(methodName).Invoke(null, args);
	}

	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ReportProgress(string id, double progress, Action<bool> callback) => Active.ReportProgress(id, progress, callback);
	}

	/// <summary>
	/// The host: registers scene builders, loads scenes, runs frames of game time (60 a second),
	/// touches the screen and sends pause and quit. Not a Unity type.
	/// </summary>
	public static class Host
	{
		public static readonly List<string> Output = new();
		static readonly Dictionary<string, Action> scenes = new();
		internal static readonly List<GameObject> objects = new();
		internal static readonly List<Object> toDestroy = new();
		static readonly List<MonoBehaviour> toAwake = new();
		internal static string nextLevel;
		static bool building;

		public static IDictionary<string, object> Prefs => PlayerPrefs.values;
		public static void UsePrefsFile(string path) => PlayerPrefs.Load(path);
		public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

		/// <summary>Drops all but the kept objects, builds the scene, then wakes its scripts.</summary>
		public static void LoadScene(string name)
		{
			Action build = scenes[name];
			foreach (GameObject o in objects.Where(o => o.transform.parent is null && !o.kept).ToList())
				Kill(o);
			Application.loadedLevelName = name;
			building = true;
			build();
			building = false;
			foreach (MonoBehaviour b in toAwake.ToList())
				Awake(b);
			toAwake.Clear();
			Flush();
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		public static void RunSeconds(float seconds) => Run((int)Math.Round(seconds * 60));

		/// <summary>Touches the screen at a pixel for one frame.</summary>
		public static void Tap(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.touched = true;
			Frame();
		}

		public static void Pause(bool pause) => Send("OnApplicationPause", pause);

		public static void Quit()
		{
			Send("OnApplicationQuit");
			foreach (GameObject o in objects.Where(o => o.transform.parent is null).ToList())
				Kill(o);
		}

		/// <summary>Forgets every object and all state kept by the engine and the stand-ins.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			toDestroy.Clear();
			toAwake.Clear();
			Output.Clear();
			nextLevel = null;
			PlayerPrefs.values.Clear();
			PlayerPrefs.file = null;
			Time.frameCount = 0;
			Time.time = 0;
			Input.touched = false;
			Screen.width = 1280;
			Screen.height = 720;
			Screen.dpi = 320;
			Application.loadedLevelName = "";
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Social.Active = null;
			PlayGamesPlatform.Instance = new PlayGamesPlatform();
			com.example.unityplugin.MainActivity.Toast = null;
			com.example.unityplugin.MainActivity.AppVersion = "1.0";
		}

		internal static IEnumerable<T> Live<T>() where T : Behaviour =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(b => b.enabled && !b.destroyed).ToList();

		internal static GameObject Root(Object o)
		{
			Transform t = o is Component c ? c.transform : ((GameObject)o).transform;
			while (t.parent is not null)
				t = t.parent;
			return t.gameObject;
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (building)
			{
				toAwake.Add(b);
				return;
			}
			b.awoken = true;
			Call(b, "Awake");
		}

		static void Frame()
		{
			Time.frameCount++;
			Time.time = Time.frameCount / 60f;
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
			{
				// A routine resumes on the next frame whatever it yields, while Unity waits out
				// yield instructions such as WaitForSeconds. Routines are also stepped before
				// Update here, while Unity resumes them after it.
				foreach (IEnumerator r in b.routines.ToList())
					if (!Step(r))
						b.routines.Remove(r);
				foreach ((string method, float time) inv in b.invokes.Where(i => i.time <= Time.time).ToList())
				{
					b.invokes.Remove(inv);
					Call(b, inv.method);
				}
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.started))
				Call(b, "Update");
			Input.touched = false;
			Flush();
			if (nextLevel != null)
			{
				string level = nextLevel;
				nextLevel = null;
				LoadScene(level);
			}
		}

		internal static bool Step(IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				return false;
			}
		}

		static void Send(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				Call(b, message, args);
		}

		// A script's exception is logged and the game goes on, as in the engine.
		static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				m?.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
		}

		static void LogException(Exception e) =>
			Debug.Log(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());

		static void Flush()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				Kill(o);
			}
		}

		static void Kill(Object o)
		{
			if (!o)
				return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList())
					Kill(child.gameObject);
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
				{
					if (b.enabled && go.activeInHierarchy)
						Call(b, "OnDisable");
					if (b.awoken)
						Call(b, "OnDestroy");
				}
				go.components.ForEach(c => c.destroyed = true);
				objects.Remove(go);
			}
			// A destroyed object that is not a GameObject is only marked: it stays in its object's
			// component list and gets no OnDisable or OnDestroy. Unity removes such a component
			// and sends those messages to a script.
			o.destroyed = true;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string id, double progress, Action<bool> callback);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.black;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
