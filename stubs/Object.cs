// Stand-in for Unity (UnityEngine): Object (Unity's null rules for destroyed objects, Destroy,
// Instantiate, DontDestroyOnLoad, FindObjectOfType) and the attributes SerializeField and RequireComponent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal int id = ++Engine.nextId;
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		internal static bool Dead(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool x = Dead(a), y = Dead(b);
			return x || y ? x && y : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !Dead(o); }

		public override bool Equals(object o) { return o is Object x ? this == x : o == null && destroyed; }

		public override int GetHashCode() { return id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Takes effect at the end of the frame; null and destroyed objects are ignored.</summary>
		public static void Destroy(Object obj)
		{
			if (!Dead(obj) && !Engine.destroyQueue.Any(o => ReferenceEquals(o, obj))) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g is null) return;
			// Climbs to the root and marks it kept, so a child object keeps its whole tree here;
			// Unity applies DontDestroyOnLoad only to root objects.
			Transform t = g.transform;
			while (t._parent is not null) t = t._parent;
			t.gameObject.keep = true;
		}

		public static Object Instantiate(Object original)
		{
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject g) return Engine.Clone(g, null);
			if (original is Component c) {
				var map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
				Engine.Clone(c.gameObject, map);
				return map[c];
			}
			return original.CloneSelf();
		}

		internal virtual Object CloneSelf()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++Engine.nextId;
			o.name = name + "(Clone)";
			return o;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type) { return Engine.Loaded(type).FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Loaded(typeof(T)).Cast<T>().ToArray(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;
		/// <summary>
		/// Takes a single type; Unity's attribute also has constructors for two and three required
		/// types.
		/// </summary>
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
