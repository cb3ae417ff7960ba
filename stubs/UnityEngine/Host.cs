// The host's handles on the engine stand-in, for example/ and the tests only: scenes, frames, input, reset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<string> errors = new List<string>();

		/// <summary>Error lines logged since the last reset (exceptions in scripts, messages with no receiver).</summary>
		public static IReadOnlyList<string> Errors { get { return errors; } }

		/// <summary>What OnGUI drew in the last frame.</summary>
		public static IReadOnlyList<GUIDraw> GuiDraws { get { return GUI.draws; } }

		public static bool QuitRequested { get { return Application.quitRequested; } }

		/// <summary>Registers a scene builder; scenes take build indices in registration order.</summary>
		public static void Register (string sceneName, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(sceneName, build)); }

		public static void LoadLevel (int index) { Engine.LoadLevel(index); }
		public static void LoadLevel (string name) { Engine.LoadLevel(name); }

		/// <summary>Creates a prefab: an object that is not in the scene until it is instantiated.</summary>
		public static GameObject Prefab (string name, params Type[] components)
		{
			bool was = Engine.creatingAsset;
			Engine.creatingAsset = true;
			try
			{
				return new GameObject(name, components);
			}
			finally
			{
				Engine.creatingAsset = was;
			}
		}

		public static void Step (float dt = 1f / 60f) { Engine.Frame(dt); }

		/// <summary>Runs frames of dt until the given seconds of unscaled time have passed or the game quits.</summary>
		public static void Run (float seconds, float dt = 1f / 60f)
		{
			for (float t = 0f; t < seconds - dt * 0.5f && !Application.quitRequested; t += dt)
				Engine.Frame(dt);
		}

		public static void SetAxis (string name, float value) { Input.axes[name] = value; }

		public static void SetButton (string name, bool down)
		{
			if (down)
				Input.buttons.Add(name);
			else
				Input.buttons.Remove(name);
		}

		public static void SetKey (KeyCode key, bool down)
		{
			if (down)
				Input.keys.Add(key);
			else
				Input.keys.Remove(key);
		}

		/// <summary>Clears every object, scene, input, pref and clock, for a fresh run.</summary>
		public static void Reset ()
		{
			Engine.Reset();
			Engine.scenes.Clear();
			Input.Reset();
			Time.Reset();
			PlayerPrefs.DeleteAll();
			QualitySettings.Reset();
			GUI.BeginFrame();
			errors.Clear();
			Application.quitRequested = false;
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
			Application.systemLanguage = SystemLanguage.English;
			AudioListener.volume = 1f;
			Random.seed = 0;
		}
	}
}
