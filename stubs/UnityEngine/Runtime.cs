// Stand-in for the Unity engine's runtime services: Time, Debug, PlayerPrefs (kept in memory),
// Application, AsyncOperation, WaitForSeconds, Input (given by the host), Cursor, Screen,
// SystemInfo and QualitySettings.
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get { return Host.frameTime; } }
		/// <summary>
		/// Counts frames at a fixed 50 per second, whatever deltaTime is, unlike Unity, which gives
		/// elapsed time.
		/// </summary>
		public static float time { get { return (float)(Host.frames / 50.0); } }
		public static float timeSinceLevelLoad { get { return (float)((Host.frames - Host.levelLoadFrame) / 50.0); } }
	}

	public static class Debug {
		public static void Log (object message) {
			if (Host.log != null) Host.log(message == null ? "Null" : message.ToString());
		}

		/// <summary>
		/// Draws nothing.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir) { }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt (string key) {
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static float GetFloat (string key, float defaultValue = 0f) {
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void DeleteAll () { values.Clear(); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		// The scene is loaded at the end of the frame.
		public static void LoadLevel (int index) { Host.pendingLoad = index; }

		// Loads in the background; the scene replaces this one at the end of the first frame in
		// which allowSceneActivation is true.
		public static AsyncOperation LoadLevelAsync (int index) {
			AsyncOperation op = new AsyncOperation();
			op.level = index;
			Host.pendingAsync = op;
			return op;
		}

		public static void Quit () { Host.quit = true; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction {
		internal int level;

		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}

	public static class Input {
		internal static readonly HashSet<string> keysUp = new HashSet<string>();
		internal static readonly HashSet<string> held = new HashSet<string>();
		internal static readonly HashSet<string> down = new HashSet<string>();
		internal static readonly HashSet<string> up = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool mouse;

		public static bool GetKeyUp (string name) { return keysUp.Contains(name); }
		/// <summary>
		/// Only button 0 can read as held; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && mouse; }
		public static bool GetButton (string name) { return held.Contains(name); }
		public static bool GetButtonDown (string name) { return down.Contains(name); }
		public static bool GetButtonUp (string name) { return up.Contains(name); }

		public static float GetAxis (string name) {
			float v;
			return axes.TryGetValue(name, out v) ? v : 0f;
		}

		internal static void EndFrame () {
			keysUp.Clear();
			down.Clear();
			up.Clear();
			mouse = false;
		}

		internal static void Clear () {
			EndFrame();
			held.Clear();
			axes.Clear();
		}
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor {
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class Screen {
		/// <summary>
		/// Fixed, writable sizes, unlike Unity's read-only values for the real screen.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class SystemInfo {
		public static int systemMemorySize = 4096;
	}

	public static class QualitySettings {
		public static int level;

		public static void SetQualityLevel (int index, bool applyExpensiveChanges) { level = index; }
	}
}
