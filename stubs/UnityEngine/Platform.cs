// Stand-in for the Unity engine: its maths, time, input and device, only what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		/// <summary>
		/// Any axis other than 0 or 1 reads and writes z, whereas Unity throws for an index outside
		/// 0 to 2.
		/// </summary>
		public float this[int axis]
		{
			get { return axis == 0 ? x : axis == 1 ? y : z; }
			set { if (axis == 0) x = value; else if (axis == 1) y = value; else z = value; }
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	// Euler angles in degrees, turned about z, then x, then y, as in Unity.
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Euler(Vector3 euler) { return Turn(0, 1, 0, euler.y) * Turn(1, 0, 0, euler.x) * Turn(0, 0, 1, euler.z); }

		static Quaternion Turn(float ax, float ay, float az, float degrees)
		{
			float s = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public Vector3 eulerAngles
		{
			get
			{
				return new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
					Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
			set { this = Euler(value); }
		}

		static float Degrees(double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }

		// Facing along forward, turned about it so that its own up leans as near to up as it can.
		internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			double length = Math.Sqrt(forward.x * forward.x + forward.y * forward.y + forward.z * forward.z);
			double fx = forward.x / length, fy = forward.y / length, fz = forward.z / length;
			double pitch = Math.Asin(-fy), yaw = Math.Atan2(fx, fz), along = up.x * fx + up.y * fy + up.z * fz;
			double ux = up.x - fx * along, uy = up.y - fy * along, uz = up.z - fz * along;
			double cos = ux * Math.Sin(pitch) * Math.Sin(yaw) + uy * Math.Cos(pitch) + uz * Math.Sin(pitch) * Math.Cos(yaw);
			double sin = uz * Math.Sin(yaw) - ux * Math.Cos(yaw);
			return Euler(new Vector3(Degrees(pitch), Degrees(yaw), Degrees(Math.Atan2(sin, cos))));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Moved, Stationary }

	public struct Touch
	{
		public TouchPhase phase;
		public int tapCount;
		public Vector2 position;
	}

	// The host sets the fingers on the screen and the keys held; mouse button 0 follows the first finger, as on a phone.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keys = new List<KeyCode>();
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && touches.Length > 0; }
		/// <summary>
		/// Reads the first finger, so with none down this throws. Unity gives the last known
		/// position instead.
		/// </summary>
		public static Vector3 mousePosition { get { return new Vector3(touches[0].position.x, touches[0].position.y, 0); } }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;

		// For the host: the frames of so many seconds, 60 a second, until the game quits.
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60) && !Application.hasQuit; i++)
				Engine.Frame(1 / 60f);
		}
	}

	public static class Application
	{
		static List<string> levels = new List<string>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string next;
		public static int loadedLevel;
		public static bool hasQuit;

		// For the host: the builder of each level, in build order.
		public static void AddLevel(string name, Action build)
		{
			if (!levels.Contains(name))
				levels.Add(name);
			builders[name] = build;
		}

		// The level is loaded as the next frame begins.
		public static void LoadLevel(string name) { next = name; }
		public static void LoadLevel(int index) { next = levels[index]; }

		public static void Quit()
		{
			// Unity shuts the player down. Here a flag is raised that Time.Run and the host's loop
			// check, and the current frame runs to its end.
			hasQuit = true;
			Debug.Log("quit");
		}

		internal static void LoadPending()
		{
			if (next == null)
				return;
			string name = next;
			next = null;
			loadedLevel = levels.IndexOf(name);
			// An unregistered name throws KeyNotFoundException here, after next has already been
			// cleared. Unity logs an error for a level not in the build instead.
			Engine.Load(name, builders[name]);
		}
	}

	public static class Screen
	{
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		/// <summary>
		/// Fixed at 480 × 320, whereas Unity reports the real screen size. The Camera's
		/// screen-to-world mapping uses these values.
		/// </summary>
		public static int sleepTimeout = -2, width = 480, height = 320;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("vibration"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
