// Stand-in of the Unity engine: the player loop (frames, life cycle, coroutines, destroys, scene loads) and the driver API of the player and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static readonly Queue<string> lines = new Queue<string>();
		static readonly Queue<Action<string>> askers = new Queue<Action<string>>();
		static readonly object[] noArgs = new object[0];
		static List<Component> pending;
		static int frame;
		internal static string levelToLoad;

		// Set by Application.Quit: the player stops.
		public static bool quit;

		public static void Reset()
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			foreach (Component c in components)
			{
				c.destroyed = true;
				c.enabledLive = false;
			}
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			destroys.Clear();
			pending = null;
			levelToLoad = null;
			quit = false;
			Input.backPending = Input.backDown = false;
			lines.Clear();
			askers.Clear();
			Time.Clear();
			Screen.SetResolution(1280, 720, true);
			frame = 0;
		}

		/// <summary>
		/// Each frame runs Start, Update, coroutines, LateUpdate, EngineFrame and OnGUI, then the
		/// end-of-frame destroys, with a fixed dt. Unlike Unity, no FixedUpdate is ever called, and
		/// OnGUI runs once per frame, where Unity may call it several times per frame (once per GUI
		/// event).
		/// </summary>
		public static void Step(int frames = 1, float dt = 1f / 30f)
		{
			for (int n = 0; n < frames; n++)
			{
				frame++;
				DeliverLines();
				Input.backDown = Input.backPending;
				Input.backPending = false;
				Time.Advance(dt);
				Component[] all = components.ToArray();
				foreach (Component c in all)
					if (c.enabledLive && !c.started && c is MonoBehaviour)
					{
						c.started = true;
						Callback(c, "Start");
					}
				foreach (Component c in all)
					if (c.enabledLive && c.started)
						Callback(c, "Update");
				RunCoroutines();
				foreach (Component c in all)
					if (c.enabledLive && c.started)
						Callback(c, "LateUpdate");
				foreach (Component c in all)
					if (c.enabledLive)
						c.EngineFrame();
				foreach (Component c in all)
					if (c.enabledLive && c.started)
						Callback(c, "OnGUI");
				EndOfFrame();
				Input.backDown = false;
			}
		}

		// Steps until done() holds (checked before each frame), sleeping a little per frame for real-time work such as WWW.
		public static bool StepUntil(Func<bool> done, int maxFrames = 600, float dt = 1f / 30f)
		{
			for (int i = 0; i < maxFrames && !done(); i++)
			{
				Step(1, dt);
				Thread.Sleep(5);
			}
			return done();
		}

		// The back key: Input.GetKeyDown(KeyCode.Escape) is true during the next frame.
		public static void Back() { Input.backPending = true; }

		// A line typed on the console, for the next asker.
		public static void Type(string line) { lines.Enqueue(line); }

		// An input box waiting for the next typed line.
		public static void TakeLine(Action<string> onLine) { askers.Enqueue(onLine); }

		public static bool LineWanted { get { return askers.Count > 0; } }

		static void DeliverLines()
		{
			while (askers.Count > 0 && lines.Count > 0)
			{
				Action<string> asker = askers.Dequeue();
				string line = lines.Dequeue();
				try
				{
					asker(line);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		// Life cycle

		internal static void Added(Component c)
		{
			components.Add(c);
			if (pending != null)
				pending.Add(c);
			else
				Sync(c);
		}

		// Components made until Resume wake only then, in creation order (scene building, Instantiate).
		internal static List<Component> Suspend()
		{
			List<Component> outer = pending;
			pending = new List<Component>();
			return outer;
		}

		internal static void Resume(List<Component> outer)
		{
			List<Component> made = pending;
			pending = outer;
			if (outer != null)
				outer.AddRange(made);
			else
				foreach (Component c in made)
					Sync(c);
		}

		internal static void SyncTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Sync(c);
			foreach (Transform child in go.transform.children.ToArray())
				SyncTree(child.gameObject);
		}

		// Brings a component in line with its object's active state: Awake, OnEnable, OnDisable, coroutines stopped.
		internal static void Sync(Component c)
		{
			if (pending != null || c.destroyed)
				return;
			bool act = c.gameObject.activeInHierarchy;
			if (act && !c.awoken)
			{
				c.awoken = true;
				Callback(c, "Awake");
				act = c.gameObject.activeInHierarchy && !c.destroyed;
			}
			Behaviour b = c as Behaviour;
			bool en = act && (b == null || b.enabled);
			if (en != c.enabledLive)
			{
				c.enabledLive = en;
				Callback(c, en ? "OnEnable" : "OnDisable");
			}
			if (!act && c.live && c is MonoBehaviour)
				StopCoroutines((MonoBehaviour)c);
			c.live = act;
		}

		// The method of that name (non-public and inherited ones too) that takes the value, or none.
		internal static MethodInfo Method(Type type, string name, bool withValue)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, withValue), out found))
				return found;
			MethodInfo other = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name != name || m.IsGenericMethodDefinition || n > 1)
						continue;
					if ((n == 1) == withValue)
					{
						found = m;
						break;
					}
					if (other == null)
						other = m;
				}
			found = found ?? other;
			methods[(type, name, withValue)] = found;
			return found;
		}

		static void Callback(Component c, string name)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			MethodInfo m = mb != null ? Method(c.GetType(), name, false) : null;
			if (m != null && m.GetParameters().Length == 0)
				Call(mb, m, noArgs);
		}

		// Calls as the engine does: an exception is logged, a returned IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object r;
			try
			{
				r = m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return;
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
				return;
			}
			if (r is IEnumerator)
				StartCoroutine(mb, (IEnumerator)r);
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner)
					co.done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.frame != frame && Ready(co.waitFor, co))
					Advance(co);
			coroutines.RemoveAll(co => co.done);
		}

		static bool Ready(object wait, Coroutine co)
		{
			if (wait is WaitForSeconds)
				return Time.time >= co.until;
			if (wait is Coroutine)
				return ((Coroutine)wait).done;
			PropertyInfo isDone = wait == null ? null : wait.GetType().GetProperty("isDone");
			return isDone == null || (bool)isDone.GetValue(wait);
		}

		static void Advance(Coroutine co)
		{
			co.frame = frame;
			while (true)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (co.done)
					return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
					{
						co.done = true;
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.stack.Push((IEnumerator)y);
					continue;
				}
				co.waitFor = y;
				if (y is WaitForSeconds)
					co.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		// Destroy and scene loads

		internal static void DestroyAt(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		static void EndOfFrame()
		{
			for (int i = 0; i < destroys.Count; i++)
				if (destroys[i].Value <= Time.time)
				{
					Object obj = destroys[i].Key;
					destroys.RemoveAt(i--);
					DestroyNow(obj);
				}
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.kept)
						DestroyNow(go);
				Time.levelLoadTime = Time.time;
				global::Scenes.Build(name);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				Component[] tree = go.GetComponentsInChildren<Component>(true);
				foreach (Component c in tree)
					if (c.enabledLive)
					{
						c.enabledLive = false;
						Callback(c, "OnDisable");
					}
				foreach (Component c in tree)
					Kill(c);
				foreach (Component c in tree)
					if (c is Transform)
					{
						c.gameObject.destroyed = true;
						objects.Remove(c.gameObject);
					}
				go.transform.Detach();
			}
			else if (comp is Transform)
				Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
			else if (comp != null)
			{
				if (comp.enabledLive)
				{
					comp.enabledLive = false;
					Callback(comp, "OnDisable");
				}
				Kill(comp);
				comp.gameObject.components.Remove(comp);
			}
			else
				obj.destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c.awoken)
				Callback(c, "OnDestroy");
			c.destroyed = true;
			c.enabledLive = false;
			components.Remove(c);
			if (c is MonoBehaviour)
				StopCoroutines((MonoBehaviour)c);
		}

		// A tree built as a scene's becomes a prefab: out of the scene, never woken; its copies are.
		internal static void MakeAsset(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.asset = true;
				objects.Remove(t.gameObject);
				components.RemoveAll(c => c.gameObject == t.gameObject);
			}
		}

		// Instantiate: a copy of the tree; fields are copied, references into the tree point at the copies.
		internal static Object Copy(GameObject original, Component want, bool place, Vector3 position, Quaternion rotation)
		{
			List<Component> outer = Suspend();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(original, null, map);
			root.name = original.name + "(Clone)";
			root.transform.localPosition = place ? position : original.transform.position;
			root.transform.localRotation = place ? rotation : original.transform.rotation;
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			Resume(outer);
			return want == null ? root : (Object)map[want];
		}

		static GameObject CopyTree(GameObject from, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(from.name);
			map[from] = go;
			map[from.transform] = go.transform;
			go.SetActive(from.activeSelf);
			go.layer = from.layer;
			go.transform.parent = parent;
			go.transform.localPosition = from.transform.localPosition;
			go.transform.localRotation = from.transform.localRotation;
			go.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components)
				if (!(c is Transform) && !c.destroyed)
					map[c] = go.Attach(c.GetType());
			foreach (Transform child in from.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Copied(f.FieldType) && !f.IsInitOnly)
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		// As Unity: delegates and collections other than arrays and List<> are not copied; the copy keeps its own.
		static bool Copied(Type type)
		{
			if (typeof(Delegate).IsAssignableFrom(type))
				return false;
			return type.IsArray || type == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(type) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v == null)
				return null;
			if (map.TryGetValue(v, out mapped))
				return mapped;
			Array a = v as Array;
			if (a != null)
			{
				Array b = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < b.Length; i++)
						b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
					list.Add(CopyValue(item, map));
				return list;
			}
			// Any other reference (a plain class instance or another object outside the tree) is
			// shared with the original. Unity's Instantiate instead gives the copy its own
			// instance of a serializable plain class held in a serialized field.
			return v;
		}
	}
}
