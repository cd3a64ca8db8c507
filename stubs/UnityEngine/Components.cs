// Stand-in of the Unity engine: the built-in components (Camera, Animator, NavMeshAgent, ParticleSystem, AudioSource, Renderer, Rigidbody,
// the colliders) and Physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;

		// Perspective projection from the camera's transform: (0,0) bottom left, (1,1) top right, z the distance along the view.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			float w = h * Screen.width / Screen.height;
			return new Vector3(0.5f + 0.5f * p.x / w, 0.5f + 0.5f * p.y / h, p.z);
		}
	}

	// Keeps its parameters and the state last played; the object's OnAnimatorMove runs every frame, as Unity calls it. When the
	// state's clip reaches an event's time, the event's method is sent to the object, as the clips' events do.
	public class Animator : Behaviour
	{
		// The clip events the code handles: state, method, seconds into the clip.
		static readonly (string state, string method, float time)[] events = {
			("OPEN", "BoxOpened", 1f),
			("attack", "AnimatorSeeFrenzyAttack", 0.5f),
			("attack", "AnimatorEventAttackEnd", 1f),
			("hammer_attack", "AnimatorEventHammer", 1f),
			("missile", "AnimatorEventMissileFire", 0.5f),
		};
		// Parameters the clips' curves drive: the walk's root-motion speed.
		static readonly Dictionary<string, float> curves = new Dictionary<string, float> { { "SpeedCurve", 1f } };

		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal string state;
		float stateTime;

		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void Play(string stateName)
		{
			state = stateName;
			stateTime = 0f;
		}

		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

		public float GetFloat(string name)
		{
			float v;
			return floats.TryGetValue(name, out v) || curves.TryGetValue(name, out v) ? v : 0f;
		}

		public void SetFloat(string name, float value) { floats[name] = value; }

		public void SetBool(string name, bool value) { bools[name] = value; }

		internal override void EngineFrame()
		{
			gameObject.SendMessage("OnAnimatorMove", null, SendMessageOptions.DontRequireReceiver);
			string played = state;
			float from = stateTime;
			stateTime += Time.deltaTime * speed;
			foreach (var e in events)
				if (e.state == played && from < e.time && e.time <= stateTime && state == played)
					gameObject.SendMessage(e.method, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	// No navigation mesh: walks its transform straight toward the destination at speed, or by the velocity set this frame,
	// turning it the way it goes. With no velocity set, an object whose script walks it in OnAnimatorMove (the escort people,
	// the JiFengTi) is only turned toward the destination.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 mDestination;
		Vector3 mVelocity;
		bool hasPath, stopped, velocitySet;

		public Vector3 destination
		{
			get { return mDestination; }
			set { SetDestination(value); }
		}

		// A new destination sets a stopped agent going again; only a pause on the same path needs Resume().
		public bool SetDestination(Vector3 target)
		{
			mDestination = target;
			hasPath = true;
			stopped = false;
			return true;
		}

		public void Stop()
		{
			stopped = true;
			mVelocity = Vector3.zero;
		}

		public void Resume() { stopped = false; }

		public Vector3 velocity
		{
			get { return mVelocity; }
			set
			{
				mVelocity = value;
				velocitySet = true;
			}
		}

		public Vector3 desiredVelocity
		{
			get
			{
				if (!hasPath || stopped)
					return Vector3.zero;
				Vector3 d = mDestination - transform.position;
				return d.sqrMagnitude > 1E-06f ? d.normalized * speed : Vector3.zero;
			}
		}

		internal override void EngineFrame()
		{
			bool byVelocity = velocitySet;
			velocitySet = false;
			if (stopped)
				return;
			Vector3 heading = Vector3.zero;
			if (byVelocity)
			{
				heading = mVelocity;
				transform.position = transform.position + mVelocity * Time.deltaTime;
			}
			else if (hasPath && gameObject.components.Exists(c => c is MonoBehaviour && Engine.Method(c.GetType(), "OnAnimatorMove", false) != null))
				heading = mDestination - transform.position;
			else if (hasPath)
			{
				Vector3 d = mDestination - transform.position;
				float step = speed * Time.deltaTime;
				heading = d;
				if (d.magnitude <= step)
				{
					transform.position = mDestination;
					mVelocity = Vector3.zero;
					hasPath = false;
				}
				else
				{
					mVelocity = d.normalized * speed;
					transform.position = transform.position + d.normalized * step;
				}
			}
			Turn(heading);
		}

		// Turns the transform toward the way it moves on the ground plane, at 120 degrees a second (Unity's default angular speed).
		void Turn(Vector3 heading)
		{
			heading.y = 0f;
			if (heading.sqrMagnitude < 1E-06f)
				return;
			Quaternion from = transform.rotation;
			Quaternion to = Quaternion.LookRotation(heading);
			float dot = Math.Abs(from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w);
			float angle = 2f * Mathf.Acos(Mathf.Min(dot, 1f)) * Mathf.Rad2Deg;
			float turn = 120f * Time.deltaTime;
			transform.rotation = angle <= turn ? to : Quaternion.Slerp(from, to, turn / angle);
		}
	}

	// Particles are art: emitting shows nothing.
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;

		public void Emit(int count) { }
	}

	// Sounds are art: nothing plays.
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get { return false; } }
		public AudioClip clip; public bool loop; public float volume; public float pitch; public void Play() { }

		public void Stop() { }
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
	}

	// There is no physics world: forces move nothing.
	public class Rigidbody : Component
	{
		public bool isKinematic;

		public void AddForce(Vector3 force) { }
	}

	public class Collider : Component
	{
	}

	// The plainest shape: a ball round its object's position, its radius scaled with the object.
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public struct LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(builtIn, layerName); }
	}

	// No physics world: a ray is tested against the colliders of the active objects.
	public static class Physics
	{
		// The nearest collider the ray meets within maxDistance, of the objects on the mask's layers.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (Component c in Engine.components)
			{
				SphereCollider sphere = c as SphereCollider;
				if (sphere == null || (layerMask & 1 << c.gameObject.layer) == 0 || !c.gameObject.activeInHierarchy)
					continue;
				Vector3 scale = c.transform.lossyScale;
				float r = sphere.radius * Mathf.Max(scale.x, Mathf.Max(scale.y, scale.z));
				Vector3 oc = origin - c.transform.position;
				float b = Vector3.Dot(oc, d);
				float disc = b * b - (oc.sqrMagnitude - r * r);
				if (disc < 0f)
					continue;
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0f)
					t = -b + Mathf.Sqrt(disc);
				if (t < 0f || t > maxDistance || (hitInfo.collider != null && t >= hitInfo.distance))
					continue;
				hitInfo.point = origin + d * t;
				hitInfo.distance = t;
				hitInfo.collider = sphere;
			}
			return hitInfo.collider != null;
		}
	}
}
