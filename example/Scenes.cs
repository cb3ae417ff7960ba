using System;
using UnityEngine;

/// <summary>
/// The host's part of the game: builds each scene the game loads, in build order, with the objects,
/// tags, inspector values and blank placeholder art, sound and clips that its scripts look up.
/// </summary>
public static partial class Scenes
{
	/// <summary>Resets the engine and registers every scene in build order.</summary>
	public static void Register ()
	{
		Host.Reset();
		Host.Register("SplashScreen", SplashScreen);
		Host.Register("IntroVideoLogo", IntroVideoLogo);
		Host.Register("MainMenu", MainMenu);
		Host.Register("Main", MainScene);
		Host.Register("EndOfPrologue", EndOfPrologue);
	}

	// ---- placeholders and small builders ----

	public static GameObject Obj (string name, GameObject parent = null, Vector3 position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	public static GameObject Obj (string name, string tag, GameObject parent = null, Vector3 position = default(Vector3))
	{
		GameObject go = Obj(name, parent, position);
		go.tag = tag;
		return go;
	}

	public static T Add<T> (GameObject go, Action<T> init = null) where T : Component
	{
		T c = go.AddComponent<T>();
		init?.Invoke(c);
		return c;
	}

	/// <summary>A blank texture of a size: the art is not part of the scripts.</summary>
	public static Texture2D Tex (string name, int width = 64, int height = 64)
	{
		return new Texture2D(width, height) { name = name };
	}

	/// <summary>Blank textures named name0, name1, ...</summary>
	static Texture2D[] Texs (string name, int count)
	{
		Texture2D[] texs = new Texture2D[count];
		for (int i = 0; i < count; i++)
			texs[i] = Tex(name + i);
		return texs;
	}

	/// <summary>A silent clip of a length.</summary>
	public static AudioClip Sound (string name, float length = 1f)
	{
		return new AudioClip { name = name, length = length };
	}

	/// <summary>An animation clip of a length with its events.</summary>
	public static AnimationClip Clip (string name, float length, params AnimationEvent[] events)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		foreach (AnimationEvent e in events)
			clip.AddEvent(e);
		return clip;
	}

	public static AnimationEvent Event (string function, float time)
	{
		return new AnimationEvent { functionName = function, time = time };
	}

	public static AudioSource Audio (GameObject go, AudioClip clip = null, bool loop = false, float volume = 1f)
	{
		return Add<AudioSource>(go, a => { a.clip = clip; a.loop = loop; a.volume = volume; a.playOnAwake = false; });
	}

	public static GUITexture GuiTexture (string name, GameObject parent = null, Texture texture = null)
	{
		GameObject go = Obj(name, parent);
		return Add<GUITexture>(go, g => g.texture = texture ?? Tex(name));
	}

	public static GUIText GuiText (string name, GameObject parent = null, string text = "")
	{
		GameObject go = Obj(name, parent);
		return Add<GUIText>(go, g => g.text = text);
	}

	// ---- 0: SplashScreen ----

	static void SplashScreen ()
	{
		GameObject camera = Obj("Main Camera", "MainCamera");
		Add<Camera>(camera);
		GameObject splash = Obj("SplashScreen");
		Add<GUITexture>(splash, g => g.texture = Tex("Logo1", 512, 256));
		Add<global::SplashScreen>(splash, s => { s.jalvarelLogo = Tex("Logo1", 512, 256); s.pkfxLogo = Tex("Logo2", 512, 256); });
	}

	// ---- 1: IntroVideoLogo ----

	static void IntroVideoLogo ()
	{
		GameObject camera = Obj("Main Camera", "MainCamera");
		Add<Camera>(camera);
		GameObject screen = Obj("VideoScreen");
		Add<Renderer>(screen, r => r.material = new Material((Shader)null) { mainTexture = new MovieTexture { name = "IntroVideo" } });
		Add<LaunchVideo>(screen);
		GameObject fade = Obj("Fade");
		Add<GUITexture>(fade, g => { g.texture = Tex("Black", 16, 16); g.color = new Color(0f, 0f, 0f, 0f); });
		Add<Fadeout>(fade, f => f.sceneToLaunchAfter = "MainMenu");
	}

	// ---- 4: EndOfPrologue ----

	static void EndOfPrologue ()
	{
		GameObject camera = Obj("Main Camera", "MainCamera");
		Add<Camera>(camera);
		GameObject end = Obj("EndOfPrologue");
		Add<GUITexture>(end, g => g.texture = Tex("EndOfPrologue", 1280, 720));
		Add<LoadSceneOnInput>(end);
	}
}
