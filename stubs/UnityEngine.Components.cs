// Stand-in for Unity's built-in components (UnityEngine): camera, physics (boxes, no forces or
// gravity), navigation agent, character controller, animation, audio, particles and renderer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		// The camera looks straight down: screen (x, y) is world (x, z).
		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0, -1, 0));
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.rigidbody;
	}

	// Every collider is an axis-aligned box of its size around its object's position.
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// <summary>
		/// Unity's Collider and CapsuleCollider have no size; here every collider, a capsule too,
		/// is a box of this size.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min => transform.position - size / 2;
		internal Vector3 max => transform.position + size / 2;
	}

	public class CapsuleCollider : Collider { }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (Collider c in Host.Colliders())
			{
				// Starting near at 0, a ray that begins inside a box hits it at distance 0 here,
				// unlike Unity, which does not report colliders that contain the ray's origin.
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (Math.Abs(d) < 1e-9f)
					{
						if (o < c.min[i] || o > c.max[i])
							near = float.MaxValue;
						continue;
					}
					float a = (c.min[i] - o) / d, b = (c.max[i] - o) / d;
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far && (hit.collider == null || near < distance))
				{
					distance = near;
					hit.collider = c;
					hit.point = ray.origin + ray.direction * near;
				}
			}
			return hit.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Host.Colliders().Where(c => Vector3.Distance(position, new Vector3(Math.Clamp(position.x, c.min.x, c.max.x),
				Math.Clamp(position.y, c.min.y, c.max.y), Math.Clamp(position.z, c.min.z, c.max.z))) <= radius).ToArray();
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public void MoveRotation(Quaternion rot) => transform.rotation = rot;

		// The velocity points away from the centre, lowered by upwardsModifier, and weakens to none at
		// the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (isKinematic || distance > explosionRadius)
				return;
			Vector3 away = (transform.position - explosionPosition + Vector3.up * upwardsModifier).normalized;
			velocity += away * explosionForce * (1 - distance / explosionRadius);
		}
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		// A downward move stops on top of the highest collider beneath.
		public void Move(Vector3 motion)
		{
			Vector3 to = transform.position + motion;
			float bottom = min.y;
			isGrounded = false;
			foreach (Collider c in Host.Colliders())
			{
				if (motion.y < 0 && c != this && !c.isTrigger && c.max.y <= bottom + 1e-4f && c.max.y > to.y - size.y / 2 &&
					Math.Abs(to.x - c.transform.position.x) < (size.x + c.size.x) / 2 &&
					Math.Abs(to.z - c.transform.position.z) < (size.z + c.size.z) / 2)
				{
					to.y = c.max.y + size.y / 2;
					isGrounded = true;
				}
			}
			transform.position = to;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		[NonSerialized] bool moving;
		[NonSerialized] Vector3 destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			moving = true;
			return true;
		}

		public float remainingDistance => moving ? Vector3.Distance(transform.position, destination) : 0;
		public void Stop(bool stopUpdates) => moving = false;

		// Straight toward the destination, facing the way it goes.
		internal void Step(float deltaTime)
		{
			Vector3 way = destination - transform.position;
			if (!moving || !enabled || deltaTime == 0)
				return;
			if (new Vector3(way.x, 0, way.z).magnitude > 1e-5f)
				transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
			moving = way.magnitude > speed * deltaTime;
			transform.position = moving ? transform.position + way.normalized * speed * deltaTime : destination;
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public WrapMode wrapMode;
		public int layer;
	}

	public class Animation : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] string playing;

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
		/// <summary>
		/// Only the name is recorded and IsPlaying stays true until another CrossFade, unlike
		/// Unity, which blends and stops a clip that is not looped once it ends.
		/// </summary>
		public void CrossFade(string animation) => playing = animation;
		public bool IsPlaying(string name) => playing == name;
	}

	public class AudioClip : Object
	{
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// Plays from Play till Stop or till the clip's length has passed.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[NonSerialized] double startedAt = double.NaN;
		public void Play() => startedAt = Host.now;
		public void Stop() => startedAt = double.NaN;
		public bool isPlaying => clip != null && Host.now - startedAt < clip.length;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing sets isPlaying back to false, unlike Unity, where a stopped or finished particle
		/// system no longer plays.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
}
