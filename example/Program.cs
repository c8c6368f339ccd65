using System;

namespace Example
{
	/// <summary>
	/// The start of the game: one command a line from standard input, the engine's log on standard output.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			Runner runner = new Runner();
			runner.echo = Console.WriteLine;
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				runner.Run(line);
			}
		}
	}
}
