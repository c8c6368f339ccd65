// Stand-in for the game engine's Coroutine: a running IEnumerator owned by a MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal double wakeTime;
		internal int wakeFrame;
		internal bool waitsFrame;
		internal bool stopped;
	}
}
