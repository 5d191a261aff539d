// Stand-in for Unity's engine (UnityEngine): the frame loop that the engine itself runs. The example and
// the tests call Frame for each frame and Quit to end the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Timed
		{
			public float at;
			public Object target;
			public string method;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Timed> invokes = new List<Timed>();
		static readonly List<Timed> destroys = new List<Timed>();
		static readonly List<Routine> routines = new List<Routine>();
		static int frameCount;

		/// <summary>
		/// One frame: Start for scripts that have not started, FixedUpdate, Update, the Invoke calls that
		/// are due, coroutines, LateUpdate, then the destroys that are due.
		/// </summary>
		public static void Frame(float deltaTime, params KeyCode[] keysDown)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.keysDown = keysDown;
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.running && !mb.started)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			Send("FixedUpdate");
			Send("Update");
			foreach (Timed due in Due(invokes))
			{
				if (!due.target.destroyed)
					Call((MonoBehaviour)due.target, due.method);
			}
			foreach (Routine r in routines.ToArray())
			{
				if (r.frame >= frameCount)
					continue;
				r.frame = frameCount;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || !r.steps.MoveNext())
					routines.Remove(r);
			}
			Send("LateUpdate");
			foreach (Timed due in Due(destroys))
				DestroyNow(due.target);
			Input.keysDown = new KeyCode[0];
		}

		/// <summary>Sends OnApplicationQuit, then clears every object, timer and coroutine.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.running)
					Call(mb, "OnApplicationQuit");
			}
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			invokes.Clear();
			destroys.Clear();
			routines.Clear();
			Time.time = 0f;
			frameCount = 0;
			Application.loadedLevel = 0;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				all.AddRange(go.GetComponents<MonoBehaviour>());
			return all;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.running && mb.started)
					Call(mb, message);
			}
		}

		static List<Timed> Due(List<Timed> timers)
		{
			List<Timed> due = timers.FindAll(t => t.at <= Time.time);
			timers.RemoveAll(due.Contains);
			return due;
		}

		/// <summary>Calls an instance method of the script's own type by name, if it has one.</summary>
		internal static object Call(MonoBehaviour mb, string method, params object[] args)
		{
			Type[] types = Array.ConvertAll(args, a => a.GetType());
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			return m == null ? null : m.Invoke(mb, args);
		}

		internal static void Invoke(MonoBehaviour mb, string method, float delay)
		{
			invokes.Add(new Timed { at = Time.time + delay, target = mb, method = method });
		}

		/// <summary>Runs to the first yield now; any yielded value resumes it in the next frame.</summary>
		internal static void StartCoroutine(MonoBehaviour mb, string method)
		{
			IEnumerator steps = Call(mb, method) as IEnumerator;
			if (steps != null && steps.MoveNext())
				routines.Add(new Routine { owner = mb, steps = steps, frame = frameCount });
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new Timed { at = Time.time + delay, target = obj });
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyNow(c);
				go.transform.Link(null);
				objects.Remove(go);
			}
			else
			{
				Component c = (Component)obj;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour mb)
				{
					if (mb.running)
					{
						mb.running = false;
						Call(mb, "OnDisable");
					}
					if (mb.awoken)
						Call(mb, "OnDestroy");
				}
			}
			obj.destroyed = true;
		}

		/// <summary>
		/// Brings the object's and its children's scripts in line with their active and enabled state:
		/// Awake the first time the object is active, then OnEnable or OnDisable as the state changes.
		/// </summary>
		internal static void Refresh(GameObject go)
		{
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				if (mb.destroyed)
					continue;
				if (go.activeInHierarchy && !mb.awoken)
				{
					mb.awoken = true;
					Call(mb, "Awake");
				}
				bool on = go.activeInHierarchy && mb.enabled && !mb.destroyed;
				if (on && !mb.running)
				{
					mb.running = true;
					Call(mb, "OnEnable");
				}
				else if (!on && mb.running)
				{
					mb.running = false;
					Call(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}
	}
}
