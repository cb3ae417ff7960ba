// Stand-in for the Unity 4 engine's static services: Time, Input, Application, Screen, PlayerPrefs, settings, Debug and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum SystemLanguage { English, French }

	public enum KeyCode { None, A, J, Alpha1, Alpha2, Alpha3, KeypadEnter, RightShift }

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1f;

		internal static void Advance (float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += dt;
		}

		internal static void Reset ()
		{
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			timeScale = 1f;
		}
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<string> _lastButtons = new HashSet<string>();
		static readonly HashSet<KeyCode> _lastKeys = new HashSet<KeyCode>();
		static bool _reset;

		/// <summary>
		/// An axis name with no entry gives 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis that is not set up in its input settings.
		/// </summary>
		public static float GetAxis (string axisName) { return !_reset && axes.TryGetValue(axisName, out float v) ? v : 0f; }
		/// <summary>
		/// This stub returns the same value as GetAxis, while in Unity only GetAxis applies
		/// keyboard and joystick smoothing.
		/// </summary>
		public static float GetAxisRaw (string axisName) { return GetAxis(axisName); }
		public static bool GetButton (string buttonName) { return !_reset && buttons.Contains(buttonName); }
		public static bool GetButtonDown (string buttonName) { return GetButton(buttonName) && !_lastButtons.Contains(buttonName); }
		public static bool GetButtonUp (string buttonName) { return !_reset && !buttons.Contains(buttonName) && _lastButtons.Contains(buttonName); }
		public static bool GetKey (KeyCode key) { return !_reset && keys.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return GetKey(key) && !_lastKeys.Contains(key); }

		/// <summary>Zeroes every axis and button for the rest of this frame.</summary>
		public static void ResetInputAxes () { _reset = true; }

		internal static void EndFrame ()
		{
			_reset = false;
			_lastButtons.Clear();
			_lastButtons.UnionWith(buttons);
			_lastKeys.Clear();
			_lastKeys.UnionWith(keys);
		}

		internal static void Reset ()
		{
			axes.Clear();
			buttons.Clear();
			keys.Clear();
			EndFrame();
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		internal static bool quitRequested;

		public static void LoadLevel (string name) { Engine.pendingLevel = name; }
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }
		public static void Quit () { quitRequested = true; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool showCursor = true;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey (string key) { return values.ContainsKey(key); }
		public static void DeleteAll () { values.Clear(); }
		/// <summary>
		/// Empty in this stub, so values live only in memory for the process, whereas Unity writes
		/// PlayerPrefs to persistent storage.
		/// </summary>
		public static void Save () { }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString (string key, string value) { values[key] = value; }
	}

	public static class QualitySettings
	{
		static int _level = 3;
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

		public static int GetQualityLevel () { return _level; }
		public static void SetQualityLevel (int index, bool applyExpensiveChanges = true) { _level = Math.Max(0, Math.Min(index, names.Length - 1)); }
		internal static void Reset () { _level = 3; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = Color.gray;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Host.errors.Add(Convert.ToString(message)); Console.WriteLine("Error: " + message); }
		public static void LogException (Exception exception) { LogError(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }
		/// <summary>
		/// Empty in this stub, so color and duration are ignored and nothing is drawn, where Unity
		/// shows the line in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute (string header) { this.header = header; } }

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute (string tooltip) { this.tooltip = tooltip; } }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute (float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent (Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
