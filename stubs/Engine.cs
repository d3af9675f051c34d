// Stand-in for Unity (UnityEngine): the engine's inside, not Unity API: the loaded world, message
// lookup and dispatch (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy), activation,
// destruction, cloning, coroutines, Invokes, scene loading and the frame loop that Host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal const double FrameDt = 1.0 / 60, FixedDt = 0.02;
		internal static int nextId;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		internal static string pendingLoad, loadedLevelName = "";
		internal static double now, frameTime, fixedTime;
		internal static bool inFixed, quiet;
		internal static int frame;
		internal static System.Random rng = new System.Random(1);

		#region messages

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The most-derived method of that name, private ones included, taking no argument or an argType.</summary>
		internal static MethodInfo FindMethod(Type type, string name, Type argType)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(flags)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || (ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType))) { found = m; break; }
				}
			return methods[(type, name)] = found;
		}

		internal static object Call(object target, MethodInfo m, object arg)
		{
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException, target.GetType().Name + "." + m.Name); }
			return null;
		}

		internal static object Send(Component c, string message, object arg = null)
		{
			if (!(c is MonoBehaviour)) return null;
			MethodInfo m = FindMethod(c.GetType(), message, arg?.GetType());
			return m == null ? null : Call(c, m, arg);
		}

		/// <summary>As Unity does, an exception in a script is logged and the frame goes on.</summary>
		internal static void Report(Exception e, string where)
		{
			// Any message is written to the standard error stream here; Unity sends it to its own
			// log and console.
			if (!quiet) Console.Error.WriteLine(e == null ? where : "Exception in " + where + ": " + e);
		}

		#endregion

		#region activation and destruction

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
		}

		/// <summary>Awake once, then OnEnable when enabled; the object is active in the hierarchy.</summary>
		internal static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (!c.live && !c.destroyed && c.IsEnabled && c.go.activeInHierarchy) {
				c.live = true;
				c.OnEnableInternal();
				Send(c, "OnEnable");
			}
		}

		internal static void Sleep(Component c, bool stopCoroutines)
		{
			if (c.live) {
				c.live = false;
				c.OnDisableInternal();
				Send(c, "OnDisable");
			}
			if (stopCoroutines && c is MonoBehaviour mb) mb.StopCoroutinesInternal();
		}

		/// <summary>Wakes an object that became active, parents before children; a child that an Awake deactivated is left.</summary>
		internal static void Activate(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) {
				if (!g.activeInHierarchy) return;
				if (ReferenceEquals(c.go, g)) Wake(c);
			}
			foreach (Transform t in g.transform.children.ToArray())
				if (t.go.active) Activate(t.go);
		}

		internal static void Deactivate(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) Sleep(c, true);
			foreach (Transform t in g.transform.children.ToArray()) Deactivate(t.go);
		}

		static void Tree(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform t in g.transform.children) Tree(t.go, list);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g) {
				var all = new List<GameObject>();
				Tree(g, all);
				Deactivate(g);
				foreach (GameObject x in all)
					foreach (Component c in x.components.ToArray()) if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
				foreach (GameObject x in all) {
					x.destroyed = true;
					foreach (Component c in x.components) Kill(c);
					objects.Remove(x);
				}
				g.transform._parent?.children.Remove(g.transform);
			}
			else if (o is Transform) { }
			else if (o is Component c) {
				Sleep(c, true);
				if (c.awoken) Send(c, "OnDestroy");
				c.go.components.Remove(c);
				Kill(c);
			}
			else o.destroyed = true;
		}

		static void Kill(Component c)
		{
			c.destroyed = true;
			c.live = false;
			if (c is MonoBehaviour mb) {
				behaviours.Remove(mb);
				mb.StopCoroutinesInternal();
				mb.invokes.Clear();
			}
		}

		#endregion

		#region cloning

		/// <summary>
		/// CloneFor copies every field through MemberwiseClone, private and non-serialized ones
		/// included, and Remap also copies dictionaries. Unity's Instantiate copies only serialized
		/// fields, so the other fields start as the constructor and field initializers leave them.
		/// </summary>
		internal static GameObject Clone(GameObject src, Dictionary<object, Object> map)
		{
			map = map ?? new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			root.transform.localScale = src.transform.localScale;
			foreach (Object o in map.Values.ToArray()) if (o is Component c && !(c is Transform)) Remap(c, map);
			if (src.active) root.SetActive(true);
			return root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, active = false };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component k = c.CloneFor(g);
				g.components.Add(k);
				Register(k);
				map[c] = k;
			}
			foreach (Transform t in src.transform.children) {
				GameObject child = CloneTree(t.go, map);
				child.transform._parent = g.transform;
				g.transform.children.Add(child.transform);
				child.active = t.go.active;
			}
			return g;
		}

		/// <summary>References into the cloned hierarchy point to the clones; lists, arrays and dictionaries are copied.</summary>
		static void Remap(Component c, Dictionary<object, Object> map)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(flags)) {
					object v = f.GetValue(c);
					if (v is Object o) {
						if (map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					}
					else if (v is Array a) {
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object n)) b.SetValue(n, i);
						f.SetValue(c, b);
					}
					else if (v is IList || v is IDictionary) {
						object copy;
						try { copy = Activator.CreateInstance(v.GetType(), v); }
						catch (Exception) { continue; }
						if (copy is IList l)
							for (int i = 0; i < l.Count; i++)
								if (l[i] is Object e && map.TryGetValue(e, out Object n)) l[i] = n;
						f.SetValue(c, copy);
					}
				}
		}

		#endregion

		#region lookups

		/// <summary>Objects of a type among the active loaded objects, in creation order.</summary>
		internal static IEnumerable<Object> Loaded(Type type)
		{
			foreach (GameObject g in objects.ToArray()) {
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static IEnumerable<T> All<T>() where T : Component
		{
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray()) if (c is T t && !c.destroyed) yield return t;
		}

		#endregion

		#region coroutines

		internal static void Step(Coroutine c, MonoBehaviour owner)
		{
			object y;
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
				y = c.routine.Current;
			}
			catch (Exception e) {
				c.done = true;
				Report(e, owner.GetType().Name + " coroutine");
				return;
			}
			// A yielded Coroutine is treated like any other value and resumes on the next frame.
			// Unity instead waits until that nested coroutine has finished.
			c.frame = frame + 1;
			c.at = 0;
			c.op = y as AsyncOperation;
			if (y is WaitForSeconds w) c.at = now + w.seconds;
		}

		static void RunCoroutinesAndInvokes()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (mb.destroyed) continue;
				if (mb.coroutines.Count > 0) {
					foreach (Coroutine c in mb.coroutines.ToArray()) if (!c.done && c.Ready) Step(c, mb);
					mb.coroutines.RemoveAll(c => c.done);
				}
				foreach (Invocation i in mb.invokes.Where(i => now + 1e-9 >= i.at).ToArray()) {
					if (mb.destroyed || !mb.invokes.Remove(i)) continue;
					MethodInfo m = FindMethod(mb.GetType(), i.method, null);
					if (m == null) Report(null, "Trying to Invoke method: " + mb.GetType().Name + "." + i.method + " couldn't be called.");
					else Call(mb, m, null);
				}
			}
		}

		#endregion

		#region frames and scenes

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb.started) return;
			mb.started = true;
			if (Send(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
		}

		static void Tick(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (!mb.live || mb.destroyed) continue;
				EnsureStarted(mb);
				if (mb.live && !mb.destroyed) Send(mb, message);
			}
		}

		/// <summary>
		/// Every frame here is exactly 1/60 s, with fixed steps of 0.02 s, and only FixedUpdate and
		/// Update are sent. Unity's frame time follows real time, and Unity also sends LateUpdate
		/// each frame after Update and the coroutines.
		/// </summary>
		internal static void RunFrame()
		{
			frame++;
			now = frameTime = frame * FrameDt;
			Input.BeginFrame();
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.live && !mb.destroyed) EnsureStarted(mb);
			while (fixedTime + FixedDt <= frameTime + 1e-9) {
				now = fixedTime += FixedDt;
				inFixed = true;
				try {
					Tick("FixedUpdate");
					Physics.Step((float)FixedDt);
				}
				finally { inFixed = false; }
			}
			now = frameTime;
			Tick("Update");
			RunCoroutinesAndInvokes();
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLoad != null) {
				string name = pendingLoad;
				pendingLoad = null;
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.transform._parent is null && !g.keep) DestroyNow(g);
				LoadScene(name);
				foreach (AsyncOperation op in pendingOps) op.isDone = true;
				pendingOps.Clear();
			}
			Input.EndFrame();
		}

		static Action Builder(string name)
		{
			if (name != null && scenes.TryGetValue(name, out Action build)) return build;
			throw new InvalidOperationException("Scene '" + name + "' couldn't be loaded: no builder is registered for it");
		}

		/// <summary>
		/// A scene with no registered builder throws here at the call. Unity instead logs an error
		/// for a scene it can't load.
		/// </summary>
		internal static void RequestLoad(string name)
		{
			Builder(name);
			pendingLoad = name;
		}

		internal static void LoadScene(string name)
		{
			Action build = Builder(name);
			loadedLevelName = name;
			build();
		}

		internal static void Reset()
		{
			quiet = true;
			try {
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.transform._parent is null)
						try { DestroyNow(g); } catch (Exception) { }
			}
			finally { quiet = false; }
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			pendingOps.Clear();
			pendingLoad = null;
			loadedLevelName = "";
			now = frameTime = fixedTime = 0;
			frame = 0;
			inFixed = false;
			rng = new System.Random(1);
			Input.Reset();
			Physics.Reset();
		}

		#endregion
	}
}
