// Stand-in for the game engine's MonoBehaviour: scripts with messages and coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = (IEnumerator)EngineHost.Invoke(this, methodName, true);
			return EngineHost.StartRoutine(this, methodName, routine);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineHost.StartRoutine(this, null, routine);
		}

		public void StopCoroutine(string methodName)
		{
			EngineHost.StopRoutines(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
