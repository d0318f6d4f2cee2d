// Stand-in for Unity's built-in components and assets: an orthographic Camera, 2D and 3D box
// colliders with Physics2D.OverlapPoint and Physics.Raycast, renderers, sprites, materials,
// readable textures, text, Animator parameters, particle systems and audio that prints each sound
// it starts. Nothing is drawn or heard; the state is kept for the host to show.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera looking along +z at a 1280 x 720 screen.</summary>
	public class Camera : Behaviour
	{
		public const float ScreenWidth = 1280f, ScreenHeight = 720f;

		/// <summary>Half the world height the screen shows.</summary>
		public float orthographicSize = 1f;

		/// <summary>
		/// Unlike Unity, which returns the first enabled camera tagged MainCamera, this gives the
		/// first enabled Camera of any tag.
		/// </summary>
		public static Camera main
		{
			get
			{
				List<Camera> cameras = Host.Enabled<Camera>();
				return cameras.Count > 0 ? cameras[0] : null;
			}
		}

		float HalfWidth { get { return orthographicSize * ScreenWidth / ScreenHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 at = transform.position;
			return new Vector3(at.x + (screen.x / ScreenWidth - 0.5f) * 2f * HalfWidth, at.y + (screen.y / ScreenHeight - 0.5f) * 2f * orthographicSize, at.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 at = transform.position;
			return new Vector3(((world.x - at.x) / (2f * HalfWidth) + 0.5f) * ScreenWidth, ((world.y - at.y) / (2f * orthographicSize) + 0.5f) * ScreenHeight, world.z - at.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			// The ray always points along +z, ignoring the camera's rotation, whereas Unity's ray
			// follows the camera's facing.
			return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f)), Vector3.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Vector2 textureCoord;

		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.position;
			Vector3 half = Vector3.Scale(scale, size) / 2f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = middle - half;
			max = middle + half;
		}
	}

	public class Collider2D : Behaviour
	{
		/// <summary>
		/// Any 2D collider other than a box never holds a point here, whereas Unity tests each
		/// collider's real shape.
		/// </summary>
		public virtual bool OverlapPoint(Vector2 point) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.position;
			return Math.Abs(point.x - middle.x) <= Math.Abs(size.x * scale.x) / 2f && Math.Abs(point.y - middle.y) <= Math.Abs(size.y * scale.y) / 2f;
		}
	}

	public static class Physics2D
	{
		/// <summary>The enabled 2D collider holding the point with the lowest z, or null.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			foreach (Collider2D c in Host.Enabled<Collider2D>())
				if (c.OverlapPoint(point) && (best == null || c.transform.position.z < best.transform.position.z)) best = c;
			return best;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			RaycastHit[] hits = RaycastAll(new Ray(origin, direction), maxDistance);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>Every enabled 3D box the ray meets, nearest first; a box the ray starts in is not met.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity)
		{
			var hits = new List<RaycastHit>();
			foreach (BoxCollider box in Host.Enabled<BoxCollider>())
			{
				box.Bounds(out Vector3 min, out Vector3 max);
				if (Enter(ray, min, max, out float distance) && distance <= maxDistance)
				{
					Vector3 point = ray.origin + ray.direction * distance;
					// A box hit gets a texture coordinate from its x and y extent here, whereas
					// Unity fills textureCoord only for mesh colliders.
					Vector2 uv = new Vector2(max.x > min.x ? (point.x - min.x) / (max.x - min.x) : 0f, max.y > min.y ? (point.y - min.y) / (max.y - min.y) : 0f);
					hits.Add(new RaycastHit { point = point, distance = distance, collider = box, textureCoord = uv });
				}
			}
			// The hits come back nearest first, while Unity leaves the order of RaycastAll's
			// results undefined.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static bool Enter(Ray ray, Vector3 min, Vector3 max, out float distance)
		{
			float near = 0f, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				if (o[i] < lo[i] || o[i] > hi[i]) inside = false;
				if (d[i] == 0f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0f; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return !inside && near <= far;
		}
	}

	public class Renderer : Component
	{
		public string sortingLayerName;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	/// <summary>Readable pixels, transparent black at first; rows from the bottom.</summary>
	public class Texture2D : Texture
	{
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel = 0)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel = 0)
		{
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(colors, row * blockWidth, pixels, (y + row) * width + x, blockWidth);
		}

		public void Apply() { }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }

		public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
	}

	public class AnimationClip : Object { }

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	/// <summary>Prints "sound: NAME" for each clip it starts, unless muted; it plays for the clip's
	/// length of game time, or until stopped when it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f, pitch = 1f;
		double playingUntil = -1;

		public bool isPlaying { get { return playingUntil > Host.now; } }

		public void Play()
		{
			if (clip == null) return;
			Announce(clip);
			playingUntil = loop ? double.MaxValue : Host.now + clip.length;
		}

		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			Announce(oneShot);
			playingUntil = Math.Max(playingUntil, Host.now + oneShot.length);
		}

		public void Stop() { playingUntil = -1; }

		void Announce(AudioClip started)
		{
			if (!mute) Host.Output("sound: " + started.name);
		}
	}
}
