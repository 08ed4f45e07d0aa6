// Stand-in of the Unity engine, not the engine: the built-in components that the scripts use. The
// renderer, sound and effects only print what a player would see or hear.
using System;

namespace UnityEngine
{
	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Animation : Component
	{
		public void Play(string animation) => Engine.Print(name + " plays " + animation);
		public void Stop() { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public float pitch = 1;
		public void PlayOneShot(AudioClip clip) => Engine.Print("sound " + clip.name);
		public void Stop() { }
	}

	/// <summary>
	/// Plays until stopped; playOnAwake starts it when its object wakes.
	/// </summary>
	public class ParticleSystem : MonoBehaviour
	{
		public bool playOnAwake;
		public bool isPlaying { get; private set; }

		void Awake()
		{
			if (playOnAwake)
				Play();
		}

		public void Play()
		{
			isPlaying = true;
			Engine.Print(name + " plays particles");
		}

		public void Stop() => isPlaying = false;
	}

	/// <summary>
	/// A force acts for one 0.02 s physics step on a mass of 1.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public Vector2 velocity;
		[NonSerialized] internal bool m_Touching;

		public void AddForce(Vector2 force)
		{
			velocity.x += force.x * 0.02f;
			velocity.y += force.y * 0.02f;
		}

		// Touching a solid box in the last physics step.
		public bool IsTouchingLayers() => m_Touching;
	}

	/// <summary>
	/// A box of the transform's position and localScale.
	/// </summary>
	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	/// <summary>
	/// A 3D box of the transform's position and localScale.
	/// </summary>
	public class Collider : Component { }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
	}

	/// <summary>
	/// Orthographic, looking along z.
	/// </summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
			var o = transform.position;
			return new Ray(new Vector3(o.x + (pos.x / Screen.width - 0.5f) * w, o.y + (pos.y / Screen.height - 0.5f) * h, o.z), new Vector3(0, 0, 1));
		}
	}

	public static class Physics
	{
		// The nearest box hit, with the normal of the face the ray enters by.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float best = float.MaxValue;
			foreach (var c in Engine.Active<Collider>())
			{
				Vector3 p = c.transform.position, s = c.transform.localScale;
				float[] o = { ray.origin.x - p.x, ray.origin.y - p.y, ray.origin.z - p.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z }, e = { s.x / 2, s.y / 2, s.z / 2 };
				float near = float.MinValue, far = float.MaxValue;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0)
					{
						if (Math.Abs(o[i]) > e[i])
							far = -1;
						continue;
					}
					float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
					if (Math.Min(t1, t2) > near)
					{
						near = Math.Min(t1, t2);
						axis = i;
					}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far || near < 0 || near >= best)
					continue;
				best = near;
				var n = new float[3];
				n[axis] = -Math.Sign(d[axis]);
				hitInfo.point = ray.origin + ray.direction * near;
				hitInfo.normal = new Vector3(n[0], n[1], n[2]);
			}
			return best < float.MaxValue;
		}
	}
}
