// Stand-in for the game engine's Quaternion: only the identity is used.
namespace UnityEngine
{
	public struct Quaternion
	{
		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}
}
