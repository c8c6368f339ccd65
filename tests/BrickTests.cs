/*
 * Drives the level through the Game runner and checks what a head bump from below does to each
 * kind of brick. It covers coin, item and plain bricks, the player's size, when the head hit
 * re-arms, and the enemy or mushroom standing on a struck brick. Each test builds a fresh Game and
 * sets GameContex before ToLevel when it needs a power state. It then walks to a brick's x and
 * presses up.
 */
using PriraDor;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BrickTests
	{
		/// <summary>
		/// GameObject.Find returns null for an absent or destroyed name, so this throws on a brick
		/// that has been broken.
		/// </summary>
		static Brick_Item_Controller Brick(string name)
		{
			return Game.Named(name).GetComponent<Brick_Item_Controller>();
		}

		[Fact]
		public void CoinBrickPaysToTheCoinLabelUntilEmptyAndReArmsAfter038Seconds()
		{
			// At x 1.5 one jump reaches the coin brick, and 12 waits are enough for the head hit
			// to pay and play its sound.
			Game game = new Game().ToLevel().WalkTo(1.5f).Run("key UpArrow 1\nwait 12");
			Assert.False(MainScene.Instance.readyHead);
			Assert.NotNull(Game.Named("SpriteCoinAdd(Clone)"));
			Assert.True(SoundManager.Instance.coin.isPlaying);
			// After 12 plus 23 waits readyHead is set again, so a later bump counts as a new hit.
			game.Run("wait 23");
			Assert.True(MainScene.Instance.readyHead);
			// With the first bump these make four bumps, yet numCoin ends at 3: the fourth finds
			// the brick empty and only plays the dull sound.
			for (int i = 0; i < 3; i++)
			{
				game.Run("wait 30\nkey UpArrow 1\nwait 12");
			}
			Assert.Equal(3, GameContex.numCoin);
			Assert.Equal(Game.Decode("MRR8") + 3, MainScene.Instance.textCoin.text);
			Assert.True(Brick("BrickCoin").het_item);
			Assert.True(SoundManager.Instance.not_Trigger_Brick.isPlaying);
		}

		[Fact]
		public void TheThirtiethCoinGivesALife()
		{
			Game game = new Game();
			// 29 plus the brick's coin makes 30, which resets numCoin to 0 and raises lives from
			// the constructor's 6 to 7.
			GameContex.numCoin = 29;
			game.ToLevel().WalkTo(1.5f).Run("key UpArrow 1\nwait 12");
			Assert.Equal(0, GameContex.numCoin);
			Assert.Equal(7, GameContex.numLifes);
			Assert.Equal(Game.Decode("MRR8") + 0, MainScene.Instance.textCoin.text);
			Assert.Equal(MainScene.Instance.textCoin.transform, Game.Named("S1Up(Clone)").transform.parent);
			Assert.True(SoundManager.Instance.sound1Up.isPlaying);
		}

		[Fact]
		public void AnItemBrickGivesItsItemOnceThenOnlySounds()
		{
			Game game = new Game().ToLevel().WalkTo(1f).Run("key UpArrow 1\nwait 12");
			Assert.NotNull(Game.Named("ItemNam(Clone)"));
			Assert.True(Brick("BrickNam").het_item);
			Assert.True(SoundManager.Instance.itemShow.isPlaying);
			game.Run("wait 40\nkey UpArrow 1\nwait 12");
			// The second bump comes 40 waits later and spawns nothing more, so exactly one item
			// clone is live.
			Assert.Single(EngineHost.Live().FindAll(go => go.name == "ItemNam(Clone)"));
			Assert.True(SoundManager.Instance.not_Trigger_Brick.isPlaying);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void APlainBrickBreaksOnlyUnderTheBigPlayer(bool big)
		{
			Game game = new Game();
			// Set before ToLevel, so the level starts with the chosen size.
			GameContex.isSupperMario = big;
			game.ToLevel().WalkTo(5.5f).Run("key UpArrow 1\nwait 30");
			// A broken brick is destroyed and Named returns null, so the comparison equals big in
			// both rows.
			Assert.Equal(big, Game.Named("BrickPlain") == null);
			Assert.Equal(big, SoundManager.Instance.brickBreak.isPlaying);
			Assert.Equal(!big, SoundManager.Instance.not_Trigger_Brick.isPlaying);
		}

		[Fact]
		public void ABrickThatStillGivesKnocksOutTheEnemyOnIt()
		{
			// Enemy0 stands on this brick. The bump kills it, pays 100 and drops it below y 1.
			new Game().ToLevel().WalkTo(7.5f).Run("key UpArrow 1\nwait 60");
			EnemyController enemy = Game.Named("Enemy0").GetComponent<EnemyController>();
			Assert.True(enemy.enemyDie);
			Assert.Equal(100, GameContex.numScore);
			Assert.True(enemy.transform.position.y < 1f);
		}

		[Fact]
		public void ABrickThatStillGivesTurnsTheMushroomWalkingOnIt()
		{
			Game game = new Game().ToLevel().WalkTo(1f).Run("key UpArrow 1\nwait 60");
			// The player waits under the brick at 1.5 while the mushroom walks right over it, then
			// bumps the brick, which reverses the mushroom.
			game.WalkTo(1.5f).Run("wait 505");
			Item_Nam_Controller nam = Game.Find<Item_Nam_Controller>();
			Assert.True(nam.normalizedHorizontalSpeed > 0f);
			game.Run("key UpArrow 1\nwait 12");
			Assert.True(nam.normalizedHorizontalSpeed < 0f);
		}
	}
}
