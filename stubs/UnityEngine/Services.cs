// Stand-in for the Unity engine (UnityEngine), which this project does not have: time, screen,
// input, saved preferences, scene loading, cameras, ray casts against colliders, renderers and
// materials, immediate-mode drawing (recorded, not rendered), text, audio (recorded, not heard)
// and the social platform hook. Host (Host.cs) drives them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public enum RenderingPath { VertexLit, Forward, DeferredLighting }

	public enum TransparencySortMode { Default, Perspective, Orthographic }

	public static class Time
	{
		internal static long frames;

		public static float time { get { return (float)(frames / 60.0); } }
		/// <summary>
		/// deltaTime is a fixed 1/60 of a second here, whereas Unity measures it afresh each frame.
		/// </summary>
		public static float deltaTime { get { return Host.FrameTime; } }
		/// <summary>
		/// realtimeSinceStartup only counts frames here, the same as time, unlike Unity's
		/// wall-clock value that keeps running while frames are paused.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Input
	{
		internal static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
	}

	// Kept in memory for the life of the process, as the device would keep them between runs.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>
		/// dataPath points at the running assembly's folder here, not at the game data folder Unity
		/// gives.
		/// </summary>
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// An index that was never registered still unloads the scene here and sets loadedLevel to
		/// that index. Unity reports an error and leaves the scene as it was.
		/// </summary>
		public static void LoadLevel(int index) { Host.QueueLoad(Host.Scene(index), false); }
		/// <summary>
		/// An unregistered name throws InvalidOperationException from First here, whereas Unity
		/// logs an error instead.
		/// </summary>
		public static void LoadLevel(string name) { Host.QueueLoad(Host.Scene(name), false); }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Host.QueueLoad(Host.Scene(index), true); }
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public RenderingPath renderingPath = RenderingPath.Forward;
		public TransparencySortMode transparencySortMode;

		public Ray ScreenPointToRay(Vector3 position)
		{
			float aspect = (float)Screen.width / Screen.height;
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			if (orthographic)
			{
				Vector3 origin = transform.position + transform.right * (nx * orthographicSize * aspect) + transform.up * (ny * orthographicSize);
				return new Ray(origin, transform.forward);
			}
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 local = new Vector3(nx * tan * aspect, ny * tan, 1f);
			// The perspective ray starts at the camera's position here, while Unity starts it on
			// the near clip plane.
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;

		// Distance along the ray to this collider in its own space, or -1 for a miss.
		internal abstract float Hit(Vector3 localOrigin, Vector3 localDirection);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override float Hit(Vector3 o, Vector3 d)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] origin = { o.x - center.x, o.y - center.y, o.z - center.z };
			float[] dir = { d.x, d.y, d.z };
			float[] half = { Math.Abs(size.x) / 2f, Math.Abs(size.y) / 2f, Math.Abs(size.z) / 2f };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-9f)
				{
					if (Math.Abs(origin[i]) > half[i]) return -1f;
					continue;
				}
				float t1 = (-half[i] - origin[i]) / dir[i], t2 = (half[i] - origin[i]) / dir[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0f) return -1f;
			// A ray that starts inside the box hits it at distance 0 here. Unity's raycasts do not
			// report colliders that the ray starts inside.
			return Math.Max(near, 0f);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override float Hit(Vector3 o, Vector3 d)
		{
			Vector3 m = o - center;
			float a = Vector3.Dot(d, d), b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - radius * radius;
			float disc = b * b - a * c;
			if (disc < 0f) return -1f;
			float t = (-b - (float)Math.Sqrt(disc)) / a;
			if (t < 0f) t = (-b + (float)Math.Sqrt(disc)) / a;
			return t;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction.Normalize();
			float best = maxDistance;
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.components.OfType<Collider>())
				{
					if (!c.enabled) continue;
					Vector3 lo = c.transform.InverseTransformPoint(origin);
					Vector3 ld = c.transform.InverseTransformPoint(origin + direction) - lo;
					float t = c.Hit(lo, ld);
					if (t < 0f) continue;
					Vector3 point = c.transform.TransformPoint(lo + ld * t);
					float distance = (point - origin).magnitude;
					if (distance > best) continue;
					best = distance;
					hitInfo = new RaycastHit { collider = c, point = point, distance = distance };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name yields a new shader here, whereas Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public int renderQueue = 2000;

		public Material(Shader shader) { this.shader = shader; }

		public Material(string source)
		{
			int start = source.IndexOf('"') + 1;
			shader = new Shader { name = source.Substring(start, source.IndexOf('"', start) - start) };
		}

		public bool SetPass(int pass) { return true; }
	}

	public abstract class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new[] { value }; }
		}

		/// <summary>
		/// material hands back the shared material itself here, whereas Unity's getter gives the
		/// renderer its own copy.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }

	// Records what is drawn in Host.Drawn instead of drawing it.
	public static class GL
	{
		public const int LINES = 1;
		public const int QUADS = 7;

		static Host.Shape current;
		static UnityEngine.Color colour = UnityEngine.Color.white;

		public static void Begin(int mode) { current = new Host.Shape { mode = mode }; }
		public static void Color(UnityEngine.Color c) { colour = c; }
		public static void Vertex3(float x, float y, float z) { Vertex(new Vector3(x, y, z)); }

		public static void Vertex(Vector3 v)
		{
			current.vertices.Add(v);
			current.colors.Add(colour);
		}

		public static void End() { Host.Drawn.Add(current); }
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Vector2 pixelOffset;
	}

	public class TextAsset : Object
	{
		public string text = string.Empty;
	}

	public class AudioClip : Object
	{
		int samples;
		int frequency;

		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	// Records what it plays in Host.Played instead of sounding it.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		/// <summary>
		/// isPlaying stays true once Play is called, whereas in Unity it turns false when the clip
		/// ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Host.Played.Add(new Host.Sound { clip = clip, volume = volume });
		}

		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			Host.Played.Add(new Host.Sound { clip = oneShot, volume = volume * volumeScale });
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode;
		public static Color fogColor;
		public static float fogStartDistance;
		public static float fogEndDistance;
	}

	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		/// <summary>
		/// With no Active platform set, this throws here, whereas Unity creates a default platform.
		/// </summary>
		public static ILocalUser localUser { get { return Active.localUser; } }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}

	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}
