// Stand-in for the ad service's BannerView (plain, no network).
namespace GoogleMobileAds.Api
{
	public class BannerView : AdView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void Show()
		{
			Open();
			Close();
		}
	}
}
