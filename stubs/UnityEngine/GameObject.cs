// Stand-in of the Unity engine: GameObject (name, active state, components, messages, Find).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, asset;
		bool active = true;
		public int layer;
		readonly Transform mTransform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		// An asset (a prefab placeholder) is not in the scene: never found, woken or unloaded; its copies are.
		GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			if (!asset)
				Engine.objects.Add(this);
			mTransform = (Transform)Attach(typeof(Transform));
		}

		internal static GameObject NewAsset(string name) { return new GameObject(name, true); }

		public Transform transform { get { return mTransform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = mTransform; t != null; t = t.parent)
					if (!t.gameObject.active || t.gameObject.destroyed || t.gameObject.asset)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (Find(r.type) == null)
					AddComponent(r.type);
			return Attach(type);
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!asset)
				Engine.Added(c);
			return c;
		}

		internal Component Find(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)Find(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
				return default(T);
			Component c = Find(typeof(T));
			if (c != null)
				return (T)(object)c;
			foreach (Transform child in transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)(object)c);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(list, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					MethodInfo m = c is MonoBehaviour ? Engine.Method(c.GetType(), methodName, value != null) : null;
					if (m == null || c.destroyed)
						continue;
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					object[] args = new object[ps.Length];
					if (ps.Length == 1)
					{
						Type pt = ps[0].ParameterType;
						// A string value is parsed here into a numeric or enum parameter by the
						// invariant culture. Unity's SendMessage does no such conversion of the
						// value it passes.
						if (value is string && pt != typeof(string) && typeof(IConvertible).IsAssignableFrom(pt))
							args[0] = pt.IsEnum ? Enum.Parse(pt, (string)value) : Convert.ChangeType(value, pt, CultureInfo.InvariantCulture);
						else
							args[0] = value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : pt.IsValueType ? Activator.CreateInstance(pt) : null);
					}
					Engine.Call((MonoBehaviour)c, m, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.name == path[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0 && (!name.StartsWith("/") || t == null))
					return go;
			}
			return null;
		}
	}
}
