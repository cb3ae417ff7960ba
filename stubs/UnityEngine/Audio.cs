// Stands in for Unity 4's audio: blank clips of a length, sources whose playback time runs (in real time, as Unity's audio ignores timeScale), the listener volume.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float maxDistance = 500;
		public float time;
		float vol = 1, delay;
		bool playing, paused;
		List<float> oneShotsLeft = new List<float>();

		public float volume { get { return vol; } set { vol = Math.Clamp(value, 0f, 1f); } }

		// The last clip given to PlayOneShot, for the host to read.
		public AudioClip lastPlayedOneShot { get; private set; }

		public bool isPlaying { get { return playing && !paused || oneShotsLeft.Count > 0; } }

		// Restarts from the beginning, or resumes after Pause as Unity 4 does. Without a clip it does nothing.
		public void Play()
		{
			if (clip == null) return;
			if (!paused) time = 0;
			playing = true;
			paused = false;
			delay = 0;
		}

		public void PlayDelayed(float delay) { Play(); this.delay = delay; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (clip == null) return;
			lastPlayedOneShot = clip;
			oneShotsLeft.Add(clip.length);
		}

		public void Stop() { playing = paused = false; time = 0; oneShotsLeft.Clear(); }

		public void Pause() { if (playing) paused = true; }

		public void UnPause() { paused = false; }

		internal override void EngineEnable() { if (playOnAwake) Play(); }

		internal override void EngineCloned() { oneShotsLeft = new List<float>(oneShotsLeft); }

		internal override void EngineUpdate()
		{
			float dt = Time.unscaledDeltaTime;
			for (int i = oneShotsLeft.Count - 1; i >= 0; i--)
				if ((oneShotsLeft[i] -= dt * pitch) <= 0) oneShotsLeft.RemoveAt(i);
			if (!playing || paused) return;
			if (delay > 0) { delay -= dt; return; }
			if (clip == null) { Stop(); return; }
			time += dt * pitch;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length;
			else { playing = false; time = 0; }
		}
	}
}
