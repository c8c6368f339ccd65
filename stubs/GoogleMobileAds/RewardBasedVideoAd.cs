// Stand-in for the ad service's RewardBasedVideoAd (plain, no network): one shared instance; a
// shown video starts, rewards and closes.
using System;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd : AdView
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			LoadAd(request);
		}

		public void Show()
		{
			loaded = false;
			Open();
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
			Close();
		}
	}
}
