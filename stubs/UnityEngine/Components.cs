// Stand-in for the Unity engine: physics, camera, renderer, sound and animation, only what the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// A box of this size around its transform's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		// How far the boxes reach into each other along an axis, this one at "at": they meet where all three are above 0.
		internal float Overlap(Collider other, int axis, Vector3 at)
		{
			return (size[axis] + other.size[axis]) / 2 - Math.Abs(at[axis] - other.transform.position[axis]);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal List<Collider> touching;
		public Quaternion rotation { get { return transform.rotation; } }
		public void AddForce(Vector3 force) { velocity = velocity + force * 0.02f; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		// The nearest active collider on the ray.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Engine.Active<Collider>())
			{
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], low = c.transform.position[i] - c.size[i] / 2, high = low + c.size[i];
					if (d == 0)
					{
						if (o < low || o > high)
							near = float.PositiveInfinity;
						continue;
					}
					near = Math.Max(near, Math.Min((low - o) / d, (high - o) / d));
					far = Math.Min(far, Math.Max((low - o) / d, (high - o) / d));
				}
				if (near <= far)
				{
					maxDistance = near;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		// A step of 0.02 s: bodies fall and move; entering a box is sent to the scripts on both,
		// and a solid one throws the body back along the axis it came in by.
		internal static void Step()
		{
			List<Collider> colliders = Engine.Active<Collider>();
			foreach (Rigidbody body in Engine.Active<Rigidbody>())
			{
				body.velocity.y -= 9.81f * 0.02f;
				Vector3 before = body.transform.position;
				body.transform.position = before + body.velocity * 0.02f;
				Collider own = body.collider;
				var touching = new List<Collider>();
				foreach (Collider other in colliders)
				{
					if (own == null || other == own || !Enumerable.Range(0, 3).All(i => own.Overlap(other, i, body.transform.position) > 0))
						continue;
					touching.Add(other);
					if (body.touching != null && body.touching.Contains(other))
						continue;
					if (other.isTrigger)
					{
						Send(own, "OnTriggerEnter", other);
						Send(other, "OnTriggerEnter", own);
						continue;
					}
					int axis = Enumerable.Range(0, 3).OrderBy(i => own.Overlap(other, i, before)).First();
					var point = new Vector3();
					for (int i = 0; i < 3; i++)
						point[i] = Math.Clamp(before[i], other.transform.position[i] - other.size[i] / 2, other.transform.position[i] + other.size[i] / 2);
					var contacts = new[] { new ContactPoint { point = point } };
					Send(own, "OnCollisionEnter", new Collision { collider = other, contacts = contacts });
					Send(other, "OnCollisionEnter", new Collision { collider = own, contacts = contacts });
					body.transform.position = before;
					body.velocity[axis] = -body.velocity[axis];
				}
				body.touching = touching;
			}
		}

		static void Send(Collider to, string message, object argument)
		{
			foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				m.Send(message, type => argument);
		}
	}

	// Orthographic, looking along +z: 100 pixels a world unit, the screen's middle on the camera.
	public class Camera : Component
	{
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(); } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + new Vector3((position.x - Screen.width / 2f) / 100, (position.y - Screen.height / 2f) / 100, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), Vector3.forward); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		public bool enabled = true;
		bool ownMaterial;

		// The first use gives the renderer its own copy, as in Unity.
		public Material material
		{
			get
			{
				if (!ownMaterial)
					sharedMaterial = new Material(sharedMaterial);
				ownMaterial = true;
				return sharedMaterial;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioClip : Object
	{
		public int frequency = 44100;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1;
		bool playing;
		float started;

		public void Play()
		{
			playing = true;
			started = Time.time;
			Debug.Log(name + " sounds " + clip.name);
		}

		// Runs on with the game's time at the clip's frequency while the clip plays.
		public int timeSamples
		{
			get { return playing ? (int)((Time.time - started) * clip.frequency) : 0; }
			set { started = Time.time - value / (float)clip.frequency; }
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("sound " + clip.name + " at " + position); }
	}

	public enum WrapMode { Once, Loop }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		public float time, length;
		internal AnimationClip clip;
		internal float eventsDone;
	}

	public class Animation : Component
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			states[newName] = new AnimationState { clip = clip, length = clip.length };
		}

		public AnimationState this[string name] { get { return states.GetValueOrDefault(name); } }
		public void Play() { Play(clip.name); }

		// A name with no clip plays a blank one.
		public void Play(string animation)
		{
			if (!states.ContainsKey(animation))
				AddClip(new AnimationClip(), animation);
			playing = states[animation];
			playing.time = playing.eventsDone = 0;
			Debug.Log(name + " plays " + animation);
		}

		// Nothing to sample: the stand-in's clips move nothing.
		public void Sample() { }

		// The clip's time runs on; each keyframe event passed calls that method on the object's scripts.
		internal void Step(float dt)
		{
			AnimationState s = playing;
			if (s == null)
				return;
			for (s.time += dt; ; s.time -= s.length)
			{
				float end = Math.Min(s.time, s.length);
				foreach (AnimationEvent e in s.clip.events.Where(e => e.time >= s.eventsDone && e.time < end).ToList())
					foreach (MonoBehaviour m in gameObject.components.OfType<MonoBehaviour>().ToList())
						m.Send(e.functionName, type => type == typeof(int) ? e.intParameter : e.objectReferenceParameter);
				s.eventsDone = end;
				if (playing != s || s.time < s.length)
					return;
				if (s.clip.wrapMode != WrapMode.Loop || s.length <= 0)
				{
					playing = null;
					return;
				}
				s.eventsDone = 0;
			}
		}
	}
}
