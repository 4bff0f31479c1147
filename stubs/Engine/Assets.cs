// Stand-in for the Unity engine's network, assets, devices and platform (UnityEngine): WWW over one HttpClient,
// the asset-bundle text format, textures, the camera device, Application, PlayerPrefs, Resources.
// The renderer is not rebuilt: materials only hold their shader and texture, screenshots are blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class WWW : YieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		internal readonly Task task;
		long received, length;
		public string url { get; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];

		public WWW(string url) : this(url, null) { }

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

		WWW(string url, string cacheFile)
		{
			this.url = url;
			task = Task.Run(() => Load(cacheFile));
		}

		async Task Load(string cacheFile)
		{
			try
			{
				if (cacheFile != null && File.Exists(cacheFile)) bytes = File.ReadAllBytes(cacheFile);
				else if (url.StartsWith("file://")) bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else
				{
					using HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					length = response.Content.Headers.ContentLength ?? 0;
					Stream stream = await response.Content.ReadAsStreamAsync();
					MemoryStream data = new MemoryStream();
					byte[] chunk = new byte[8192];
					for (int n; (n = await stream.ReadAsync(chunk)) > 0; received += n) data.Write(chunk, 0, n);
					bytes = data.ToArray();
					if (cacheFile != null && error == null) File.WriteAllBytes(cacheFile, bytes);
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone => task.IsCompleted;
		public float progress => isDone ? 1 : length > 0 ? (float)received / length : 0;
		internal override bool keepWaiting => !isDone;
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture => new Texture2D(bytes);
		public AssetBundle assetBundle => new AssetBundle(text);
		public void Dispose() { }

		public static WWW LoadFromCacheOrDownload(string url, int version) =>
			new WWW(url, Path.Combine(Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Cache")).FullName,
				Uri.EscapeDataString(url) + "_" + version));
	}

	public static class Caching
	{
		/// <summary>
		/// Always true here; Unity reports whether its cache is ready.
		/// </summary>
		public static bool ready => true;
	}

	/// <summary>Text, a line per prefab: name, tag, then the names of its children.</summary>
	public class AssetBundle : Object
	{
		readonly string[][] prefabs;

		internal AssetBundle(string text)
		{
			prefabs = text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
				.Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
		}

		public AssetBundleRequest LoadAsync(string name, Type type)
		{
			string[] prefab = prefabs.FirstOrDefault(p => p[0] == name);
			GameObject asset = prefab == null ? null : new GameObject(name, false) { tag = prefab[1] };
			foreach (string child in prefab?.Skip(2) ?? new string[0])
			{
				GameObject part = new GameObject(child, false);
				part.AddComponent<Renderer>().material.shader = Shader.Find("Diffuse");
				part.transform.parent = asset.transform;
			}
			return new AssetBundleRequest { asset = asset };
		}

		/// <summary>
		/// Does nothing here; Unity frees the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class AssetBundleRequest : YieldInstruction
	{
		readonly int frame = Engine.frameCount;
		public Object asset { get; internal set; }
		public bool isDone => Engine.frameCount > frame;
		public float progress => isDone ? 1 : 0;

		// Done from the start of the next frame, so that frame's Update sees it before coroutines resume.
		internal override bool keepWaiting => !isDone;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(byte[] data)
		{
			ImageInfo? info = ImageInfo.FromStream(new MemoryStream(data));
			width = info?.Width ?? 0;
			height = info?.Height ?? 0;
		}
	}

	public struct WebCamDevice
	{
		public string name;
		public bool isFrontFacing;
	}

	/// <summary>The camera device: its picture is the file that WEBCAM_IMAGE names.</summary>
	public class WebCamTexture : Texture
	{
		/// <summary>
		/// Two fixed devices, back then front; Unity lists the device's real cameras.
		/// </summary>
		public static WebCamDevice[] devices => new[] { new WebCamDevice { name = "Back Camera" }, new WebCamDevice { name = "Front Camera", isFrontFacing = true } };
		public string deviceName;
		public bool isPlaying { get; private set; }
		public WebCamTexture(string deviceName) { this.deviceName = deviceName; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		public Color32[] GetPixels32()
		{
			string file = Environment.GetEnvironmentVariable("WEBCAM_IMAGE");
			// With no WEBCAM_IMAGE this gives no pixels, whereas Unity returns the current camera
			// frame; width and height are set only by this call.
			if (string.IsNullOrEmpty(file)) return new Color32[0];
			ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(file), StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			width = image.Width;
			height = image.Height;
			byte[] d = image.Data;
			return Enumerable.Range(0, width * height).Select(i => new Color32(d[4 * i], d[4 * i + 1], d[4 * i + 2], d[4 * i + 3])).ToArray();
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here; Unity gives null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Collider : Component { }

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class GUIText : Component { }

	public class Camera : Component
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;
		public static Camera main => GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault();
		/// <summary>
		/// Returns the point unchanged; Unity projects it to screen pixels.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static bool quit;
		/// <summary>
		/// Read once at start from PLAYER_OFFLINE, where Unity reports the current state.
		/// </summary>
		public static NetworkReachability internetReachability = Reachability();
		public static string dataPath => AppContext.BaseDirectory;
		public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("PLAYER_DATA") ?? "PlayerData").FullName;

		internal static NetworkReachability Reachability() => Environment.GetEnvironmentVariable("PLAYER_OFFLINE") == "1"
			? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// Only logs; Unity opens the url.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		public static void Quit()
		{
			Debug.Log("Quit");
			quit = true;
		}

		public static void CaptureScreenshot(string filename)
		{
			using FileStream file = File.Create(Path.Combine(persistentDataPath, filename));
			new ImageWriter().WritePng(new byte[Screen.width * Screen.height * 4], Screen.width, Screen.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, file);
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values = new Dictionary<string, string>();
		public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new Material { name = path } : null;
		}
	}
}
