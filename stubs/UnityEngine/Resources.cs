// Stand-in for the game engine's Resources: assets the host registered by name.
namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			return EngineHost.Resource(path);
		}
	}
}
