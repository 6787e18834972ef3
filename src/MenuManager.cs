/*
 * Runs the menu screens and the app's start-up services: ads, store purchases, play sign-in,
 * screen recording and Facebook. Services are set up once per process through the static firstTime
 * flag, while every Awake (for example after Reload loads the scene again) rebuilds the screen
 * table from its children. Ad state combines a purchased flag, a play count and a 24-hour
 * temporary disable whose start time is saved through EncryptedPlayerPrefs. Update shows or hides
 * the shared banner from that state and whether the game is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ScoreAchievement
{
	public int score;
	public string id;
}

public class MenuManager : BaseClass
{
	public static MenuManager instance;
	public static bool autoStart;
	
	public bool premium;

	public string gameName;
	public string gameNamePremium;

	public string iOSLeaderboard;
	public string iOSLeaderboardPremium;
	public string iOSAppId;
	public string iOSAppIdPremium;
	public string iOSUnityAds;
	public string[] iOSProducts;
	public string iOSHashtagsTwitter;
	public string iosHashtagsFacebook;
	public ScoreAchievement[] iOSScoreAchievements;

	public string droidLeaderboard;
	public string droidAppId;
	public string droidUnityAds;
	public string droidAdMob;
	public string[] droidProducts;
	public string droidHashtagsTwitter;
	public string droidHashtagsFacebook;
	public ScoreAchievement[] droidScoreAchievements;
	
	public Texture2D iOSShareTexture;
	public Texture2D droidShareTexture;


#region Login and Ads stuff
	static GoogleMobileAdBanner banner;

	static void PlayerConnected(CEvent e)
	{
		PlayerPrefs.SetInt("use_play", 1);
	}

	public static bool firstTime = true;

	/// <summary>
	/// -1 marks "not yet loaded"; the first read loads the stored count and the setter writes and
	/// saves at once.
	/// </summary>
	static int _totalPlays = -1;
	public static int totalPlays
	{
		get
		{
			if(_totalPlays == -1)
				_totalPlays = EncryptedPlayerPrefs.GetInt("total_plays", 0);
			
			return _totalPlays;
		}
		set
		{
			_totalPlays = value;
			EncryptedPlayerPrefs.SetInt("total_plays", value);
			PlayerPrefs.Save();
		}
	}

	static bool _adsDisabled;
	public static bool adsDisabledReal
	{
		get
		{
			return _adsDisabled;
		}
	}

	static System.DateTime disabledTime;
	public static bool adsDisabled
	{
		get
		{
			// Ads count as off if removed by purchase, if fewer than 5 games have been played, or
			// if less than 86400 seconds have passed since DisableAdsTemp.
			return _adsDisabled || totalPlays < 5 || (System.DateTime.Now - disabledTime).TotalSeconds <= 24 * 60 * 60;
		}
		set
		{
			_adsDisabled = value;
		}
	}

	public void DisableAdsTemp()
	{
		disabledTime = System.DateTime.Now;

		// Saved with the invariant culture so Awake can parse it back the same way on any device
		// locale.
		EncryptedPlayerPrefs.SetString("ads_disabled_temp", disabledTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	static void OnProductPurchased(CEvent e)
	{	
		BillingResult result = e.data as BillingResult;

		// Any successful purchase removes ads, both for this session and in the stored flag read
		// by Awake.
		if(result.isSuccess)
		{
			adsDisabled = true;
			EncryptedPlayerPrefs.SetInt("removed_ads", 1);
		}
	}
#endregion

#region Everyplay Stuff
	public static bool recordingReady;
	public static string thumbnailPath;
	
	public static void OnReadyForRecording(bool enabled) 
	{
		// When recording is not supported, recordingReady keeps its earlier value.
		if(Everyplay.IsSupported()) 
		{
			recordingReady = enabled;
		}
	}

	public static void ThumbnailReadyAtFilePathDelegate(string path)
	{
		thumbnailPath = path;
	}
#endregion
	
	IEnumerator Start()
	{
		// autoStart skips the home screen and starts play after a short delay; it is cleared first
		// so only the next scene load uses it.
		if(autoStart)
		{
			autoStart = false;
			
			yield return new WaitForSeconds(0.3f);
			
			Game.instance.Play();
		}
		else
		{
			yield return new WaitForSeconds(0.75f);
			ShowScreen("Home");
		}
	}

	public Dictionary<string, MenuScreen> screens = new Dictionary<string, MenuScreen>();
	public string currentScreen;
	public string prevScreen;

	public PauseMenu pauseMenu;

	bool bannerVisible;
	public float bannerDelay = 2;

	void Awake()
	{
		EncryptedPlayerPrefs.Init();

		// firstTime is static, so this block runs on the first Awake only, and later scene loads
		// keep the listeners and banner created here.
		if(firstTime)
		{
			// When the stored value is missing or cannot be parsed, the disable time ends up far
			// enough in the past that the 24-hour window does not apply.
			string time = EncryptedPlayerPrefs.GetString("ads_disabled_temp", "09/21/2010 00:00:00");
			if(!System.DateTime.TryParse(time, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out disabledTime))
				disabledTime = System.DateTime.MinValue;

			Everyplay.ReadyForRecording += OnReadyForRecording;
			Everyplay.ThumbnailReadyAtFilePath += ThumbnailReadyAtFilePathDelegate;

			SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_connected", PlayerConnected);

			adsDisabled = EncryptedPlayerPrefs.GetInt("removed_ads", 0) == 1;

			// Sign-in is tried on the very first launch, and afterwards only if a player connected
			// before, which PlayerConnected records.
			if(PlayerPrefs.GetInt("very_first_time", 1) == 1)
			{
				SA_Singleton<GooglePlayConnection>.instance.connect();
				PlayerPrefs.SetInt("very_first_time", 0);
			}
			else if(PlayerPrefs.GetInt("use_play") == 1)
			{
				SA_Singleton<GooglePlayConnection>.instance.connect();
			}
			
			SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
			
			// The banner and ad cache are created only if ads were not bought; the static banner
			// then lives across scene reloads.
			if(!_adsDisabled)
			{
				AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_ANDROID_PUBLISHER_KEY");
				AdBuddizBinding.CacheAds();

				banner = new GoogleMobileAdBanner(droidAdMob);
				bannerVisible = true;
			}

			FB.Init(() => {});

			firstTime = false;
		}

		instance = this;
		
		currentScreen = null;
		
		// Includes inactive children; screens are keyed by GameObject name, so a later duplicate
		// name replaces the earlier one. Each is initialised and hidden until ShowScreen.
		MenuScreen[] screenList = tc.GetComponentsInChildren<MenuScreen>(true);
		
		for(int i = 0; i < screenList.Length; i++)
		{
			screens[screenList[i].name] = screenList[i];
			screenList[i].Init();
			screenList[i].gc.SetActive(false);
		}
	}
	
	public void ShowScreen(string name)
	{
		// The outgoing screen becomes prevScreen, so calling Back twice swaps between the same two
		// screens.
		if(currentScreen != null)
		{
			prevScreen = currentScreen;
			screens[currentScreen].gc.SetActive(false);
		}
		
		currentScreen = name;
		screens[currentScreen].Show();
	}
	
	public void Back()
	{
		ShowScreen(prevScreen);
	}
	
	public void Reload()
	{
		Everyplay.StopRecording();
		Application.LoadLevel("Main");
	}

	IEnumerator CoGameCenter()
	{
		yield return new WaitForSeconds(0.1f);
	}

	public void Update()
	{
		// Holds the banner back for bannerDelay seconds after each scene load.
		if(bannerDelay > 0)
			bannerDelay -= Time.deltaTime;

		if(banner != null)
		{
			// Shows the banner only outside a run, after the delay, once loaded, when ads were not
			// bought and when no temporary disable is active. The play-count rule in adsDisabled
			// is not checked here.
			if(!bannerVisible && !Game.instance.running && bannerDelay <= 0 && banner.IsLoaded && !_adsDisabled)
			{
				if(!((System.DateTime.Now - disabledTime).TotalSeconds <= 24 * 60 * 60))
				{
					bannerVisible = true;
					banner.Show();
				}
			}
			
			if(bannerVisible)
			{
				// Hides it when a run starts, ads are bought or a temporary disable begins;
				// bannerVisible changes only once the banner is loaded.
				if(Game.instance.running || _adsDisabled || (System.DateTime.Now - disabledTime).TotalSeconds <= 24 * 60 * 60)
				{
					if(banner.IsLoaded)
					{
						bannerVisible = false;
						banner.Hide();
					}
				}
			}
		}
	}
}
