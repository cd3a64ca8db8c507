// Stand-in of the Unity engine: Object, the base of every engine object (name, Destroy, DontDestroyOnLoad, Instantiate, null when destroyed).
using System;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		string mName;

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.name : mName; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else mName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			// Unity refuses to destroy an asset and logs an error; here a prefab placeholder is
			// queued like any other object.
			if (obj != null)
				Engine.DestroyAt(obj, Time.time + t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (target is GameObject)
				((GameObject)target).transform.root.gameObject.kept = true;
			else if (target is Component)
				((Component)target).transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			// A null original throws a NullReferenceException here, where Unity throws an
			// ArgumentException.
			if (original is GameObject)
				return Engine.Copy((GameObject)original, null, place, position, rotation);
			if (original is Component)
				return Engine.Copy(((Component)original).gameObject, (Component)original, place, position, rotation);
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
