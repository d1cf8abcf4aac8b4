// Stand-in for Unity's runtime services and leaf components: Time, Input (fed by the host),
// Screen, Application, Debug, Resources, Camera, the renderers, audio, canvas, textures, the
// inspector attributes, JsonUtility (on System.Text.Json) and the Java bridge (absent: no Java VM).
// Art and sound are blank placeholder objects.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// Real time here is game time: a 0.02 frame adds 0.02 to both time and
		/// realtimeSinceStartup, with no time scale.
		/// </summary>
		internal static void Advance(float dt) { deltaTime = dt; time += dt; realtimeSinceStartup += dt; frameCount++; }
		internal static void Reset() { deltaTime = time = realtimeSinceStartup = 0; frameCount = 0; }
	}

	public enum TouchPhase { Began, Moved, Ended = 3, Canceled }
	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}
	public enum KeyCode { Escape = 27 }

	/// <summary>Mouse and keys as the host reports them; the down and up flags last one frame.</summary>
	public static class Input
	{
		static bool held, down, up;
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// There are never any touches: the count is always 0 and the array is empty, so GetTouch
		/// throws for any index.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 exists; Unity's right and middle buttons (1, 2) always read false here.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		public static void MouseDown(Vector3 position) { mousePosition = position; held = down = true; }
		public static void MouseMove(Vector3 position) { mousePosition = position; }
		public static void MouseUp() { held = false; up = true; }
		public static void KeyUp(KeyCode key) { keysUp.Add(key); }
		internal static void EndFrame() { down = up = false; keysUp.Clear(); }
	}

	public enum ScreenOrientation { Portrait = 1, AutoRotation = 5 }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width { get; private set; } = 720;
		public static int height { get; private set; } = 1280;
		public static float dpi { get { return 320f; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static int sleepTimeout { get; set; }
		public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) { width = w; height = h; }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { Chinese = 6, English = 10, Indonesian = 20, Japanese = 22, Korean = 23, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41 }

	/// <summary>The game runs as the Android build. GAME_DATA_DIR points the save folder at a folder of this machine,
	/// GAME_DEVICE_LANGUAGE sets the system language.</summary>
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string identifier { get { return "com.example.idlegame"; } }
		/// <summary>The device language, GAME_DEVICE_LANGUAGE (default "en"); the web view stand-in reports it too.</summary>
		internal static string deviceLanguage { get { string l = Environment.GetEnvironmentVariable("GAME_DEVICE_LANGUAGE"); return string.IsNullOrEmpty(l) ? "en" : l; } }
		static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
			{ { "ja", SystemLanguage.Japanese }, { "ko", SystemLanguage.Korean }, { "zh", SystemLanguage.Chinese }, { "es", SystemLanguage.Spanish }, { "id", SystemLanguage.Indonesian } };
		/// <summary>
		/// Only the part before '-' counts: "zh-TW" gives Chinese, never ChineseSimplified or
		/// ChineseTraditional, and a code not in the table, such as "fr", gives English.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return languages.TryGetValue(deviceLanguage.Split('-')[0].ToLowerInvariant(), out SystemLanguage l) ? l : SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "savedata");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string temporaryCachePath
		{
			get { string dir = Path.Combine(persistentDataPath, "cache"); Directory.CreateDirectory(dir); return dir; }
		}
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { Engine.ApplicationQuit(); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string operatingSystem { get { return "Android OS 10 / API-29"; } }
	}

	public interface ILogger { bool logEnabled { get; set; } }
	public static class Debug
	{
		sealed class Logger : ILogger { public bool logEnabled { get; set; } = true; }
		public static ILogger unityLogger { get; } = new Logger();
		public static void Log(object message) { if (unityLogger.logEnabled) Console.WriteLine(message); }
		public static void LogError(object message) { if (unityLogger.logEnabled) Console.Error.WriteLine(message); }
	}

	public static class Resources
	{
		/// <summary>No art here: a sprite prefab is an inactive GameObject with a blank sprite named after its path.</summary>
		public static Object Load(string path)
		{
			// Never null, unlike Unity for a path with no asset: any path makes a new GameObject
			// on each call.
			var go = new GameObject(Path.GetFileName(path));
			go.SetActive(false);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = Path.GetFileName(path) };
			return go;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int pixelHeight { get { return Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		/// <summary>
		/// Orthographic and unrotated only: with orthographicSize 5 and a 1280-pixel height, one
		/// pixel is 10/1280 = 0.0078 units, and the screen point (360, 640) lands on the camera
		/// position.
		/// </summary>
		float UnitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z)); }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f) / pixelWidth, ((p.y - c.y) / UnitsPerPixel + pixelHeight / 2f) / pixelHeight, p.z - c.z);
		}
	}
	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			Vector3 v = cam.WorldToViewportPoint(worldPoint);
			// Unity takes a null camera as an overlay canvas and returns the point's x and y; here
			// a null camera throws.
			return new Vector2(v.x * cam.pixelWidth, v.y * cam.pixelHeight);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, pivot = new Vector2(0.5f, 0.5f), sizeDelta, offsetMin, offsetMax;
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
		internal RectTransform CopyRect()
		{
			return new RectTransform { anchorMin = anchorMin, anchorMax = anchorMax, pivot = pivot, sizeDelta = sizeDelta, offsetMin = offsetMin, offsetMax = offsetMax };
		}
	}

	public class Texture : Object { }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply(bool updateMipmaps) { }
		/// <summary>A blank picture has no pixels to encode.</summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	/// <summary>Blank placeholder art.</summary>
	public class Sprite : Object
	{
		public Rect rect = new Rect(0, 0, 100, 100);
		public Vector2 pivot = new Vector2(50, 50);
		public float pixelsPerUnit = 100f;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class BoxCollider2D : Behaviour { }
	public class Rigidbody2D : Component { }

	public class AudioClip : Object { }
	/// <summary>No sound device: it keeps the volume and plays nothing.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public void Play() { }
		public void PlayOneShot(AudioClip c) { }
	}

	public class Canvas : Behaviour { public int sortingOrder; }
	public class CanvasGroup : Component { public float alpha = 1f; }
	public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

	public class GUIStyle { public int fontSize; }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }

	public static class JsonUtility
	{
		static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// System.Text.Json also fills public settable properties, which Unity's JsonUtility skips,
		/// and leaves private [SerializeField] fields unset, which Unity fills.
		/// </summary>
		public static T FromJson<T>(string json) { return System.Text.Json.JsonSerializer.Deserialize<T>(json, options); }
	}

	/// <summary>The Java bridge of an Android device. There is no Java VM here, so every use throws, as off a device.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { throw new InvalidOperationException("No Java VM: " + className); }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
