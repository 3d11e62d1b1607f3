// A stand-in for the Unity engine: animators, animations and sounds keep their state; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Component
	{
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1;
		public string lastPlayed;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
		public void Play(string stateName) { lastPlayed = stateName; }

		// The animator starts over: its parameters and state go back to their defaults.
		public void Rebind()
		{
			bools.Clear();
			lastPlayed = null;
		}
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		// No clip is played here, so there is nothing to start or wind back.
		public void Play(string animation) { }
		public void Rewind() { }
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
