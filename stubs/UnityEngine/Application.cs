// Part of the stand-in for the Unity engine: Application, scenes (AsyncOperation), Screen, SystemInfo, Resources, PlayerPrefs, Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
	}

	public static class Application
	{
		internal static string s_LoadedLevelName = "";
		internal static int s_LoadedLevel;
		static int s_TargetFrameRate = -1;

		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static int loadedLevel { get { return s_LoadedLevel; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(levelName); }
		public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
		/// <summary>
		/// These are fixed values: the platform is always Android and the network is always
		/// reachable over a local network, whatever the host really is.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get { return s_TargetFrameRate; } set { s_TargetFrameRate = value; } }
		/// <summary>
		/// The URL is only logged; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }

		internal static void Reset() { s_LoadedLevelName = ""; s_LoadedLevel = 0; s_TargetFrameRate = -1; }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		static int s_Width = 480, s_Height = 320;
		static ScreenOrientation s_Orientation = ScreenOrientation.LandscapeLeft;
		static int s_SleepTimeout = -2;
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static Resolution currentResolution { get { return new Resolution { width = s_Width, height = s_Height }; } }
		public static ScreenOrientation orientation { get { return s_Orientation; } set { s_Orientation = value; } }
		public static int sleepTimeout { get { return s_SleepTimeout; } set { s_SleepTimeout = value; } }
		/// <summary>
		/// The fullscreen argument is ignored.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { s_Width = width; s_Height = height; }
		internal static void Reset() { s_Width = 480; s_Height = 320; s_Orientation = ScreenOrientation.LandscapeLeft; s_SleepTimeout = -2; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "StandIn Android Device"; } }
		public static string deviceUniqueIdentifier { get { return "5f3a9c2e7b1d4e6f8a0b2c4d6e8f0a1b3c5d7e9f"; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + (message == null ? "Null" : message.ToString())); }
		public static void LogError(object message) { Engine.Log("Error: " + (message == null ? "Null" : message.ToString())); }
		/// <summary>
		/// This does nothing here; in the Unity editor it pauses play.
		/// </summary>
		public static void Break() { }
	}

	public static class Resources
	{
		static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		/// <summary>
		/// Any path gives an asset here: a blank texture, an empty model or a new component or
		/// object, cached per type and path. Unity gives null when no resource exists at that path.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + "|" + path;
			Object o;
			if (s_Cache.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
			Type t = systemTypeInstance;
			if (t == typeof(Texture) || t == typeof(Texture2D)) o = new Texture2D(64, 64);
			else if (t == typeof(GameObject))
			{
				// A model prefab (the game loads only part models this way): a blank skinned mesh.
				GameObject go = new GameObject(path, true);
				go.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh();
				o = go;
			}
			else if (typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = new GameObject(path, true);
				o = go.AddComponent(t);
				go.m_IsAsset = true;
			}
			else if (typeof(ScriptableObject).IsAssignableFrom(t)) o = ScriptableObject.CreateInstance(t);
			else if (typeof(Object).IsAssignableFrom(t)) o = (Object)Activator.CreateInstance(t, true);
			else return null;
			o.name = path;
			o.m_IsAsset = true;
			s_Cache[key] = o;
			return o;
		}

		/// <summary>
		/// This finishes at once and unloads nothing; the cache keeps every asset.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }

		internal static void Reset() { s_Cache.Clear(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> s_Prefs;

		static string FilePath { get { return string.IsNullOrEmpty(Engine.PersistentDataPath) ? null : Path.Combine(Engine.PersistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, KeyValuePair<char, string>> Prefs
		{
			get
			{
				if (s_Prefs != null) return s_Prefs;
				s_Prefs = new Dictionary<string, KeyValuePair<char, string>>();
				string file = FilePath;
				if (file != null && File.Exists(file))
					foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
					{
						string[] p = line.Split('\t');
						if (p.Length == 3 && p[1].Length == 1) s_Prefs[Unescape(p[0])] = new KeyValuePair<char, string>(p[1][0], Unescape(p[2]));
					}
				return s_Prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Each set writes the whole file at once. Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, char type, string value) { Prefs[key] = new KeyValuePair<char, string>(type, value); Save(); }
		static bool TryGet(string key, char type, out string value)
		{
			KeyValuePair<char, string> kv;
			value = null;
			if (!Prefs.TryGetValue(key, out kv) || kv.Key != type) return false;
			value = kv.Value;
			return true;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; return TryGet(key, 'i', out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v; return TryGet(key, 'f', out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return TryGet(key, 's', out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }

		public static void Save()
		{
			string file = FilePath;
			if (file == null || s_Prefs == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> kv in s_Prefs)
				sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.Key).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
			File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
		}

		internal static void Reset() { s_Prefs = null; }
	}
}
