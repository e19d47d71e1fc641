using UnityEngine;
using System.Collections;
// GOOGLE
using GoogleMobileAds;
using GoogleMobileAds.Api;


/// <summary>
/// Ads load only when adsEnabled and the level is not MainMenu. Only the Dark and Light levels
/// create a banner.
/// </summary>
public class ADS : MonoBehaviour 
{

	// VARIABLES (advertising):
	private InterstitialAd interstitial;
	private BannerView bannerView;
	private string levelName;

	// how many times we want to repeat
	private int intAttempt = 100;
	/// <summary>
	/// Each failed load decrements its counter and retries after 10 seconds while the counter stays
	/// above zero, so 100 gives at most 100 load attempts. Successful loads never reset the
	/// counters.
	/// </summary>
	private int bannerAttempt = 100;

	private AdRequest request;
	private AdRequest intRequest;

	// showing banner
	public GameState gameState;
	/// <summary>
	/// Starts true. gameState.bannerShow is set to this value each time it is assigned.
	/// </summary>
	private bool showBanner = true;
	
	// debugging
	private string errBanner = string.Empty;

	// bool for destroying ads - # lag prevention #
		// check when creating
		// check when destroing (other things are throwing exceptions)
	private bool bannerCreated;
	/// <summary>
	/// These flags let DestroyAllAds and ShowInt skip ads that were never created or were already
	/// destroyed after a failure, close or leave.
	/// </summary>
	private bool intCreated;

	// tag for the game version
	public bool adsEnabled;


	// Use for initialization
	private void Start () 
	{

		// get level name
		levelName = Application.loadedLevelName;

		if(adsEnabled)
		{


			// load only for levels #
			if(levelName != "MainMenu")
			{

				// load ad
				LoadBanner();
				LoadInterstitial();
			}
			

			// manage visibility
			gameState.bannerShow = showBanner;
		
		}
	}


	// ### SHOW Intertstitial ###
	public void ShowInter()
	{

		// check if we have add to show
		if(adsEnabled)
		{
			if(interstitial.IsLoaded())
			{
				interstitial.Show();
			}
		}

	}

	
	// ### Destroy All Ads ###
	public void DestroyAllAds()
	{
		
		if(adsEnabled)
		{
			if(bannerCreated)
			{
				// destroy the banner
				bannerView.Destroy();
			}
			if(intCreated)
			{
				// destroy int
				interstitial.Destroy();
			}
		}

	}



	// ### BANNER START ###

	// create banner
	private void LoadBanner () 
	{	
		
		if(adsEnabled)
		{
			
			
			// Create a smart banner
			if(levelName == "Dark")
			{
				// for dark name
				bannerView = new BannerView(_GLOBAL.ads[0], 
                                                 AdSize.SmartBanner,
				                                 AdPosition.Bottom);
				
				// store status
				bannerCreated = true;
				
				// Create an empty ad request.
				request = new AdRequest.Builder().Build();
				
				// Register for ad events.
				bannerView.AdFailedToLoad += HandleAdFailedToLoad;
				bannerView.AdLoaded += HandleAdLoaded;
	            	
				// Load a banner ad.
				bannerView.LoadAd(request); 

			}
			else if(levelName == "Light")
			{
				// for light
				bannerView = new BannerView(_GLOBAL.ads[1], 
                                                 AdSize.SmartBanner,
				                                 AdPosition.Bottom);
				
				// store status
				bannerCreated = true;
				
				// Create an empty ad request.
				request = new AdRequest.Builder().AddExtra("color_bg", "65a8be").
	                                                                            AddExtra("color_border", "65a8be").
	                                                                             Build();

				// Register for ad events.
				bannerView.AdFailedToLoad += HandleAdFailedToLoad;
				bannerView.AdLoaded += HandleAdLoaded;
	            	
				// Load a banner ad.
				bannerView.LoadAd(request); 
			}


		}
	}
	
	// yield for time and load banner
	IEnumerator YieldLoadBanner(float time)
	{
		// wait for x seconds
		yield return new WaitForSeconds(time); 
		
		// then load banner
		LoadBanner();
	}

	// ### Load interstitial ###
	private void LoadInterstitial()
	{
		if(adsEnabled)
		{
			
			// create interstitial (normal and video)
			interstitial = new InterstitialAd(_GLOBAL.ads[2]); // int darkness
			
			// store status
			intCreated = true;
			
			// registering events
			interstitial.AdFailedToLoad += HandleIntFailedToLoad;
			interstitial.AdLoaded += HandleIntLoaded;
			// Closing destroys the ad and loads a new one at once, without using up a retry.
			interstitial.AdClosed += HandleIntClosed;
			// Leaving the app destroys the interstitial without loading a new one.
			interstitial.AdLeftApplication += HandleIntLeft;
			
			// build request
			intRequest = new AdRequest.Builder().Build();
			
			// load the ad
			interstitial.LoadAd(intRequest); 
			
		}
	}
	
	
	// yield for time and load interstitial
	IEnumerator YieldLoadInt(float time)
	{
		// wait for x seconds
		yield return new WaitForSeconds(time); 
		
		// then load interstitial
		LoadInterstitial();
	}
	
	
	
	// ### Handle banner events ###
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		
		if(adsEnabled)
		{
			// try agian after destroying
			bannerView.Destroy();
				
			// show
			gameState.bannerShow = showBanner;

			// store status
			bannerCreated = false;

			// repeat
			bannerAttempt--;
				
			// debugging
			errBanner = args.Message;
				
			// repeat
			if(bannerAttempt > 0)
			{
				// yield function, we cant have infinite for #
				StartCoroutine(YieldLoadBanner(10.0f)); 
			}
		}
	}

	/// <summary>
	/// Only this handler sets errBanner to "Loaded", and ShowBanner and HideBanner treat that string
	/// as the loaded flag. A later failure overwrites it with the error message.
	/// </summary>
	public void HandleAdLoaded(object sender, System.EventArgs args) 
	{
		if(adsEnabled)
		{
			// say that it is working
			errBanner = "Loaded";

			// hide banner if it was turned off
			if(!showBanner)
			{
				// Applies a HideBanner call made before the banner finished loading.
				bannerView.Hide();
			}
		}
	}


	// ### Handle interstitial events ###
	public void HandleIntFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		if(adsEnabled)
		{
			// destroy object
			interstitial.Destroy();

			// store status
			intCreated = false;
			
			// repeat
			intAttempt--;
		
			
			if(intAttempt > 0)
			{
				// yield function, we cant have infinite for #
				StartCoroutine(YieldLoadInt(10.0f));
			}
		}
	}

	 public void HandleIntLoaded(object sender, System.EventArgs args) 
	{
		// nothing
	}
	
	public void HandleIntClosed(object sender, System.EventArgs args) 
	{
		if(adsEnabled)
		{
			// destroy object
			interstitial.Destroy();

			// store status
			intCreated = false;

			// load new ad
			LoadInterstitial();
		}
	}
	 
	public void HandleIntLeft(object sender, System.EventArgs args) 
	{
		if(adsEnabled)
		{
			// destroy object
			interstitial.Destroy();

			// store status
			intCreated = false;
		}
	}
	
	// ### PULBIC FUNCTIONS ###
	public bool ShowBanner()
	{
		if(adsEnabled)
		{
			// check if it was loaded
			if(errBanner == "Loaded")
			{
				// show
				bannerView.Show();

				// 4 next levels
				showBanner = true;
				gameState.bannerShow = showBanner;
				
				// show
				return true;
				
			}
			else
			{
				// dont show
				showBanner = true;
				// The choice is kept even when the banner has not loaded, so HandleAdLoaded can
				// apply it later.
				gameState.bannerShow = showBanner;
				
				// dont show
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	
	public bool HideBanner()
	{
		if(adsEnabled)
		{
			// check if it was loaded
			if(errBanner == "Loaded")
			{
				// hide
				bannerView.Hide();
				
				// 4 next levels
				showBanner = false; 
				gameState.bannerShow = showBanner;
				
				// hide
				return true;
			}
			else
			{
				// dont hide
				showBanner = false; 
				// Stored before load so HandleAdLoaded hides the banner once it arrives.
				gameState.bannerShow = showBanner;
				
				// dont hide
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	
	public bool ShowInt()
	{
		if(adsEnabled)
		{
			// check if it was loaded
			if(intCreated && interstitial.IsLoaded())
			{
				// show
				interstitial.Show();
				
				// show
				return true;
			}
			else
			{
				// dont show
				return false;
			}
		}
		else
		{
			return false;
		}
	}


}
