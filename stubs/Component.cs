// Stand-in for Unity (UnityEngine): Component, Behaviour, MonoBehaviour (coroutines, Invoke) and the
// yield instructions Coroutine, WaitForSeconds and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, live; // live: enabled and active, between OnEnable and OnDisable

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public override string name
		{
			get { return go is null ? base.name : go.name; }
			set { if (go is null) base.name = value; else go.name = value; }
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		internal virtual bool IsEnabled { get { return true; } }
		internal virtual void OnEnableInternal() { }
		internal virtual void OnDisableInternal() { }
		internal virtual void ResetClone() { }

		internal void SetEnabled(ref bool field, bool value)
		{
			if (field == value) return;
			field = value;
			if (!awoken || destroyed || !go.activeInHierarchy) return;
			if (value) Engine.Wake(this);
			else Engine.Sleep(this, false);
		}

		/// <summary>A field-for-field copy bound to another object, with the engine's bookkeeping reset.</summary>
		internal Component CloneFor(GameObject g)
		{
			Component c = (Component)MemberwiseClone();
			c.id = ++Engine.nextId;
			c.go = g;
			c.destroyed = c.awoken = c.live = false;
			c.ResetClone();
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { SetEnabled(ref _enabled, value); } }
		internal override bool IsEnabled { get { return _enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Invocation> invokes = new List<Invocation>();

		internal override void ResetClone()
		{
			started = false;
			coroutines = new List<Coroutine>();
			invokes = new List<Invocation>();
		}

		/// <summary>Runs the routine to its first yield now; refused on an inactive object.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (destroyed || !go.activeInHierarchy) {
				Engine.Report(null, "Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { routine = routine };
			coroutines.Add(c);
			Engine.Step(c, this);
			return c;
		}

		/// <summary>
		/// A name with no matching method gives null here and nothing is logged, unlike Unity,
		/// which logs an error that the coroutine couldn't be started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName, null);
			return m == null ? null : StartCoroutine(Engine.Call(this, m, null) as IEnumerator);
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new Invocation { method = methodName, at = Engine.now + time });
		}

		public void CancelInvoke() { invokes.Clear(); }

		internal void StopCoroutinesInternal()
		{
			foreach (var c in coroutines) c.done = true;
			coroutines.Clear();
		}
	}

	internal sealed class Invocation
	{
		internal string method;
		internal double at;
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal double at;
		internal AsyncOperation op;
		internal Coroutine() { }

		internal bool Ready { get { return Engine.frame >= frame && Engine.now + 1e-9 >= at && (op == null || op.isDone); } }
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
