/*
 * Keeps one persistent object that links the game to ads, sign-in, analytics, remote settings and
 * an Android plugin. The first instance's Awake activates Play Games, starts a Flurry session,
 * picks the banner size by device type, parses the app version from the plugin and, when a network
 * is reachable, starts two JSON downloads. Start then sets the ad unit IDs, requests a banner and
 * signs the player back in if an earlier sign-in succeeded. Every ad request and show is skipped
 * while the NO_ADS preference is nonzero. Leaderboard and achievement screens asked for while
 * signed out are remembered in flags and opened by the sign-in callback, and each downloaded game
 * list then fetches its images one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GoogleMobileAds.Api;
using System.Collections;
using System;
using SimpleJSON;
using System.Collections.Generic;

public class ThirdParties : MonoBehaviour {

	/// <summary>
	/// Label put in front of the Flurry and analytics login events.
	/// </summary>
	private string LoginTextEvent = "Game Center";

	public GoogleAnalyticsV4 googleAnalytics;


	public static ThirdParties i;

	bool b_fshare;
	bool b_appRequest;
	bool b_reportScore;
	/// <summary>
	/// These flags record an action asked for while signed out. The success callback in
	/// AuthenticatePlayer clears and runs only the first set one, checking achievements,
	/// leaderboard, score and achievements screen in that order.
	/// </summary>
	bool b_leaderBoard;
	bool b_achievements;
	bool b_loadAchievements;
	/// <summary>
	/// Last ID given to ReportAchievements, kept so the report can be sent again after sign-in.
	/// </summary>
	string achievementID;

	bool b_isConnected;

	public struct Friends{
		public string fname;
		public string fid;
		public string picUrl;
		public Texture fpic;
	}
	
	/// <summary>
	/// Last score given to ReportScoreFunc, kept even when signed out so it can be sent after
	/// sign-in.
	/// </summary>
	int score;
	/// <summary>
	/// Static ad objects belong to the kept instance. RequestBanner only builds a banner while
	/// bannerView is null, so only one banner exists at a time.
	/// </summary>
	public static BannerView bannerView;
	public static InterstitialAd interstitial;
	/// <summary>
	/// Set by the loaded event and cleared on close, on leaving the app and by DestroyInterstitial.
	/// While it is true, RequestInterstitial does nothing, so a ready ad is never replaced.
	/// </summary>
	bool b_isInterstitialLoaded;

	string adUnitId_Banner = "unused";
	string adUnitId_Interstitial = "unused";

	string leaderboardID_1;
	string leaderboardID_3;
	string leaderboardID_5;

	string FLURRY_API;


	bool b_isBannerLoaded;
	public string ingame_promo_img = string.Empty;
	public string ingame_promo_link_os6 = string.Empty;
	public string ingame_promo_link_os7 = string.Empty;
	public string ingame_promo_campaign = string.Empty;
	/// <summary>
	/// These are defaults. YoYoPopupData overwrites YoYoActive, isBannerActiveIngame,
	/// isFullscreenAdActive and interstitialFrequency when the feed reports success.
	/// </summary>
	public int YoYoActive = 1;
	public int isBannerActiveIngame = 1;
	public int isBannerActiveOutgame = 1;
	public int isFullscreenAdActive = 1;
	public int interstitialFrequency = 3;

	/// <summary>
	/// Position of the next yoyo image to fetch. GetYoYoGamesImage and SetYoYoGamesPic share it, so
	/// it must not move between the download and the write-back.
	/// </summary>
	public int yoyoImgFetchCount = 0;

	public struct YoYoDataStruct
	{
		public int index;
		public int game_No;
		public string game_Name;
		public string campaign;
		public string game_Image;
		public string game_Link;
		public string game_package_id;
		public Texture image;
	}

	public struct MoreGamesStruct
	{
		public string img_link;
		public string game_name;
		public string game_link;
		public string game_index;
		public string game_no;
		public Texture image;
	}

	bool b_canQuit;

	/// <summary>
	/// 0 for a phone and 1 otherwise, as set by GetDeviceTypeNew. RequestBanner uses it to choose
	/// the banner size.
	/// </summary>
	int deviceType;
	
	public Texture _imgTexture;
	
	/// <summary>
	/// Replaced in Awake by the plugin's version string and compared with newVersion from the feed.
	/// </summary>
	float currentVersion = 1f;
	public float newVersion;
	public bool b_isUpdatePupup;
	public bool b_isNewVersionAvailable;
	AndroidJavaObject testObject;
	AndroidJavaObject  pActivity;
	public Vector3 screenSize;
	
	bool b_isPlayerAuthenticated;

	public bool b_isCampaignInstalled;

	public bool b_IsUpdatePopupShown;

	bool b_isFullScreenLoaded;

	public int totalYoyoGames = 0;
	public int showYoyoCounter = 0;

	public bool b_isReviewShown;
	public int TotalNumberOfGames = 0;

	/// <summary>
	/// Position of the next more-games image. It is shared with SetMoreGamesPic and stops the image
	/// chain once it reaches TotalNumberOfGames.
	/// </summary>
	int imageFetchCount = 0;

	public List<MoreGamesStruct> moreGamesList;

	public List<YoYoDataStruct> yoyoGamesList;
	
	void Awake()
	{

		moreGamesList = new List<MoreGamesStruct> ();

		yoyoGamesList = new List<YoYoDataStruct> ();

		// This runs before the duplicate check, so every instance sets the screen to never sleep.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (i != null)
		{
			Destroy(this.gameObject);
		}
		else
		{		
			i = this;
			DontDestroyOnLoad(this);

			leaderboardID_1 = "YOUR_LEADERBOARD_ID_1";
			leaderboardID_3 = "YOUR_LEADERBOARD_ID_3";
			leaderboardID_5 = "YOUR_LEADERBOARD_ID_5";
			
			FLURRY_API = "YOUR_FLURRY_API_KEY";
			PlayGamesPlatform.Activate();
			FlurryAgent.Instance.onStartSession(FLURRY_API);
			GetDeviceTypeNew();

			// InvariantCulture makes a string such as "1.5" parse with a dot on any device locale.
			// An empty or non-numeric version makes float.Parse throw, which ends Awake before the
			// feed downloads start.
			currentVersion = float.Parse (GetVersion(), System.Globalization.CultureInfo.InvariantCulture);

            // Both feeds are fetched once here, and only when reachability reports a network at
            // startup.
            if (IsInternetAvailable()) {
                StartCoroutine(YoYoPopupData());
                StartCoroutine(GetMoreGamesData());
            }
        }
    }
	
	/// <summary>
	/// The ad unit IDs have to be set before RequestBanner builds the BannerView, so the Init calls
	/// come first.
	/// </summary>
	void Start () {
		Debug.Log ("init Ads is called");
		InitBanner();
		InitInterstitial();
		RequestBanner ();

		Debug.Log ("Authenticated  :  " + Social.localUser.authenticated);
		// Sign-in is only attempted automatically after an earlier success has stored
		// Authenticated as 1.
		if (PlayerPrefs.GetInt ("Authenticated") == 1 && IsInternetAvailable ()) {
			AuthenticatePlayer ();
		}
	}
	
	public static void ShowAlert(string head,string body)
	{
	}
	private void InitInterstitial()
	{
		adUnitId_Interstitial = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	}
	public void RequestInterstitial()
	{
		// A new interstitial is built only when ads are not bought off, none is loaded yet and the
		// remote setting allows full-screen ads.
		if (PlayerPrefs.GetInt ("NO_ADS") == 0 && !b_isInterstitialLoaded && isFullscreenAdActive == 1) {
			if (interstitial != null) {
				// The earlier native ad is released before its reference is replaced.
				interstitial.Destroy ();
			}
			interstitial = new InterstitialAd(adUnitId_Interstitial);
			
			// Called when an ad request has successfully loaded.
			interstitial.AdLoaded += HandleInterstitialLoaded;
			interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
			interstitial.AdOpened += HandleInterstitialOpened;
			interstitial.AdClosing += HandleInterstitialClosing;
			interstitial.AdClosed += HandleInterstitialClosed;
			interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

			interstitial.LoadAd(createAdRequest());
		}

	}
	AdRequest createAdRequest()
	{
		// One request shape serves both banner and interstitial loads, and the registered test
		// devices receive test ads.
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
			.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
			.AddKeyword ("game")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg","9B30FF")
			.Build();
		
		return request;
	}
	
	void GoogleSignOut()
	{
		if (Social.localUser.authenticated) {
		}
	}
	
	/// <summary>
	/// This only shows an ad that has already loaded. It never requests one, so RequestInterstitial
	/// has to run earlier.
	/// </summary>
	public void ShowInterstitial()
	{
		if (PlayerPrefs.GetInt ("NO_ADS") == 0) {
			
			if (interstitial != null) {
				if (interstitial.IsLoaded ()) {
					interstitial.Show ();
				} else {
					Debug.Log ("Interstitial is not ready yet.");
				}
			}
		}
	}

	public void DestroyInterstitial()
	{
		// Nothing happens unless an ad has loaded. The flag is cleared first so a later
		// RequestInterstitial can build a new ad.
		if (interstitial != null && b_isInterstitialLoaded) {
			b_isInterstitialLoaded = false;
			interstitial.Destroy ();
			interstitial = null;
		}
	}
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
		b_isInterstitialLoaded = true;
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
		// Clearing the flag after a close lets the next RequestInterstitial load a fresh ad.
		b_isInterstitialLoaded = false;
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
		b_isInterstitialLoaded = false;
	}
	
	//Banner Ad
	
	
	private void InitBanner()
	{
		adUnitId_Banner = "YOUR_ADMOB_BANNER_UNIT_ID";
	}
		
	public void RequestBanner()
	{
		if (PlayerPrefs.GetInt("NO_ADS") == 0 && bannerView == null)
		{
			Debug.Log("Request Banner is Calledddddddddddddddddd");
			// A phone (deviceType 0) gets a standard banner and any other device a
			// leaderboard-sized one, both placed at the top.
			bannerView = new BannerView(adUnitId_Banner, deviceType == 0 ? AdSize.Banner : AdSize.Leaderboard, AdPosition.Top);
			
			// Called when an ad request has successfully loaded.
			bannerView.AdLoaded += HandleAdLoaded;
			//Called when an ad request failed to load.
			bannerView.AdFailedToLoad += HandleAdFailedToLoad;
			// Called when an ad is clicked.
			bannerView.AdOpened += HandleAdOpened;
			// Called when the user is about to return to the application after clicking on an ad.
			bannerView.AdClosing += HandleAdClosing;
			// Called when the user returned from the app after an ad click.
			bannerView.AdClosed += HandleAdClosed;
			// Called when the ad click caused the user to leave the application.
			bannerView.AdLeftApplication += HandleAdLeftApplication;
			
			bannerView.LoadAd(createAdRequest());
			
		}
	}
	
	public void ShowBanner()
	{
		if (PlayerPrefs.GetInt("NO_ADS") == 0 && bannerView != null)
		{
			bannerView.Show();
		}
	}
	
	public void HideBanner()
	{
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}
	
	public void DestroyBanner()
	{
		if (bannerView != null) {
			Debug.Log ("*********************Banner is Destroyed*******************************");
			b_isBannerLoaded = false;
			bannerView.Destroy ();
			// Setting bannerView to null lets RequestBanner build a new banner later.
			bannerView = null;
		}
	}
	
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.   " + Application.loadedLevelName);
		b_isBannerLoaded = true;
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	
	
	
	public bool IsPlayerAuthenticated()
	{
		// Reports the platform's current sign-in state. b_isPlayerAuthenticated is not consulted.
		bool b_result = false;
		if (Social.localUser.authenticated) {
			b_result = true;
		}

		return b_result;
	}

	public void AuthenticatePlayer()
	{
		// Authenticate is asynchronous, so the pending-action flags are only handled once the
		// callback reports the result.
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					b_isPlayerAuthenticated = true;
					PlayerPrefs.SetInt ("Authenticated", 1);

					FlurryEvents (LoginTextEvent + " Loggend In");
					GA_SocialSite (LoginTextEvent, "Logged In", "https://plus.google.com");
					if (b_achievements) {
						b_achievements = false;
						ReportAchievements (achievementID, "name", 0);
					} else if (b_leaderBoard) {
						b_leaderBoard = false;
						LoadLeaderBoard ();
					} else if (b_reportScore) {
						b_reportScore = false;
						ReportScoreFunc (score, string.Empty);
					} else if (b_loadAchievements) {
						b_loadAchievements = false;
						LoadAchievements ();
					}

				} else {
					Debug.Log ("-------- Encounter some problem while login");
				}
			});
		}
	}
	public void ReportScoreFunc(int a_score, string leaderboardID)
	{
		// The score is stored before the sign-in check, so a call made while signed out still
		// leaves it ready for a retry, which passes an empty leaderboard ID.
		score = a_score;
		if (Social.localUser.authenticated) {
			Social.ReportScore(score, leaderboardID, (bool success) => {
				if (success) {
					Debug.Log("Score Posted successfully    :   " + leaderboardID);
				}
			});
		}
	}
	
	//Load Leader Board
	public void LoadLeaderBoard()
	{
		if (Social.localUser.authenticated) {
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
		} else {
			b_leaderBoard = true;
			AuthenticatePlayer();
		}
	}

	public void ReportAchievements(string a_achievementID, string achievementName, int value)
	{
		achievementID = a_achievementID;
		// A PlayerPrefs key equal to the achievement ID marks it as reported. Once it is 1, later
		// calls send nothing.
		if (Social.localUser.authenticated && PlayerPrefs.GetInt(a_achievementID) == 0) {
			// Progress of 100 unlocks the achievement, and the key is set only when the platform
			// confirms success.
			Social.ReportProgress(achievementID, 100.0f, (bool success) => {
				if (success) {
					PlayerPrefs.SetInt (a_achievementID, 1);

					FlurryEvents ("Achievement Unlocked " + achievementName);

					GA_LogEvents(achievementName, value);
				}
			});
		}
	}

	public void LoadAchievements()
	{
		if (Social.localUser.authenticated) {
			((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
		} else {
			b_loadAchievements = true;
			AuthenticatePlayer();
		}
	}
	
	
	public void FlurryEvents(string events)
	{
		FlurryAgent.Instance.logEvent(events);
	}
	
	void OnApplicationPause(bool pause)
	{
		// Only the pause side is handled here, and a resume (pause false) does nothing.
		if (pause)
		{
			FlurryEndSession();
		}
	}
	
	public void FlurryEndSession()
	{
		FlurryAgent.Instance.onEndSession();
	}
	public void GA_LogEvents(string achievementName, int value)
	{
		googleAnalytics.LogEvent("Achievement","Unlocked", achievementName, value);
	}
	public void GA_LogScreen(string screenName)
	{
		googleAnalytics.LogScreen(screenName);
	}
	
	public void GA_NoAdsPurchase(string TransactionID)
	{
		// Logs the no-ads purchase with a price of 0.99 and a quantity of 1 under the given
		// transaction ID.
		googleAnalytics.LogItem( TransactionID, "No Ads", "com.telretix.stickymania.noads", "LifeTime", 0.99, 1);
	}
	
	public void GA_SocialSite(string siteName, string action, string url)
	{
		googleAnalytics.LogSocial( siteName, action, url);
	}

	void OnDisable()
	{
		GetComponent<ThirdParties>().enabled = true;	// prevent disabling.
	}
	
	void OnApplicationQuit()
	{
	}
	
	IEnumerator GetMoreGamesData()
	{
		// Each entry of the "games" array becomes one list item and raises TotalNumberOfGames,
		// which limits how far the image chain runs.
		WWW _www=new WWW("https://www.telretix.com/0mobile/moregames/ps/moregames.json");
		yield return _www;
		
		if(_www.error!=null) 
		{
			Debug.Log("More data error");
			
		}else if(_www!=null)
		{
			Debug.Log("More Games Data   :  " + _www.text);
			var jd = JSON.Parse(_www.text);
			for(int i=0;i<jd["games"].Count;i++)
			{
				string img_link = jd["games"][i]["game_Image"].Value;
				string game_name = jd["games"][i]["game_Name"].Value;
				string game_link = jd["games"][i]["game_Link"].Value;
				string game_index = jd["games"][i]["index"].Value;
				string game_no = jd["games"][i]["game_No"].Value;


				TotalNumberOfGames++;
				moreGamesList.Add(new MoreGamesStruct()
				                  {
					img_link = img_link,
					game_name = game_name,
					game_link = game_link,
					game_index = game_index,
					game_no = game_no
				});
			}

			// The image chain starts only after the whole list is built.
			StartCoroutine(GetMoreGamesImage());
		}
	}


	IEnumerator GetMoreGamesImage()
	{
		// One image is downloaded per coroutine, and each finished coroutine starts the next. A
		// failed download leaves that entry without a texture, and the chain moves on.
		WWW _www=new WWW(moreGamesList[imageFetchCount].img_link);
		yield return _www;
		if(_www.error!=null)
		{
			Debug.Log("Error while fetching more games image");
			
		}
		else if(_www!=null)
		{

			// List items are structs, and the list indexer returns a copy, so the fields are read
			// out and the whole element is rebuilt with the texture.
			string img_link = moreGamesList[imageFetchCount].img_link;
			string game_name = moreGamesList[imageFetchCount].game_name;
			string game_link = moreGamesList[imageFetchCount].game_link;
			string game_index = moreGamesList[imageFetchCount].game_index;
			string game_no = moreGamesList[imageFetchCount].game_no;
			Texture imgTexture = _www.texture;

			SetMoreGamesPic(img_link,
			                game_name,
			                game_link,
			                game_index,
			                game_no,
			                imgTexture);
		}

		imageFetchCount++;
		
		if(imageFetchCount < TotalNumberOfGames){
			StartCoroutine(GetMoreGamesImage());
		}
	}

	void SetMoreGamesPic(string img_link, string game_name, string game_link, string game_index, string game_no, Texture texture)
	{
		Debug.Log ("imageFetchCount   :  " + imageFetchCount);
		moreGamesList [imageFetchCount] = new MoreGamesStruct ()
		{
			img_link = img_link,
			game_name = game_name,
			game_link = game_link,
			game_index = game_index,
			game_no = game_no,
			image = texture
		};

		// The grid is rebuilt after every image, but only while the intro scene is loaded.
		if (Application.loadedLevelName == "IntroScene") {
			MoreGamesData._obj.InitGrid();
			MoreGamesData._obj.SetMoreGamesImage ();
		} 
	}

	IEnumerator YoYoPopupData()
	{
		WWW _www=new WWW("https://www.telretix.com/0mobile/dynamic/kidscricket/android_kidscricket.json");
		yield return _www;
		
		if(_www.error!=null) 
		{
			Debug.Log("yoyo data error");
			
		}else if(_www!=null)
		{
			Debug.Log("Yoyo Data   :  " + _www.text);
			var jd = JSON.Parse(_www.text);
			// Nothing is applied or fetched unless the feed's result.success is true.
			if(jd["result"]["success"].AsBool)
			{
				interstitialFrequency = jd["result"]["interstitial_freq"].AsInt;
				newVersion = jd["result"]["cur_ver"].AsFloat; 
				YoYoActive = jd["result"]["isYoyoActive"].AsInt;
				isBannerActiveIngame = jd["result"]["isBannerActiveIngame"].AsInt;
				isFullscreenAdActive =jd["result"]["isFullscreenAdActive"].AsInt;
				
				for(int i=0;i<jd["result"]["games"].Count;i++)
				{
					string game_package_id  = (string)jd["result"]["games"][i]["game_package_id"];
					totalYoyoGames++;
					int index=jd["result"]["games"][i]["index"].AsInt;
					int game_No=jd["result"]["games"][i]["game_No"].AsInt;
					string game_Name=jd["result"]["games"][i]["game_Name"].Value;
					string campaign=jd["result"]["games"][i]["campaign"].Value;
					string game_Image=jd["result"]["games"][i]["game_Image"].Value;
					string game_Link=jd["result"]["games"][i]["game_Link"].Value;
					
					yoyoGamesList.Add(new YoYoDataStruct()
					                  {
						index=index,
						game_No=game_No,
						game_Name=game_Name,
						campaign=campaign,
						game_Image=game_Image,
						game_Link=game_Link
					});
				}

				// The update flag is set only when the feed version is higher, for example 1.3
				// against an installed 1.2.
				if(newVersion > currentVersion)
				{
					b_isNewVersionAvailable = true;
				}
				StartCoroutine(GetYoYoGamesImage());
				
			}
		}
		
	}
	
	
	

	IEnumerator GetYoYoGamesImage()
	{
		// Same one-at-a-time chain as the more-games images, limited by totalYoyoGames.
		WWW _www=new WWW(yoyoGamesList[yoyoImgFetchCount].game_Image);
		yield return _www;
		if(_www.error!=null)
		{
			Debug.Log("errror while fetching yoyo image");
			
		}
		else if(_www!=null)
		{
			int index = yoyoGamesList[yoyoImgFetchCount].index;
			int game_No = yoyoGamesList[yoyoImgFetchCount].game_No;
			string game_Name = yoyoGamesList[yoyoImgFetchCount].game_Name;
			string campaign = yoyoGamesList[yoyoImgFetchCount].campaign;
			string game_Image = yoyoGamesList[yoyoImgFetchCount].game_Image;
			string game_Link = yoyoGamesList[yoyoImgFetchCount].game_Link;
			Texture image = _www.texture;
			
			SetYoYoGamesPic(index,
			                game_No,
			                game_Name,
			                campaign ,
			                game_Image,
			                game_Link,
			                image);
		}

		yoyoImgFetchCount++;
  		
		if(yoyoImgFetchCount < totalYoyoGames){
			StartCoroutine(GetYoYoGamesImage());
		}
	}
	
	void SetYoYoGamesPic(int index, int game_No, string game_Name, string campaign, string game_Image, string game_Link, Texture image)
	{
		// Writes at yoyoImgFetchCount, which the caller raises only after this returns.
		yoyoGamesList[yoyoImgFetchCount] = new YoYoDataStruct()
		{
			index=index,
			game_No=game_No,
			game_Name=game_Name,
			campaign=campaign,
			game_Image=game_Image,
			game_Link=game_Link,
			image=image
		};
	}


	private void GetDeviceTypeNew()
	{
		// deviceType is 0 when utilMy.isPhone returns true for the screen width, height and dpi,
		// and 1 otherwise.
		if(utilMy.isPhone(Screen.width,Screen.height, Screen.dpi))
		{
			deviceType = 0;
		}
		else
		{
			deviceType = 1;
		}
		
		Debug.Log("=== PHONE === "+deviceType);
		
	}
	
	public bool IsInternetAvailable()
	{
		// Both carrier data and local network count as connected. The result is also cached in
		// b_isConnected.
		switch(Application.internetReachability)
		{
		case NetworkReachability.NotReachable:
		{
			b_isConnected = false;
			break;
		}
		case NetworkReachability.ReachableViaCarrierDataNetwork:
		{
			b_isConnected = true;
			break;
		}
		case NetworkReachability.ReachableViaLocalAreaNetwork:
		{
			b_isConnected = true;
			break;
		}
		}
		
		return b_isConnected;
	}
	
	
	
	public void CancelToastMessage(){
		if (testObject == null)
		{
			
			// Each plugin helper fetches the current activity and then calls a static method on
			// the plugin class.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{ 
				pActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
				
				using (AndroidJavaClass testPlugin = new AndroidJavaClass("com.example.unityplugin.MainActivity"))
				{
					if(testPlugin != null)
					{
						testPlugin.CallStatic("CanceToastMessage");
					}
				}
			}
		}
	}
	
	
	public void ShowToastMessage(string msg){
		if (testObject == null)
		{
			
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{ 
				pActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
				
				using (AndroidJavaClass testPlugin = new AndroidJavaClass("com.example.unityplugin.MainActivity"))
				{
					if(testPlugin != null)
					{
						// A visible toast is cancelled first, so the new message replaces it.
						CancelToastMessage();
						testPlugin.CallStatic("GetToastMessage", msg);
					}
				}
			}
		}
	}
	
	public string GetKeyHash(){
		string str = string.Empty;
		if (testObject == null)
		{
			
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{ 
				pActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
				
				using (AndroidJavaClass testPlugin = new AndroidJavaClass("com.example.unityplugin.MainActivity"))
				{
					if(testPlugin != null)
					{
						// Returns an empty string when the guarded block does not run.
						str=testPlugin.CallStatic<string>("GetKeyHash");
					}
				}
			}
		}
		return str;
	}
	
	public bool GetPackageInfo(string pkg){
		bool isAvail = false;
		if (testObject == null)
		{
			
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{ 
				pActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
				
				using (AndroidJavaClass testPlugin = new AndroidJavaClass("com.example.unityplugin.MainActivity"))
				{
					if(testPlugin != null)
					{
						// Returns the plugin's isSystemPackage answer for pkg, and false when the
						// guarded block does not run.
						isAvail = testPlugin.CallStatic<bool>("isSystemPackage",pkg);
					}
				}
			}
		}
		return isAvail;
	}
	public string GetVersion(){
		string str = string.Empty;
		if (testObject == null)
		{
			
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{ 
				pActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
				
				using (AndroidJavaClass testPlugin = new AndroidJavaClass("com.example.unityplugin.MainActivity"))
				{
					if(testPlugin != null)
					{
						// Awake parses this string as a float, so it has to be a plain number.
						str=testPlugin.CallStatic<string>("GetAppVersion");
					}
				}
			}
		}
		return str;
	}
}
