/*
 * Runs the login flow: it creates the shared API and profile singletons, keeps itself across scene
 * loads, and offers guest and Facebook sign-in paths. Start caches the Android window's decor
 * view, which the immersive-mode methods act on. SetAutoBots picks the server host, port and API
 * settings from three toggles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace TordeRex
{

public class UserLogin : MonoBehaviour {
	
	public bool IsLoadGameOffline;
    public bool IsCurrentUserIsGuest;
	public static string FreshUser;
	public static string Device_ID;
	public bool IsConnectedToServer;
	public bool IsFBButtonClicked;
	public static UserLogin instance;
	/// <summary>
	/// Values of the Android View system UI visibility flags, combined with bitwise OR before being
	/// passed to setSystemUiVisibility.
	/// </summary>
	private const int SYSTEM_UI_FLAG_IMMERSIVE=0x00000800;
	private const int SYSTEM_UI_FLAG_IMMERSIVE_STICKY=0x00001000;
	private const int SYSTEM_UI_FLAG_HIDE_NAVIGATION=0x00000002;
	private const int SYSTEM_UI_FLAG_FULLSCREEN = 0x00000004;
	private const int SYSTEM_UI_FLAG_LAYOUT_STABLE =0x00000100;
	private const int SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION =0x00000200;
	private const int SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN=0x00000400;

	AndroidJavaObject decorView;

	public string android_id;

	/// <summary>
	/// Unity runs Awake before any Start, so the GameAPI and UserProfile instances exist before
	/// Start methods use them.
	/// </summary>
	void Awake()
	{
		instance = this;
		GameAPI.CreateInstance();
		UserProfile.CreateInstance();


	}

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
		Invoke("DefaultAction",2.0f);
		Device_ID = MyPrefs.GetString("Device_ID", string.Empty);
		MyDebug.Log("Device_ID : " + Device_ID);
		SceneLoader.instance.ShowBanner = SceneLoader.instance.ShowBanner;
		MyDebug.Log("SceneLoader.instance.IsShowBanner -----------> " + SceneLoader.instance.IsShowBanner);
		if (string.IsNullOrEmpty(Device_ID)) {
			FreshUser = MyPrefs.GetString("IsFreshUser","Yes");
			if(FreshUser != "Yes")
			{
				MyPrefs.SetString("IsFreshUser","Yes");
			}
		}
		FacebookBinding.FacebookInitiate();

		AndroidJavaClass aClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject cActivity = aClass.GetStatic<AndroidJavaObject>("currentActivity"); 
        AndroidJavaObject window = cActivity.Call<AndroidJavaObject>("getWindow");
        
		// Until this is set, TurnImmersiveModeOn and TurnImmersiveModeOff do nothing.
		decorView = window.Call<AndroidJavaObject>("getDecorView");

		AndroidJavaObject contentResolver=cActivity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaClass secureSettingsClass=new AndroidJavaClass("android.provider.Settings$Secure");
		// android_id is read from Settings.Secure through the activity's content resolver and is
		// kept apart from Device_ID.
		android_id=secureSettingsClass.CallStatic<string>("getString",contentResolver,"android_id");
	}
	
	 

	/// <summary>
	/// The toggles are tested in order and the first one that is on wins; with none on, the current
	/// settings stay. The IsLocal check is outside that chain, so whenever MyDebug.IsLocal is false
	/// the production values replace whatever a toggle chose.
	/// </summary>
	public void SetAutoBots(UIToggle autoToggle,UIToggle noAutoToggle,UIToggle productionToggle)
	{
		if(autoToggle.value == true)
		{
			GameAPI.instance.SERVER_HOST=GameAPI.instance.LocalHost_with_BOTS;
			GameAPI.instance.SERVER_PORT=GameAPI.instance.LocalPort_with_BOTS;
			BingoServerProfile.BingoAPI=BingoServerProfile._bingoApi_for_Bots;
				BingoServerProfile.server_token=BingoServerProfile._serverToken_for_Bots;;
		}
		else
			if(noAutoToggle.value==true)
			{
				GameAPI.instance.SERVER_HOST=GameAPI.instance.LocalHost_without_BOTS;
				GameAPI.instance.SERVER_PORT=GameAPI.instance.LocalPort_without_BOTS;
				BingoServerProfile.BingoAPI=BingoServerProfile._bingoApi_for_noBots;
				BingoServerProfile.server_token=BingoServerProfile._serverToken_for_noBots;;
			}
			else
				if(productionToggle.value==true)
				{
					GameAPI.instance.SERVER_HOST=GameAPI.instance.ProductionHost;
					GameAPI.instance.SERVER_PORT=GameAPI.instance.ProductionPort;
					BingoServerProfile.BingoAPI="https://api.game-server.example/api/v1/";
					BingoServerProfile.server_token="YOUR_SERVER_TOKEN";				
				}
				if(MyDebug.IsLocal==false)
				{
						GameAPI.instance.SERVER_HOST=GameAPI.instance.ProductionHost;
						GameAPI.instance.SERVER_PORT=GameAPI.instance.ProductionPort;
						BingoServerProfile.BingoAPI="https://api.game-server.example/api/v1/";
						BingoServerProfile.server_token="YOUR_SERVER_TOKEN";			
       
				}

	}
	public void TurnImmersiveModeOn()
	{
		try {
				if (decorView != null) {
					// These flags combine as 0x4 | 0x2 | 0x1000 = 0x1006, and any exception from
					// the Java call is swallowed.
					decorView.Call ("setSystemUiVisibility", SYSTEM_UI_FLAG_FULLSCREEN | SYSTEM_UI_FLAG_HIDE_NAVIGATION | SYSTEM_UI_FLAG_IMMERSIVE_STICKY);
				}
		}
		catch (Exception) {
		}
	}

	void TurnImmersiveModeOff()
	{
		if (decorView != null) {
			// Sets 0x100 | 0x200 | 0x400 = 0x700; unlike the method above, an exception here is
			// not caught.
			decorView.Call ("setSystemUiVisibility",SYSTEM_UI_FLAG_LAYOUT_STABLE | SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION | SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN);
		}
	}

	/// <summary>
	/// Switches to the main screen only when the internet is available and IsLoadGameOffline is
	/// set; in every other case it does nothing.
	/// </summary>
	public void DefaultAction()
	{
		if(GameAPI.instance.IsInternetAvailable())
			{
				if(!IsLoadGameOffline)
				{
					return;
				}
				MyDebug.Log("Loading Offline");
			ScreenHandler.instance.SetScreen(UIScreen.Main,false);
		}
	}

	/// <summary>
	/// Waits 0.1 seconds, then gives the stored Device_ID to GameAPI as the device token before
	/// connecting.
	/// </summary>
	public IEnumerator ConnectToServerAsGuest()
	{
		yield return new WaitForSeconds(0.1f);
		GameAPI.UserDeviceToken=Device_ID;
		GameAPI.instance.ConnectToServerAsGuest();
	}

	public void GuestSignIn()
	{
		if(GameAPI.instance.IsInternetAvailable())
			{
				// The coroutine is started by name, so renaming ConnectToServerAsGuest breaks this
				// call without a compile error.
				StartCoroutine("ConnectToServerAsGuest");
		}
		else
		{
			MyDebug.Log("Network connection failed(Guest)");
			SceneLoader.instance.ShowNoInternetDialog();
		}
	}

	#region facebook SignIn

	public void FacebookSignIn()
	{
		MyDebug.Log("FACEBOOK --> User");
		IsFBButtonClicked=true;
		FacebookBinding.instance.FB_EnterAPI();

	}

	public void FacebookLogin()
	{
		if (GameAPI.instance.IsInternetAvailable()) {
			// When the SDK is not initialized, the loading indicators are hidden and
			// initialization is retried, but login is not attempted.
			if(FB.IsInitialized)
			{
				FacebookBinding.instance.CallFBLogin ();
			}
			else
			{
				Debug.LogWarning("FB init Failed");
				if(ScreenHandler.instance!=null)
				{
					ScreenHandler.instance.ActivateLoadingIndicator(false);
					ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);

                }
				FacebookBinding.instance.fb_init();
				return;
			}
				
		}
		else
		{
            if (ScreenHandler.instance != null)
            {
                ScreenHandler.instance.ActivateLoadingIndicator(false);
                ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
            }
            MyDebug.Log("........................You are not Connected to INTERNET.............................");
			SceneLoader.instance.ShowNoInternetDialog();
		}
	}
	#endregion
	/// <summary>
	/// After showing the main screen and starting the puzzle manager, sets the profile picture and
	/// settings label from IsCurrentUserIsGuest. Guests get the default photo and "Connect"; other
	/// users get a loaded Facebook image and "Logout".
	/// </summary>
	public void WaitAndLoadLevel()
	{
        MyDebug.Log("____________WaitAndLoadLevel___________Called__________"); 
        ScreenHandler.instance.SetScreen(UIScreen.Main, true);
        PuzzleManager.instance.Start();
        if (instance.IsCurrentUserIsGuest) {
            ObjManager.ProfileTexture = ObjectRefs.instance.tournamentLeaderboardRefs.DefaultProfilePhoto;
            ObjManager.FBSettingMessage = "Connect";
        }
        else {
            FacebookBinding.instance.LoadFBImage();
            ObjManager.FBSettingMessage = "Logout";
        }
            ScreenHandler.instance.StartCoroutine(ScreenHandler.instance.OnFBLoginEnd(true));
            SceneLoader.instance.HideLoginScreen();
		}

}
}
