// Stand-in for the Unity engine: its objects, components and frame loop, only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// At the end of the frame whose time reaches t seconds from now.
		public static void Destroy(Object obj, float t = 0)
		{
			Engine.destroys.Add(new Engine.Timed { target = obj, due = Time.time + t });
		}

		// Clones a prefab with its components and children.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = CloneTree((GameObject)original, null);
			clone.name = original.name + "(Clone)";
			// Unity gives the clone the original's active state. Here the root clone is always
			// made active, while its children keep theirs.
			clone.active = true;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Wake();
			return clone;
		}

		static GameObject CloneTree(GameObject o, Transform parent)
		{
			var c = new GameObject(o.name) { tag = o.tag, active = o.active };
			c.transform.parent = parent;
			c.transform.localPosition = o.transform.localPosition;
			c.transform.rotation = o.transform.rotation;
			foreach (Component k in o.components.Skip(1))
			{
				// Components are copied field by field, so a field pointing at a child of the
				// original still points at it. Unity's Instantiate redirects such references to
				// the copy's own children.
				var copy = (Component)k.MemberwiseClone();
				copy.gameObject = c;
				c.components.Add(copy);
			}
			foreach (Transform child in o.transform.children)
				CloneTree(child.gameObject, c.transform);
			return c;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : (object)a == b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>
		/// Unity runs Awake inside AddComponent on an active object. Here Awake waits for the next
		/// Engine.Wake: a level load, Instantiate or SetActiveRecursively.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// A tag no object has gives an empty array here. Unity throws for a tag not defined in its
		/// tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
			Engine.Wake();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
	}

	// No scale, and no rotation passed on to children: a position is the parent's plus the local one.
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// Finds only a direct child with exactly this name. Unity's Transform.Find also accepts a
		/// slash-separated path.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timed { owner = this, method = methodName, due = Time.time + time }); }
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
		public static void print(object message) { Debug.Log(message); }

		// Calls a message such as Update by name, public or not, with the argument its parameter asks for;
		// one that returns IEnumerator runs as a coroutine.
		internal void Send(string method, Func<Type, object> argument = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			ParameterInfo[] p = m.GetParameters();
			try
			{
				if (m.Invoke(this, p.Length == 0 ? null : new[] { argument(p[0].ParameterType) }) is IEnumerator routine)
					StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, the exception is logged and the game goes on.
				Debug.Log(e.InnerException.GetType().Name + " in " + method + ": " + e.InnerException.Message);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	static class Engine
	{
		internal class Timed
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public Object target;
			public float due;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Timed> invokes = new List<Timed>(), routines = new List<Timed>(), destroys = new List<Timed>();
		static float fixedTime;

		internal static List<T> Active<T>() { return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList(); }

		// Awake for every script that has come to life on an active object.
		internal static void Wake()
		{
			foreach (MonoBehaviour m in Active<MonoBehaviour>())
				if (!m.awoken)
				{
					m.awoken = true;
					m.Send("Awake");
				}
		}

		internal static void Load(string name, Action build)
		{
			foreach (GameObject g in scene)
				Kill(g);
			scene.Clear();
			build();
			Debug.Log("level " + name + " loaded");
			Wake();
		}

		internal static void Frame(float dt)
		{
			Application.LoadPending();
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour m in Active<MonoBehaviour>())
				if (!m.started)
				{
					m.started = true;
					m.Send("Start");
				}
			for (fixedTime += Time.deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f)
			{
				Time.deltaTime = 0.02f;
				Each("FixedUpdate");
				Physics.Step();
				Time.deltaTime = dt * Time.timeScale;
			}
			Each("Update");
			foreach (Timed i in Due(invokes))
				if (i.owner != null)
					i.owner.Send(i.method);
			foreach (Timed r in Due(routines))
				Resume(r.owner, r.routine);
			foreach (Animation a in Active<Animation>())
				a.Step(Time.deltaTime);
			foreach (Timed d in Due(destroys))
				DestroyNow(d.target);
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour m in Active<MonoBehaviour>())
				if (m.started)
					m.Send(method);
		}

		static List<Timed> Due(List<Timed> list)
		{
			List<Timed> due = list.Where(t => t.due <= Time.time).ToList();
			list.RemoveAll(due.Contains);
			return due;
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner == null || !routine.MoveNext())
				return;
			var wait = routine.Current as WaitForSeconds;
			routines.Add(new Timed { owner = owner, routine = routine, due = Time.time + (wait == null ? 0 : wait.seconds) });
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			g.components.ForEach(k => k.destroyed = true);
		}

		static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed)
				return;
			if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList())
					DestroyNow(child.gameObject);
				g.transform.parent = null;
				Kill(g);
				scene.Remove(g);
			}
		}
	}
}
