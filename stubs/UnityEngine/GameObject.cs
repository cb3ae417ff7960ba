// Stand-in for UnityEngine.GameObject: components, tags, layers, activation, lookups and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps its components in one list and answers every lookup, message and activity check from
	/// that list and its Transform children. SetActive asks Engine to refresh the life cycle of the
	/// whole hierarchy below it.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> componentList = new List<Component>();
		internal bool keepOnLoad;
		internal bool asset;
		bool _activeSelf = true;
		Transform _transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject () : this("New Game Object") { }

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			asset = Engine.creatingAsset;
			Engine.objects.Add(this);
			_transform = (Transform)Engine.Attach(this, typeof(Transform));
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !_activeSelf)
					return false;
				Transform parent = _transform?.parent;
				return parent == null ? !asset : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive (bool value)
		{
			if (_activeSelf == value)
				return;
			_activeSelf = value;
			Engine.RefreshLife(this);
		}

		public bool CompareTag (string tag) { return this.tag == tag; }

		public Component AddComponent (Type type) { return Engine.Attach(this, type); }
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent (Type type) { return componentList.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent (string type) { return componentList.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }

		public Component[] GetComponents (Type type) { return componentList.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T> () where T : Component { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		internal IEnumerable<GameObject> Hierarchy (bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				yield break;
			yield return this;
			foreach (Transform child in _transform.children.ToArray())
				foreach (GameObject go in child.gameObject.Hierarchy(includeInactive))
					yield return go;
		}

		public Component[] GetComponentsInChildren (Type type, bool includeInactive = false)
		{
			return Hierarchy(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T> () where T : Component { return GetComponentsInChildren<T>(false); }
		public Component GetComponentInChildren (Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public T GetComponentInChildren<T> () where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.SendMessage(this, methodName, value, options);
		}
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>
		/// The options argument is ignored and no object must have a receiver, so nothing is logged
		/// when no object answers, unlike Unity, which logs an error under RequireReceiver.
		/// </summary>
		public void BroadcastMessage (string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (GameObject go in Hierarchy(true).ToArray())
				Engine.SendMessage(go, methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}
		public void BroadcastMessage (string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public static GameObject Find (string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Engine.objects.Where(g => g.activeInHierarchy && g._transform.parent == null && g.name == parts[0]).ToArray())
				{
					Transform found = parts.Length > 1 ? root._transform.Find(parts[1]) : root._transform;
					if (found != null && found.gameObject.activeInHierarchy)
						return found.gameObject;
				}
				return null;
			}
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// Tags are compared as plain strings here, so a tag that is not defined gives null, or an
		/// empty array from the method below, unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}
}
