// Stand-in for Unity's runtime services: time, input, screen, application, device, prefs, GUI,
// on-screen keyboard, logging and WWW.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		internal static bool held, down, up;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 (the single pointer) ever reports here, unlike Unity, which tracks the
		/// right and middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 960;
	}

	public enum SystemLanguage { English, French, German, Japanese, Unknown }

	public static class Application
	{
		static int frameRate = -1;
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Host.pendingLoad = Host.SceneIndex(name); }
		public static void LoadLevel(int index) { Host.pendingLoad = index; }
		public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }
		public static int targetFrameRate
		{
			get { return frameRate; }
			set { frameRate = value; Debug.Log("[Application] targetFrameRate " + value); }
		}
		// Japanese where LANG starts with "ja", else English.
		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? string.Empty).StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English; }
		}
	}

	public static class SystemInfo
	{
		// Stable for the machine.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = System.IO.File.Exists("/etc/machine-id") ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
			}
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in memory and are cleared by Host.Reset, unlike Unity's PlayerPrefs,
		/// which are saved on the device.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Handheld
	{
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public static class Resources
	{
		// No assets ship: what is loaded is a blank placeholder material named by its path.
		public static Object Load(string path) { return new Material((Shader)null) { name = path.Substring(path.LastIndexOf('/') + 1) }; }
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			// Newlines are escaped here, so each message stays one log entry, unlike Unity's
			// Debug.Log.
			string line = (message == null ? "Null" : message.ToString()).Replace("\n", "\\n");
			Host.log.Add(line);
			if (Host.echo) Console.WriteLine(line);
		}
	}

	public static class GUI
	{
		// Rectangles are in GUI coordinates, from the top left of the screen.
		public static bool Button(Rect position, string text) { return Host.guiClick.HasValue && position.Contains(Host.guiClick.Value); }
		/// <summary>
		/// Draws nothing, unlike Unity.
		/// </summary>
		public static void Label(Rect position, string text) { }
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Host.guiClick.HasValue && position.Contains(Host.guiClick.Value)) Host.guiFocus = position;
			if (Host.guiText != null && Host.guiFocus.HasValue && Host.guiFocus.Value.Equals(position))
			{
				text = Host.guiText.Length > maxLength ? Host.guiText.Substring(0, maxLength) : Host.guiText;
				Host.guiText = null;
			}
			return text;
		}
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable }

	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;
		public bool active { get { return !done; } }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			Host.keyboard = new TouchScreenKeyboard { text = text };
			Debug.Log("[TouchScreenKeyboard] open: " + text);
			return Host.keyboard;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// Posts the form for real, through the proxy that http_proxy names (read at each request).
	public class WWW
	{
		Task task;
		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Post(form);
		}

		async Task Post(WWWForm form)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
			if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
			try
			{
				using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
				using (HttpResponseMessage res = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false))
				{
					text = await res.Content.ReadAsStringAsync().ConfigureAwait(false);
					if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				text = string.Empty;
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		internal void Wait() { task.Wait(); }
	}
}
