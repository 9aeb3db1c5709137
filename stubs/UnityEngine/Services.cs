// Stand-in for the Unity engine: Time, Input, Application, PlayerPrefs, Resources, WWW, Camera, Physics2D, Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1f / 30;
	}

	public enum KeyCode { Escape, Menu }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && Engine.MouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.MouseHeld && !Engine.mouseHeldBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Engine.MouseHeld && Engine.mouseHeldBefore; }
		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { ChineseSimplified, Japanese }

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; } = "";
		public static string persistentDataPath { get { return Path.Combine(AppContext.BaseDirectory, "persistentData"); } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
		public static NetworkReachability internetReachability { get { return Engine.Reachability; } }
		/// <summary>At the end of the frame the scene is replaced by the one registered in Engine.Scenes.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void CaptureScreenshot(string file) { Debug.Log("CaptureScreenshot " + file); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
						values[p.Key] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : (object)p.Value.GetInt32();
				return values;
			}
		}
		internal static void Restart(bool keepSaved)
		{
			values = null;
			if (!keepSaved && File.Exists(FilePath)) File.Delete(FilePath);
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	/// <summary>What Unity throws when the prefs storage is full; the stand-in's storage never is.</summary>
	public class PlayerPrefsException : Exception
	{
		public PlayerPrefsException(string message) : base(message) { }
	}

	public static class Resources
	{
		/// <summary>Sprites are blank placeholders named after the path, sheet data comes from Resources/&lt;path&gt;.json,
		/// GameObjects are the prefabs registered in Engine.Assets; anything else is null.</summary>
		public static Object Load(string path, Type type)
		{
			if (type == typeof(Sprite)) return new Sprite { name = path };
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
				if (!File.Exists(file)) return null;
				Object data = (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, new JsonSerializerOptions { IncludeFields = true });
				data.name = Path.GetFileName(path);
				return data;
			}
			if (type == typeof(GameObject) || type == typeof(Object))
				return Engine.Assets.TryGetValue(path, out GameObject prefab) ? prefab : null;
			return null;
		}
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static void UnloadAsset(Object asset) { }
	}

	/// <summary>A real HTTP GET; on failure error is set.</summary>
	public class WWW
	{
		readonly Task<string> request;
		public WWW(string url)
		{
			request = Task.Run(async () =>
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					return await client.GetStringAsync(url);
			});
		}
		/// <summary>A coroutine waiting on the download resumes in the first frame after it is asked: the frame lasts
		/// until the download is done, so the game sees the same frames however long the network takes.</summary>
		internal bool WaitDone() { ((IAsyncResult)request).AsyncWaitHandle.WaitOne(); return true; }
		public string error { get { return request.IsFaulted || request.IsCanceled ? (request.Exception?.GetBaseException().Message ?? "canceled") : null; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		/// <summary>Screen and world are one to one.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Physics2D
	{
		/// <summary>An active collider whose rectangle (position and sizeDelta) holds the point.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (Collider2D c in Engine.SceneObjects().SelectMany(g => g.GetComponents<Collider2D>()))
			{
				RectTransform t = (RectTransform)c.transform;
				Vector2 p = t.position;
				if (c.enabled && Math.Abs(point.x - p.x) <= t.sizeDelta.x / 2 && Math.Abs(point.y - p.y) <= t.sizeDelta.y / 2) return c;
			}
			return null;
		}
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

}
