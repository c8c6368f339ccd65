// Stand-in for the ad service's InterstitialAd (plain, no network): one show uses it up.
namespace GoogleMobileAds.Api
{
	public class InterstitialAd : AdView
	{
		public InterstitialAd(string adUnitId)
		{
		}

		public void Show()
		{
			loaded = false;
			Open();
			Close();
		}
	}
}
