// Stand-in for the game engine's MonoBehaviour: scripts with messages and coroutines.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, StartCoroutine starts even on an inactive object, where Unity logs an error
	/// instead.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = (IEnumerator)PlayerLoop.Invoke(this, methodName, true);
			return PlayerLoop.StartRoutine(this, methodName, routine);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return PlayerLoop.StartRoutine(this, null, routine);
		}

		public void StopCoroutine(string methodName)
		{
			PlayerLoop.StopRoutines(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
