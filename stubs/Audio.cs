// Stand-in for Unity (UnityEngine, UnityEngine.Audio): AudioClip (a silent placeholder with a name and
// a length), AudioSource (plays for its clip's length, for ever when it loops), AudioMixer (exposed
// float parameters) and AudioMixerGroup.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		AudioClip() { }

		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		double start;

		/// <summary>Only while enabled and active.</summary>
		public bool isPlaying
		{
			get { return playing && live && clip != null && (loop || Engine.now - start < clip.length - 1e-9); }
		}

		/// <summary>Plays from now; a disabled or inactive source, or one without a clip, does not play.</summary>
		public void Play()
		{
			if (!live || clip == null) return;
			playing = true;
			start = Engine.now;
			Host.RaiseSoundStarted(this);
		}

		public void Stop() { playing = false; }

		internal override void OnEnableInternal() { if (playOnAwake) Play(); }
		internal override void OnDisableInternal() { playing = false; }
		internal override void ResetClone() { playing = false; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		/// <summary>A mixer that exposes the named parameters, each at 0.</summary>
		public AudioMixer(params string[] exposedParameters)
		{
			foreach (string p in exposedParameters) parameters[p] = 0f;
		}

		/// <summary>False for a parameter that is not exposed.</summary>
		public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }

		public bool SetFloat(string name, float value)
		{
			if (!parameters.ContainsKey(name)) return false;
			parameters[name] = value;
			return true;
		}
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixerGroup(AudioMixer audioMixer = null) { this.audioMixer = audioMixer; }
		public AudioMixer audioMixer { get; set; }
	}
}
