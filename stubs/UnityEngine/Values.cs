// Stand-in for the Unity engine: values, input, time, physics settings, GUI and application calls the scripts make.
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float k) { return new Vector3 (a.x * k, a.y * k, a.z * k); }
	}

	public struct Quaternion {
		/// <summary>
		/// A default value with no components here; Unity's identity is the rotation (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity;
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static int Clamp (int value, int min, int max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Time {
		public static float deltaTime;
	}

	public enum KeyCode { RightArrow, UpArrow, LeftAlt, RightAlt, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, R, E }

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> (), last = new HashSet<KeyCode> ();
		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return held.Contains (key) && !last.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return last.Contains (key) && !held.Contains (key); }
	}

	public static class Debug {
		/// <summary>
		/// Writes to standard error instead of Unity's console.
		/// </summary>
		public static void Log (object message) { System.Console.Error.WriteLine (message); }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
	}

	public static class Application {
		public static void LoadLevel (string name) { Engine.level = name; }
		public static void Quit () { Engine.quit = true; }
	}

	public static class GUI {
		public static void DrawTexture (Rect position, Texture image) { Engine.drawn.Add ((position, image)); }
	}
}
