/*
 * Exercises enemies in the level: stomps and their pay by enemy type, kicked shells, enemies that
 * idle until the camera nears and turn at ledges, the flyer's shots, the rising plant, and shots
 * that hurt the player. The helpers chain Game moves. PastTheGap brings the player among the
 * enemies, Near waits until an enemy is in reach, and a jump then lands the stomp. PastEnemy1 and
 * PastEnemy3 replay fixed input, so tests built on them rely on the earlier enemies being cleared
 * in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class EnemyTests
	{
		static EnemyController Enemy(string name)
		{
			return Game.Named(name).GetComponent<EnemyController>();
		}

		static List<GameObject> Shots()
		{
			// Collects every live object with the enemy bullet's clone name; tests compare these
			// lists before and after waits.
			return EngineHost.Live().FindAll(go => go.name == "BulletEnemy(Clone)");
		}

		static Game PastEnemy1(Game game)
		{
			// A jump once Enemy1 is within 0.75 on x lands on it, and the 80 waits let the squash
			// finish.
			return game.ToLevel().PastTheGap().Near("Enemy1", 0.75f).Run("key UpArrow 1\nwait 80");
		}

		/// <summary>Enemy1 stomped, Enemy2's shell kicked away left, Enemy3 stomped.</summary>
		static Game PastEnemy3(Game game)
		{
			// Stomping Enemy2 leaves a shell. A left press 30 waits later kicks it away left, and
			// 60 waits let it go.
			PastEnemy1(game).Near("Enemy2", 0.75f).Run("key UpArrow 1\nwait 30\nkey LeftArrow 1\nwait 60");
			return game.WalkTo(20f).Near("Enemy3", 1f).Run("key UpArrow 1\nwait 60");
		}

		[Fact]
		public void StompSquashesEnemy1ForHundred()
		{
			Game game = new Game().ToLevel().PastTheGap().Near("Enemy1", 0.75f).Run("key UpArrow 1\nwait 60");
			EnemyController enemy = Enemy("Enemy1");
			Assert.True(enemy.enemyDie);
			// The animation name is compared with a decoded literal, as every animation check in
			// these tests is.
			Assert.Equal(Game.Decode("LFopKhFFFlktN1krLV0p"), Game.Anim(enemy));
			Assert.Equal(100, GameContex.numScore);
			Assert.Equal(Game.Decode("eQR8") + 100, MainScene.Instance.textScore.text);
			Assert.True(PriraDor.SoundManager.Instance.enemyDie.isPlaying);
			Assert.False(Game.Player.playerDie);
			game.Run("wait 60");
			// Sixty more waits after the squash remove Enemy1, so Named returns null.
			Assert.True(Game.Named("Enemy1") == null);
		}

		[Fact]
		public void StompPaysByTypeAndFlyerStops()
		{
			Game game = PastEnemy3(new Game());
			// Enemy1 pays 100, Enemy2's stomp pays 100, and the left kick pays nothing, so
			// Enemy3's stomp accounts for the other 200.
			Assert.Equal(400, GameContex.numScore);
			Assert.Equal(Game.Decode("DFopKhFHFnAlIg=="), Game.Anim(Enemy("Enemy3")));
			// After 140 waits a jump with right held for 10 waits lands on the flyer. The score
			// going from 400 to 700 shows the flyer pays 300.
			game.WalkTo(27f).Run("wait 140\nkey UpArrow 1\nkey RightArrow 10\nwait 40");
			EnemyController flyer = Enemy("Enemy4");
			Assert.Equal(700, GameContex.numScore);
			Assert.Equal(Game.Decode("DFopKhFAFnAlIg=="), Game.Anim(flyer));
			Assert.True(PriraDor.SoundManager.Instance.enemyFly_Die.isPlaying);
			// Its y is unchanged over 20 waits after the stomp, so the stomped flyer hangs in
			// place instead of falling.
			float y = flyer.transform.position.y;
			game.Run("wait 20");
			Assert.Equal(y, flyer.transform.position.y);
		}

		[Theory]
		[InlineData("RightArrow", 1, true, 400)]
		[InlineData("LeftArrow", -1, false, 100)]
		public void KickedShellRunsTheWayThePlayerFacesTurnsAtWallsAndKills(string key, int way, bool turns, int score)
		{
			// Fifty-five waits after the jump the shell lies still; the kick comes only with the
			// next key press.
			Game game = PastEnemy1(new Game()).Near("Enemy2", 0.75f).Run("key UpArrow 1\nwait 55");
			EnemyController shell = Enemy("Enemy2");
			Assert.True(shell.enemyDie);
			Assert.Equal(Game.Decode("LFopKhFGFlktN1krLV0p"), Game.Anim(shell));
			Assert.Equal(100, GameContex.numScore);
			game.Run("key " + key + " 1");
			float x = shell.transform.position.x;
			int first = 0;
			bool turned = false;
			// Over 320 single waits this tracks the sign of each step's x change. first keeps the
			// first nonzero sign, and turned becomes true once a step goes the other way. For
			// example, a right kick gives first = 1, and a wall bounce gives dir = -1 = -first.
			for (int i = 0; i < 320; i++)
			{
				game.Run("wait 1");
				int dir = System.Math.Sign(shell.transform.position.x - x);
				x = shell.transform.position.x;
				first = first == 0 ? dir : first;
				turned |= dir != 0 && dir == -first;
			}
			Assert.Equal(way, first);
			Assert.Equal(turns, turned);
			// The right kick adds 300 to the stomp's 100, while the left kick adds nothing.
			Assert.Equal(score, GameContex.numScore);
		}

		[Fact]
		public void EnemiesWaitForTheCameraTurnAtLedgesAndStopOutOfView()
		{
			Game game = new Game().ToLevel().Run("wait 60");
			Transform enemy = Game.Named("Enemy0").transform;
			// Sixty waits in, Enemy0 is still at its start x of 7.5, since it waits for the
			// camera.
			Assert.Equal(7.5f, enemy.position.x);
			game.WalkTo(2f);
			bool turned = false;
			for (int i = 0; i < 120; i++)
			{
				game.Run("wait 1");
				// A negative x scale marks the enemy facing the other way at least once within 120
				// waits.
				turned |= enemy.localScale.x < 0f;
			}
			Assert.True(turned);
			// Its y stays at 2.25 to two decimals, so it turns at the ledge instead of walking
			// off.
			Assert.Equal(2.25f, enemy.position.y, 2);
			// Once the player is far right, Enemy0 is out of view and counts as dead, and its x no
			// longer changes over 30 waits.
			PastEnemy1(game).Run("wait 40");
			float x = enemy.position.x;
			game.Run("wait 30");
			Assert.True(Enemy("Enemy0").enemyDie);
			Assert.Equal(x, enemy.position.x);
		}

		[Fact]
		public void StompedFlyerShootsNoMore()
		{
			Game game = PastEnemy3(new Game()).WalkTo(27f).Run("wait 170\nkey UpArrow 1\nkey RightArrow 10");
			EnemyController flyer = Enemy("Enemy4");
			// Waits at most 60 single steps for the stomp to register, so the shot snapshot is
			// taken right after it.
			for (int i = 0; i < 60 && !flyer.enemyDie; i++)
			{
				game.Run("wait 1");
			}
			// Shots fired before the stomp may still be flying, so only bullets missing from this
			// snapshot count as new ones.
			List<GameObject> before = Shots();
			game.Run("wait 70");
			Assert.True(flyer.enemyDie);
			Assert.DoesNotContain(Shots(), shot => !before.Contains(shot));
		}

		[Fact]
		public void FlyerShootsLeftOnlyOnceTheCameraIsNear()
		{
			Game game = PastEnemy3(new Game());
			Assert.Empty(Shots());
			// Standing at 22.3 brings the camera near enough for the flyer to fire within 60
			// waits.
			game.WalkTo(22.3f).Run("wait 60");
			Transform shot = Shots()[0].transform;
			float x = shot.position.x;
			Assert.True(x < 28f);
			Assert.True(PriraDor.SoundManager.Instance.soundEnemyShoot.isPlaying);
			game.Run("wait 30");
			// The shot starts left of x 28 and goes more than 0.7 further left in 30 waits.
			Assert.True(shot.position.x < x - 0.7f);
		}

		[Fact]
		public void PlantRisesAndSinksInACycle()
		{
			Game game = new Game().ToLevel();
			Transform plant = Game.Named("EnemyHoa").transform;
			float low = plant.localPosition.y;
			// Phase 0 lasts until the plant is 0.98 above its start, phase 1 until it is back
			// down, and phase 2 until it is 0.1 up again. Reaching 3 within 900 waits shows one
			// full cycle and the start of the next.
			int phase = 0;
			for (int i = 0; i < 900 && phase < 3; i++)
			{
				game.Run("wait 1");
				float y = plant.localPosition.y;
				if (phase == 0 ? y >= low + 0.98f : phase == 1 ? y <= low : y > low + 0.1f)
				{
					phase++;
				}
			}
			Assert.Equal(3, phase);
		}

		[Fact]
		public void ShotKillsThePlantForThreeHundred()
		{
			Game game = new Game();
			GameContex.isSupperMario = GameContex.isShooting = true;
			game.ToLevel().PastTheGap();
			int before = 0;
			// Shoots every 15th step while the plant lives. before holds the score just before the
			// step that killed it, so the difference is the kill's pay alone.
			for (int i = 0; i < 400 && Game.Named("EnemyHoa"); i++)
			{
				before = GameContex.numScore;
				game.Run(i % 15 == 0 ? "touch Shoot 1" : "wait 1");
			}
			Assert.True(Game.Named("EnemyHoa") == null);
			Assert.Equal(300, GameContex.numScore - before);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void EnemyShotHurtsThePlayer(bool big)
		{
			Game game = new Game();
			GameContex.isSupperMario = big;
			PastEnemy3(game).WalkTo(22.3f);
			PlayerController player = Game.Player;
			// The loop stops at the first hit. For big that is when isSupperMario flips, and for
			// small, whose flag is already false, it is death.
			for (int i = 0; i < 600 && !player.playerDie && GameContex.isSupperMario == big; i++)
			{
				game.Run("wait 1");
			}
			// A bullet within 0.3 of the player on x shows a shot, not an enemy body, made the
			// hit.
			Assert.Contains(Shots(), s => System.Math.Abs(s.transform.position.x - player.transform.position.x) < 0.3f);
			Assert.False(GameContex.isSupperMario);
			Assert.Equal(big, player.shieldObj.activeSelf);
			Assert.Equal(!big, player.playerDie);
			// The big row survives as small with the shield on and can still jump more than 2; the
			// small row skips the jump through the short-circuit.
			Assert.True(!big || game.Run("wait 20").JumpRise() > 2f);
		}
	}
}
