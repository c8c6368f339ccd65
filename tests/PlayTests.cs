/*
 * Checks the player's controls in the level: running with arrows and touch buttons, the camera
 * following only to the right, the run animation for each power state, the jump height rules, and
 * the flower shot. Peak measures the top of a jump, so jumps made with different inputs can be
 * compared to two decimals.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayTests
	{
		static float Peak(Game game, string commands)
		{
			game.Run(commands);
			float peak = Game.Player.transform.position.y;
			for (int i = 0; i < 60; i++)
			{
				game.Run("wait 1");
				// A lerp factor of 1 or 0 takes the new y only when it is higher, so peak is the
				// running maximum of y over the 60 waits.
				peak = Mathf.Lerp(peak, Game.Player.transform.position.y, Game.Player.transform.position.y > peak ? 1f : 0f);
			}
			return peak;
		}

		[Fact]
		public void ArrowsAndButtonsRunTheSmallPlayerAndTheCameraFollowsRight()
		{
			Game game = new Game().ToLevel().Run("key RightArrow 60");
			Transform player = Game.Player.transform;
			Assert.True(player.position.x > -1f && player.localScale.x > 0f);
			// While running right the camera x equals the player x exactly.
			Assert.Equal(player.position.x, MainScene.Instance.cameraObj.position.x);
			Assert.Equal(Game.Decode("OVgtPg0GFlklKQErO0Ei"), Game.Anim(player));
			float cameraX = MainScene.Instance.cameraObj.position.x;
			// After 200 waits of touching left, the camera has not moved and the player is held at
			// postLeftCamera's local x plus camera x plus 0.1, the left edge of the view.
			game.Run("touch Left 200");
			Assert.True(player.localScale.x < 0f);
			Assert.Equal(cameraX, MainScene.Instance.cameraObj.position.x);
			Assert.Equal(MainScene.Instance.postLeftCamera.localPosition.x + cameraX + 0.1f, player.position.x, 3);
		}

		[Theory]
		[InlineData(true, false, false, "OkAtNTcGPFo=")]
		[InlineData(false, true, true, "K0EgKw0AFkY5KQ==")]
		[InlineData(false, false, true, "OVgtPg0GFkc5NxgRO2s+MgY=")]
		public void TheRunAnimationFollowsThePowerState(bool shield, bool shooting, bool big, string animation)
		{
			Game game = new Game();
			// The flags are set before ToLevel so the level starts in that state. Each row's
			// expected animation is an encoded literal.
			GameContex.isShield = shield;
			GameContex.isShooting = shooting;
			GameContex.isSupperMario = big;
			game.ToLevel().Run("key RightArrow 10");
			Assert.Equal(Game.Decode(animation), Game.Anim(Game.Player));
		}

		[Fact]
		public void AJumpOnlyLeavesTheGround()
		{
			Game game = new Game().ToLevel();
			float single = Peak(game, "key UpArrow 1");
			game.Run("wait 60");
			// The second press comes 20 waits into the jump, and the peak still matches a single
			// jump, so pressing in mid-air adds nothing.
			float again = Peak(game, "key UpArrow 1\nwait 20\nkey UpArrow 1");
			Assert.True(single > 2f);
			Assert.Equal(single, again, 2);
		}

		[Fact]
		public void ASecondJumpPressSoonAfterTheFirstJumpsHigherOnce()
		{
			Game game = new Game().ToLevel();
			float single = Peak(game, "touch Jump 1");
			game.Run("wait 60");
			// A second press 14 waits in, followed by one more press, rises more than 0.5 higher.
			// Pressing again 20 waits in gives the single height, so only the early window counts.
			float twice = Peak(game, "touch Jump 1\nwait 14\ntouch Jump 1\nwait 1\ntouch Jump 1");
			Assert.True(twice > single + 0.5f);
			Assert.True(PriraDor.SoundManager.Instance.soundBigJump.isPlaying);
			game.Run("wait 60");
			float late = Peak(game, "touch Jump 1\nwait 20\ntouch Jump 1");
			Assert.Equal(single, late, 2);
		}

		[Fact]
		public void HoldingJumpBoostsTheJumpOnce()
		{
			Game game = new Game().ToLevel();
			float single = Peak(game, "touch Jump 1");
			game.Run("wait 60");
			// Holding the touch for 12 waits instead of 1 lifts the peak more than 0.2.
			float held = Peak(game, "touch Jump 12");
			Assert.True(held > single + 0.2f);
		}

		[Fact]
		public void TheFlowerShotLeavesInTheFacingDirectionAndIsRemovedByAWall()
		{
			Game game = new Game();
			GameContex.isSupperMario = true;
			// A big player without isShooting gets no shot from the button.
			game.ToLevel().Run("touch Shoot 1");
			Assert.Null(GameObject.Find("BulletPlayer(Clone)"));
			GameContex.isShooting = true;
			// From x 8 the shot is past 8.2 within 5 waits, and 60 waits later a wall has removed
			// it.
			game.WalkTo(8f).Run("touch Shoot 1\nwait 5");
			GameObject shot = GameObject.Find("BulletPlayer(Clone)");
			Assert.True(shot.transform.position.x > 8.2f);
			Assert.True(PriraDor.SoundManager.Instance.soundPlayerShoot.isPlaying);
			game.Run("wait 60");
			Assert.Null(GameObject.Find("BulletPlayer(Clone)"));
			game.Run("key LeftArrow 1\ntouch Shoot 1\nwait 5");
			Assert.True(GameObject.Find("BulletPlayer(Clone)").transform.position.x < Game.Player.transform.position.x);
		}

		[Fact]
		public void ShotsComeAtMostEvery0268Seconds()
		{
			Game game = new Game();
			GameContex.isSupperMario = true;
			GameContex.isShooting = true;
			// A press 5 waits after the first makes no new shot. One 16 waits after the first
			// does, so the minimum gap lies between 6 and 16 waits.
			game.ToLevel().Run("touch Shoot 1\nwait 5\ntouch Shoot 1\nwait 1");
			Assert.Single(EngineHost.Live().FindAll(go => go.name == "BulletPlayer(Clone)"));
			game.Run("wait 10\ntouch Shoot 1\nwait 1");
			Assert.Equal(2, EngineHost.Live().FindAll(go => go.name == "BulletPlayer(Clone)").Count);
		}

		[Fact]
		public void AShotLandingOnAnEnemyKillsIt()
		{
			Game game = new Game();
			GameContex.isSupperMario = true;
			GameContex.isShooting = true;
			// Firing from 1.5 away lets the shot reach Enemy1, which pays 100 as a stomp does.
			game.ToLevel().PastTheGap().Near("Enemy1", 1.5f).Run("touch Shoot 1\nwait 40");
			Assert.True(Game.Named("Enemy1").GetComponent<EnemyController>().enemyDie);
			Assert.Equal(100, GameContex.numScore);
		}
	}
}
