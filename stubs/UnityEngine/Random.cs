// Stand-in for the game engine's Random: seeded, so a run can be repeated.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random source = new System.Random(1);

		public static void InitState(int seed)
		{
			source = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : source.Next(min, max);
		}
	}
}
