// Stand-in for the ad service's common ad behaviour (plain, no network): loading makes the ad
// ready at once, unless a test has set noFill; showing it opens and closes it.
using System;

namespace GoogleMobileAds.Api
{
	public abstract class AdView
	{
		protected bool loaded;

		/// <summary>Set by a test: every load fails with this message, as when no ad is served.</summary>
		public static string noFill;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public void LoadAd(AdRequest request)
		{
			loaded = noFill == null;
			if (loaded)
			{
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = noFill });
			}
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		protected void Open()
		{
			OnAdOpening?.Invoke(this, EventArgs.Empty);
		}

		protected void Close()
		{
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
