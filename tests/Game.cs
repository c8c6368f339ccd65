using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// A fresh run of the host for each test: GameContex back to its first values, the home screen open.
	/// </summary>
	public class Game
	{
		public readonly Runner runner;

		public Game()
		{
			GameContex.numScore = 0;
			GameContex.numCoin = 0;
			GameContex.numLifes = 6;
			GameContex.curLevel = 1;
			GameContex.nextLevel = 2;
			GameContex.isSupperMario = false;
			GameContex.admodShowReadyScene = true;
			GameContex.isShooting = false;
			GameContex.isShield = false;
			runner = new Runner();
			Run("wait 1");
		}

		public static string Decode(string literal)
		{
			return EncryptManager.getInstance().decode(literal);
		}

		public Game Run(string commands)
		{
			runner.Run(commands);
			return this;
		}

		/// <summary>Home, ready, then the level screen, one frame into the level.</summary>
		public Game ToLevel()
		{
			return Run("click HomeButton.ButtonPlay\nwait 1\nclick ReadyScene.ButtonPlay\nwait 2");
		}

		public static T Find<T>() where T : Object
		{
			return Object.FindObjectOfType<T>();
		}

		public static GameObject Named(string name)
		{
			return GameObject.Find(name);
		}

		public static PlayerController Player
		{
			get { return Find<PlayerController>(); }
		}

		public static string Anim(Component c)
		{
			return c.GetComponent<tk2dSpriteAnimator>().playing;
		}

		public bool Logged(string line)
		{
			return runner.log.Contains(line);
		}
	}
}
