/*
 * Ad wrapper built on Google Mobile Ads that loads and shows a banner, an interstitial and a
 * rewarded video. Awake keeps the first instance across scene loads and destroys later copies.
 * Start attaches the rewarded-video handlers and requests the first interstitial. ShowBigBanner
 * shows it once it has loaded, and the interstitial-closed handler requests a new one, so a fresh
 * ad loads in the background after each showing. The banner and the rewarded video load only when
 * their Request methods are called. The handlers print messages, and the interstitial-closed
 * handler also reloads.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class ShowAdmob : MonoBehaviour {
    /// <summary>
    /// Null until RequestShowSmallBanner runs, and replaced on each call to it.
    /// </summary>
    BannerView bannerView;
    /// <summary>
    /// Replaced on every RequestShowBigBanner call. ShowBigBanner uses it, so Start must have run
    /// before any show.
    /// </summary>
    InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;

    string bannerUnitId;
    /// <summary>
    /// Taken from the inspector, while the banner and reward unit ids come from decode.
    /// </summary>
    public string interUnitId;
    


    private static ShowAdmob mInstance = null;
    /// <summary>
    /// Normally returns the instance stored by Awake. Before any Awake has run, it searches the
    /// scene instead.
    /// </summary>
    public static ShowAdmob Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<ShowAdmob>();
                
            }
            return mInstance;
        }
    }

    void Awake()
    {
        // A copy that arrives with a newly loaded scene destroys its own object, leaving the first
        // instance and its registrations in place.
        if (mInstance)
        {
            Destroy(this.gameObject);
        }
        else
        {
            mInstance = this;
            // Keeps the object alive across LoadLevel calls, so the preloaded interstitial
            // survives scene changes.
            DontDestroyOnLoad(this.gameObject);
        }
    }

	void Start () {
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        // Preloads an interstitial so a later ShowBigBanner, such as the one from ReadyScene, can
        // show it without waiting.
        RequestShowBigBanner();
    }
	void Update () {
	
	}
    public void RequestShowSmallBanner()
    {
        bannerUnitId = EncryptManager.getInstance().decode("AHofAjogFnUCAzo7AHATBSk6B3EeGCkwFmECDjwrAHATDy0mDA==");
        // Builds a new top-positioned SmartBanner view and assigns it to the field on each call.
        bannerView = new BannerView(bannerUnitId, AdSize.SmartBanner, AdPosition.Top); 
        // Register for ad events.
        bannerView.OnAdLoaded += this.HandleAdLoaded;
        bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleAdOpened;
        bannerView.OnAdClosed += this.HandleAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        // Loading is asynchronous. HandleAdLoaded or HandleAdFailedToLoad reports the result.
        bannerView.LoadAd(createAdRequest()); 
    }

    /// <summary>
    /// An interstitial is used once, so a new one is requested when the shown one closes.
    /// </summary>
    public void RequestShowBigBanner()
    {
        // The handlers are attached before LoadAd, so the load result event reaches them.
        interstitial = new InterstitialAd(interUnitId);
        // Note: an InterstitialAd can be used only once.
        // Register for ad events.
        interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += this.HandleInterstitialOpened;
        interstitial.OnAdClosed += this.HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        interstitial.LoadAd(createAdRequest());
    }
    private AdRequest createAdRequest()
    {
        // Every request marks the simulator and one decoded device id as test devices. It also
        // adds a keyword, male gender, a fixed birthday, a not-child-directed tag and one decoded
        // extra.
        return new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator)
               .AddTestDevice(EncryptManager.getInstance().decode("eQV+dFxBfwN0fik2CnAJAVhFewd4cl5DcQ0NBSswDHI="))
               .AddKeyword(EncryptManager.getInstance().decode("LlUhIg=="))
               .SetGender(Gender.Male)
               .SetBirthday(new DateTime(1985, 1, 1))
               .TagForChildDirectedTreatment(false)
               .AddExtra(EncryptManager.getInstance().decode("KlsgKBorK1M="), EncryptManager.getInstance().decode("cHZ/dy4y"))
               .Build();
    }
    public void RequestRewardBasedVideo()
    {
        string rewardUnitId =  EncryptManager.getInstance().decode("AHofAjogFnUCAzo7AHATFS0jCGYIGCo1GnEIGD49DXEDGCkwFmECDjwrAHATDy0mDA==");
        // Loads through the shared rewarded-video object using a decoded unit id. Completion
        // arrives in HandleRewardBasedVideoLoaded or HandleRewardBasedVideoFailedToLoad.
        this.rewardBasedVideo.LoadAd(createAdRequest(), rewardUnitId);
    }
    public void ShowBigBanner()
    {
        // If loading has not finished or has failed, nothing is shown and only a message is
        // printed. No new request is made here.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print(EncryptManager.getInstance().decode("AFo4IhoHPV04LgkYaV0/ZwYbPRQ+IgkQMBQ1Ihxa"));
        }
    }
    public void ShowSmallBanner()
    {
        // Requires a prior RequestShowSmallBanner call, because bannerView is null until then.
        bannerView.Show();
    }

    public void ShowRewardBasedVideo()
    {
        // Succeeds only after a load started by RequestRewardBasedVideo has completed.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            print(EncryptManager.getInstance().decode("G1E7JhoQaVYtNA0QaUIlIw0baVUoZwEHaVojM0gGLFUoPkgNLEBi"));
        }
    }
    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRCFAAKAkQLFBsIh4RJ0BsNQ0XLF06Igxa"));
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // args.Message carries the SDK's failure reason and is appended to the printed text.
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRD1UlKw0QHVseIgsRIEIpBgxULEIpKRxUO1EvIgECLFBsMAEAIRQhIhsHKFMpfUg=") + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRCFADNw0aLFBsIh4RJ0BsNQ0XLF06Igw="));
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRCFAPKwcHIForZw0CLFo4ZxoRKlElMQ0Q"));
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRCFAPKwcHLFBsIh4RJ0BsNQ0XLF06Igw="));
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRCFAAIg4ACEQ8KwEXKEAlKAZULEIpKRxUO1EvIgECLFA="));
    }
    #endregion


    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRAFo4IhoHPV04LgkYBVstIw0QaVE6IgYAaUYpJA0dP1EoaQ=="));
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // After a failure interstitial stays unloaded, and ShowBigBanner keeps printing until a
        // later RequestShowBigBanner succeeds.
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRAFo4IhoHPV04LgkYD1UlKw0QHVsAKAkQaVE6IgYAaUYpJA0dP1EoZx8dPVxsKg0HOlUrIlJU") + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRAFo4IhoHPV04LgkYBkQpKQ0QaVE6IgYAaUYpJA0dP1Eo"));
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRAFo4IhoHPV04LgkYClgjNAEaLhQpMQ0aPRQ+IgsRIEIpIw=="));
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRAFo4IhoHPV04LgkYClgjNA0QaVE6IgYAaUYpJA0dP1Eo"));
        // Requests the replacement as soon as the ad closes, so the next ShowBigBanner has a
        // loaded interstitial.
        RequestShowBigBanner();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRAFo4IhoHPV04LgkYBVEqMykEOVglJAkAIFsiZw0CLFo4ZxoRKlElMQ0Q"));
    }

    #endregion
    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRG1E7JhoQC1U/IgwiIFApKCQbKFApI0gRP1EiM0gGLFcpLh4RLRo="));
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // The failure reason is appended to the log. No retry is started here.
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRG1E7JhoQC1U/IgwiIFApKC4VIFgpIzwbBVstI0gRP1EiM0gGLFcpLh4RLRQ7LhwcaVkpNBsVLlF2Zw==") + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRG1E7JhoQC1U/IgwiIFApKCcELFopI0gRP1EiM0gGLFcpLh4RLQ=="));
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRG1E7JhoQC1U/IgwiIFApKDsAKEY4IgxULEIpKRxUO1EvIgECLFA="));
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Closing does not reload the rewarded video, so RequestRewardBasedVideo must be called
        // again before the next show.
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRG1E7JhoQC1U/IgwiIFApKCsYJkcpI0gRP1EiM0gGLFcpLh4RLQ=="));
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;

        // Type and amount are read from the reward only to be printed. This handler grants nothing
        // in the game.
        double amount = args.Amount;
        MonoBehaviour.print(
            EncryptManager.getInstance().decode("AVUiIwQRG1E7JhoQC1U/IgwiIFApKDoRPlU+Iw0QaVE6IgYAaUYpJA0dP1EoZw4bOxQ=") + amount.ToString() + EncryptManager.getInstance().decode("aQ==") + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        // Only logs that the user is leaving the app for the ad.
        MonoBehaviour.print(EncryptManager.getInstance().decode("AVUiIwQRG1E7JhoQC1U/IgwiIFApKCQRL0ANNxgYIFctMwEbJxQpMQ0aPRQ+IgsRIEIpIw=="));
    }



    #endregion
}
