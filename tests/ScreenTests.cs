/*
 * Checks the screens around the level: home, ready, settings, pause and win popups, the countdown,
 * and the score and coin labels. Scene names, prefs keys, sprite names and log lines are kept as
 * encoded literals and compared after Game.Decode. Tests set GameContex before the click that
 * loads a screen so that screen reads those values, then read state back after a wait or two for
 * the load.
 */
using PriraDor;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ScreenTests
	{
		/// <summary>
		/// Encoded scene names and prefs keys, decoded only where they are used.
		/// </summary>
		const string Home = "AVshIg==", Ready = "G1EtIxE=", Main = "BFUlKQ==", Sound = "Gls5KQwiKFg5Ig==", Music = "BEE/LgsiKFg5Ig==";
		const string AdOpened = "AVUiIwQRAFo4IhoHPV04LgkYBkQpKQ0QaVE6IgYAaUYpJA0dP1Eo";

		static int Count(Game game, string literal)
		{
			// Counts only log lines that equal the decoded literal exactly; the tests use it for
			// the interstitial-opened line.
			return game.runner.log.FindAll(line => line == Game.Decode(literal)).Count;
		}

		[Fact]
		public void HomeScreenStartsServicesAndLeadsOn()
		{
			// appId is cleared first, so the later check shows that loading the home screen set
			// it.
			OneSignal.appId = null;
			Game game = new Game().Run("click HomeButton.ButtonPlay\nwait 2");
			// The power flags are set on the ready screen, and going back home clears all three.
			GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = true;
			game.Run("click ReadyScene.ButtonBack\nwait 2\nclick HomeButton.ButtonRate\nclick HomeButton.ButtonQuit");
			Assert.Equal(Game.Decode(Home), EngineHost.loadedLevel);
			Assert.False(GameContex.isSupperMario || GameContex.isShooting || GameContex.isShield);
			Assert.True(SoundManager.Instance.soundBG.isPlaying);
			Assert.True(FB.IsActivated);
			Assert.Equal(Game.Decode("fwwtdQoVKwBhcFsRLRl4fgtFZFYqdVtZLVZ7IVEXKgMoI10V"), OneSignal.appId);
			// The rate button logs a line that ends with the store address.
			Assert.Contains(game.runner.log, line => line.EndsWith("market://details?id=com.example.platformgame"));
			// The quit button opens the exit popup and stays on the home screen.
			Assert.True(HomeScene.Instance.popupExit.activeSelf);
			game.Run("click HomeButton.ButtonPlay\nwait 1");
			Assert.Equal(Game.Decode(Ready), EngineHost.loadedLevel);
		}

		[Theory]
		[InlineData(Sound)]
		[InlineData(Music)]
		public void HomeMusicStaysOffWhenSoundOrMusicIsOff(string key)
		{
			Game game = new Game().Run("click HomeButton.ButtonPlay\nwait 2");
			// A stored 1 is the off setting, as the settings test shows, so home music does not
			// start.
			PlayerPrefs.SetInt(Game.Decode(key), 1);
			game.Run("click ReadyScene.ButtonBack\nwait 2");
			Assert.Equal(Game.Decode(Home), EngineHost.loadedLevel);
			Assert.False(SoundManager.Instance.soundBG.isPlaying);
		}

		[Fact]
		public void EscapeAtHomeOpensExitPopupAndShowsInterstitial()
		{
			// Holding Escape for 5 waits opens the popup and the interstitial only once.
			Game game = new Game().Run("key Escape 5");
			Assert.True(HomeScene.Instance.popupExit.activeSelf);
			Assert.True(SoundManager.Instance.pause.isPlaying);
			Assert.Equal(1, Count(game, AdOpened));
		}

		[Theory]
		[InlineData("SoundButton", Sound, "K0BhNAcBJxkjIQ4=", "K0BhNAcBJxkjKQ==")]
		[InlineData("MusicButton", Music, "K0BhKh0HIFdhKA4S", "K0BhKh0HIFdhKAY=")]
		public void SettingsToggleFromMissingKeyToOneThenTwo(string button, string key, string iconOne, string iconTwo)
		{
			// With no key stored, the icon shows the second sprite and the music plays. The first
			// click stores 1 and mutes, and the second stores 2 and plays again, so a missing key
			// acts like 2.
			Game game = new Game().Run("open PopupSetting\nwait 1");
			PopupSetting popup = Game.Find<PopupSetting>();
			// Each button's icon is its first child.
			UISprite icon = (button == "SoundButton" ? popup.btn_sound : popup.btn_music).transform.GetChild(0).GetComponent<UISprite>();
			Assert.Equal(Game.Decode(iconTwo), icon.spriteName);
			game.Run("click PopupSetting." + button);
			Assert.Equal(1, PlayerPrefs.GetInt(Game.Decode(key)));
			Assert.Equal(Game.Decode(iconOne), icon.spriteName);
			Assert.False(SoundManager.Instance.soundBG.isPlaying);
			game.Run("click PopupSetting." + button);
			Assert.Equal(2, PlayerPrefs.GetInt(Game.Decode(key)));
			Assert.Equal(Game.Decode(iconTwo), icon.spriteName);
			Assert.True(SoundManager.Instance.soundBG.isPlaying);
			game.Run("click PopupSetting.BackButton");
			Assert.False(popup.gameObject.activeSelf);
		}

		[Fact]
		public void ReadyScreenShowsTheRunAndLeadsOn()
		{
			Game game = new Game();
			GameContex.numLifes = 4;
			GameContex.curLevel = 3;
			game.Run("click HomeButton.ButtonPlay\nwait 2");
			ReadyScene ready = ReadyScene.Instance;
			Assert.Equal(Game.Decode("MRQ=") + 4, ready.numLifeCenter.text);
			Assert.Equal(Game.Decode("eBk=") + 3, ready.numLevelCenter.text);
			Assert.Equal(Game.Decode("eBk=") + 3, ready.numLevelTop.text);
			// The first ready screen opens one interstitial and clears admodShowReadyScene, so
			// later ready screens skip it.
			Assert.Equal(1, Count(game, AdOpened));
			Assert.False(GameContex.admodShowReadyScene);
			game.Run("click ReadyScene.ButtonPlay\nwait 1");
			Assert.Equal(Game.Decode(Main), EngineHost.loadedLevel);
		}

		[Theory]
		[InlineData("click ReadyScene.ButtonBack\nwait 1")]
		[InlineData("key Escape 1")]
		public void ReadyBackAndEscapeGoHome(string command)
		{
			new Game().Run("click HomeButton.ButtonPlay\nwait 2").Run(command);
			Assert.Equal(Game.Decode(Home), EngineHost.loadedLevel);
		}

		[Fact]
		public void ReadyInterstitialOnlyTheFirstTime()
		{
			// Home, ready, level, pause, then home leads back to the ready screen with still only
			// one interstitial.
			Game game = new Game().ToLevel().Run("click MainButton.ButtonPause\nclick PopupPause.ButtonHome\nwait 2");
			Assert.Equal(Game.Decode(Ready), EngineHost.loadedLevel);
			Assert.Equal(1, Count(game, AdOpened));
		}

		[Theory]
		[InlineData(0, "eQR8d1g=", 9, "MRR8")]
		[InlineData(10, "eQR8dw==", 10, "MRQ=")]
		[InlineData(100, "eQR8", 0, "MRR8")]
		[InlineData(1000, "eQQ=", 0, "MRR8")]
		[InlineData(10000, "eQ==", 0, "MRR8")]
		[InlineData(100000, "", 0, "MRR8")]
		public void ScoreAndCoinLabelsKeepTheirWidth(int score, string pad, int coins, string coinPad)
		{
			// Each score row's pad shrinks as the score gains digits, keeping the label width.
			// Coins 0 and 9 share one pad and 10 uses another. The ready and level screens must
			// agree.
			Game game = new Game();
			GameContex.numScore = score;
			GameContex.numCoin = coins;
			game.Run("click HomeButton.ButtonPlay\nwait 2");
			Assert.Equal(Game.Decode(pad) + score, ReadyScene.Instance.numScoreTop.text);
			Assert.Equal(Game.Decode(coinPad) + coins, ReadyScene.Instance.numCoinTop.text);
			game.Run("click ReadyScene.ButtonPlay\nwait 2");
			Assert.Equal(Game.Decode(pad) + score, MainScene.Instance.textScore.text);
			Assert.Equal(Game.Decode(coinPad) + coins, MainScene.Instance.textCoin.text);
		}

		[Fact]
		public void LevelStartFillsLabelsAndRunsTheCountdown()
		{
			Game game = new Game();
			GameContex.curLevel = 2;
			game.ToLevel();
			MainScene main = MainScene.Instance;
			// Level 2 shows its own root and hides level 1, and the timer starts at 200 and reads
			// 199 after 60 waits.
			Assert.Equal(Game.Decode("eBk=") + 2, main.TextMap.text);
			Assert.True(main.level2.activeSelf);
			Assert.False(main.level1.activeSelf);
			Assert.Equal(200, main.numTime);
			game.Run("wait 60");
			Assert.Equal(Game.Decode("") + 199, main.textTime.text);
		}

		[Theory]
		[InlineData(1, 0, 3, 500, 1)]
		[InlineData(0, 6, 1, 0, 2)]
		public void CountdownAtZeroCostsALife(int lives, int livesAfter, int levelAfter, int scoreAfter, int ads)
		{
			// With one life, losing it leaves 0 and keeps level 3, score 500 and coins 7. With
			// none, game over resets to 6 lives, level 1 and a zero score, and the ready screen
			// counts a second interstitial.
			Game game = new Game();
			GameContex.numLifes = lives;
			GameContex.curLevel = 3;
			GameContex.numScore = 500;
			GameContex.numCoin = 7;
			game.ToLevel();
			GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = true;
			// At 2, the next 60 waits show 1 in red at scale 1.56, and 60 more run the time out.
			MainScene.Instance.numTime = 2;
			UnityEngine.UI.Text time = MainScene.Instance.textTime;
			game.Run("wait 60");
			Assert.Equal(Game.Decode("") + 1, time.text);
			Assert.Equal(Color.red, time.color);
			Assert.Equal(new Vector3(1.56f, 1.56f), time.transform.localScale);
			game.Run("wait 60");
			Assert.Equal(Game.Decode(Ready), EngineHost.loadedLevel);
			Assert.Equal(livesAfter, GameContex.numLifes);
			Assert.Equal(levelAfter, GameContex.curLevel);
			Assert.Equal(scoreAfter, GameContex.numScore);
			// Coins follow the score: kept when the run goes on, zeroed when it resets.
			Assert.Equal(scoreAfter == 0 ? 0 : 7, GameContex.numCoin);
			Assert.False(GameContex.isSupperMario || GameContex.isShooting || GameContex.isShield);
			Assert.Equal(ads, Count(game, AdOpened));
		}

		[Theory]
		[InlineData("click MainButton.ButtonPause")]
		[InlineData("key Escape 1")]
		public void PauseFreezesTheLevelAndResumeUndoesIt(string command)
		{
			// While paused, timeScale is 0, so 120 waits leave numTime at 200; after resuming, 60
			// waits bring it to 199.
			Game game = new Game().ToLevel().Run(command + "\nwait 120");
			MainScene main = MainScene.Instance;
			Assert.True(main.popupPause.activeSelf);
			Assert.False(main.moveButton_Parent.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(200, main.numTime);
			Assert.True(SoundManager.Instance.pause.isPlaying);
			game.Run("click PopupPause.ButtonResume\nwait 60");
			Assert.False(main.popupPause.activeSelf);
			Assert.True(main.moveButton_Parent.activeSelf);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(199, main.numTime);
		}

		[Theory]
		[InlineData("PopupPause.ButtonRestart", Main, 3, 2, 5, 300, 4)]
		[InlineData("PopupPause.ButtonNewGame", Main, 6, 1, 2, 0, 0)]
		[InlineData("PopupPause.ButtonHome", Ready, 3, 2, 5, 500, 6)]
		[InlineData("MainButton.Btn_Reset", Main, 3, 2, 5, 500, 6)]
		public void PauseButtonsKeepOrResetTheRun(string button, string scene, int lives, int level, int next, int score, int coins)
		{
			// The run starts at 3 lives, level 2, next 5, score 300 and coins 4. Restart returns
			// score and coins to those level-start values, NewGame resets everything with next 2,
			// and Home and Btn_Reset keep the in-level 500 and 6.
			Game game = new Game();
			GameContex.numLifes = 3;
			GameContex.curLevel = 2;
			GameContex.nextLevel = 5;
			GameContex.numScore = 300;
			GameContex.numCoin = 4;
			game.ToLevel();
			// These in-level gains show which buttons roll back to the level-start values.
			MainScene.Instance.ChangeScore(200);
			MainScene.Instance.ChangeCoin(2);
			game.Run("click MainButton.ButtonPause\nclick " + button + "\nwait 2");
			Assert.Equal(Game.Decode(scene), EngineHost.loadedLevel);
			Assert.Equal(new[] { lives, level, next, score, coins },
				new[] { GameContex.numLifes, GameContex.curLevel, GameContex.nextLevel, GameContex.numScore, GameContex.numCoin });
		}

		[Fact]
		public void WinPopupBlocksInputAndNextLoadsTheNextLevel()
		{
			Game game = new Game().ToLevel();
			GameContex.isShield = true;
			GameContex.nextLevel = 4;
			// Escape with the win popup open does not open pause. Click blocking is on and the
			// shield is cleared.
			game.Run("open PopupWin\nwait 1\nkey Escape 1");
			MainScene main = MainScene.Instance;
			Assert.True(main.isStopClick);
			Assert.False(main.popupPause.activeSelf);
			Assert.False(GameContex.isShield);
			Assert.True(SoundManager.Instance.keoCo.isPlaying);
			// Next loads the main scene at nextLevel, so curLevel becomes 4 and level 4's root is
			// shown.
			game.Run("click PopupWin.ButtonNext\nwait 2");
			Assert.Equal(Game.Decode(Main), EngineHost.loadedLevel);
			Assert.Equal(4, GameContex.curLevel);
			Assert.True(MainScene.Instance.level4.activeSelf);
		}

		[Theory]
		[InlineData(10, true)]
		[InlineData(11, false)]
		public void WinPopupOnLastLevelShowsMaxLevel(int level, bool next)
		{
			// Level 10 still offers Next, while 11 shows the max-level label instead.
			Game game = new Game();
			GameContex.curLevel = level;
			game.ToLevel().Run("open PopupWin\nwait 1");
			PopupWin win = Game.Find<PopupWin>();
			Assert.Equal(next, win.btn_Next.activeSelf);
			Assert.Equal(!next, win.lLevelMax.activeSelf);
		}

		[Theory]
		[InlineData("PopupWin.ButtonRestart", Main, true)]
		[InlineData("PopupWin.ButtonHome", Ready, false)]
		public void WinPopupRestartAndHome(string button, string scene, bool keepsPower)
		{
			Game game = new Game().ToLevel().Run("open PopupWin\nwait 1");
			GameContex.isSupperMario = true;
			// Restart keeps the big state and Home clears it; both leave curLevel at 1.
			game.Run("click " + button + "\nwait 2");
			Assert.Equal(Game.Decode(scene), EngineHost.loadedLevel);
			Assert.Equal(1, GameContex.curLevel);
			Assert.Equal(keepsPower, GameContex.isSupperMario);
		}
	}
}
