// Stand-in for Unity's player loop and services (UnityEngine): Time, Input, Application, Debug and
// PlayerPrefs, and the Host class, which is not Unity's API: it runs the frames at a fixed step,
// puts the mouse and touches for one frame, builds a loaded scene through onLoad and clears the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => Host.step * timeScale;
		public static float time => (float)Host.now;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) => Host.levelToLoad = name;
		public static void OpenURL(string url) => Console.WriteLine(url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in one plain text file, a "key=value" line each, so saved values survive a restart.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read() => File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Host
	{
		public const float step = 0.02f;
		// Builds the scene that Application.LoadLevel named, after the old one is gone.
		public static Action<string> onLoad;
		public static IEnumerable<GameObject> Objects => objects;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly List<(MonoBehaviour owner, IEnumerator body, double wake, int frame)> routines = new List<(MonoBehaviour, IEnumerator, double, int)>();
		static readonly List<Action> posted = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();
		internal static double now, realTime;
		internal static string levelToLoad;
		static int frame;

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / step); i > 0; i--)
				Frame();
		}

		// A left click at screen (x, y) for one frame.
		public static void Click(float x, float y)
		{
			Input.mouseDown = true;
			Input.mousePosition = new Vector3(x, y, 0);
			Frame();
		}

		public static void Tap(params Touch[] touches)
		{
			Input.touches = touches;
			Frame();
		}

		// Takes the object and its children out of the scene: they get no messages and no collisions.
		public static void Prefab(GameObject root)
		{
			root.scene = false;
			objects.Remove(root);
			foreach (Transform child in root.transform)
				Prefab(child.gameObject);
		}

		// Runs the action at the start of the next frame, as a message from another thread would.
		public static void Post(Action action) => posted.Add(action);

		public static void Reset()
		{
			objects.Clear();
			fresh.Clear();
			doomed.Clear();
			routines.Clear();
			posted.Clear();
			touching.Clear();
			now = realTime = 0;
			Time.timeScale = 1;
			levelToLoad = null;
			Application.loadedLevelName = "";
			onLoad = null;
			Input.mouseDown = false;
			Input.touches = new Touch[0];
			Advertisements.Advertisement.Reset();
			com.pelnelor.bridgetest.UnityBridge.Reset();
		}

		static void Frame()
		{
			frame++;
			now += Time.deltaTime;
			realTime += step;
			foreach (Action action in posted.ToArray())
			{
				posted.Remove(action);
				action();
			}
			foreach (MonoBehaviour m in fresh.ToArray())
			{
				if (!m.awoken && Live(m))
				{
					m.awoken = true;
					Call(m, "Awake");
				}
			}
			foreach (MonoBehaviour m in fresh.ToArray())
			{
				if (m.awoken && m.enabled && Live(m))
				{
					fresh.Remove(m);
					m.started = true;
					Call(m, "Start");
				}
			}
			foreach (MonoBehaviour m in Behaviours())
			{
				if (m.started && m.enabled && Live(m))
					Call(m, "Update");
			}
			foreach (var r in routines.ToArray())
			{
				if (!Live(r.owner))
					routines.Remove(r);
				else if (frame >= r.frame && now >= r.wake - 1e-6)
				{
					routines.Remove(r);
					StartCoroutine(r.owner, r.body);
				}
			}
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.activeInHierarchy)
					continue;
				foreach (NavMeshAgent agent in g.components.OfType<NavMeshAgent>())
					agent.Step(Time.deltaTime);
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body != null && !body.isKinematic)
					g.transform.position += body.velocity * Time.deltaTime;
			}
			Collide();
			foreach (var d in doomed.ToArray())
			{
				if (now >= d.at - 1e-6)
				{
					doomed.Remove(d);
					Kill(d.obj);
				}
			}
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				foreach (GameObject g in objects.ToArray())
					Kill(g);
				levelToLoad = null;
				fresh.Clear();
				routines.Clear();
				doomed.Clear();
				Application.loadedLevelName = level;
				onLoad?.Invoke(level);
			}
			Input.mouseDown = false;
			Input.touches = new Touch[0];
		}

		static bool Live(MonoBehaviour m) => m && m.gameObject && m.gameObject.scene && m.gameObject.activeInHierarchy;

		static IEnumerable<MonoBehaviour> Behaviours() => objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

		internal static IEnumerable<Collider> Colliders() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();

		// Runs the routine up to its next yield.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (body.MoveNext())
				routines.Add((owner, body, now + (body.Current is WaitForSeconds w ? w.seconds : 0), frame + 1));
		}

		// Calls a message method by name, public or private, where the script has one; an exception is
		// logged and the frame goes on, as in Unity.
		internal static void Call(MonoBehaviour m, string name, params object[] args)
		{
			(Type, string) key = (m.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(m, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}

		// Each pair of colliders that starts to overlap gets OnTriggerEnter when either is a trigger,
		// else OnCollisionEnter.
		static void Collide()
		{
			Collider[] all = Colliders().ToArray();
			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || Enumerable.Range(0, 3).Any(k => a.max[k] <= b.min[k] || b.max[k] <= a.min[k]))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || touching.Contains((b, a)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.SendMessage("OnTriggerEnter", b);
						b.gameObject.SendMessage("OnTriggerEnter", a);
					}
					else
					{
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
					}
				}
			}
			touching = now;
		}

		static void Kill(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject g)
			{
				objects.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
				foreach (Transform child in g.transform)
					Kill(child.gameObject);
				g.transform.SetParent(null, false);
			}
		}

		// Copies the hierarchy and its components field by field; a reference into the copied
		// hierarchy points at the copy.
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(original, null, map);
			foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
			{
				for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(pair.Key);
						if (!f.IsDefined(typeof(NonSerializedAttribute), false))
							f.SetValue(pair.Value, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
					}
				}
			}
			copy.active = true;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
				map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in original.transform)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}
	}
}
