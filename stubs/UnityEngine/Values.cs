// Stand-in for the Unity engine (not Unity's code): the value types, assets and device classes
// that the game's scripts use. Devices only record what they were asked to do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float this[int index] { get { return index == 0 ? x : y; } }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public enum KeyCode { Escape = 27 }

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		/// <summary>The sprite takes its texture's name, so the host can show which picture it is.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		/// <summary>
		/// Play only adds the clip's name, or "(none)", to Engine.Played; Unity plays the sound.
		/// </summary>
		public void Play() { Engine.Played.Add(clip == null ? "(none)" : clip.name); }
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera();
		/// <summary>
		/// The ray keeps the screen position as its origin and has no direction, unlike Unity,
		/// which casts it from the camera through that point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
	}

	/// <summary>No scene holds colliders, so nothing is ever hit.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public static class Input
	{
		internal static KeyCode? key;
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode code) { return key == code; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		internal static void Clear() { key = null; mouseDown = false; }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Application
	{
		public static string dataPath = Engine.FindAssets();
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "game");
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.Combine(Path.GetTempPath(), "unity-stand-in"); } }
		/// <summary>
		/// OpenURL and Quit only record the request in Engine; Unity opens the page or ends the
		/// app.
		/// </summary>
		public static void OpenURL(string url) { Engine.Opened.Add(url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	/// <summary>Textures under Assets/Resources, read as PNG files for their width and height.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			// Only PNG files under Resources load, as a Texture2D sized from the file's header;
			// Unity loads any asset type there.
			string file = Path.Combine(Application.dataPath, "Resources", path + ".png");
			if (!File.Exists(file))
				return null;
			byte[] head = new byte[24];
			using (FileStream stream = File.OpenRead(file))
				stream.ReadExactly(head, 0, 24);
			int width = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
			int height = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
			return new Texture2D(width, height) { name = Path.GetFileName(path) };
		}

		/// <summary>
		/// An empty body: Unity frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
	}

	/// <summary>Ints and strings kept in a JSON file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = new Dictionary<string, object>();
					if (File.Exists(loadedFrom))
						foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(loadedFrom)).RootElement.EnumerateObject())
							values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Set(string key, object value)
		{
			// Each change is written to the file at once, whereas Unity keeps changes in memory
			// until Save or quit.
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
