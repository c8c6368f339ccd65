/*
 * Follows what ends or carries on the player's run in the level: death by enemy or gap, the big
 * player's shrink and grace shield, game over, pipes to other levels, the flag, and the floating
 * score. Outcomes are read from GameContex, the player, the scene's popups and
 * EngineHost.loadedLevel. OnTheVerticalPipe replays the first two moves of Game.PastTheGap and
 * stops on the pipe before the gap.
 */
using PriraDor;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayerFateTests
	{
		static Game OnTheVerticalPipe(Game game)
		{
			game.ToLevel().WalkTo(9.2f).Run("key UpArrow 1\nkey RightArrow 40\nwait 30");
			return game.WalkTo(12f).Run("key UpArrow 1\nkey RightArrow 12\nwait 40");
		}

		[Fact]
		public void SmallPlayerHitByAnEnemyDiesThenTheReadyScreenLoads()
		{
			// Without power-ups, PastTheGap ends in contact with an enemy near x 17, and 20 waits
			// later the player is dead.
			Game game = new Game().ToLevel().PastTheGap().Run("wait 20");
			PlayerController player = Game.Player;
			Assert.True(player.playerDie);
			Assert.Equal(Game.Decode("OVgtPg0GFlklKQErLV0p"), Game.Anim(player));
			// The constructor's 6 lives minus one.
			Assert.Equal(5, GameContex.numLifes);
			Assert.True(SoundManager.Instance.player_Die.isPlaying);
			float y = player.transform.position.y;
			// The body falls during the next 40 waits. The ready screen is not yet loaded then,
			// and it is loaded 50 waits later.
			game.Run("wait 40");
			Assert.True(player.transform.position.y < y);
			Assert.NotEqual(Game.Decode("G1EtIxE="), EngineHost.loadedLevel);
			game.Run("wait 50");
			Assert.Equal(Game.Decode("G1EtIxE="), EngineHost.loadedLevel);
		}

		[Fact]
		public void BigPlayerShrinksWithOneSecondOfGrace()
		{
			Game game = new Game();
			GameContex.isSupperMario = true;
			game.ToLevel().PastTheGap().Run("wait 20");
			PlayerController player = Game.Player;
			// The big player's hit takes the big state and turns the shield on; 60 waits later the
			// shield is off, no life is lost and a full jump still works.
			Assert.False(GameContex.isSupperMario);
			Assert.True(player.shieldObj.activeSelf);
			Assert.True(SoundManager.Instance.toSmall.isPlaying);
			game.Run("wait 60");
			Assert.False(player.shieldObj.activeSelf);
			Assert.False(player.playerDie);
			Assert.Equal(6, GameContex.numLifes);
			Assert.True(game.JumpRise() > 2f);
		}

		[Theory]
		[InlineData(TypeRotate.Right, -1)]
		[InlineData(TypeRotate.Left, 1)]
		public void TheGraceShieldTurns86DegreesASecondEitherWay(TypeRotate way, int sign)
		{
			Game game = new Game();
			GameContex.isSupperMario = true;
			game.ToLevel();
			Transform shield = Game.Player.shieldObj.transform;
			shield.GetComponent<ShieldRotate>().typeRotate = way;
			game.PastTheGap().Run("wait 20");
			// The angle is read 20 waits after the hit. Over 30 more waits it turns by 43 degrees,
			// negative for Right and positive for Left, which is 86 a second if 60 waits make a
			// second, as the countdown tests show.
			float before = shield.angle;
			game.Run("wait 30");
			Assert.True(shield.gameObject.activeSelf);
			Assert.Equal(sign * 43f, shield.angle - before, 1);
		}

		[Fact]
		public void FallingIntoTheGapKillsAndClearsPowerUps()
		{
			Game game = new Game();
			GameContex.isSupperMario = GameContex.isShooting = true;
			// Stepping off the vertical pipe toward 14.6 drops into the gap. This kills even a big
			// shooting player, costs one life and clears both flags.
			OnTheVerticalPipe(game).WalkTo(14.6f).Run("wait 40");
			Assert.True(Game.Player.playerDie);
			Assert.Equal(5, GameContex.numLifes);
			Assert.False(GameContex.isSupperMario);
			Assert.False(GameContex.isShooting);
		}

		[Fact]
		public void LosingTheLastLifeResetsTheRun()
		{
			Game game = new Game();
			// With no lives left, the death brings game over. That restores 6 lives, level 1, zero
			// score and coins, and plays the game-over sound instead of the death sound.
			GameContex.numLifes = 0;
			GameContex.curLevel = 3;
			GameContex.numScore = 500;
			GameContex.numCoin = 7;
			game.ToLevel().PastTheGap().Run("wait 20");
			Assert.Equal(6, GameContex.numLifes);
			Assert.Equal(1, GameContex.curLevel);
			Assert.Equal(0, GameContex.numScore);
			Assert.Equal(0, GameContex.numCoin);
			Assert.True(SoundManager.Instance.gameOver.isPlaying);
			Assert.False(SoundManager.Instance.player_Die.isPlaying);
		}

		[Fact]
		public void RightInTheHorizontalPipeEntersIt()
		{
			// At 9.7, beside the horizontal pipe, one right touch enters it. This sets nextLevel
			// to 5 and carries the player more than 0.99 right, and the win popup follows only
			// after 50 more waits.
			Game game = new Game().ToLevel().WalkTo(9.7f);
			float x = Game.Player.transform.position.x;
			game.Run("touch Right 1\nwait 60");
			Assert.Equal(5, GameContex.nextLevel);
			Assert.True(Game.Player.transform.position.x > x + 0.99f);
			Assert.False(MainScene.Instance.popupWin.activeSelf);
			game.Run("wait 50");
			Assert.True(MainScene.Instance.popupWin.activeSelf);
			// No runner log line may start with this exception's name during the pipe entry.
			Assert.DoesNotContain(game.runner.log, line => line.StartsWith(nameof(System.InvalidOperationException)));
		}

		[Fact]
		public void DownOnTheVerticalPipeEntersIt()
		{
			Game game = OnTheVerticalPipe(new Game());
			float y = Game.Player.transform.position.y;
			// Down on the vertical pipe sets nextLevel to 7, and the player sinks more than 0.99
			// within 110 waits.
			game.Run("touch Down 1\nwait 110");
			Assert.Equal(7, GameContex.nextLevel);
			Assert.True(Game.Player.transform.position.y < y - 0.99f);
			Assert.True(MainScene.Instance.popupWin.activeSelf);
		}

		[Theory]
		[InlineData(9.7f, "Down")]
		[InlineData(8.5f, "Right")]
		public void PipeIgnoresOtherButtonsAndPlayersOutsideIt(float x, string button)
		{
			// The 9.7 row presses Down beside the horizontal pipe, and the 8.5 row presses Right
			// away from it. Neither changes nextLevel from its first value of 2 or blocks clicks.
			Game game = new Game().ToLevel().WalkTo(9.7f).WalkTo(x).Run("touch " + button + " 1\nwait 110");
			Assert.Equal(2, GameContex.nextLevel);
			Assert.False(MainScene.Instance.isStopClick);
			Assert.False(MainScene.Instance.popupWin.activeSelf);
		}

		[Fact]
		public void FlagComesDownThenTheWinPopupShows()
		{
			Game game = new Game();
			GameContex.curLevel = 4;
			game.ToLevel().WalkTo(-3.3f).Run("wait 60");
			// The flag's object name is a decoded prefix plus the level number.
			Transform flag = Game.Named(Game.Decode("BVUPKCQRP1Eg") + 4).transform;
			float y = flag.localPosition.y;
			Assert.True(y < 3.5f);
			// Reaching level 4's flag sets nextLevel to 5 within 60 waits, but the popup waits
			// until the flag has come further down.
			Assert.Equal(5, GameContex.nextLevel);
			Assert.True(SoundManager.Instance.keoCo.isPlaying);
			Assert.False(MainScene.Instance.popupWin.activeSelf);
			game.Run("wait 50");
			Assert.True(flag.localPosition.y < y);
			Assert.True(MainScene.Instance.popupWin.activeSelf);
		}

		[Fact]
		public void FloatingScoreRisesAndGoesWhileTheLabelPassesHundredThousand()
		{
			Game game = new Game();
			GameContex.numScore = 99950;
			game.ToLevel().PastTheGap().Near("Enemy1", 0.75f).Run("key UpArrow 1");
			// 99950 plus Enemy1's 100 makes 100050. The loop waits for the score to change, which
			// shows the stomp landed.
			for (int i = 0; i < 80 && GameContex.numScore == 99950; i++)
			{
				game.Run("wait 1");
			}
			Assert.Equal(Game.Decode("") + 100050, MainScene.Instance.textScore.text);
			tk2dTextMesh text = Game.Find<tk2dTextMesh>();
			Assert.Equal(Game.Decode("P0kkNQc=") + 100, text.text);
			float y = text.transform.position.y, top = y;
			// A destroyed text mesh tests false, so the loop ends when the floating score is
			// removed, after it has risen more than 1.15.
			for (int i = 0; i < 80 && text; i++)
			{
				top = System.Math.Max(top, text.transform.position.y);
				game.Run("wait 1");
			}
			Assert.True(top > y + 1.15f);
			Assert.False(text);
		}
	}
}
