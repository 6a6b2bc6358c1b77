// Stand-in for Unity's built-in components (renderers, colliders, bodies, cameras, text, sound,
// animation) and for missing art: materials, textures, shaders and clips are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Shader shader;
		internal Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material(Shader shader) { this.shader = shader; m_Name = shader == null ? string.Empty : shader.name; }
		public Material(Material source)
		{
			m_Name = source.name; color = source.color; mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset; shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
		}
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float f; return floats.TryGetValue(propertyName, out f) ? f : 0f; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, so the result is never null, while Unity's Shader.Find
		/// gives null for a name it has no shader for.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are dropped, so this texture keeps no size or pixels, unlike Unity's
		/// Texture2D.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_Material;
		[NonSerialized] bool instanced;

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; instanced = false; } }
		// As in Unity, reading material gives this renderer its own copy of a shared material.
		public Material material
		{
			get
			{
				if (!instanced && m_Material != null) m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
				instanced = true;
				return m_Material;
			}
			set { m_Material = value; instanced = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public struct Bounds
	{
		public Vector3 min, max;
		public Bounds(Vector3 min, Vector3 max) { this.min = min; this.max = max; }
		internal Bounds Union(Bounds b)
		{
			return new Bounds(new Vector3(Math.Min(min.x, b.min.x), Math.Min(min.y, b.min.y), Math.Min(min.z, b.min.z)),
				new Vector3(Math.Max(max.x, b.max.x), Math.Max(max.y, b.max.y), Math.Max(max.z, b.max.z)));
		}
		internal bool Overlaps(Bounds b)
		{
			return min.x < b.max.x && b.min.x < max.x && min.y < b.max.y && b.min.y < max.y && min.z < b.max.z && b.min.z < max.z;
		}
	}

	public class Collider : Component
	{
		static long count;
		public bool enabled = true;
		[NonSerialized] internal readonly long id = ++count;
		[NonSerialized] internal Bounds prev;
		[NonSerialized] internal long prevAt = -1;
		/// <summary>
		/// A collider that is not a BoxCollider is treated as a unit box at the object's origin,
		/// scaled by its world scale, whatever shape Unity would give it.
		/// </summary>
		public virtual Bounds bounds { get { return BoxAt(Vector3.zero, Vector3.one); } }
		internal Bounds BoxAt(Vector3 center, Vector3 size)
		{
			Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(transform.lossyScale, size) / 2;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			return new Bounds(c - s, c + s);
		}
	}
	// The collider is the object's world box: scale times size, not rotated.
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;
		public override Bounds bounds { get { return BoxAt(center, size); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		/// <summary>
		/// This is always the collider's own transform, while Unity gives the attached rigidbody's
		/// transform when the collider has one.
		/// </summary>
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		// The nearest enabled collider of an active scene object along the ray; a ray that starts
		// inside a box does not hit it.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Collider c in Host.Colliders())
			{
				Bounds b = c.bounds;
				float tmin = 0, tmax = float.PositiveInfinity;
				bool inside = true;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(b.min, axis), hi = Get(b.max, axis);
					if (o < lo || o > hi) inside = false;
					if (Math.Abs(d) < 1e-9) { if (o < lo || o > hi) { tmin = float.PositiveInfinity; } continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
				}
				if (inside || tmin > tmax || tmin > best) continue;
				best = tmin;
				hitInfo = new RaycastHit { collider = c, distance = tmin, point = ray.origin + ray.direction * tmin };
			}
			return hitInfo.collider != null;
		}
		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
	}

	// Orthographic, looking along +z; orthographicSize is half the view height.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in Host.scene.ToArray())
					if (!go.destroyed && go.activeInHierarchy)
						foreach (Component c in go.components) if (c is Camera && ((Camera)c).enabled) list.Add((Camera)c);
				return list.ToArray();
			}
		}
		public float aspect { get { return Screen.width / (float)Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}
	public class GUIText : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public void Play()
		{
			// This only logs the clip, and unlike Unity, no sound is played.
			Debug.Log("[AudioSource] " + name + ": " + (clip == null ? "(none)" : clip.name) + (loop ? " (loop)" : string.Empty));
		}
		public void Stop()
		{
			Debug.Log("[AudioSource] " + name + ": stop");
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool Play()
		{
			// This only logs and reports whether a clip is set, so no animation is run.
			Debug.Log("[Animation] " + name + ": " + (clip == null ? "(none)" : clip.name));
			return clip != null;
		}
	}
}
