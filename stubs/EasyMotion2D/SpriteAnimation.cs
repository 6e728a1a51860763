// Stand-in for the EasyMotion2D renderer's SpriteAnimation: plays clips by name on the engine's frame time; poses nothing.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public class SpriteAnimationState
	{
		private readonly SpriteAnimationClip _clip;

		public float speed = 1f;
		public float time;
		public bool enabled;
		internal WrapMode wrapMode;

		public SpriteAnimationState(SpriteAnimationClip clip)
		{
			_clip = clip;
			wrapMode = clip.wrapMode;
		}

		internal SpriteAnimationClip clip { get { return _clip; } }
		internal string name { get { return _clip.name; } }
		internal float length { get { return _clip.length; } }

		// A clip loaded by path is named by its path here, where Unity names an asset by its file name: both are answered.
		internal bool AnswersTo(string clipName)
		{
			string own = name;
			if (own == clipName)
				return true;
			int slash = own.LastIndexOf('/');
			return slash >= 0 && own.Substring(slash + 1) == clipName;
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}

		// Moves the state on by dt seconds; a clip that does not loop stops after its length.
		internal void Advance(float dt)
		{
			time += dt * speed;
			switch (wrapMode)
			{
			case WrapMode.Loop:
			case WrapMode.PingPong:
				break;
			case WrapMode.ClampForever:
				if (time > length)
					time = length;
				break;
			default:
				if (time >= length)
				{
					time = 0f;
					enabled = false;
				}
				break;
			}
		}
	}

	public class SpriteAnimation : MonoBehaviour
	{
		// What the prefab gives: the default clip and the clip list.
		public SpriteAnimationClip clip;
		public SpriteAnimationClip[] animations;

		public bool smoothAnimation;

		private List<SpriteAnimationState> _states;

		private List<SpriteAnimationState> states
		{
			get
			{
				if (_states == null)
				{
					_states = new List<SpriteAnimationState>();
					if (clip != null)
						AddClip(clip);
					if (animations != null)
					{
						foreach (SpriteAnimationClip c in animations)
						{
							if (c != null)
								AddClip(c);
						}
					}
				}
				return _states;
			}
		}

		public SpriteAnimationState this[string name]
		{
			get
			{
				foreach (SpriteAnimationState state in states)
				{
					if (state.AnswersTo(name))
						return state;
				}
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (SpriteAnimationState state in states)
				{
					if (state.enabled)
						return true;
				}
				return false;
			}
		}

		public void AddClip(SpriteAnimationClip newClip)
		{
			if (newClip == null)
				return;
			List<SpriteAnimationState> list = states;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].name == newClip.name)
				{
					if (list[i].clip != newClip)
						list[i] = new SpriteAnimationState(newClip);
					return;
				}
			}
			list.Add(new SpriteAnimationState(newClip));
		}

		// Plays the default clip (the prefab's clip, else the first one added).
		public bool Play()
		{
			if (clip != null)
				return Play(clip.name);
			if (states.Count == 0)
				return false;
			return Play(states[0].name);
		}

		// Starts the named clip from its beginning and stops the others.
		public bool Play(string name)
		{
			SpriteAnimationState target = this[name];
			if (target == null)
				return false;
			foreach (SpriteAnimationState state in states)
			{
				if (state != target)
				{
					state.enabled = false;
					state.time = 0f;
				}
			}
			target.time = 0f;
			target.enabled = true;
			return true;
		}

		public void Stop()
		{
			StopAll();
		}

		public void Stop(string name)
		{
			SpriteAnimationState state = this[name];
			if (state == null)
				return;
			state.enabled = false;
			state.time = 0f;
		}

		public void StopAll()
		{
			foreach (SpriteAnimationState state in states)
			{
				state.enabled = false;
				state.time = 0f;
			}
		}

		// Holds the named clip where it is.
		public void Pause(string name)
		{
			SpriteAnimationState state = this[name];
			if (state != null)
				state.enabled = false;
		}

		// Computes the pose for the current time: there is no pose to compute here.
		public void CalculateData()
		{
		}

		public void Clear()
		{
			states.Clear();
		}

		internal SpriteAnimationClip[] GetClips()
		{
			SpriteAnimationClip[] clips = new SpriteAnimationClip[states.Count];
			for (int i = 0; i < clips.Length; i++)
				clips[i] = states[i].clip;
			return clips;
		}

		void Update()
		{
			float dt = Time.deltaTime;
			foreach (SpriteAnimationState state in states)
			{
				if (state.enabled)
					state.Advance(dt);
			}
		}
	}

	public static class SpriteAnimationUtility
	{
		public static SpriteAnimationClip[] GetAnimationClips(SpriteAnimation animation)
		{
			return animation.GetClips();
		}
	}
}
