// The engine stand-in's loop: life cycle of components, messages, coroutines, invokes, destruction, cloning and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly HashSet<MonoBehaviour> _started = new HashSet<MonoBehaviour>();
		internal static int suspended;
		internal static bool creatingAsset;
		internal static object pendingLevel;
		internal static int frame;
		static float _fixedTime;

		internal static void Reset ()
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			invokes.Clear();
			_destroyQueue.Clear();
			_started.Clear();
			suspended = 0;
			creatingAsset = false;
			pendingLevel = null;
			frame = 0;
			_fixedTime = 0f;
		}

		// ---- life cycle ----

		internal static Component Attach (GameObject go, Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && go.GetComponent(needed) == null)
						Attach(go, needed);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.componentList.Add(c);
			components.Add(c);
			Refresh(c);
			return c;
		}

		internal static void RefreshLife (GameObject go)
		{
			foreach (GameObject g in go.Hierarchy(true).ToArray())
			{
				if (!g.activeInHierarchy)
					coroutines.RemoveAll(c => c.owner != null && c.owner.owner == g);
				foreach (Component c in g.componentList.ToArray())
					Refresh(c);
			}
		}

		internal static void Refresh (Component c)
		{
			if (suspended > 0 || c.destroyed)
				return;
			bool active = c.owner.activeInHierarchy;
			if (active && !c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
				active = c.owner.activeInHierarchy;
			}
			bool shouldLive = active && c.awoken && c.isEnabled && !c.destroyed;
			if (shouldLive && !c.live)
			{
				c.live = true;
				Call(c, "OnEnable");
				c.EngineEnable();
			}
			else if (!shouldLive && c.live)
			{
				c.live = false;
				Call(c, "OnDisable");
			}
		}

		internal static void RefreshAll (IEnumerable<Component> list)
		{
			foreach (Component c in list.ToArray())
				Refresh(c);
		}

		// ---- messages ----

		internal static MethodInfo[] Methods (Type type, string name)
		{
			if (!_methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
				found = _methods[(type, name)] = list.ToArray();
			}
			return found;
		}

		internal static bool HasMethod (Component c, string name) { return c is MonoBehaviour && Methods(c.GetType(), name).Length > 0; }

		/// <summary>Calls a script's method by name, with one argument if it takes one; returns what it returns.</summary>
		internal static object Call (Component c, string name, object arg = null, bool logMissing = false)
		{
			if (!(c is MonoBehaviour))
				return null;
			MethodInfo[] found = Methods(c.GetType(), name);
			if (found.Length == 0)
			{
				if (logMissing)
					Debug.LogError("Coroutine '" + name + "' couldn't be started on " + c.GetType().Name + ": no such method");
				return null;
			}
			MethodInfo m = found.FirstOrDefault(x => arg != null && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
				?? found.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? found[0];
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				object value = arg;
				if (value == null)
					value = p.IsValueType ? Activator.CreateInstance(p) : null;
				else if (!p.IsInstanceOfType(value) && value is IConvertible && typeof(IConvertible).IsAssignableFrom(p))
					value = Convert.ChangeType(value, p);
				args = new[] { value };
			}
			try
			{
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void SendMessage (GameObject go, string name, object value, SendMessageOptions options)
		{
			if (go == null || !go.activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in go.componentList.ToArray())
			{
				if (c.destroyed || !HasMethod(c, name))
					continue;
				received = true;
				if (Call(c, name, value) is IEnumerator routine)
					StartCoroutine((MonoBehaviour)c, routine, name);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step (Coroutine c)
		{
			c.lastFrame = frame;
			c.resumeTime = -1f;
			c.waitFor = null;
			c.waitEndOfFrame = false;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			if (y is WaitForSeconds w)
				c.resumeTime = Time.time + w.seconds;
			else if (y is Coroutine other)
				c.waitFor = other;
			else if (y is WaitForEndOfFrame)
				c.waitEndOfFrame = true;
		}

		static void RunCoroutines (bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner == null || c.waitEndOfFrame != endOfFrame)
					continue;
				if (!endOfFrame && c.lastFrame == frame)
					continue;
				if (c.resumeTime >= 0f && Time.time < c.resumeTime)
					continue;
				if (c.waitFor != null && !c.waitFor.done)
					continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done || c.owner == null);
		}

		static void RunInvokes ()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.owner == null)
				{
					invokes.Remove(inv);
					continue;
				}
				if (Time.time < inv.time || !invokes.Contains(inv))
					continue;
				if (inv.repeat > 0f)
					inv.time += inv.repeat;
				else
					invokes.Remove(inv);
				Call(inv.owner, inv.method);
			}
		}

		// ---- destruction ----

		internal static void Destroy (Object obj, float t)
		{
			if (obj != null)
				_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Destroying a Transform does nothing here and logs no error, unlike Unity, which logs
		/// that a Transform component can't be destroyed.
		/// </summary>
		internal static void DestroyNow (Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in go.Hierarchy(true).Reverse().ToArray())
				{
					foreach (Component c in g.componentList.ToArray())
						Remove(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.DetachFromParent();
			}
			else if (obj is Component c && !(c is Transform))
			{
				Remove(c);
				c.owner.componentList.Remove(c);
			}
			else if (!(obj is Component))
				obj.destroyed = true;
		}

		static void Remove (Component c)
		{
			if (c.destroyed)
				return;
			if (c.live)
			{
				c.live = false;
				Call(c, "OnDisable");
			}
			if (c.awoken)
				Call(c, "OnDestroy");
			c.destroyed = true;
			components.Remove(c);
			coroutines.RemoveAll(r => r.owner == (object)c);
			invokes.RemoveAll(i => i.owner == (object)c);
			if (c is MonoBehaviour mb)
				_started.Remove(mb);
		}

		static void ProcessDestroys ()
		{
			foreach (KeyValuePair<Object, float> d in _destroyQueue.ToArray())
			{
				if (d.Value <= Time.time)
				{
					_destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
			}
		}

		// ---- cloning ----

		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// An Object that is neither a GameObject nor a Component is copied field by field,
				// so its arrays, lists and other references stay shared with the original, whereas
				// Unity's Instantiate copies its serialized data.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			bool wasAsset = creatingAsset;
			creatingAsset = false;
			suspended++;
			GameObject clone;
			try
			{
				clone = CopyShell(source, null, map);
				foreach (KeyValuePair<object, object> pair in map.ToArray())
					if (pair.Key is Component from && !(from is Transform))
						CopyFields(from, (Component)pair.Value, map);
				foreach (object o in map.Values)
					if (o is Component c)
						c.EngineCloned();
			}
			finally
			{
				suspended--;
				creatingAsset = wasAsset;
			}
			clone.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				clone.transform.position = position.Value;
				clone.transform.rotation = rotation.Value;
			}
			RefreshAll(clone.Hierarchy(true).SelectMany(g => g.componentList));
			return (Object)map[original];
		}

		static GameObject CopyShell (GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf)
				copy.SetActive(false);
			copy.transform.SetParentRaw(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.componentList)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.owner = copy;
				copy.componentList.Add(nc);
				components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children.ToArray())
				CopyShell(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields (Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineType && !(Serialized(f) && SerializedType(f.FieldType)))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static bool Serialized (FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		static bool SerializedType (Type t)
		{
			if (t.IsArray)
				return SerializedType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return SerializedType(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
		}

		/// <summary>
		/// Only Objects, arrays and List&lt;T&gt; are remapped or copied. Any other reference, such
		/// as an instance of a [Serializable] class, stays shared between the original and the
		/// clone, whereas Unity serializes it inline and gives the clone its own copy.
		/// </summary>
		static object Remap (object value, Dictionary<object, object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// ---- the frame ----

		internal static void Frame (float dt)
		{
			Time.Advance(dt);
			frame++;
			foreach (Component c in components.ToArray())
				StartIfNeeded(c);
			// FixedUpdate before Update, once per Unity's default fixed step of 0.02 s of scaled time.
			for (_fixedTime += Time.deltaTime; _fixedTime >= 0.02f; _fixedTime -= 0.02f)
				foreach (Component c in components.ToArray())
					if (c.live)
						Call(c, "FixedUpdate");
			Physics.Simulate();
			// Objects activated by physics messages get every Start before the first Update, as in Unity.
			foreach (Component c in components.ToArray())
				StartIfNeeded(c);
			// As in Unity, behaviours enabled during the Update pass get their first Update next frame.
			foreach (Component c in components.Where(x => x.live).ToArray())
			{
				if (c.live && c is MonoBehaviour)
				{
					StartIfNeeded(c);
					if (c.live)
						Call(c, "Update");
				}
			}
			RunCoroutines(false);
			RunInvokes();
			foreach (Component c in components.ToArray())
				if (c.live)
					c.EngineUpdate();
			foreach (Component c in components.ToArray())
				if (c.live)
					Call(c, "LateUpdate");
			GUI.BeginFrame();
			foreach (Component c in components.ToArray())
				if (c.live)
					Call(c, "OnGUI");
			RunCoroutines(true);
			ProcessDestroys();
			if (pendingLevel != null)
			{
				object level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
			Input.EndFrame();
		}

		static void StartIfNeeded (Component c)
		{
			if (c.live && c is MonoBehaviour mb && _started.Add(mb))
				Call(mb, "Start");
		}

		internal static void LoadLevel (object level)
		{
			int index = level is int i ? i : scenes.FindIndex(s => s.Key == (string)level);
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level '" + level + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray())
				DestroyNow(root);
			_destroyQueue.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Time.timeSinceLevelLoad = 0f;
			suspended++;
			try
			{
				scenes[index].Value();
			}
			finally
			{
				suspended--;
				creatingAsset = false;
			}
			RefreshAll(components);
		}
	}
}
