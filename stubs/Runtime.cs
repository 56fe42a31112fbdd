// A plain stand-in for the rest of the Unity engine that the game's scripts call (namespaces
// UnityEngine and UnityEngine.UI): values, time, pointer input, screen, a camera that looks straight
// down, ray casts against sphere colliders, resources that the host registers, and components that
// only hold their values. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public static Vector2 zero
		{
			get { return new Vector2(0.0f, 0.0f); }
		}

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0.0f);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public static Vector3 zero
		{
			get { return new Vector3(0.0f, 0.0f, 0.0f); }
		}

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public static Color blue
		{
			get { return new Color(0.0f, 0.0f, 1.0f, 1.0f); }
		}

		public static Color red
		{
			get { return new Color(1.0f, 0.0f, 0.0f, 1.0f); }
		}

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public enum SystemLanguage
	{
		English,
		Japanese
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Time
	{
		public static float time { get; internal set; }

		/// <summary>
		/// Fixed, so that runs repeat.
		/// </summary>
		public static float deltaTime
		{
			get { return 1.0f / 60.0f; }
		}
	}

	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		/// <summary>
		/// An int from min up to, but not including, max.
		/// </summary>
		public static int Range(int min, int max)
		{
			return _random.Next(min, max);
		}
	}

	/// <summary>
	/// The mouse's left button, which the host presses, moves and releases.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static bool held { get; set; }

		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Japanese where the current UI culture is Japanese, else English.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}
	}

	/// <summary>
	/// The assets that the host registered, by path. An asset is not in the scene.
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			if (asset is GameObject prefab)
				prefab.transform.Detach();
			_assets[path] = asset;
		}

		public static Object Load(string path)
		{
			return _assets.TryGetValue(path, out Object asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

		public int renderQueue { get; set; }

		public void SetFloat(string name, float value)
		{
			_floats[name] = value;
		}
	}

	public class Sprite : Object
	{
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The first camera in the scene.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Transform t in Engine.Objects())
				{
					Camera camera = t.GetComponent<Camera>();
					if (camera != null && t.gameObject.activeInHierarchy)
						return camera;
				}
				return null;
			}
		}

		/// <summary>
		/// Looks straight down: screen point (x, y) is world point (x, z).
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, 1000.0f, position.y), new Vector3(0.0f, -1.0f, 0.0f));
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest hit on an active object's enabled collider, taken as a sphere whose diameter is
		/// the largest part of its localScale. The direction must be of length 1.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (Transform t in Engine.Objects())
			{
				Collider collider = t.GetComponent<Collider>();
				if (collider == null || !collider.enabled || !t.gameObject.activeInHierarchy)
					continue;
				Vector3 s = t.localScale;
				float radius = Math.Max(s.x, Math.Max(s.y, s.z)) / 2.0f;
				Vector3 o = origin - t.position;
				float b = o.x * direction.x + o.y * direction.y + o.z * direction.z;
				float d = b * b - (o.x * o.x + o.y * o.y + o.z * o.z - radius * radius);
				if (d < 0.0f)
					continue;
				float distance = -b - (float)Math.Sqrt(d);
				if (distance < 0.0f || nearest <= distance)
					continue;
				nearest = distance;
				hitInfo.collider = collider;
				hitInfo.point = origin + direction * distance;
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider : Behaviour
	{
	}

	public class SphereCollider : Collider
	{
	}

	public class MeshRenderer : Component
	{
		public Material material { get; set; }
	}

	public class LensFlare : Behaviour
	{
	}

	public class Canvas : Behaviour
	{
		public static void ForceUpdateCanvases()
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1.0f;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; }
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}

	public class CanvasScaler : Behaviour
	{
		public Vector2 referenceResolution { get; set; }
	}
}
