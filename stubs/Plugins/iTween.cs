// Stands in for the iTween tweening library: moves, rotation shakes and the camera fade overlay, run by the engine loop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// One running tween; it lives as a component on the object it animates and removes itself when done.
public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only three of iTween's many ease types exist here, so an easetype string naming any other
	/// makes Enum.Parse in Pick throw.
	/// </summary>
	public enum EaseType { linear, easeInOutQuad, easeOutExpo }
	public enum LoopType { none, loop, pingPong }

	static GameObject cameraFade;

	string type, tweenName;
	Hashtable args;
	float time, elapsed, lookAhead, alphaFrom, alphaTo;
	EaseType ease;
	LoopType loop;
	bool started, reverse;
	Vector3[] points;
	float[] lengths;
	Vector3 amount;
	Quaternion startRotation;

	// Nothing needs preloading here.
	public static void Init(GameObject target) {}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// An unpaired last argument is dropped without a message; iTween itself logs an error for
		// an odd count and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	// Keys: "position" or "path" (Vector3[]), "time", "easetype", "looptype", "orienttopath", "lookahead", "oncomplete", "name".
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Stop(target, "MoveTo", null);
		Launch(target, "MoveTo", args);
	}

	// One damped step toward position, for callers that call it every frame.
	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		target.transform.position = Vector3.Lerp(target.transform.position, position, Time.deltaTime / time);
	}

	public static void ShakeRotation(GameObject target, Vector3 amount, float time)
	{
		Stop(target, "ShakeRotation", null);
		Launch(target, "ShakeRotation", Hash("time", time)).amount = amount;
	}

	public static void StopByName(GameObject target, string name)
	{
		Stop(target, null, name);
	}

	public static GameObject CameraFadeAdd()
	{
		return CameraFadeAdd(null, 999999);
	}

	// The one full-screen overlay, transparent at first; a texture of null gives a blank one.
	public static GameObject CameraFadeAdd(Texture2D texture, int depth)
	{
		if (cameraFade != null) return cameraFade;
		cameraFade = new GameObject("iTween Camera Fade");
		cameraFade.transform.position = new Vector3(0, 0, depth);
		GUITexture fade = cameraFade.AddComponent<GUITexture>();
		// With no texture given, the overlay gets a blank 1x1 texture, where iTween fills it with
		// black.
		fade.texture = texture != null ? texture : new Texture2D(1, 1);
		fade.color = new Color(0.5f, 0.5f, 0.5f, 0);
		fade.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		return cameraFade;
	}

	public static void CameraFadeDepth(int depth)
	{
		if (cameraFade == null) return;
		Vector3 position = cameraFade.transform.position;
		cameraFade.transform.position = new Vector3(position.x, position.y, depth);
	}

	public static void CameraFadeSwap(Texture2D texture)
	{
		if (cameraFade != null) cameraFade.guiTexture.texture = texture;
	}

	// Animates the overlay's alpha from where it is to amount.
	public static void CameraFadeTo(float amount, float time)
	{
		CameraFade(null, amount, time);
	}

	// Sets the overlay's alpha to amount, then animates it back to 0.
	public static void CameraFadeFrom(float amount, float time)
	{
		CameraFade(amount, 0, time);
	}

	static void CameraFade(float? from, float to, float time)
	{
		if (cameraFade == null) return;
		Stop(cameraFade, "CameraFade", null);
		if (from.HasValue)
		{
			Color color = cameraFade.guiTexture.color;
			color.a = from.Value;
			cameraFade.guiTexture.color = color;
		}
		Launch(cameraFade, "CameraFade", Hash("time", time, "easetype", EaseType.linear)).alphaTo = to;
	}

	static iTween Launch(GameObject target, string type, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		tween.tweenName = args.Contains("name") ? (string)args["name"] : type;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.lookAhead = args.Contains("lookahead") ? Convert.ToSingle(args["lookahead"]) : 0.05f;
		tween.ease = Pick(args["easetype"], EaseType.easeOutExpo);
		tween.loop = Pick(args["looptype"], LoopType.none);
		return tween;
	}

	static T Pick<T>(object value, T fallback) where T : struct, Enum
	{
		return value is string name ? (T)Enum.Parse(typeof(T), name, true) : value is T picked ? picked : fallback;
	}

	// Stops the tweens of that type or name on target; a shake puts the rotation back.
	static void Stop(GameObject target, string type, string name)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween.type != type && tween.tweenName != name) continue;
			if (tween.type == "ShakeRotation" && tween.started) tween.transform.localRotation = tween.startRotation;
			tween.enabled = false;
			Destroy(tween);
		}
	}

	void Start()
	{
		started = true;
		startRotation = transform.localRotation;
		if (type == "CameraFade") alphaFrom = guiTexture.color.a;
		if (type != "MoveTo") return;
		List<Vector3> path = new List<Vector3> { transform.position };
		if (args["path"] is Vector3[] nodes) path.AddRange(nodes);
		else if (args["position"] is Vector3 position) path.Add(position);
		points = path.ToArray();
		lengths = new float[points.Length];
		for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float percent = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		Apply(reverse ? 1 - percent : percent);
		if (percent < 1) return;
		if (loop != LoopType.none)
		{
			elapsed = 0;
			reverse = loop == LoopType.pingPong && !reverse;
			return;
		}
		if (type == "ShakeRotation") transform.localRotation = startRotation;
		enabled = false;
		Destroy(this);
		if (args.Contains("oncomplete")) gameObject.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
	}

	void Apply(float percent)
	{
		float eased = Ease(percent);
		if (type == "MoveTo")
		{
			transform.position = PointOnPath(eased);
			Vector3 ahead = PointOnPath(Mathf.Min(1, eased + lookAhead));
			if (true.Equals(args["orienttopath"]) && ahead != transform.position) transform.LookAt(ahead);
		}
		else if (type == "ShakeRotation")
		{
			Vector3 shake = amount * (1 - percent);
			transform.localRotation = startRotation * Quaternion.Euler(UnityEngine.Random.Range(-shake.x, shake.x), UnityEngine.Random.Range(-shake.y, shake.y), UnityEngine.Random.Range(-shake.z, shake.z));
		}
		else
		{
			Color color = guiTexture.color;
			color.a = Mathf.Lerp(alphaFrom, alphaTo, eased);
			guiTexture.color = color;
		}
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}

	// The point at that fraction of the polyline's length.
	Vector3 PointOnPath(float percent)
	{
		// The path is followed as straight segments between the nodes, with the fraction measured
		// along their total length; iTween itself moves along a Catmull-Rom curve through the
		// nodes.
		float distance = percent * lengths[lengths.Length - 1];
		for (int i = 1; i < points.Length; i++)
		{
			if (distance > lengths[i] && i < points.Length - 1) continue;
			float segment = lengths[i] - lengths[i - 1];
			return Vector3.Lerp(points[i - 1], points[i], segment > 0 ? (distance - lengths[i - 1]) / segment : 1);
		}
		return points[0];
	}
}
