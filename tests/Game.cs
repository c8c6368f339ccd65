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

		/// <summary>Holds the arrow key towards x until the player gets there.</summary>
		public Game WalkTo(float x)
		{
			string key = Player.transform.position.x < x ? "RightArrow" : "LeftArrow";
			for (int i = 0; i < 600 && (key == "RightArrow") == (Player.transform.position.x < x); i++)
			{
				Run("key " + key + " 1");
			}
			return this;
		}

		/// <summary>Waits until the named object is within the distance of the player along x.</summary>
		public Game Near(string name, float distance)
		{
			Transform other = Named(name).transform;
			for (int i = 0; i < 1200 && System.Math.Abs(other.position.x - Player.transform.position.x) > distance; i++)
			{
				Run("wait 1");
			}
			return this;
		}

		/// <summary>Jumps from where the player stands and gives how high it rose.</summary>
		public float JumpRise()
		{
			Transform player = Player.transform;
			float y = player.position.y, top = y;
			Run("key UpArrow 1");
			for (int i = 0; i < 60; i++)
			{
				top = System.Math.Max(top, player.position.y);
				Run("wait 1");
			}
			return top - y;
		}

		/// <summary>From the start over both pipes and the gap, to x = 17 among the enemies.</summary>
		public Game PastTheGap()
		{
			WalkTo(9.2f).Run("key UpArrow 1\nkey RightArrow 40\nwait 30");
			WalkTo(12f).Run("key UpArrow 1\nkey RightArrow 12\nwait 40");
			return WalkTo(13.4f).Run("key UpArrow 1\nkey RightArrow 45\nwait 30").WalkTo(17f);
		}
	}
}
