/*
 * These tests drive a Game through newline-separated command scripts passed to Run, then check the
 * lines in game.runner.log, the static Instance singletons and the live objects reported by
 * EngineHost. The tests share static state, namely PlayerPrefs, AdView.noFill and
 * GameContex.admodShowReadyScene, so a test that changes one of these either sets it back or sets
 * it before its own run.
 */
using GoogleMobileAds.Api;
using PriraDor;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ServiceTests
	{
		const string InterLoaded = "AVUiIwQRAFo4IhoHPV04LgkYBVstIw0QaVE6IgYAaUYpJA0dP1EoaQ==";

		/// <summary>
		/// Decodes the literal for each log line and counts only exact whole-line matches, so it
		/// returns 0 when nothing matches.
		/// </summary>
		static int Count(Game game, string literal)
		{
			return game.runner.log.FindAll(line => line == Game.Decode(literal)).Count;
		}

		/// <summary>
		/// Asset objects are excluded, so a duplicated singleton left in the scene would give a
		/// count of 2 instead of 1.
		/// </summary>
		static int Live<T>() where T : Component
		{
			return EngineHost.Live().FindAll(go => go.GetComponent<T>() != null && !EngineHost.IsAsset(go)).Count;
		}

		[Fact]
		public void SoundManagerIsMadeOnceAndKeptAcrossScreens()
		{
			Game game = new Game();
			SoundManager sound = SoundManager.Instance;
			Assert.False(EngineHost.IsAsset(sound.gameObject));
			// The script leaves the level through the pause popup and then backs out of the ready
			// scene, so the manager must survive two scene changes.
			game.ToLevel().Run("click MainButton.ButtonPause\nclick PopupPause.ButtonHome\nwait 2\nclick ReadyScene.ButtonBack\nwait 2");
			Assert.Same(sound, SoundManager.Instance);
			Assert.Equal(1, Live<SoundManager>());
			Assert.True(sound.soundBG.isPlaying);
			Assert.True(sound.soundClickButton.isPlaying);
		}

		[Theory]
		[InlineData(0, true)]
		[InlineData(1, false)]
		public void EffectsPlayUnlessSoundIsOff(int setting, bool plays)
		{
			string pause = "click MainButton.ButtonPause\nclick PopupPause.ButtonResume";
			Game game = new Game().ToLevel().Run(pause);
			// The setting is written between the two pause runs, so only the second run reflects
			// it: 0 keeps the effects playing and 1 silences them.
			PlayerPrefs.SetInt(Game.Decode("Gls5KQwiKFg5Ig=="), setting);
			game.Run(pause);
			Assert.Equal(plays, SoundManager.Instance.pause.isPlaying);
			Assert.Equal(plays, SoundManager.Instance.soundClickButton.isPlaying);
		}

		[Fact]
		public void AdsAreKeptRequestedPerLevelAndEveryHandlerPrints()
		{
			Game game = new Game();
			ShowAdmob ads = ShowAdmob.Instance;
			Assert.Equal(1, Count(game, InterLoaded));
			game.ToLevel();
			Assert.Same(ads, ShowAdmob.Instance);
			// The count goes from 1 to 3, so entering the level adds two matching lines while the
			// instance stays the same.
			Assert.Equal(3, Count(game, InterLoaded));
			game.Run("click ShowAdmob.RequestShowSmallBanner\nclick ShowAdmob.ShowSmallBanner\nclick ShowAdmob.RequestRewardBasedVideo\nclick ShowAdmob.ShowRewardBasedVideo");
			foreach (string literal in new[] {
				"AVUiIwQRAFo4IhoHPV04LgkYBkQpKQ0QaVE6IgYAaUYpJA0dP1Eo",
				"AVUiIwQRAFo4IhoHPV04LgkYClgjNA0QaVE6IgYAaUYpJA0dP1Eo",
				"AVUiIwQRCFAAKAkQLFBsIh4RJ0BsNQ0XLF06Igxa",
				"AVUiIwQRCFADNw0aLFBsIh4RJ0BsNQ0XLF06Igw=",
				"AVUiIwQRCFAPKwcHLFBsIh4RJ0BsNQ0XLF06Igw=",
				"AVUiIwQRG1E7JhoQC1U/IgwiIFApKCQbKFApI0gRP1EiM0gGLFcpLh4RLRo=",
				"AVUiIwQRG1E7JhoQC1U/IgwiIFApKCcELFopI0gRP1EiM0gGLFcpLh4RLQ==",
				"AVUiIwQRG1E7JhoQC1U/IgwiIFApKDsAKEY4IgxULEIpKRxUO1EvIgECLFA=",
				"AVUiIwQRG1E7JhoQC1U/IgwiIFApKCsYJkcpI0gRP1EiM0gGLFcpLh4RLQ==" })
			{
				Assert.Contains(Game.Decode(literal), game.runner.log);
			}
			// The expected line is built from a decoded prefix, the amount 1, a decoded separator
			// and "coins".
			Assert.Contains(Game.Decode("AVUiIwQRG1E7JhoQC1U/IgwiIFApKDoRPlU+Iw0QaVE6IgYAaUYpJA0dP1EoZw4bOxQ=") + 1 + Game.Decode("aQ==") + "coins", game.runner.log);
		}

		[Fact]
		public void AClosedInterstitialIsRequestedAgain()
		{
			Game game = new Game().Run("key Escape 1\nclick HomeButton.ButtonPlay\nwait 2");
			Assert.Equal(2, Count(game, "AVUiIwQRAFo4IhoHPV04LgkYBkQpKQ0QaVE6IgYAaUYpJA0dP1Eo"));
			Assert.Equal(0, Count(game, "AFo4IhoHPV04LgkYaV0/ZwYbPRQ+IgkQMBQ1Ihxa"));
		}

		[Fact]
		public void AdsNotLoadedPrintNotReady()
		{
			Game game;
			// The finally block resets noFill even if construction throws, so later runs in this
			// and other tests load normally.
			AdView.noFill = "no fill";
			try
			{
				game = new Game().Run("key Escape 1");
			}
			finally
			{
				AdView.noFill = null;
			}
			// Show is called twice after one request, and the checks below expect one matching
			// line for each of the three literals.
			game.Run("click ShowAdmob.RequestRewardBasedVideo\nclick ShowAdmob.ShowRewardBasedVideo\nclick ShowAdmob.ShowRewardBasedVideo");
			Assert.Contains(Game.Decode("AVUiIwQRAFo4IhoHPV04LgkYD1UlKw0QHVsAKAkQaVE6IgYAaUYpJA0dP1EoZx8dPVxsKg0HOlUrIlJU") + "no fill", game.runner.log);
			Assert.Equal(0, Count(game, "AVUiIwQRAFo4IhoHPV04LgkYBkQpKQ0QaVE6IgYAaUYpJA0dP1Eo"));
			Assert.Equal(1, Count(game, "AFo4IhoHPV04LgkYaV0/ZwYbPRQ+IgkQMBQ1Ihxa"));
			Assert.Equal(1, Count(game, "G1E7JhoQaVYtNA0QaUIlIw0baVUoZwEHaVojM0gGLFUoPkgNLEBi"));
		}

		[Fact]
		public void AdsServiceSurvivesAReturnHome()
		{
			Game game = new Game();
			ShowAdmob ads = ShowAdmob.Instance;
			// The flag is cleared before the script runs, so the back-and-forth adds no further
			// matching log line and the count stays at 1.
			GameContex.admodShowReadyScene = false;
			game.Run("click HomeButton.ButtonPlay\nwait 2\nclick ReadyScene.ButtonBack\nwait 2");
			Assert.Same(ads, ShowAdmob.Instance);
			Assert.Equal(1, Live<ShowAdmob>());
			Assert.Equal(1, Count(game, InterLoaded));
		}

		[Fact]
		public void EncodeThenDecodeGivesTheTextBack()
		{
			string text = "x 1 é★";
			// Non-ASCII characters are included so the round trip covers more than plain ASCII.
			Assert.Equal(text, Game.Decode(EncryptManager.getInstance().encode(text)));
			Assert.Equal("G1EtIxE=", EncryptManager.getInstance().encode(Game.Decode("G1EtIxE=")));
		}
	}
}
