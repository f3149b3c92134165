// Stand-in for Unity 4.6's Animator and legacy Animation (AnimationState, AnimationClip): they keep the state asked for; nothing is animated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	public class Animator : Behaviour
	{
		// The state last played (by name or by hash) and where in it.
		public string stateName;
		public int stateHash;
		public float normalizedTime;
		[NonSerialized] public HashSet<string> triggers = new HashSet<string>();

		public void Play(string stateName) { this.stateName = stateName; stateHash = 0; normalizedTime = 0f; }
		public void Play(int stateNameHash, int layer, float normalizedTime) { stateName = null; stateHash = stateNameHash; this.normalizedTime = normalizedTime; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { normalizedTime = normalizedTime }; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public bool enabled;
		public float weight, time, speed = 1f;
		public float length { get { return clip.length; } }
	}

	// Enumerates one state per clip, as Unity's Animation does; the host sets the clips the component holds.
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip[] clips = new AnimationClip[0];
		List<AnimationState> states;

		public IEnumerator GetEnumerator()
		{
			if (states == null) states = clips.Select(c => new AnimationState { clip = c }).ToList();
			return states.GetEnumerator();
		}
	}
}
