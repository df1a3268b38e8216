// Stand-in for Unity's rendering, physics, camera, audio and animation components (not Unity): plain
// state, with no drawing, sound or physics engine behind it. Constructors of assets are the stand-in's own.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture (string name)
		{
			this.name = name;
		}
	}

	public class Sprite : Object
	{
		internal Vector2 size;

		public Sprite (string name, float width, float height)
		{
			this.name = name;
			size = new Vector2(width, height);
		}
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;

		public Material (Shader shader)
		{
			this.shader = shader;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		public Material material
		{
			// Returns the shared material itself, making one if there is none. Unity's
			// renderer.material instead gives the renderer its own copy of the shared material.
			get => sharedMaterial ??= new Material(null);
			set => sharedMaterial = value;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public Bounds bounds => new Bounds { center = transform.position, extents = new Vector3(sprite.size.x * transform.localScale.x / 2, sprite.size.y * transform.localScale.y / 2, 0) };
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		internal float startWidth, endWidth;

		public void SetPosition (int index, Vector3 position) => positions[index] = position;

		public void SetWidth (float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public static class Physics
	{
		// Hits the nearest enabled box collider of an active object, its box scaled by the object.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy).ToList())
			{
				var box = o.GetComponent<BoxCollider>();
				if (!box || !box.enabled)
					continue;
				Vector3 scale = o.transform.localScale, center = o.transform.position + Vector3.Scale(box.center, scale), size = Vector3.Scale(box.size, scale);
				float near = 0, far = distance;
				for (int i = 0; i < 3; i++)
				{
					if (ray.direction[i] == 0)
					{
						if (Math.Abs(ray.origin[i] - center[i]) > size[i] / 2)
							near = far + 1;
						continue;
					}
					float one = (center[i] - size[i] / 2 - ray.origin[i]) / ray.direction[i], other = (center[i] + size[i] / 2 - ray.origin[i]) / ray.direction[i];
					near = Math.Max(near, Math.Min(one, other));
					far = Math.Min(far, Math.Max(one, other));
				}
				if (near <= far)
				{
					hitInfo = new RaycastHit { collider = box, distance = near };
					distance = near;
				}
			}
			return hitInfo.collider;
		}
	}

	// Orthographic, looking along +z; its screen is the Screen's size.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		float halfWidth => orthographicSize * Screen.width / Screen.height;

		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Ray(new Vector3(eye.x + (position.x / Screen.width * 2 - 1) * halfWidth, eye.y + (position.y / Screen.height * 2 - 1) * orthographicSize, eye.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(((position.x - eye.x) / halfWidth + 1) / 2 * Screen.width, ((position.y - eye.y) / orthographicSize + 1) / 2 * Screen.height, position.z - eye.z);
		}
	}

	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public class AudioSource : Component
	{
		public float volume = 1, panLevel = 1;
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		double end = -1;

		public bool isPlaying => end >= 0 && (loop || Engine.time < end);
		public void Play () => end = Engine.time + (clip ? clip.length : 0);
		public void Stop () => end = -1;

		/// <summary>
		/// This stub's body is empty, so nothing plays and isPlaying stays as it was. Unity's
		/// PlayOneShot plays the clip.
		/// </summary>
		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class AnimationState
	{
		public static implicit operator bool (AnimationState state) => state != null;
	}

	public class Animation : Component
	{
		// The stand-in's own: the names of the clips it holds.
		public string[] clips = new string[0];
		internal string playing;

		public AnimationState this[string name] => clips.Contains(name) ? new AnimationState() : null;

		public bool Play (string animation)
		{
			if (!clips.Contains(animation))
				return false;
			playing = animation;
			return true;
		}
	}
}
