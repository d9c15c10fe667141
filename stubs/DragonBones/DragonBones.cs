// Stand-in for the DragonBones runtime: an armature component whose armature has the slots asked for
// (the skeleton data is not here) and holds what each slot displays, and whose animation holds the
// time scale and the state last played. Nothing is drawn. Not DragonBones' code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
	public class UnityArmatureComponent : MonoBehaviour
	{
		Armature _armature = new Armature();

		public Armature armature { get { return _armature; } }

		public Animation animation { get { return _armature.animation; } }
	}

	[Serializable]
	public class Armature
	{
		internal List<Slot> slots = new List<Slot>();
		internal Animation animation = new Animation();

		public Slot GetSlot(string name)
		{
			Slot slot = slots.Find(s => s.name == name);
			if (slot == null)
			{
				slot = new Slot { name = name };
				slots.Add(slot);
			}
			return slot;
		}
	}

	[Serializable]
	public class Slot
	{
		internal string name;

		public GameObject display;
	}

	[Serializable]
	public class Animation
	{
		public float timeScale = 1f;
		internal AnimationState lastAnimationState;

		// A play count of 0 loops.
		public AnimationState Play(string animationName, int playTimes)
		{
			lastAnimationState = new AnimationState { name = animationName, playTimes = playTimes, isPlaying = true };
			return lastAnimationState;
		}

		public AnimationState GotoAndStopByProgress(string animationName, float progress)
		{
			lastAnimationState = new AnimationState { name = animationName, progress = progress };
			return lastAnimationState;
		}
	}

	[Serializable]
	public class AnimationState
	{
		internal string name;
		internal int playTimes;
		internal float progress;
		internal bool isPlaying;

		public bool resetToPose = true;
	}
}
