// Stand-in for UnityEngine.MonoBehaviour: scripts with coroutines and delayed calls on the engine loop.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal bool done;
		internal int lastFrame;
		internal float resumeTime = -1f;
		internal Coroutine waitFor;
		internal bool waitEndOfFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message) { Debug.Log(message); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			object result = Engine.Call(this, methodName, value, true);
			return result is IEnumerator routine ? Engine.StartCoroutine(this, routine, methodName) : null;
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == (object)this && c.methodName == methodName))
				c.done = true;
		}

		public void StopCoroutine (IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == (object)this && c.routine == routine))
				c.done = true;
		}

		public void StopCoroutine (Coroutine routine)
		{
			if (routine != null)
				routine.done = true;
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == (object)this))
				c.done = true;
		}

		public void Invoke (string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, time = Time.time + time, repeat = -1f }); }

		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, time = Time.time + time, repeat = repeatRate }); }

		public void CancelInvoke () { Engine.invokes.RemoveAll(i => i.owner == (object)this); }

		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
	}
}
