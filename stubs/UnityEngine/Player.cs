// Stand-in for the Unity player's services and values: log, application, input, time, screen, PlayerPrefs, JSON, downloads, textures.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Debug
	{
		public static readonly List<string> lines = new List<string>();

		/// <summary>
		/// Read from the DEBUG_BUILD environment variable, not from how the player was built as in
		/// Unity.
		/// </summary>
		public static bool isDebugBuild => Environment.GetEnvironmentVariable("DEBUG_BUILD") == "1";

		/// <summary>
		/// A null message throws here on ToString, where Unity logs "Null"; each message is also
		/// kept in lines.
		/// </summary>
		public static void Log(object message)
		{
			lines.Add(message.ToString());
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Log("[error] " + message);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static readonly List<string> urls = new List<string>();
		public static readonly List<string> screenshots = new List<string>();
		/// <summary>Reachable until the host says offline.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		internal static bool online => internetReachability != NetworkReachability.NotReachable;

		public static string bundleIdentifier => Environment.GetEnvironmentVariable("BUNDLE_ID") ?? "com.example.game";

		public static void OpenURL(string url)
		{
			urls.Add(url);
			Debug.Log("[url] " + url);
		}

		/// <summary>There is no renderer: the request is printed and recorded.</summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			screenshots.Add(filename + " x" + superSize);
			Debug.Log("[screenshot] " + filename + " x" + superSize);
		}
	}

	public enum KeyCode { RightControl }

	public static class Input
	{
		public static Vector3 mousePosition;

		public static bool GetKeyUp(KeyCode key)
		{
			return Engine.keyUp == key;
		}
	}

	public static class Time
	{
		public static float realtimeSinceStartup => (float)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920, where Unity gives the current screen height in pixels.
		/// </summary>
		public static int height => 1920;
	}

	/// <summary>Saved to PLAYERPREFS_PATH on every set, so a later run sees what an earlier one stored.</summary>
	public static class PlayerPrefs
	{
		static string path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json";

		static Dictionary<string, string> Load()
		{
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		static void Save(string key, string value)
		{
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(prefs));
		}

		public static bool HasKey(string key) => Load().ContainsKey(key);

		public static int GetInt(string key, int defaultValue) => Load().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;

		public static void SetInt(string key, int value) => Save(key, value.ToString());

		public static string GetString(string key, string defaultValue) => Load().TryGetValue(key, out string v) ? v : defaultValue;

		public static void SetString(string key, string value) => Save(key, value);
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
		}
	}

	/// <summary>Really downloads: file:// from disk, http:// through HttpClient.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			download = url.StartsWith("file://") ? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath)) : http.GetByteArrayAsync(url);
		}

		public bool isDone => download.IsCompleted;

		public Texture2D texture {
			get {
				Texture2D t = new Texture2D(0, 0);
				LoadImageIntoTexture(t);
				return t;
			}
		}

		/// <summary>The image's size is read from its PNG header.</summary>
		public void LoadImageIntoTexture(Texture2D tex)
		{
			// Blocks until the download ends and sets only width and height, read big-endian from
			// bytes 16 to 23, the PNG IHDR fields; no pixels are loaded, and JPG, which Unity also
			// accepts, gives wrong sizes.
			byte[] png = download.Result;
			tex.width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16));
			tex.height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20));
		}

		/// <summary>
		/// Does nothing, where Unity's WWW aborts the request and frees it.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public enum TextureFormat { DXT1 }

	public class Texture2D : Object
	{
		public int width, height;

		/// <summary>
		/// format and mipmap are ignored, and no pixel storage is made.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format = TextureFormat.DXT1, bool mipmap = false)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture };
		}
	}

	public enum TextAnchor { LowerCenter }

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 left => new Vector2(-1, 0);
		public static Vector2 right => new Vector2(1, 0);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}
}
