// Stand-in for the game engine's Debug: logs print to standard output; lines are not drawn.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static Action<string> output = Console.WriteLine;

		public static void Log(object message)
		{
			output(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Log(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
