// Stand-in for the game engine's UnityEvent: a list of listeners.
namespace UnityEngine.Events
{
	public class UnityEvent
	{
		UnityAction listeners;

		public void AddListener(UnityAction call)
		{
			listeners += call;
		}

		public void Invoke()
		{
			listeners?.Invoke();
		}
	}
}
