// Stand-in for the Unity engine (UnityEngine): physics, animation, sound and the held values of what renders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		internal virtual Vector3 worldCenter => transform.position;
		internal virtual Vector3 worldSize => transform.lossyScale;
		internal override void CopyTo(Component clone) => ((Collider)clone).enabled = enabled;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 worldCenter => transform.TransformPoint(center);
		internal override Vector3 worldSize => Vector3.Scale(transform.lossyScale, size);
		internal override void CopyTo(Component clone)
		{
			base.CopyTo(clone);
			((BoxCollider)clone).center = center;
			((BoxCollider)clone).size = size;
		}
	}

	public enum CollisionFlags { None = 0, Below = 4 }

	/// <summary>Stands on the floor plane y = 0, below which it cannot move.</summary>
	public class CharacterController : Collider
	{
		/// <summary>
		/// Grounded means standing at or just above y = 0, whatever the last Move did, unlike
		/// Unity, where isGrounded reports whether the last Move touched anything below.
		/// </summary>
		public bool isGrounded => transform.position.y <= 0.001f;

		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled) return CollisionFlags.None;
			Vector3 p = transform.position + motion;
			// Only the floor plane stops the motion and other colliders are passed through, unlike
			// Unity, where Move slides along every collider in the way.
			if (p.y > 0) { transform.position = p; return CollisionFlags.None; }
			transform.position = new Vector3(p.x, 0, p.z);
			return CollisionFlags.Below;
		}

		/// <summary>Moves at speed for this frame, with gravity added; as in Unity, the speed's y is ignored.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			Move(new Vector3(speed.x, -9.81f, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public float drag { get; set; }
		public bool freezeRotation { get; set; }
		internal override void CopyTo(Component clone)
		{
			var r = (Rigidbody)clone;
			r.useGravity = useGravity; r.isKinematic = isKinematic; r.drag = drag; r.freezeRotation = freezeRotation;
		}
	}

	public class Collision
	{
		/// <summary>The host hands the other collider in, as the physics engine would.</summary>
		public Collision(Collider other) { collider = other; }
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	/// <summary>Casts against the active colliders' axis-aligned boxes; a cast that starts inside a box does not hit it.</summary>
	public static class Physics
	{
		/// <summary>
		/// Each box is built from the world centre and scaled size with no rotation, so a rotated
		/// collider is cast as if it were unrotated, unlike Unity, which casts against the
		/// collider's real shape.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			float best = distance;
			bool hit = false;
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.components.OfType<Collider>())
				{
					if (!c.enabled || !Enter(ray, c.worldCenter, c.worldSize / 2, out float d) || d > best) continue;
					best = d;
					hit = true;
					hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * d };
				}
			}
			return hit;
		}

		static bool Enter(Ray ray, Vector3 c, Vector3 e, out float distance)
		{
			float near = 0, far = float.MaxValue;
			distance = 0;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { c.x - e.x, c.y - e.y, c.z - e.z }, max = { c.x + e.x, c.y + e.y, c.z + e.z };
			if (o[0] >= min[0] && o[0] <= max[0] && o[1] >= min[1] && o[1] <= max[1] && o[2] >= min[2] && o[2] <= max[2]) return false;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			distance = near;
			return true;
		}

		public static bool Linecast(Vector3 start, Vector3 end) => Linecast(start, end, out _);
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
			Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end));

		/// <summary>Contacts are not detected here, so there is nothing to ignore.</summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2) { }
	}

	/// <summary>Moves its transform straight toward destination at speed.</summary>
	public class NavMeshAgent : Behaviour
	{
		bool moving;
		Vector3 target;
		public float speed { get; set; } = 3.5f;
		public Vector3 destination { get => target; set { target = value; moving = true; } }

		internal override void EngineUpdate()
		{
			if (!moving) return;
			Vector3 to = target - transform.position;
			float step = speed * Time.deltaTime;
			// No path is planned and nothing blocks the straight line, unlike Unity, where the
			// agent follows the NavMesh around obstacles.
			transform.position = to.magnitude <= step ? target : transform.position + to.normalized * step;
		}

		internal override void CopyTo(Component clone)
		{
			base.CopyTo(clone);
			((NavMeshAgent)clone).speed = speed;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>From the camera along its forward axis, offset by the point's distance from the screen centre.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Quaternion r = transform.rotation;
			// The rays of all screen points are parallel, and one pixel is one world unit across
			// the view, unlike Unity's default perspective camera, whose rays spread out from the
			// camera.
			Vector3 offset = r * new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0);
			return new Ray(transform.position + offset, r * Vector3.forward);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationEvent
	{
		public string functionName { get; set; }
	}

	public class AnimationState
	{
		internal bool playing, queued;
		internal string name;
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1;
		public WrapMode wrapMode { get; set; }
	}

	/// <summary>A playing clip's time advances by deltaTime × speed; a clip that does not loop stops at its length.</summary>
	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip });
			if (this.clip == null) this.clip = clip;
		}

		public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

		public bool Play() => clip != null && Play(clip.name);

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState other in states) if (other != state) other.playing = other.queued = false;
			if (!state.playing) state.time = state.speed < 0 ? state.clip.length : 0;
			state.playing = true;
			state.queued = false;
			return true;
		}

		/// <summary>
		/// Switches at once with no blend, unlike Unity, which fades the clip in over a time (0.3 s
		/// by default) while the others fade out.
		/// </summary>
		public void CrossFade(string animation) => Play(animation);

		public AnimationState CrossFadeQueued(string animation)
		{
			if (!isPlaying) Play(animation);
			else if (this[animation] != null) this[animation].queued = true;
			return this[animation];
		}

		public void Stop() { foreach (AnimationState s in states) Halt(s); }
		public void Stop(string name) { if (this[name] != null) Halt(this[name]); }
		static void Halt(AnimationState s) { s.playing = s.queued = false; s.time = 0; }

		public bool IsPlaying(string name) => this[name]?.playing == true;
		public bool isPlaying => states.Any(s => s.playing);

		internal override void EngineUpdate()
		{
			foreach (AnimationState s in states.Where(s => s.playing))
			{
				s.time += Time.deltaTime * s.speed;
				if ((s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode) != WrapMode.Loop && (s.time >= s.clip.length || s.time < 0)) Halt(s);
			}
			AnimationState next = states.FirstOrDefault(s => s.queued);
			if (next != null && !isPlaying) Play(next.name);
		}

		internal override void CopyTo(Component clone)
		{
			base.CopyTo(clone);
			var a = (Animation)clone;
			foreach (AnimationState s in states) a.AddClip(s.clip, s.name);
			a.clip = clip;
			a.wrapMode = wrapMode;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	/// <summary>Holds what it was asked to play.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, since nothing here ends the clip at its length, unlike
		/// Unity.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => isPlaying = true;

		/// <summary>As Unity does: plays the clip from a new "One shot audio" object at the position.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
		}

		internal override void CopyTo(Component clone)
		{
			base.CopyTo(clone);
			var a = (AudioSource)clone;
			a.clip = clip; a.loop = loop;
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture { }

	public class MovieTexture : Texture
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class Font : Object { }

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
		internal override void CopyTo(Component clone)
		{
			var r = (Renderer)clone;
			r.enabled = enabled;
			r.material = new Material { color = material.color, mainTexture = material.mainTexture, mainTextureOffset = material.mainTextureOffset };
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		internal override void CopyTo(Component clone) => ((ParticleEmitter)clone).emit = emit;
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		internal override void CopyTo(Component clone) => ((TextMesh)clone).text = text;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public int[] triangles { get; set; }
		public Vector2[] uv { get; set; }
		public Vector2[] uv2 { get; set; }
	}
}
