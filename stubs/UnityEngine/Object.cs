// Stand-in for UnityEngine.Object: names, destruction, cloning and scene queries of the Unity 4 engine.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int _nextId;
		readonly int _id = ++_nextId;
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static void Destroy (Object obj, float t = 0f) { Engine.Destroy(obj, t); }

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate (Object original) { return Engine.Clone(original, null, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType (Type type)
		{
			Object[] found = Engine.components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).Cast<Object>()
				.Concat(Engine.objects.Where(g => !g.destroyed && type.IsInstanceOfType(g) && g.activeInHierarchy)).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static T[] FindObjectsOfType<T> () where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return o != null; }

		public override bool Equals (object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode () { return _id; }

		public override string ToString () { return name + " (" + GetType().FullName + ")"; }
	}
}
