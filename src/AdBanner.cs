/*
 * Keeps one persistent ad object that every scene reaches through the static current field, and
 * serves AdMob banners, interstitials and rewarded videos, with Unity Ads as a fallback. Awake
 * registers the instance and keeps it across scene loads. Start initializes Unity Ads and
 * subscribes handlers on the shared rewarded-video object. ShowBanner builds the banner on first
 * use, but CreateInterstitial must run before ShowInterstital and RequestRewardBasedVideo before
 * ShowRewardBasedVideo can find an ad ready. Every request is built by createAdRequest, and the
 * handlers only log, except that the banner load handler sets is_BannerAdded.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdBanner : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it is usable only after the ads prefab instance has woken; other scripts
	/// reach the ads through this field.
	/// </summary>
	public	static	AdBanner	current;

    /// <summary>
    /// Set to true by the banner load event and never cleared in this class.
    /// </summary>
    public  bool                is_BannerAdded;

    public  string              Banner_ID;
    public  string              Interstitial_ID;
    public  string              Video_Ad_ID;
	/// <summary>
	/// Stays null until ShowBanner or RequestBanner runs; each RequestBanner call replaces it with
	/// a new view.
	/// </summary>
	public	BannerView			bannerView;

    private InterstitialAd      interstitial;
    /// <summary>
    /// Holds the library's single RewardBasedVideoAd.Instance, so the handlers attached in Start
    /// live on that one global object.
    /// </summary>
    private RewardBasedVideoAd  rewardBasedVideo;

	public	string	UnityAdId;

	void    Awake()
	{
		// Instantiated once, on the first home visit; kept so that every scene reaches it.
		current	=	this;
		DontDestroyOnLoad( gameObject );
	}

	void    Start()
	{
		// Test mode is off; Unity Ads serves the fallback in ShowInterstital and ShowUnityAds.
		UnityEngine.Advertisements.Advertisement.Initialize( UnityAdId , false );

		rewardBasedVideo                    =   RewardBasedVideoAd.Instance;

        // Subscribed once here; loading happens later in RequestRewardBasedVideo, and results
        // arrive through these handlers.
        rewardBasedVideo.OnAdLoaded         +=  HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad   +=  HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening        +=  HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted        +=  HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded       +=  HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed         +=  HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication +=  HandleRewardBasedVideoLeftApplication;
	}


    public  void    RequestBanner()
    {
        // The handlers are attached before LoadAd so that no load event can be missed.
        bannerView = new BannerView( Banner_ID , AdSize.SmartBanner , AdPosition.Bottom );

        bannerView.OnAdLoaded       +=  HandleAdLoaded;
        bannerView.OnAdFailedToLoad +=  HandleAdFailedToLoad;
        bannerView.OnAdOpening      +=  HandleAdOpened;
        bannerView.OnAdClosed       +=  HandleAdClosed;
        bannerView.OnAdLeavingApplication   +=  HandleAdLeftApplication;

        bannerView.LoadAd( createAdRequest() );
    }

	/// <summary>
	/// Builds the banner on first use, then shows it whether or not its load has finished yet.
	/// </summary>
	public  void    ShowBanner()
	{
		if( bannerView == null )
			RequestBanner();

		bannerView.Show();
	}

    /// <summary>
    /// Hides the view but keeps it, so the next ShowBanner reuses it without a new request.
    /// </summary>
    public  void    HideBanner()
    {
        bannerView.Hide();
    }

    /// <summary>
    /// Each call builds and loads a new interstitial that replaces the previous one; HomeManager
    /// calls this on every home visit.
    /// </summary>
    public void CreateInterstitial()
    {
        interstitial = new InterstitialAd( Interstitial_ID );


        interstitial.OnAdLoaded             +=  HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad       +=  HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening            +=  HandleInterstitialOpened;
        interstitial.OnAdClosed             +=  HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication +=  HandleInterstitialLeftApplication;

        interstitial.LoadAd( createAdRequest() );
    }


    public void RequestRewardBasedVideo()
    {
        // Loads into the shared rewarded-video object under Video_Ad_ID; callers can poll
        // VideoLoaded to see when it is ready.
        rewardBasedVideo.LoadAd( createAdRequest() , Video_Ad_ID );
    }

    public  AdRequest   createAdRequest()
    {
        // Every format uses the same request, with the keyword Game and the child-directed
        // treatment tag.
        return  new AdRequest.Builder().AddKeyword("Game")
                                        .TagForChildDirectedTreatment(true)
                                        .Build();
    }


    public void ShowInterstital()
    {
        // If the AdMob interstitial has not finished loading, a Unity Ads ad is shown in its
        // place.
        if( interstitial.IsLoaded() )
        {
            interstitial.Show();
        }
        else
        {
			UnityEngine.Advertisements.Advertisement.Show();

			print(  "Interstitial is not ready yet." );
        }
    }

	public	void    ShowUnityAds()
	{
		UnityEngine.Advertisements.Advertisement.Show();
	}

    public void ShowRewardBasedVideo()
    {
        // Shows nothing when no video is loaded, so callers should check VideoLoaded first.
        if( rewardBasedVideo.IsLoaded() )
        {
            rewardBasedVideo.Show();
        }
        else
        {
			print( "Reward based video ad is not ready yet." );
        }
    }

    public  bool    VideoLoaded()
    {
        return rewardBasedVideo.IsLoaded();
    }

    #region Banner callback handlers

    public  void    HandleAdLoaded( object sender , EventArgs args )
    {        
        // This is the only handler that changes state.
        is_BannerAdded  =   true;

        print( "HandleAdLoaded event received." );
    }

	public	void    HandleAdFailedToLoad( object sender , AdFailedToLoadEventArgs args )
	{
		print( "HandleFailedToReceiveAd event received with message: " + args.Message );
	}

	public	void    HandleAdOpened( object sender , EventArgs args )
	{
		print( "HandleAdOpened event received" );
	}

	void    HandleAdClosing( object sender , EventArgs args )
	{
		print( "HandleAdClosing event received" );
	}

    public  void    HandleAdClosed( object sender , EventArgs args )
    {
        print( "HandleAdClosed event received" );
    }

	public	void    HandleAdLeftApplication( object sender , EventArgs args )
	{
		print( "HandleAdLeftApplication event received" );
	}

    #endregion

    #region Interstitial callback handlers

	public	void    HandleInterstitialLoaded( object sender , EventArgs args )
	{
		print( "HandleInterstitialLoaded event received." );
	}

	public	void    HandleInterstitialFailedToLoad( object sender , AdFailedToLoadEventArgs args )
	{
		print( "HandleInterstitialFailedToLoad event received with message: " + args.Message );
	}

	public	void    HandleInterstitialOpened( object sender , EventArgs args )
	{
		print( "HandleInterstitialOpened event received" );
	}

	void    HandleInterstitialClosing( object sender , EventArgs args )
	{
		print( "HandleInterstitialClosing event received" );
	}

	public	void    HandleInterstitialClosed( object sender , EventArgs args )
	{
		print( "HandleInterstitialClosed event received" );
	}

	public	void    HandleInterstitialLeftApplication( object sender , EventArgs args )
	{
		print( "HandleInterstitialLeftApplication event received" );
	}

    #endregion

    #region RewardBasedVideo callback handlers

	public	void    HandleRewardBasedVideoLoaded( object sender , EventArgs args )
	{
		print( "HandleRewardBasedVideoLoaded event received." );
	}

	public	void    HandleRewardBasedVideoFailedToLoad( object sender , AdFailedToLoadEventArgs args )
	{
		print( "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message );
	}

	public	void    HandleRewardBasedVideoOpened( object sender , EventArgs args )
	{
		print( "HandleRewardBasedVideoOpened event received" );
	}

	public	void    HandleRewardBasedVideoStarted( object sender , EventArgs args )
	{
		print( "HandleRewardBasedVideoStarted event received" );
	}

	public	void    HandleRewardBasedVideoClosed( object sender , EventArgs args )
	{
		print( "HandleRewardBasedVideoClosed event received" );
	}

	/// <summary>
	/// Logs the Amount and Type fields of the Reward.
	/// </summary>
	public	void    HandleRewardBasedVideoRewarded( object sender , Reward args )
	{
		print( "HandleRewardBasedVideoRewarded event received for " + args.Amount + " " + args.Type );
	}

	public	void    HandleRewardBasedVideoLeftApplication( object sender , EventArgs args )
	{
		print( "HandleRewardBasedVideoLeftApplication event received" );
	}

	#endregion
}
