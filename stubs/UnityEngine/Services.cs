// Stand-in for the engine's services: Application, Time, Input, Screen, PlayerPrefs, Resources, textures, audio,
// camera, colliders, scene loading operations and WWW (real HTTP). Settings: GAME_DATA, LANG, WWW_BASE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("GAME_DATA");
					dataPath = Path.GetFullPath(string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "game-data") : env);
				}
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		/// <summary>From LANG, e.g. fr_CA.UTF-8; English when unset or unknown.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string code = (Environment.GetEnvironmentVariable("LANG") ?? "en").Split('_', '.', '-')[0].ToLowerInvariant();
				string[] codes = { "da", "de", "el", "en", "es", "fi", "fr", "it", "nl", "pt", "ru", "cs", "hu", "id", "ja", "ko", "lt", "pl", "ro", "sv", "tr", "zh", "sk", "sl", "he", "nb", "no", "th", "hr", "sr" };
				SystemLanguage[] langs = { SystemLanguage.Danish, SystemLanguage.German, SystemLanguage.Greek, SystemLanguage.English, SystemLanguage.Spanish, SystemLanguage.Finnish, SystemLanguage.French, SystemLanguage.Italian, SystemLanguage.Dutch, SystemLanguage.Portuguese, SystemLanguage.Russian, SystemLanguage.Czech, SystemLanguage.Hungarian, SystemLanguage.Indonesian, SystemLanguage.Japanese, SystemLanguage.Korean, SystemLanguage.Lithuanian, SystemLanguage.Polish, SystemLanguage.Romanian, SystemLanguage.Swedish, SystemLanguage.Turkish, SystemLanguage.Chinese, SystemLanguage.Slovak, SystemLanguage.Slovenian, SystemLanguage.Hebrew, SystemLanguage.Norwegian, SystemLanguage.Norwegian, SystemLanguage.Thai, SystemLanguage.SerboCroatian, SystemLanguage.SerboCroatian };
				int i = Array.IndexOf(codes, code);
				return i < 0 ? SystemLanguage.English : langs[i];
			}
		}

		/// <summary>
		/// This is a writable field fixed to Android at start, where Unity reports the platform the
		/// player actually runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>
		/// Always true here; in Unity it is false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName = string.Empty;

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation { sceneName = Engine.SceneName(index) };
			Engine.asyncLoads.Add(op);
			return op;
		}

		/// <summary>
		/// Prints and sets Engine.QuitRequested instead of ending the process as a Unity player
		/// does.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("[Application] Quit");
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// Only prints the URL; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }
	}

	public class AsyncOperation
	{
		internal string sceneName;
		/// <summary>
		/// progress and isDone are plain writable fields in this stub; in Unity they are read-only
		/// properties.
		/// </summary>
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
		public int priority;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		/// <summary>For the host: the key is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { Engine.keysDown.Add(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are writable fields that start at 800 by 480; Unity's Screen.width and height
		/// report the real display and are read-only.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	/// <summary>In memory; Save writes playerprefs.json in persistentDataPath, read back at start.</summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Store S
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return store;
			}
		}

		/// <summary>Forgets the values in memory; the next read loads the file again.</summary>
		public static void Reload() { store = null; }

		public static int GetInt(string key, int defaultValue = 0) { return S.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { S.ints[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return S.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { S.strings[key] = value; }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(S)); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	/// <summary>Reads Assets/Resources/&lt;path&gt;.txt under Engine.RootDir; a missing file gives null.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }
		/// <summary>
		/// The type argument is ignored: every load reads a text file into a TextAsset, while Unity
		/// loads an asset of the requested type.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(Engine.RootDir, "Assets", "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	/// <summary>Art is a blank placeholder: a texture only holds its size and bytes.</summary>
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>Reads the size of a PNG; false for anything else.</summary>
		public bool LoadImage(byte[] bytes)
		{
			// Unity also decodes JPG data, which gives false here.
			if (bytes == null || bytes.Length < 24 || bytes[0] != 0x89 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return false;
			width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
			height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			return true;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second unless set, where Unity gives the clip's real length.
		/// </summary>
		public float length = 1f;
	}

	/// <summary>Keeps the play state for the clip's length in game time; no sound is made.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float spatialBlend;
		float endTime = -1f;
		float pausedLeft = -1f;

		public bool isPlaying { get { return endTime >= 0 && Time.time < endTime; } }
		public void Play()
		{
			float length = pausedLeft >= 0 ? pausedLeft : (clip != null ? clip.length : 0f);
			pausedLeft = -1f;
			endTime = Time.time + length;
		}
		public void Stop() { endTime = -1f; pausedLeft = -1f; }
		public void Pause()
		{
			if (isPlaying) pausedLeft = endTime - Time.time;
			endTime = -1f;
		}
	}

	/// <summary>Maps world and screen one to one; the aspect starts from the screen's shape.</summary>
	public class Camera : Behaviour
	{
		public float aspect = (float)Screen.width / Screen.height;
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string name, string value) { fields.Add(WebUtility.UrlEncode(name) + "=" + WebUtility.UrlEncode(value)); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
	}

	/// <summary>
	/// Real HTTP, started when constructed and run beside the frames; each look at isDone gives a pending request one
	/// frame of real time, as a frame takes on a device. WWW_BASE, when set, takes the place of the URL's scheme, host
	/// and port. No automatic decompression; response header names upper-cased as the engine gives them.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.None }) { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task sending;
		readonly CancellationTokenSource abort = new CancellationTokenSource();

		public bool isDone { get { return sending.Wait(TimeSpan.FromSeconds(Time.deltaTime)); } }
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			sending = Send(url, postData, headers);
		}

		async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Route(url));
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
				using (HttpResponseMessage response = await client.SendAsync(request, abort.Token).ConfigureAwait(false))
				{
					bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					foreach (var h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (var h in response.Content.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
			}
		}

		/// <summary>Cancels the request if it is still pending.</summary>
		public void Dispose() { abort.Cancel(); }

		static string Route(string url)
		{
			string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE");
			if (string.IsNullOrEmpty(baseUrl)) return url;
			return baseUrl.TrimEnd('/') + new Uri(url).PathAndQuery;
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				return t.LoadImage(bytes) ? t : null;
			}
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}

namespace UnityEngine.UI
{
	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent
		{
			event Action listeners;
			public void AddListener(Action a) { listeners += a; }
			public void Invoke() { listeners?.Invoke(); }
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>
		/// This is reached only by a message named OnClick, since there are no pointer events here;
		/// Unity's Button raises onClick from a pointer click.
		/// </summary>
		void OnClick() { onClick.Invoke(); }
	}
}
