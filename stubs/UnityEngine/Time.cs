// Stand-in for the game engine's Time: fixed frames of 1/60 s, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public const float frameLength = 1f / 60f;

		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		internal static double timeDouble;

		public static float time
		{
			get { return (float)timeDouble; }
		}

		internal static void Advance()
		{
			frameCount++;
			deltaTime = frameLength * timeScale;
			timeDouble += deltaTime;
		}
	}
}
