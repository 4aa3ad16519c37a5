// Stand-in for the game engine: the application, time, logging, saved preferences and input.
// Host sets what the platform and the player do; requests to the application are kept there.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android
	}

	public static class Application {
		public static int targetFrameRate;

		public static RuntimePlatform platform { get; internal set; }

		public static void OpenURL(string url) {
			Host.OpenedUrls.Add(url);
		}

		public static void Quit() {
			Host.QuitRequested = true;
		}

		/// <summary>At the end of the frame every object goes and the level is loaded.</summary>
		public static void LoadLevel(string name) {
			Host.levelsToLoad.Add(new KeyValuePair<string, bool>(name, false));
		}

		/// <summary>At the end of the frame the level is loaded beside what is there.</summary>
		public static void LoadLevelAdditive(string name) {
			Host.levelsToLoad.Add(new KeyValuePair<string, bool>(name, true));
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>Typed keys kept in memory for the whole run; a key read as another type gives the default.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) {
			return prefs.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public enum KeyCode {
		Escape = 27
	}

	public enum TouchPhase {
		Began
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>What the player does in this frame, as Host sets it.</summary>
	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly List<KeyCode> keysDown = new List<KeyCode>();
		internal static bool mouseDown;

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; }
		public static Vector3 acceleration { get; internal set; }

		public static float GetAxis(string axisName) {
			return axes.TryGetValue(axisName, out float value) ? value : 0f;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}
	}

	/// <summary>A Java object of the device; what is called on it is recorded in calls.</summary>
	public class AndroidJavaObject {
		public readonly string className;
		public readonly object[] constructorArgs;
		public readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			constructorArgs = args;
		}

		public void Call(string methodName, params object[] args) {
			calls.Add(new KeyValuePair<string, object[]>(methodName, args));
		}

		public T Call<T>(string methodName, params object[] args) {
			Call(methodName, args);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}

		/// <summary>Only the player's current activity, which Host keeps.</summary>
		public T GetStatic<T>(string fieldName) {
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)Host.CurrentActivity;
			throw new NotSupportedException(className + "." + fieldName);
		}

		/// <summary>A static factory such as Uri.parse: an object of this class made from the arguments.</summary>
		public T CallStatic<T>(string methodName, params object[] args) {
			Call(methodName, args);
			return (T)(object)new AndroidJavaObject(className, args);
		}
	}
}
