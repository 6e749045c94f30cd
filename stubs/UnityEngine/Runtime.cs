// Stand-in for the Unity engine: Time, Input and KeyCode, Screen, Camera, Debug, Application,
// SystemInfo and Gizmos. The host sets the input (the typed commands stand in for the mouse and
// keyboard); Debug prints to the console's error stream.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static partial class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		Plus, Minus, KeypadPlus, KeypadMinus,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		Mouse0, Mouse1, Mouse2
	}

	/// <summary>Input state set by the host through Engine's input calls; "Down" flags last one frame.</summary>
	public static partial class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static HashSet<KeyCode> up = new HashSet<KeyCode>();
		static float scroll;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey (KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton (int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown (int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp (int button) { return up.Contains(KeyCode.Mouse0 + button); }
		public static float GetAxis (string axisName) {
			return axisName == "Mouse ScrollWheel" ? scroll : 0f;
		}

		internal static void Press (KeyCode key) {
			if (held.Add(key)) {
				down.Add(key);
			}
		}
		internal static void Release (KeyCode key) {
			if (held.Remove(key)) {
				up.Add(key);
			}
		}
		internal static void Scroll (float delta) { scroll += delta; }
		internal static void EndFrame () {
			down.Clear();
			up.Clear();
			scroll = 0;
		}
		internal static void Reset () {
			held.Clear();
			EndFrame();
			mousePosition = Vector3.zero;
		}
	}

	public static partial class Engine
	{
		/// <summary>Moves the pointer to a screen point in pixels.</summary>
		public static void SetMousePosition (Vector3 screenPoint) { Input.mousePosition = screenPoint; }
		/// <summary>Holds a key or mouse button (Mouse0..2) down; GetKeyDown is true for this frame.</summary>
		public static void Press (KeyCode key) { Input.Press(key); }
		public static void Release (KeyCode key) { Input.Release(key); }
		public static void Scroll (float delta) { Input.Scroll(delta); }
	}

	public static partial class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	/// <summary>An orthographic camera: orthographicSize is half the view's height in world units.</summary>
	public partial class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) {
						return c;
					}
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Vector3 cam = transform.position;
			return new Vector3(cam.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
				cam.y + (position.y - Screen.height / 2f) * UnitsPerPixel, cam.z + position.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 cam = transform.position;
			return new Vector3((position.x - cam.x) / UnitsPerPixel + Screen.width / 2f,
				(position.y - cam.y) / UnitsPerPixel + Screen.height / 2f, position.z - cam.z);
		}
	}

	public static partial class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine(message); }
		public static void LogWarning (object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError (object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static partial class Application
	{
		static string dataPath;

		/// <summary>UNITY_PERSISTENT_DATA_PATH when set, else ~/.local/share/Circles.</summary>
		public static string persistentDataPath {
			get {
				if (dataPath == null) {
					dataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				}
				if (string.IsNullOrEmpty(dataPath)) {
					dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Circles");
				}
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			internal set { dataPath = value; }
		}

		public static void Quit () {
			Engine.Quit();
		}
	}

	public static partial class Engine
	{
		/// <summary>Points Application.persistentDataPath at a folder (tests use a temporary one).</summary>
		public static void SetPersistentDataPath (string path) { Application.persistentDataPath = path; }
	}

	public static partial class SystemInfo
	{
		public static string deviceUniqueIdentifier {
			get {
				uint h = 2166136261;
				foreach (char c in Environment.MachineName) {
					h = (h ^ c) * 16777619;
				}
				return "standin-" + h.ToString("x8");
			}
		}
	}

	/// <summary>Nothing is drawn: gizmos are editor-only.</summary>
	public static partial class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere (Vector3 center, float radius) { }
	}
}
