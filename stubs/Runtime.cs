// Stand-in for Unity (UnityEngine): Time (simulated), Application (scene loading, persistentDataPath),
// Input (as the host sets it for the current frame), Debug and Gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The frame's time; inside FixedUpdate the fixed step's.</summary>
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get { return (float)(Engine.inFixed ? Engine.FixedDt : Engine.FrameDt); } }
		public static float realtimeSinceStartup { get { return (float)Engine.frameTime; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static string persistentDataPath { get { return Host.persistentDataPath; } }

		/// <summary>Completes at the end of the frame; a name with no builder throws.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.RequestLoad(name);
			var op = new AsyncOperation();
			Engine.pendingOps.Add(op);
			return op;
		}
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>(), downs = new HashSet<string>(), ups = new HashSet<string>();
		static readonly HashSet<string> nextDowns = new HashSet<string>(), nextUps = new HashSet<string>();
		internal static Vector3 mouse;

		internal static void Set(string key, bool down)
		{
			if (held.Contains(key) == down) return;
			if (down) { held.Add(key); nextDowns.Add(key); }
			else { held.Remove(key); nextUps.Add(key); }
		}

		// a press or release made between frames is seen during the next frame only
		internal static void BeginFrame()
		{
			downs.UnionWith(nextDowns);
			ups.UnionWith(nextUps);
			nextDowns.Clear();
			nextUps.Clear();
		}

		internal static void EndFrame() { downs.Clear(); ups.Clear(); }

		internal static void Reset()
		{
			axes.Clear();
			held.Clear();
			EndFrame();
			nextDowns.Clear();
			nextUps.Clear();
			mouse = Vector3.zero;
		}

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetButtonDown(string buttonName) { return downs.Contains("b:" + buttonName); }
		public static bool GetButtonUp(string buttonName) { return ups.Contains("b:" + buttonName); }
		public static bool GetMouseButtonDown(int button) { return downs.Contains("m:" + button); }
		public static bool GetMouseButtonUp(int button) { return ups.Contains("m:" + button); }
		public static bool anyKeyDown { get { return downs.Count > 0; } }
		public static Vector3 mousePosition { get { return mouse; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
	}

	/// <summary>Editor drawing: nothing is drawn here.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
