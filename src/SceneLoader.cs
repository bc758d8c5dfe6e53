/*
 * Runs the startup scene: it shows a loading bar, loads the BingoLive scene asynchronously where
 * possible and reports progress, then calls FacebookBinding fb_init. InitGame then either logs
 * straight in through Facebook or shows the login screen. StartLoadingIndicator and
 * StopLoadingIndicator switch between the spinner-with-tips view and the login panel. Native
 * Android alerts for connection errors, maintenance, updates and exit share the static
 * nativeDialogType, so only one is raised at a time. The user login object survives scene loads
 * and is reached through the static instance set in Awake.
 */
using FenlaDex;
using TordeRex;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class SceneLoader : MonoBehaviour
{
    public UISlider loadingProgress;

    public GameObject cam;

    public GameObject userLoginObj;

    public GameObject loading;

    public GameObject bots;

    public GameObject login;

    public GameObject tipsObj;

    public UILabel lbl_Tips;

    public GameObject getFreeBanner;

    public GameObject loginIndicator;

    public bool closeGame;

    public bool IsShowBanner;

    /// <summary>
    /// None means no dialog is open. Once this holds any other value, every Show...Dialog method
    /// returns early until it is set back to None.
    /// </summary>
    public static NativeDialogType nativeDialogType;

    public List<string> tips = new List<string>();

    public int lastTip = -1;

    public string tempText = string.Empty;

    /// <summary>
    /// Set only by LoadALevel. It stays null after a synchronous load, which OnUpdate treats as
    /// loading finished.
    /// </summary>
    private AsyncOperation async;

    public static SceneLoader instance = null;

    public static GameObject UserLoginObj
    {
        get
        {
            return SceneLoader.instance.userLoginObj;
        }
    }

    /// <summary>
    /// Persisted in MyPrefs with a default of 1. Setting 1 shows the free banner and disables the
    /// login panel's UIAnchor; any other value hides the banner and re-enables the anchor.
    /// </summary>
    public int ShowBanner
    {
        get
        {
            return MyPrefs.GetInt("ShowBanner", 1);
        }
        set
        {
            MyPrefs.SetInt("ShowBanner", value);
            this.IsShowBanner = ((value == 1) ? true : false);
            this.getFreeBanner.SetActive(this.IsShowBanner);
            this.login.GetComponent<UIAnchor>().enabled = !this.IsShowBanner;
        }
    }

    private IEnumerator LoadALevel(string levelName)
    {
        this.async = Application.LoadLevelAsync(levelName);
        yield return this.async;
        yield break;
    }

    private void Awake()
    {
        SceneLoader.instance = this;
    }

    private void Start()
    {
        this.loading.SetActive(false);
        this.login.SetActive(false);
        // Keeps userLoginObj alive across the BingoLive scene load.
        UnityEngine.Object.DontDestroyOnLoad(this.userLoginObj);
        this.StartGame();
        ObjManager.SetTips = true;
        // Bot controls are active only when MyDebug.IsLocal is true.
        this.bots.SetActive(MyDebug.IsLocal);
    }

    public void Initialize()
    {
        this.loading.SetActive(true);
        this.login.SetActive(false);
    }

    public void StartGame()
    {
        this.loadingProgress.value = 0f;
    }

    public void AddTips()
    {
        this.tips.Clear();
        this.tips.Add("Play three free rounds in the Daily Tournament!");
        this.tips.Add("A mystery chest can contain many prizes, including power-ups, ticket, coins and jigsaw");
        this.tips.Add("Invite your friends to play by clicking on the friend icon on the left side of the lobby.");
        this.tips.Add("Increase your daily earning by completing achievement tasks.");
        this.tips.Add("Daubing all four corners is also a Bingo!");
        this.tips.Add("Enjoy the chat feature and send smileys!");
        this.tips.Add("Play a super quick game of Speed Bingo!");
        this.tips.Add("Unlock and play Pure Bingo: the bingo game without using any power-ups!");
    }

    public void LoadingGame()
    {
        // Async loading is used with a Pro license or on Android. Otherwise the scene loads
        // synchronously and async is left as it was, so OnUpdate finds nothing to track.
        if (Application.HasProLicense() || Application.platform == RuntimePlatform.Android)
        {
            base.StartCoroutine(this.LoadALevel("BingoLive"));
        }
        else
        {
            Application.LoadLevel("BingoLive");
        }
        // Started by name so ShowLoginScreen can stop it with StopCoroutine("OnUpdate").
        base.StartCoroutine("OnUpdate");
    }

    private IEnumerator OnUpdate()
    {
        while (true)
        {
            if (this.async != null)
            {
                // Rounds progress to two decimals: 0.456 becomes Round(45.6) = 46, then 0.46.
                this.loadingProgress.value = Mathf.Round(this.async.progress * 100f) / 100f;
                if (this.async.isDone)
                {
                    break;
                }
            }
            else
            {
                // With no async operation to watch, fb_init runs at once; each path through this
                // coroutine calls it exactly once.
                FacebookBinding.instance.fb_init();
                yield break;
            }
            yield return null;
        }
        FacebookBinding.instance.fb_init();
        yield break;
    }

    public void InitGame()
    {
        // Auto login needs both an existing Facebook session and a connection; lacking either
        // shows the manual login screen.
        if (FB.IsLoggedIn && GameAPI.instance.IsInternetAvailable())
        {
            MyDebug.Log("User will directly logged in game.");
            this.StartLoadingIndicator();
            FacebookBinding.instance.CallFBLogin();
        }
        else
        {
            MyDebug.Log("User will directed to login screen.");
            this.loginIndicator.SetActive(false);
            this.ShowLoginScreen();
        }
    }

    public void StartLoadingIndicator()
    {
        MyDebug.Log("StartLoadingIndicator Called");
        this.loading.SetActive(false);
        this.loginIndicator.SetActive(true);
        this.tipsObj.SetActive(true);
        this.closeGame = true;
        this.login.SetActive(false);
    }

    public void StopLoadingIndicator()
    {
        MyDebug.Log("StopLoadingIndicator Called");
        this.loginIndicator.SetActive(false);
        this.login.SetActive(true);
        this.tipsObj.SetActive(false);
    }

    public void ShowNoInternetDialog()
    {
        if (SceneLoader.nativeDialogType != NativeDialogType.None)
        {
            return;
        }
        SceneLoader.nativeDialogType = NativeDialogType.NoInternet;
        // The analytics event logged below records why the game did not open.
        EtceteraAndroid.showAlert("Connection Error", "Unable to connect with server or check\n your internet connection and try again.", "Reconnect");
        UnityAnalytics.CustomEvent("GameNotOpen", new Dictionary<string, object>
{
    {
        "Issue",
        "Internet Connection Error"
    }
});
    }

    public void ShowUnderMaintenanceDialog()
    {
        MyDebug.Log("ShowUnderMaintenanceDialog");
        if (SceneLoader.nativeDialogType != NativeDialogType.None)
        {
            return;
        }
        SceneLoader.nativeDialogType = NativeDialogType.UnderMaintenance;
        EtceteraAndroid.showAlert("Bingo Live On Under Maintenance", "Please try after some time.", "Close");
        UnityAnalytics.CustomEvent("GameNotOpen", new Dictionary<string, object>
{
    {
        "Issue",
        "Under Maintenance"
    }
});
    }

    public void ShowUpdateDialog()
    {
        if (SceneLoader.nativeDialogType != NativeDialogType.None)
        {
            return;
        }
        SceneLoader.nativeDialogType = NativeDialogType.Update;
        EtceteraAndroid.showAlert("Update Is Available", "Good News !! A new version of this game is available.", "Update");
        UnityAnalytics.CustomEvent("GameNotOpen", new Dictionary<string, object>
{
    {
        "Issue",
        "Update Is Available"
    }
});
    }

    public void ShowExitDialog()
    {
        if (SceneLoader.nativeDialogType != NativeDialogType.None)
        {
            return;
        }
        SceneLoader.nativeDialogType = NativeDialogType.Exit;
        // Unlike the other dialogs, the exit prompt logs no analytics event.
        EtceteraAndroid.showAlert("Quit Game", "Do you want to leave the game.", "Yes", "No");
    }

    public void LoginOnClick()
    {
        // Without a connection the click does nothing.
        if (GameAPI.instance.IsInternetAvailable())
        {
            this.StartLoadingIndicator();
        }
    }

    public void ShowLoginScreen()
    {
        // Stopping OnUpdate means a load still in progress no longer moves the bar or calls
        // fb_init from that coroutine.
        base.StopCoroutine("OnUpdate");
        this.cam.SetActive(true);
        this.login.SetActive(true);
        this.loading.SetActive(false);
        this.loginIndicator.SetActive(false);
        this.tipsObj.SetActive(false);
        ObjManager.SetTips = true;
    }

    public void HideLoginScreen()
    {
        this.cam.SetActive(false);
        if (ObjManager.OtherRefs != null)
        {
            ObjManager.OtherRefs.splash.SetActive(true);
        }
        else
        {
            MyDebug.LogWarning("ObjManager --> OtherRefs --> NULL");
        }
        // Stops any coroutine started on this component under the name WaitAndLogin.
        base.StopCoroutine("WaitAndLogin");
    }

    /// <summary>
    /// Loads a TextAsset from Resources at dest and leaves its text in tempText, so callers must
    /// wait for the coroutine to finish before reading it. The async path drives loadingProgress
    /// with the same two-decimal rounding. If no asset exists at dest, reading .text throws
    /// NullReferenceException on either path.
    /// </summary>
    public IEnumerator WaitAndLoadResource(string dest)
    {
        if (Application.HasProLicense() || Application.platform == RuntimePlatform.Android)
        {
            ResourceRequest rq = Resources.LoadAsync<TextAsset>(dest);
            while (!rq.isDone)
            {
                this.loadingProgress.value = Mathf.Round(rq.progress * 100f) / 100f;
                yield return null;
            }
            this.tempText = (rq.asset as TextAsset).text;
        }
        else
        {
            this.tempText = Resources.Load<TextAsset>(dest).text;
        }
        yield break;
    }

    private void OnApplicationQuit()
    {
        // Disconnects from the game server when the application exits.
        GameAPI.instance.Disconnect();
    }
}
