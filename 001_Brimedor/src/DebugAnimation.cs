/*
 * Each frame, forces every listed clip on the Animation component on, with its set speed and
 * weight, and pins a stopped clip to a fixed frame.
 */
using System;
using UnityEngine;

public class DebugAnimation : MonoBehaviour
{
	[Serializable]
	public class Action
	{
		public AnimationClip Clip;

		public int Frame;

		public float Speed = 1f;

		public float Weight = 1f;
	}

	public DebugAnimation.Action[] Actions;

	private void Update()
	{
		DebugAnimation.Action[] actions = this.Actions;
		for (int i = 0; i < actions.Length; i++)
		{
			DebugAnimation.Action action = actions[i];
			AnimationState state = base.GetComponent<Animation>()[action.Clip.name];
			state.enabled = true;
			state.speed = action.Speed;
			state.weight = action.Weight;
			if (Mathf.Approximately(action.Speed, 0f))
			{
				// Frames count at 30 per second, so frame 15 means 0.5 seconds.
				state.time = (float)action.Frame / 30f;
			}
		}
	}
}
