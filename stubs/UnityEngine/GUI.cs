// Stand-in for Unity 4's immediate GUI and its GUIText/GUITexture elements: they record what would be drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current { get; } = new Event();
	}

	/// <summary>One texture OnGUI drew this frame, at a screen rect.</summary>
	public class GUIDraw
	{
		public Texture texture;
		public Rect rect;
		public Color color;
		public int depth;
		public float angle;
		public override string ToString () { return "texture " + (texture != null ? texture.name : "none") + " at " + rect; }
	}

	public static class GUI
	{
		internal static readonly List<GUIDraw> draws = new List<GUIDraw>();
		static readonly Stack<Vector2> _groups = new Stack<Vector2>();
		static Vector2 _offset;

		public static int depth;
		public static Color color = Color.white;
		internal static float angle;

		internal static void BeginFrame ()
		{
			draws.Clear();
			_groups.Clear();
			_offset = Vector2.zero;
			depth = 0;
			color = Color.white;
			angle = 0f;
		}

		static void Record (Rect position, Texture texture)
		{
			draws.Add(new GUIDraw { texture = texture, rect = new Rect(position.x + _offset.x, position.y + _offset.y, position.width, position.height), color = color, depth = depth, angle = angle });
		}

		public static void DrawTexture (Rect position, Texture image) { Record(position, image); }
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend = true, float imageAspect = 0f) { Record(position, image); }

		public static void BeginGroup (Rect position)
		{
			_groups.Push(_offset);
			_offset += new Vector2(position.x, position.y);
		}

		public static void EndGroup () { _offset = _groups.Count > 0 ? _groups.Pop() : Vector2.zero; }
	}

	public static class GUIUtility
	{
		/// <summary>Turns what is drawn next by the angle; the pivot only moves pixels, which are not drawn here.</summary>
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) { GUI.angle += angle; }
	}

	public class GUIElement : Behaviour { }

	/// <summary>A screen-space text: holds its text, colour and font size.</summary>
	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material((Shader)null)); } set { _material = value; } }
	}

	/// <summary>A screen-space image: holds its texture, colour and pixel rect.</summary>
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}
}
