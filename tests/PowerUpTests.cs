/*
 * Checks the items that bricks release: the mushroom, the flower and the star, and what each gives
 * the player. AssertPickUp checks the 1000-point pay and that the pick-up effect is parented to
 * the player.
 */
using PriraDor;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PowerUpTests
	{
		static void AssertPickUp(int score)
		{
			Assert.Equal(score, GameContex.numScore);
			Assert.Equal(Game.Player.transform, Game.Named("EffectAnItem(Clone)").transform.parent);
		}

		[Fact]
		public void TheMushroomWalksOutTurnsAtTheWallAndMakesThePlayerBig()
		{
			Game game = new Game().ToLevel().WalkTo(1f).Run("key UpArrow 1\nwait 60");
			// The player steps back to -2.8 so the mushroom can walk. After 900 waits it is past x
			// 5 heading right, and 400 more waits find it turned by a wall.
			game.WalkTo(-2.8f).Run("wait 900");
			Item_Nam_Controller nam = Game.Find<Item_Nam_Controller>();
			Assert.True(nam.transform.position.x > 5f && nam.normalizedHorizontalSpeed > 0f);
			game.Run("wait 400");
			Assert.True(nam.normalizedHorizontalSpeed < 0f);
			// Walking to the mushroom's x picks it up.
			game.WalkTo(nam.transform.position.x);
			Assert.True(GameContex.isSupperMario);
			Assert.True(SoundManager.Instance.soundToSupper.isPlaying);
			AssertPickUp(1000);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void TheFlowerRisesAndStaysAndGrowsASmallPlayerOrArmsABigOne(bool big)
		{
			Game game = new Game();
			GameContex.isSupperMario = big;
			game.ToLevel().WalkTo(2.5f).Run("key UpArrow 1\nwait 100");
			Transform flower = Game.Find<Item_Hoa_Controller>().transform;
			float top = flower.position.y;
			game.Run("wait 100");
			// The flower stays put for 100 waits at a height more than 0.3 above its brick.
			Assert.Equal(top, flower.position.y);
			Assert.True(top > Game.Named("BrickHoa").transform.position.y + 0.3f);
			// A jump from 3.1 reaches the flower. It makes a small player big, and also makes a
			// big player able to shoot.
			game.WalkTo(3.1f).Run("wait 20\nkey UpArrow 1\nwait 60");
			Assert.True(GameContex.isSupperMario);
			Assert.Equal(big, GameContex.isShooting);
			Assert.Null(Game.Find<Item_Hoa_Controller>());
			AssertPickUp(1000);
		}

		[Fact]
		public void TheStarBouncesAndShieldsThePlayerFor15Seconds()
		{
			Game game = new Game().ToLevel().WalkTo(4f).Run("key UpArrow 1\nwait 12");
			game.WalkTo(6.5f).Run("wait 200");
			Transform star = Game.Find<Item_Sao_Controller>().transform;
			float low = star.position.y, high = low;
			for (int i = 0; i < 40; i++)
			{
				game.Run("wait 1");
				// low and high track the star's lowest and highest y; a spread above 0.4 within 40
				// waits shows it bouncing.
				low = Mathf.Lerp(low, star.position.y, star.position.y < low ? 1f : 0f);
				high = Mathf.Lerp(high, star.position.y, star.position.y > high ? 1f : 0f);
			}
			Assert.True(high - low > 0.4f);
			// Allows up to ten 30-wait steps for the star to reach the player.
			for (int i = 0; i < 10 && !GameContex.isShield; i++)
			{
				game.Run("wait 30");
			}
			Assert.True(GameContex.isShield);
			AssertPickUp(1000);
			// The pickup came during the last 30-wait step, so the shield still holds 890 waits on
			// and is gone by 970, around 15 seconds.
			game.Run("wait 890");
			Assert.True(GameContex.isShield);
			game.Run("wait 80");
			Assert.False(GameContex.isShield);
		}

		[Fact]
		public void TheShieldKillsTheEnemyItTouches()
		{
			Game game = new Game().ToLevel().PastTheGap();
			// The shield is set after PastTheGap, so it only covers the contact with Enemy1. That
			// kills the enemy and leaves the player alive.
			GameContex.isShield = true;
			EnemyController enemy = Game.Named("Enemy1").GetComponent<EnemyController>();
			game.Near("Enemy1", 0.5f).Run("wait 20");
			Assert.True(enemy.enemyDie);
			Assert.True(GameContex.numScore >= 100);
			Assert.False(Game.Player.playerDie);
		}
	}
}
