// Stand-in for Unity's Time, Input, Screen, Application, Debug, Event, GUI, Camera and Physics: the
// host sets the input of each frame; cameras are orthographic and rays hit axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }

		/// <summary>The frame step is 1 / Application.targetFrameRate (60 fps before one is set).</summary>
		internal static void Advance()
		{
			// Time advances by this fixed step on each frame the host runs, not by measured time
			// as in Unity.
			int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
			deltaTime = 1f / fps;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private static bool _Down, _Held, _Up;
		private static Touch[] _Touches = new Touch[0];
		private static string _Key;
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return _Touches.Length; } }
		public static Touch GetTouch(int index) { return _Touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _Down; }
		public static bool GetMouseButton(int button) { return button == 0 && _Held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _Up; }
		public static bool GetKeyDown(string name) { return _Key == name; }

		internal static EventType MouseEvent
		{
			get { return _Down ? EventType.MouseDown : _Up ? EventType.MouseUp : _Held ? EventType.MouseDrag : EventType.Repaint; }
		}

		/// <summary>Host: the first button (and one finger) in this frame: pressed, held or released.</summary>
		public static void SetMouse(Vector2 position, bool down, bool held, bool up)
		{
			mousePosition = position;
			_Down = down;
			_Held = held;
			_Up = up;
			_Touches = down || held || up
				? new[] { new Touch { position = position, phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : TouchPhase.Moved } }
				: new Touch[0];
		}

		/// <summary>Host: fingers on the screen without the mouse button (a pinch).</summary>
		public static void SetTouches(params Vector2[] positions)
		{
			SetMouse(mousePosition, false, false, false);
			_Touches = positions.Select(p => new Touch { position = p, phase = TouchPhase.Moved }).ToArray();
		}

		/// <summary>Host: a key pressed in this frame, or null.</summary>
		public static void SetKey(string name) { _Key = name; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1920 x 1080, unlike Unity, which gives the size of the real
		/// window.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) {
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".puzzle-game-data");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("error: " + e); }
	}

	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint }

	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type { get; internal set; }
	}

	public static class GUI
	{
		public static Color color { get; set; }
		public static void DrawTexture(Rect position, Texture image) { }

		/// <summary>Host: the label of the button to click in the next Button calls.</summary>
		public static string ClickLabel { get; set; }
		public static bool Button(Rect position, string text) { return text == ClickLabel; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public RenderTexture targetTexture { get; set; }

		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go != null ? go.GetComponent<Camera>() : null; }
		}

		/// <summary>No renderer here.</summary>
		public void Render() { }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Every camera is treated as orthographic here; Unity projects through a perspective
			// camera's frustum instead.
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return transform.position
				+ transform.right * ((p.x / Screen.width - 0.5f) * 2 * w)
				+ transform.up * ((p.y / Screen.height - 0.5f) * 2 * h)
				+ transform.forward * p.z;
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>The nearest active box on the layers of the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject go in PlayerLoop.Live()) {
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>()) {
					// Only BoxColliders are tested, and the box ignores the object's rotation and
					// scale; Unity also hits other collider types and applies the transform to the
					// box.
					float d = Hit(ray, box.transform.position + box.center, box.size * 0.5f);
					if (d <= maxDistance && d < hit.distance) hit = new RaycastHit { collider = box, distance = d };
				}
			}
			return hit.collider != null;
		}

		private static float Hit(Ray r, Vector3 c, Vector3 e)
		{
			float near = 0, far = float.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { c.x - e.x, c.y - e.y, c.z - e.z }, hi = { c.x + e.x, c.y + e.y, c.z + e.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-6f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return float.PositiveInfinity;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}
}
