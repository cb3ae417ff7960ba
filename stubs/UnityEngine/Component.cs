// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject, with the Unity 4 shortcuts.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A part of a GameObject whose lookups, messages and shortcuts all pass to its owner.
	/// CompareTag here only compares strings, so a tag that is not defined gives false, unlike
	/// Unity, which throws for an undefined tag.
	/// </summary>
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;
		internal bool live;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		/// <summary>Called each frame after Update and coroutines while the component is active and enabled.</summary>
		internal virtual void EngineUpdate () { }
		/// <summary>Called each time the component becomes active and enabled.</summary>
		internal virtual void EngineEnable () { }
		/// <summary>Called on a clone made by Instantiate after its fields are copied.</summary>
		internal virtual void EngineCloned () { }

		internal virtual bool isEnabled { get { return true; } }

		public bool CompareTag (string tag) { return owner.tag == tag; }

		public Component GetComponent (Type type) { return owner.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent (string type) { return owner.GetComponent(type); }
		public Component[] GetComponents (Type type) { return owner.GetComponents(type); }
		public T[] GetComponents<T> () where T : Component { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T> () where T : Component { return owner.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren (Type type) { return owner.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T> () where T : Component { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component { return owner.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren (Type type, bool includeInactive = false) { return owner.GetComponentsInChildren(type, includeInactive); }

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessage(methodName, value, options); }
		public void SendMessage (string methodName, SendMessageOptions options) { owner.SendMessage(methodName, null, options); }
		public void BroadcastMessage (string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.BroadcastMessage(methodName, parameter, options); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Light light { get { return owner.light; } }
		public Camera camera { get { return owner.camera; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public GUIText guiText { get { return owner.guiText; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				Engine.Refresh(this);
			}
		}

		internal override bool isEnabled { get { return _enabled; } }

		public bool isActiveAndEnabled { get { return _enabled && owner.activeInHierarchy; } }
	}
}
