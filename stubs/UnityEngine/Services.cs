// Stand-in for the game engine (UnityEngine): time, input, the orthographic camera, box-collider ray
// casts, preferences (in memory), the log (standard output), audio (nothing is heard) and assets
// (sprites and clips are blank placeholders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time => (float)World.clock;
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { B }

	public static class Input
	{
		internal static bool held, down, up;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only button 0 can ever read as pressed here, and other buttons always give false, where
		/// Unity reports the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		internal static void EndFrame()
		{
			down = up = false;
			keysDown.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1000 by 600 here, where Unity reports the real window or
		/// device size.
		/// </summary>
		public static int width => 1000;
		public static int height => 600;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (var go in World.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			var local = new Vector3((p.x / Screen.width * 2f - 1f) * orthographicSize * aspect, (p.y / Screen.height * 2f - 1f) * orthographicSize, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);

		/// <summary>
		/// The nearest enabled box collider on an active object that the ray enters within maxDistance;
		/// a collider that holds the origin is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			float length = direction.magnitude;
			if (length == 0f)
				return false;
			var step = direction / length;
			foreach (var go in World.objects)
			{
				var box = go.GetComponent<BoxCollider>();
				var scale = go.transform.lossyScale;
				if (box == null || !box.enabled || !go.activeInHierarchy || scale.x == 0f || scale.y == 0f || scale.z == 0f)
					continue;
				var o = go.transform.InverseTransformPoint(origin);
				var d = go.transform.InverseTransformPoint(origin + step) - o;
				double near = double.NegativeInfinity, far = double.PositiveInfinity;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					double min = box.center[i] - box.size[i] / 2.0, max = box.center[i] + box.size[i] / 2.0;
					if (Math.Abs(d[i]) < 1e-9)
					{
						if (o[i] < min - 1e-5 || o[i] > max + 1e-5)
							far = double.NegativeInfinity;
						continue;
					}
					double t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near > 0 && near <= maxDistance && (hit.collider == null || near < hit.distance))
					hit = new RaycastHit { collider = box, distance = (float)near };
			}
			return hit.collider != null;
		}
	}

	public class Sprite : Object
	{
		public Rect rect;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		// There is no sound device: nothing is heard.
		public void Play()
		{
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}
}
