// Stand-in of the Unity engine, not the engine: the frame loop, plain 2D physics, scene loads, and
// the host calls with which the start and the tests drive it. It renders nothing: what a player
// would see or hear is printed, a line each time it changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<(Object obj, float due)> s_Destroys = new List<(Object, float)>();
		internal static readonly List<(MonoBehaviour owner, int frame, float due, IEnumerator routine, string method)> s_Timers = new List<(MonoBehaviour, int, float, IEnumerator, string)>();
		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static string s_Scene, s_Load;
		internal static int s_Frame;
		static bool s_Building;
		static HashSet<(Collider2D, Collider2D)> s_Overlaps = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// Every line printed so far.
		/// </summary>
		public static readonly List<string> log = new List<string>();

		// Host calls.
		public static void Scene(string name, Action build) => s_Scenes[name] = build;
		public static void Press(KeyCode key) => Input.s_Keys.Add(key);

		public static void Click(Vector3 screenPoint)
		{
			Input.s_Click = true;
			Input.mousePosition = screenPoint;
		}

		/// <summary>
		/// Destroys every object and clears time, timers and settings, as a new start of the program.
		/// </summary>
		public static void Reset()
		{
			s_Objects.ToList().ForEach(Kill);
			s_Destroys.Clear();
			s_Timers.Clear();
			log.Clear();
			s_Load = s_Scene = null;
			Time.time = 0;
			Application.targetFrameRate = -1;
			QualitySettings.vSyncCount = 1;
			Application.s_Quit = false;
		}

		public static void Frame()
		{
			Time.deltaTime = QualitySettings.vSyncCount > 0 || Application.targetFrameRate <= 0 ? 1f / 60 : 1f / Application.targetFrameRate;
			Time.time += Time.deltaTime;
			s_Frame++;
			Wake();
			Step(Time.deltaTime);
			SendStarted("Update");
			foreach (var t in s_Timers.ToList())
				if (t.frame < s_Frame && t.due <= Time.time && s_Timers.Remove(t) && t.owner)
				{
					if (t.routine != null)
						Resume(t.owner, t.routine);
					else
						Send(t.owner, t.method);
				}
			SendStarted("OnGUI");
			foreach (var d in s_Destroys.ToList())
				if (d.due <= Time.time && s_Destroys.Remove(d))
					Kill(d.obj);
			if (s_Load != null)
				Load();
			Input.s_Keys.Clear();
			Input.s_Click = false;
		}

		/// <summary>
		/// Runs frames in real time until Application.Quit, calling onFrame before each.
		/// </summary>
		public static void Run(Action onFrame)
		{
			var clock = Stopwatch.StartNew();
			double next = 0;
			while (!Application.s_Quit)
			{
				onFrame();
				Frame();
				next += Time.deltaTime;
				if (next > clock.Elapsed.TotalSeconds)
					Thread.Sleep(TimeSpan.FromSeconds(next - clock.Elapsed.TotalSeconds));
			}
		}

		internal static void Print(string line)
		{
			if (s_Building)
				return;
			log.Add(line);
			Console.WriteLine(line);
		}

		// Components of objects active in the hierarchy, under root when one is given.
		internal static IEnumerable<T> Active<T>(GameObject root = null) =>
			s_Objects.Where(g => g.activeInHierarchy && (root == null || Under(g.transform, root.transform))).SelectMany(g => g.m_Components.OfType<T>());

		static bool Under(Transform t, Transform root) => t == root || t.parent != null && Under(t.parent, root);

		// A message by name, private or public, to a behaviour active in the hierarchy.
		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == args.Length && b.gameObject.activeInHierarchy)
				Guard(() => m.Invoke(b, args));
		}

		static void SendStarted(string name)
		{
			foreach (var b in Active<MonoBehaviour>().Where(b => b.m_Started).ToList())
				Send(b, name);
		}

		// Logs an exception and goes on, as the engine does.
		static void Guard(Action a)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				Print(((e as TargetInvocationException)?.InnerException ?? e).ToString());
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) => Guard(() =>
		{
			if (routine.MoveNext())
				s_Timers.Add((owner, s_Frame, Time.time + ((routine.Current as WaitForSeconds)?.m_Seconds ?? 0), routine, null));
		});

		// Awake and OnEnable, then Start, for behaviours that have not had them; again for what
		// those make.
		static void Wake()
		{
			for (var woke = true; woke;)
			{
				woke = false;
				var list = Active<MonoBehaviour>().ToList();
				foreach (var b in list.Where(b => !b.m_Awake))
				{
					b.m_Awake = woke = true;
					Send(b, "Awake");
					Send(b, "OnEnable");
				}
				foreach (var b in list.Where(b => !b.m_Started))
				{
					b.m_Started = woke = true;
					Send(b, "Start");
				}
			}
		}

		static void Kill(Object obj)
		{
			if (!(obj is GameObject g) || g.m_Destroyed)
				return;
			g.transform.m_Children.ToList().ForEach(c => Kill(c.gameObject));
			g.m_Destroyed = true;
			g.m_Components.ForEach(c => c.m_Destroyed = true);
			g.transform.parent = null;
			s_Objects.Remove(g);
		}

		static void Load()
		{
			var name = s_Load;
			s_Load = null;
			foreach (var g in s_Objects.ToList())
				if (!Kept(g))
					Kill(g);
			s_Scene = name;
			s_Building = true;
			Guard(s_Scenes[name]);
			s_Building = false;
			Print("scene " + name + " loaded");
			foreach (var b in Active<MonoBehaviour>().ToList())
				Send(b, "OnLevelWasLoaded");
		}

		static bool Kept(GameObject g) => g.m_Kept || g.transform.parent != null && Kept(g.transform.parent.gameObject);

		// Gravity and velocity, then boxes: a trigger overlap tells both sides once, on its first
		// frame; a falling body lands on a solid box.
		static void Step(float dt)
		{
			var active = Active<Component>().ToList();
			foreach (var r in active.OfType<Rigidbody2D>())
			{
				r.m_Touching = false;
				r.velocity.y -= 9.81f * r.gravityScale * dt;
				var p = r.transform.position;
				r.transform.position = new Vector3(p.x + r.velocity.x * dt, p.y + r.velocity.y * dt, p.z);
			}
			var colliders = active.OfType<Collider2D>().ToList();
			var overlaps = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
					if (ra == null && rb == null || !Overlap(a, b))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						overlaps.Add((a, b));
						if (!s_Overlaps.Contains((a, b)))
						{
							a.gameObject.SendMessage("OnTriggerEnter2D", b);
							b.gameObject.SendMessage("OnTriggerEnter2D", a);
						}
					}
					else if (ra == null || rb != null && b.transform.position.y > a.transform.position.y)
						Land(b, rb, a);
					else
						Land(a, ra, b);
				}
			s_Overlaps = overlaps;
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position, size = a.transform.localScale + b.transform.localScale;
			return Math.Abs(pa.x - pb.x) < size.x / 2 && Math.Abs(pa.y - pb.y) < size.y / 2;
		}

		static void Land(Collider2D body, Rigidbody2D r, Collider2D under)
		{
			if (r.velocity.y > 0)
				return;
			var p = body.transform.position;
			body.transform.position = new Vector3(p.x, under.transform.position.y + (under.transform.localScale.y + body.transform.localScale.y) / 2, p.z);
			r.velocity.y = 0;
			r.m_Touching = true;
		}
	}
}
