// Stand-in for Unity (UnityEngine): Host, not Unity API: what plays Unity's part (the example and the
// tests) uses it to make a world, register scene builders, run frames and set the input.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		static string dataPath;

		/// <summary>
		/// A new empty world: every object is destroyed (OnDisable, OnDestroy), pending work, scene
		/// builders and input are cleared, time goes back to 0; persistentDataPath is kept.
		/// </summary>
		public static void NewWorld() { Engine.Reset(); }

		/// <summary>The builder of a scene: it creates the scene's objects (replaces an earlier one of that name).</summary>
		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		/// <summary>Runs the scene's builder now and makes it the loaded level.</summary>
		public static void LoadFirstScene(string name) { Engine.LoadScene(name); }

		/// <summary>
		/// One frame of 1/60 s: pending Starts, FixedUpdate steps of 0.02 s each followed by a physics
		/// step, Update, due coroutines and Invokes, then destroys and a requested scene load.
		/// </summary>
		public static void RunFrame() { Engine.RunFrame(); }

		/// <summary>Frames until at least that much simulated time has passed.</summary>
		public static void Run(float seconds)
		{
			double end = Engine.frameTime + seconds;
			while (Engine.frameTime < end - 1e-9) Engine.RunFrame();
		}

		/// <summary>The folder behind Application.persistentDataPath (a temporary one until set).</summary>
		public static string persistentDataPath
		{
			get {
				if (dataPath == null) {
					dataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
			set { dataPath = value; }
		}

		/// <summary>Held until set again; unknown axes read 0.</summary>
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		/// <summary>Held state; the press and the release are each seen for one frame.</summary>
		public static void SetButton(string name, bool down) { Input.Set("b:" + name, down); }

		public static void SetMouseButton(int button, bool down) { Input.Set("m:" + button, down); }

		public static Vector3 mousePosition { get { return Input.mouse; } set { Input.mouse = value; } }

		/// <summary>Raised when an AudioSource starts playing (enabled with playOnAwake, or Play()).</summary>
		public static event Action<AudioSource> SoundStarted;

		internal static void RaiseSoundStarted(AudioSource source) { SoundStarted?.Invoke(source); }
	}
}
