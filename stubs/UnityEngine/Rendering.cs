// Stands in for Unity 4's rendering holders: Camera with real perspective math, frustum tests, lights, renderers, materials, textures, movies and particles (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float depth;

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		// Viewport (0,0) is bottom-left, (1,1) top-right; z is the distance along the camera's forward.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformDirection(position - transform.position);
			float h = p.z * TanHalf, w = h * aspect;
			return new Vector3(p.x / w * 0.5f + 0.5f, p.y / h * 0.5f + 0.5f, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = position.z * TanHalf, w = h * aspect;
			return transform.position + transform.TransformDirection(new Vector3((position.x - 0.5f) * 2 * w, (position.y - 0.5f) * 2 * h, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z)); }

		// From the near plane, away from the camera through the point.
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, (origin - transform.position).normalized);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(new Vector3(position.x / pixelWidth, position.y / pixelHeight, 0)); }
	}

	public static class GeometryUtility
	{
		// Unity's order: left, right, bottom, top, near, far; normals point into the frustum.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			float th = (float)Math.Tan(camera.fieldOfView * Math.PI / 360), tw = th * camera.aspect;
			Vector3[] normals = { new Vector3(1, 0, tw), new Vector3(-1, 0, tw), new Vector3(0, 1, th), new Vector3(0, -1, th), new Vector3(0, 0, 1), new Vector3(0, 0, -1) };
			Plane[] planes = new Plane[6];
			for (int i = 0; i < 6; i++)
			{
				Vector3 n = t.TransformDirection(normals[i]).normalized;
				Vector3 p = i == 4 ? t.position + t.forward * camera.nearClipPlane : i == 5 ? t.position + t.forward * camera.farClipPlane : t.position;
				planes[i] = new Plane(n, p);
			}
			return planes;
		}

		// False when the box lies wholly behind one plane.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				Vector3 n = p.normal, c = bounds.center, e = bounds.extents;
				float r = e.x * Math.Abs(n.x) + e.y * Math.Abs(n.y) + e.z * Math.Abs(n.z);
				if (n.x * c.x + n.y * c.y + n.z * c.z + p.distance + r < 0) return false;
			}
			return true;
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader, cached one per name, unlike Unity, which returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		List<string> keywords = new List<string>();

		public Material(Shader shader) { this.shader = shader; colors["_Color"] = Color.white; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			keywords = new List<string>(source.keywords);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public string[] shaderKeywords { get { return keywords.ToArray(); } }

		public float GetFloat(string propertyName) { float v; floats.TryGetValue(propertyName, out v); return v; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public Color GetColor(string propertyName) { Color v; colors.TryGetValue(propertyName, out v); return v; }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Texture GetTexture(string propertyName) { Texture v; textures.TryGetValue(propertyName, out v); return v; }
		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
		/// <summary>
		/// Only properties set on this material count here, including the _Color that the shader
		/// constructor sets. Unity instead asks the shader whether it declares the property.
		/// </summary>
		public bool HasProperty(string propertyName) { return floats.ContainsKey(propertyName) || colors.ContainsKey(propertyName) || textures.ContainsKey(propertyName); }
		public void EnableKeyword(string keyword) { if (!keywords.Contains(keyword)) keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		bool instanced;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}

		// The first read makes this renderer its own copies of its shared materials.
		public Material[] materials
		{
			get
			{
				if (sharedMaterials.Length == 0) sharedMaterial = new Material(Shader.Find("Diffuse"));
				if (!instanced)
				{
					sharedMaterials = Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
					instanced = true;
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; instanced = true; }
		}

		public Material material { get { return materials[0]; } set { sharedMaterial = value; instanced = true; } }

		// A unit box scaled and placed by the transform.
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		internal override void EngineCloned() { sharedMaterials = (Material[])sharedMaterials.Clone(); instanced = false; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	// Plays on Time.time; with a duration set it stops by itself at its end.
	public class MovieTexture : Texture
	{
		/// <summary>
		/// This is settable here, with zero or less meaning the movie never ends. In Unity duration
		/// is read-only and comes from the clip.
		/// </summary>
		public float duration;
		float played, startedAt;
		bool playing;

		float Elapsed { get { return played + (playing ? Time.time - startedAt : 0); } }

		public bool isPlaying { get { return playing && (duration <= 0 || Elapsed < duration); } }

		public void Play() { if (!isPlaying) { if (duration > 0 && Elapsed >= duration) played = 0; startedAt = Time.time; playing = true; } }
		public void Pause() { played = Elapsed; playing = false; }
		public void Stop() { played = 0; playing = false; }
	}

	// Emits emissionRate particles a second while playing; each lives startLifetime seconds.
	public class ParticleSystem : Component
	{
		/// <summary>
		/// Particles here are only ages, with no position, velocity or size, unlike Unity's
		/// particles.
		/// </summary>
		public float emissionRate = 10;
		public float startLifetime = 5;
		public bool playOnAwake = true;
		bool playing;
		float toEmit;
		List<float> ages = new List<float>();

		public bool isPlaying { get { return playing; } }
		public int particleCount { get { return ages.Count; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }

		internal override void EngineEnable() { if (playOnAwake) Play(); }

		internal override void EngineCloned() { ages = new List<float>(ages); }

		internal override void EngineUpdate()
		{
			float dt = Time.deltaTime;
			for (int i = ages.Count - 1; i >= 0; i--)
				if ((ages[i] += dt) >= startLifetime) ages.RemoveAt(i);
			if (!playing) return;
			for (toEmit += emissionRate * dt; toEmit >= 1; toEmit--) ages.Add(0);
		}
	}
}
