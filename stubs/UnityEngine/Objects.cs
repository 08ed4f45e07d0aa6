// Stand-in of the Unity engine, not the engine: the object model that the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		public virtual string name { get; set; }
		[NonSerialized] internal bool m_Destroyed;

		// A destroyed object counts as null, as in the engine.
		static bool Alive(Object o) => (object)o != null && !o.m_Destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		// Done at the end of the frame in which the delay has passed.
		public static void Destroy(Object obj, float t = 0f) => Engine.s_Destroys.Add((obj, Time.time + t));
		/// <summary>
		/// A component passed in throws a cast exception here, unlike Unity, which keeps that
		/// component's game object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).m_Kept = true;
		public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();

		public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, Quaternion.identity);

		// A deep copy: children and each component's fields, where references to the original's own
		// objects point at the copy's.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original, map);
			foreach (var pair in map)
				for (var t = pair.Key.GetType(); pair.Key is Component && t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsDefined(typeof(NonSerializedAttribute)))
						{
							var v = f.GetValue(pair.Key);
							f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out var m) ? m : v);
						}
			copy.name = original.name + "(Clone)";
			// The clone is always made active here, unlike Unity, where a clone of an inactive
			// object stays inactive.
			copy.m_Active = true;
			// The rotation argument is ignored here, unlike Unity, which gives the clone that
			// rotation.
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(g.name) { tag = g.tag, m_Active = g.m_Active };
			map[g] = copy;
			foreach (var c in g.m_Components)
				map[c] = c is Transform ? copy.transform : copy.Add((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var child in g.transform.m_Children)
				Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool m_Active = true, m_Kept;
		internal readonly List<Component> m_Components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = Add(new Transform());
			Engine.s_Objects.Add(this);
		}

		public bool activeSelf => m_Active;
		internal bool activeInHierarchy => m_Active && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_Active == value)
				return;
			m_Active = value;
			Engine.Print(name + (value ? " shown" : " hidden"));
			foreach (var b in Engine.Active<MonoBehaviour>(this))
				if (b.m_Awake)
					Engine.Send(b, "OnEnable");
		}

		public T AddComponent<T>() where T : Component, new() => Add(new T());

		internal T Add<T>(T c) where T : Component
		{
			c.gameObject = this;
			m_Components.Add(c);
			return c;
		}

		public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, object value)
		{
			foreach (var b in m_Components.OfType<MonoBehaviour>())
				Engine.Send(b, methodName, value);
		}

		public static GameObject Find(string name) => Engine.Active<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;
		public static GameObject FindWithTag(string tag) => Engine.Active<Transform>().FirstOrDefault(t => t.tag == tag)?.gameObject;
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// This object first, then its children.
		public T GetComponentInChildren<T>()
		{
			var c = GetComponent<T>();
			foreach (var child in transform.m_Children)
				if (c == null)
					c = child.GetComponentInChildren<T>();
			return c;
		}
	}

	public class Transform : Component
	{
		Vector3 m_Position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		[NonSerialized] Transform m_Parent;
		[NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();

		// In the world; children move with their parent.
		public Vector3 position
		{
			get => m_Position;
			set
			{
				foreach (var c in m_Children)
					c.position = c.position + value - m_Position;
				m_Position = value;
			}
		}

		// Setting it keeps the world position, as the engine does.
		public Transform parent
		{
			get => m_Parent;
			set
			{
				m_Parent?.m_Children.Remove(this);
				m_Parent = value;
				value?.m_Children.Add(this);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		[NonSerialized] internal bool m_Awake, m_Started;

		// Runs at once to the first yield.
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public void Invoke(string methodName, float time) => Engine.s_Timers.Add((this, Engine.s_Frame, Time.time + time, null, methodName));
	}

	public class WaitForSeconds
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
