// Stand-in for Unity (UnityEngine): Animator and AnimatorStateInfo, without clips or a controller:
// an entry state, a state per trigger that plays for one clip length and returns to the entry state,
// and a state per bool value that stays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		const string Entry = "Entry";

		/// <summary>The length of every state's clip, in seconds.</summary>
		public float clipLength = 1f;

		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		string state = Entry;
		double start = Engine.now;
		bool returns;

		void Play(string name, bool returnsToEntry)
		{
			state = name;
			start = Engine.now;
			returns = returnsToEntry;
		}

		public void SetTrigger(string name) { Play(name, true); }

		/// <summary>A new value plays the state named by the bool and the value; the value it has plays nothing.</summary>
		public void SetBool(string name, bool value)
		{
			if ((bools.TryGetValue(name, out bool old) ? old : false) == value) return;
			bools[name] = value;
			Play(name + "=" + value, false);
		}

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (returns && Engine.now - start >= clipLength - 1e-9) {
				start += clipLength;
				state = Entry;
				returns = false;
			}
			return new AnimatorStateInfo(Hash(state), (float)((Engine.now - start) / clipLength));
		}

		static int Hash(string s)
		{
			unchecked {
				uint h = 2166136261;
				foreach (char c in s) h = (h ^ c) * 16777619;
				return (int)h;
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(int hash, float time) { fullPathHash = hash; normalizedTime = time; }
		public int fullPathHash { get; }
		/// <summary>Elapsed time in the state over the clip length.</summary>
		public float normalizedTime { get; }
	}
}
