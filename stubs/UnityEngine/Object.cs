// Stand-in for Unity's engine (UnityEngine): the object model that the scripts run on, with only the
// members that the scripts and the classes written for them call. Engine.cs runs its frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>As in the engine, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>Removed at the end of the frame; a single component leaves its object in place.</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.ScheduleDestroy(obj, t);
		}

		/// <summary>
		/// Clones the object with its children and components, places it and makes it active. Fields that
		/// point inside the original point at the clone's own parts.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			}
			clone.transform.position = position;
			clone.transform.eulerAngles = rotation.eulerAngles;
			clone.SetActive(true);
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name, source.activeSelf);
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localScale = source.transform.localScale;
			clone.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
					map[c] = clone.Attach(c.GetType());
			}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, map).transform.Link(clone.transform);
			return clone;
		}

		static void CopyFields(Object source, Object clone, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour))
					continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(clone, MapValue(f.GetValue(source), map));
			}
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object o)
				return map.TryGetValue(o, out mapped) ? mapped : o;
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(MapValue(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		/// <summary>The first component of that type on an object active in the hierarchy, or null.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
						return c;
				}
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).keepOnLoad = true;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool active)
		{
			this.name = name;
			activeSelf = active;
			transform = (Transform)Attach(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Refresh(this);
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>On an active object the new script's Awake and OnEnable run before this returns.</summary>
		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			if (c is ParticleSystem)
				Attach(typeof(Renderer));
			Engine.Refresh(this);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			T[] all = GetComponents<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t)
					found.Add(t);
			}
			return found.ToArray();
		}

		/// <summary>This object's and its active children's components, as in the engine's default.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children)
			{
				if (child.gameObject.activeSelf)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		/// <summary>Calls the method on every script of an active object; a missing receiver is passed over.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
				Engine.Call(mb, methodName, value);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				if (this is MonoBehaviour)
					Engine.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool running;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}

		public void StartCoroutine(string methodName)
		{
			Engine.StartCoroutine(this, methodName);
		}
	}

	/// <summary>Position is the parent's position plus localPosition; parent scale and rotation are not applied.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 angles;

		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>Kept within 0 to 360 degrees, as the engine reports them.</summary>
		public Vector3 eulerAngles
		{
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float degrees)
		{
			degrees %= 360f;
			return degrees < 0f ? degrees + 360f : degrees;
		}

		public Vector3 forward
		{
			get
			{
				double x = angles.x * Math.PI / 180.0, y = angles.y * Math.PI / 180.0;
				return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
			}
			set
			{
				Vector3 f = value.normalized;
				eulerAngles = new Vector3((float)(-Math.Asin(f.y) * 180.0 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180.0 / Math.PI), 0f);
			}
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = angles + eulers;
		}

		/// <summary>Keeps the world position, and runs the scripts that the new parent wakes or stops.</summary>
		public void SetParent(Transform p)
		{
			Vector3 world = position;
			Link(p);
			position = world;
			Engine.Refresh(gameObject);
		}

		internal void Link(Transform p)
		{
			if (parent != null)
				parent.children.Remove(this);
			parent = p;
			if (p != null)
				p.children.Add(this);
		}
	}
}
