/*
 * Holds the AdMob banner and interstitial ads as a singleton that survives scene loads, then loads
 * scene 1 after three seconds. Start creates the banner and one interstitial per configured id.
 * Other scripts use instance to show, hide or reload those ads. Every load goes through
 * createAdRequest, which in test mode registers this Android device by the uppercase MD5 of its
 * android_id. Game time stays frozen while an interstitial is open.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using System.Text;

public class AdsManager : MonoBehaviour
{
	public static AdsManager instance;
	[HideInInspector]
	public BannerView bannerView; 
	[HideInInspector]
	public InterstitialAd[] interstitials;
	public string Banner_Id;
	public string[] Interstitial_Ids;
	public bool test_mode;
	void Awake()
	{
		// Set in Awake so it exists before any Start; DontDestroyOnLoad keeps this object, and so
		// instance, alive after loadlevel switches scenes.
		instance = this;
		DontDestroyOnLoad (gameObject);
	}
	void Start ()
	{
		requestBanner ();
		for(int i=0; i < Interstitial_Ids.Length; i++) 
		{
			requestInterstitial(i);
		}
		Invoke ("loadlevel", 3f);
	}
	void loadlevel()
	{
		SceneManager.LoadScene (1);
	}
	void requestBanner()
	{
		// The interstitial array is sized here, which is why Start must call requestBanner before
		// the requestInterstitial loop indexes into it.
		interstitials = new InterstitialAd[Interstitial_Ids.Length];
		if(bannerView==null)
		{
			bannerView = new BannerView(Banner_Id, AdSize.SmartBanner, AdPosition.Bottom);
		}
		loadBanner ();
	}
	void loadBanner()
	{
		if(bannerView!=null)
		{
			bannerView.LoadAd(createAdRequest());
		}
	}
	public void showBanner()
	{
		if(bannerView!=null)
		{
			bannerView.Show ();
		}
	}
	public void hideBanner()
	{
		if(bannerView!=null)
		{
			bannerView.Hide ();
		}
	}
	

	/***********************************************************************
					Interstitial Ads Code
	***********************************************************************/
	void requestInterstitial(int index)
	{
		if(interstitials[index]==null)
		{
			interstitials [index] = new InterstitialAd(Interstitial_Ids[index]);
			interstitials[index].AdOpened += HandleInterstitialOpened;
			interstitials[index].AdClosed += HandleInterstitialClosed;
		}
		loadInterstitial (index);
	}
	public void loadInterstitial(int index)
	{
		// Skips the request when an ad is already loaded, so callers can use this freely to
		// preload.
		if(interstitials[index]!=null && !interstitials[index].IsLoaded())
		{
			interstitials[index].LoadAd(createAdRequest());
		}
	}
	public void showInterstitial(int index)
	{
		if(interstitials[index]!=null && interstitials[index].IsLoaded())
		{
			interstitials[index].Show();
		}
	}
	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		// Freezes scaled time while the ad covers the screen; HandleInterstitialClosed always sets
		// the scale back to 1.
		Time.timeScale = 0;
	}
	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		Time.timeScale = 1;
	}
	private AdRequest createAdRequest()
	{
		string AndroidMd5ID = test_mode?GetAndroidAdMobID ():string.Empty;
		return new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator).AddTestDevice(AndroidMd5ID).Build();
	}
	private string GetAndroidAdMobID()
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaObject secure = new AndroidJavaObject("android.provider.Settings$Secure");
		string android_id = secure.CallStatic<string>("getString", contentResolver, "android_id");
		return Md5Sum(android_id).ToUpper();
	}
	private string Md5Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// hash bytes
		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		// Convert the hash bytes to a string (base 16)
		string hashString = "";
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte becomes two lowercase hex digits, e.g. 10 gives "a", padded to "0a", so
			// the 16-byte digest yields 32 characters.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		return hashString.PadLeft(32, '0');
	}
}   
