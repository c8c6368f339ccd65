// Stand-in for the game engine's Input: keys held as the host says.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return EngineHost.held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return EngineHost.held.Contains(key) && !EngineHost.heldBefore.Contains(key);
		}
	}
}
