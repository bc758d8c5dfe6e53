// Stand-in of the Unity engine: Application, Time, Debug, PlayerPrefs (kept in a file), Resources (text assets read
// from the game's Resources folder, blank placeholders for art and sound), WWW/WWWForm over real HTTP, and plain
// stand-ins of the device (screen, input, camera, physics, audio, particles, Android bridge).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum KeyCode { None = 0, Escape = 27 }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Fixed to Android here, whereas Unity reports the platform the player really runs on, so
		/// any branch on it takes the Android path.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Always a local network here, whereas Unity reports the device's current reachability,
		/// including NotReachable.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string loadedLevelName { get { return PlayerLoop.LoadedScene; } }
		public static bool HasProLicense() { return false; }
		public static void LoadLevel(string name) { PlayerLoop.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return PlayerLoop.LoadSceneAsync(levelName); }
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
		public static void Quit() { PlayerLoop.Quit(); }
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
	}

	public sealed class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double last;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		internal static void Advance()
		{
			double now = clock.Elapsed.TotalSeconds;
			deltaTime = (float)Math.Min(now - last, 1.0 / 3.0) * timeScale;
			last = now;
			time += deltaTime;
			frameCount++;
		}
	}

	public sealed class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace); }

		static void Write(object message, LogType type, string stackTrace = "")
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text + (type == LogType.Exception ? "\n" + stackTrace : ""));
			Application.LogCallback callback = Application.logCallback;
			if (callback != null)
			{
				Application.logCallback = null;   // a log from inside the callback does not call it again
				try { callback(text, stackTrace ?? "", type); } finally { Application.logCallback = callback; }
			}
		}
	}

	public sealed class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static bool dirty;

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(PlayerLoop.PrefsPath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(PlayerLoop.PrefsPath))
						: new Dictionary<string, JsonElement>();
				return values;
			}
		}
		static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); dirty = true; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { dirty |= Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); dirty = true; }
		public static void Save() { dirty = true; Flush(); }

		internal static void Flush()
		{
			if (!dirty) return;
			dirty = false;
			string dir = Path.GetDirectoryName(Path.GetFullPath(PlayerLoop.PrefsPath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(PlayerLoop.PrefsPath, JsonSerializer.Serialize(Values));
		}
		internal static void Reload() { values = null; dirty = false; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text ?? ""); } }
	}
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public void Compress(bool highQuality) { }
		/// <summary>
		/// Accepts any non-empty bytes without decoding them, and width and height stay as they
		/// were set; Unity decodes PNG or JPG data, resizes the texture and returns false for data
		/// it cannot decode.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
	}
	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { Texture t; return textures.TryGetValue(name, out t) ? t : null; }
	}
	public class AudioClip : Object { }
	public class AnimationClip : Object { }
	public class Font : Object { }

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public sealed class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(PlayerLoop.ResourcesPath, path)))
				? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(PlayerLoop.ResourcesPath, path)), Path.GetFileName(path) + ".*").FirstOrDefault()
				: null;
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			// Unity returns null for a path with no asset, but here a type with a parameterless
			// constructor gets a blank instance even when no file exists.
			if (type == typeof(Object) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
				return null;
			Object blank = (Object)Activator.CreateInstance(type);   // art and sound are blank placeholders
			blank.name = Path.GetFileName(path);
			return blank;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(PlayerLoop.ResourcesPath, path);
			return Directory.Exists(dir)
				? Directory.GetFiles(dir).Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).Where(a => a != null).ToArray()
				: new T[0];
		}
		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			// Loads at once, so the request is already done when it is returned; Unity's request
			// finishes over later frames.
			return new ResourceRequest { asset = Load<T>(path), done = true };
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); }
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		volatile bool done;
		byte[] body;
		public string url { get; private set; }
		public string error { get; private set; }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = form == null ? await http.GetAsync(url.Trim())
						: await http.PostAsync(url.Trim(), new ByteArrayContent(form.data) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } });
					body = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; body = new byte[0]; }
				done = true;
			});
		}
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public int bytesDownloaded { get { return done ? body.Length : 0; } }
		public byte[] bytes { get { return done ? body : new byte[0]; } }
		public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }
		public Texture2D texture { get { return new Texture2D(1, 1) { name = url }; } }   // images are blank placeholders
		public void Dispose() { }
	}

	public sealed class Ping
	{
		public Ping(string address) { this.ip = address; }
		public string ip { get; private set; }
		/// <summary>
		/// Sends nothing and is done at once with a time of 0, whereas Unity's Ping measures a real
		/// round trip.
		/// </summary>
		public bool isDone { get { return true; } }
		public int time { get { return 0; } }
	}

	public sealed class Screen
	{
		/// <summary>
		/// Fixed size and density, whereas Unity reports the actual display.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1200; } }
		public static float dpi { get { return 240f; } }
		public static int sleepTimeout { get; set; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		/// <summary>
		/// Never reports a press or a pointer position, unlike Unity, which reads the device.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	public sealed class Physics
	{
		/// <summary>
		/// Never hits anything, whereas Unity tests the ray against the scene's colliders and fills
		/// hitInfo on a hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
	}

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags { get; set; }
		public float aspect { get; set; } = 1.6f;
		public float depth { get; set; }
		/// <summary>
		/// Ignores the screen position, so every ray starts at the camera and points along world
		/// forward, whereas Unity casts through the given pixel.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, Vector3.forward); }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Plays no sound, and isPlaying stays true until Stop, whereas in Unity it also turns
		/// false when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get; private set; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get { return false; } }   // clips are blank: a played clip ends at once
		public bool Play(string animation) { return false; }
	}

	public class Animator : Behaviour
	{
		public int currentState { get; private set; }
		public void Play(int stateNameHash) { currentState = stateNameHash; }
	}

	// The Android bridge: no Java here, so objects are blank and calls answer the default value.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		internal AndroidJavaObject() { }
		static T Blank<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Blank<ReturnType>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Blank<ReturnType>(); }
		public ReturnType GetStatic<ReturnType>(string fieldName) { return Blank<ReturnType>(); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.UI
{
	// Only imported by the game's scripts: the namespace must exist.
	internal static class Namespace { }
}

namespace UnityEngine.Cloud.Analytics
{
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }

	// Stand-in of the analytics SDK: nothing is sent.
	public static class UnityAnalytics
	{
		public static AnalyticsResult StartSDK(string appId) { return AnalyticsResult.Ok; }
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) { return AnalyticsResult.Ok; }
		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			return AnalyticsResult.Ok;
		}
	}
}
