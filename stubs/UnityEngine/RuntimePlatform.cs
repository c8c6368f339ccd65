// Stand-in for the game engine's RuntimePlatform.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}
}
