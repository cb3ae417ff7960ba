// Stands in for Unity 4's legacy animation: clips with a length and events, states that advance each frame, Play/CrossFade/Stop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationEvent[] events { get { return eventList.ToArray(); } }

		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public float time;
		public bool enabled;
		public float weight;
		public int layer;
		public WrapMode wrapMode;

		public float length { get { return clip != null ? clip.length : 0; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		internal WrapMode Wrap { get { return wrapMode != WrapMode.Default ? wrapMode : clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : WrapMode.Once; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public bool playAutomatically = true;
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;
		WrapMode mode;

		// The default clip; setting one that has no state yet adds it under its name.
		public AnimationClip clip
		{
			get { return defaultClip; }
			set { defaultClip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
		}

		// Setting it sets every state's wrap mode too, as Unity does.
		public WrapMode wrapMode
		{
			get { return mode; }
			set { mode = value; foreach (AnimationState s in states) s.wrapMode = value; }
		}

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = mode });
		}

		public int GetClipCount() { return states.Count; }

		public bool Play() { return defaultClip != null && Play(defaultClip.name); }

		// Stops the others and plays from where the state is (a stopped state is at 0).
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states)
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) Stop(s);
			state.enabled = true;
			state.weight = 1;
			return true;
		}

		// No blending is computed: the faded state plays at once and the others stop.
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }

		public void Stop() { foreach (AnimationState s in states) Stop(s); }

		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Stop(s); }

		static void Stop(AnimationState s) { s.enabled = false; s.time = 0; s.weight = 0; }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }

		internal override void EngineEnable()
		{
			if (playAutomatically && defaultClip != null && !isPlaying) Play();
		}

		internal override void EngineCloned()
		{
			List<AnimationState> copies = new List<AnimationState>();
			foreach (AnimationState s in states) copies.Add(s.Copy());
			states = copies;
		}

		// Loop and PingPong keep counting time (normalizedTime passes 1); Once ends and rewinds at the length;
		// ClampForever holds the last frame. Events fire when the time passes them.
		internal override void EngineUpdate()
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				float step = Time.deltaTime * s.speed;
				if (step <= 0) continue;
				float from = s.time <= 0 ? -1e-5f : s.time, to = s.time + step;
				WrapMode wrap = s.Wrap;
				bool repeats = wrap == WrapMode.Loop || wrap == WrapMode.PingPong;
				if (!repeats && to >= s.length) to = s.length;
				s.time = to;
				if (!repeats && to >= s.length && wrap != WrapMode.ClampForever) Stop(s);
				if (s.clip != null) FireEvents(s.clip, from, to, repeats);
			}
		}

		void FireEvents(AnimationClip c, float from, float to, bool repeats)
		{
			foreach (AnimationEvent e in c.events)
			{
				if (!repeats || c.length <= 0) { if (e.time > from && e.time <= to) SendEvent(e); continue; }
				for (float t = e.time + (float)Math.Floor(from / c.length) * c.length; t <= to; t += c.length)
					if (t > from) SendEvent(e);
			}
		}

		// The argument follows the receiver's parameter type, as Unity picks it.
		void SendEvent(AnimationEvent e)
		{
			object arg = null;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				foreach (MethodInfo m in Engine.Methods(b.GetType(), e.functionName))
				{
					if (arg != null || m.GetParameters().Length != 1) continue;
					Type p = m.GetParameters()[0].ParameterType;
					arg = p == typeof(int) ? e.intParameter : p == typeof(float) ? e.floatParameter : p == typeof(string) ? e.stringParameter : p == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
				}
			gameObject.SendMessage(e.functionName, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
