using Xunit;

namespace Tests
{
	public class BrickTests
	{
		[Fact]
		public void CoinBrickPaysToTheCoinLabelUntilEmpty()
		{
			Game game = new Game().ToLevel().WalkTo(0f);
			for (int i = 0; i < 4; i++)
			{
				game.Run("key UpArrow 1\nwait 40");
			}
			Assert.Equal(3, GameContex.numCoin);
			Assert.Equal(MainScene.Instance.textCoin.text, Game.Decode("MRR8") + 3);
			Assert.True(PriraDor.SoundManager.Instance.not_Trigger_Brick.isPlaying);
		}
	}
}
