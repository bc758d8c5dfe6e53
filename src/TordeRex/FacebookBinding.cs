/*
 * The game's wrapper of the Facebook SDK: it starts the SDK, logs the player in, reads the
 * player's identity and friends and connects to the game server as that Facebook user, loads the
 * profile picture and opens the invite dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using FenlaDex;

namespace TordeRex
{
	public class FacebookBinding : MonoBehaviour
	{
		public static FacebookBinding instance;

		// the Facebook ids of the player's friends, sent with the Facebook login
		public List<string> friendsIdList = new List<string>();

		// the logged-in player
		string fbId;
		string firstName;
		string lastName;
		string email;

		[SerializeField]
		string permissions = "public_profile,email,user_friends";
		[SerializeField]
		string inviteMessage = "Come and play Bingo Live with me!";
		[SerializeField]
		string inviteTitle = "Invite your friends";

		/// <summary>
		/// Makes the binding object when the scene has none.
		/// </summary>
		public static void FacebookInitiate()
		{
			if (instance == null)
			{
				GameObject go = new GameObject("_FacebookBinding");
				GameObject parent = GameObject.Find("_ScriptObj");
				instance = go.AddComponent<FacebookBinding>();
				go.transform.parent = parent.transform;
				DontDestroyOnLoad(go);
			}
		}

		void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// Starts the SDK early, while the game loads.
		/// </summary>
		public void Initial_Fb_init()
		{
			if (!FB.IsInitialized)
			{
				FB.Init(OnInitialInit);
			}
		}

		void OnInitialInit()
		{
			MyDebug.Log("Facebook initialized, logged in : " + FB.IsLoggedIn);
		}

		/// <summary>
		/// Makes sure the SDK is started and then goes on with the game: after a logout the game
		/// reloads to the login screen, otherwise the player is logged in or shown the login screen.
		/// </summary>
		public void fb_init()
		{
			if (FB.IsInitialized)
			{
				OnInitComplete();
			}
			else
			{
				FB.Init(OnInitComplete);
			}
		}

		void OnInitComplete()
		{
			if (Defined.InitAfterLogout)
			{
				Defined.InitAfterLogout = false;
				ScreenHandler.instance.InitAfterLogout();
			}
			else
			{
				SceneLoader.instance.InitGame();
			}
		}

		/// <summary>
		/// The Facebook button of the login screen.
		/// </summary>
		public void FB_EnterAPI()
		{
			if (!GameAPI.instance.IsInternetAvailable())
			{
				SceneLoader.instance.ShowNoInternetDialog();
				return;
			}
			SceneLoader.instance.StartLoadingIndicator();
			if (FB.IsInitialized)
			{
				CallFBLogin();
			}
			else
			{
				FB.Init(CallFBLogin);
			}
		}

		/// <summary>
		/// Logs in to Facebook unless already logged in, then connects to the game server as the
		/// Facebook user.
		/// </summary>
		public void CallFBLogin()
		{
			if (FB.IsLoggedIn)
			{
				GetIdentity();
			}
			else
			{
				FB.Login(permissions, OnLogin);
			}
		}

		void OnLogin(FBResult result)
		{
			if (!string.IsNullOrEmpty(result.Error) || !FB.IsLoggedIn)
			{
				OnLoginFailed("Facebook login : " + result.Error);
				return;
			}
			MyPrefs.SetInt("IsFBLoggedIn", 1);
			GameAPI.IsFBLoggedIn = 1;
			GetIdentity();
		}

		void GetIdentity()
		{
			FB.API("/me?fields=id,first_name,last_name,email", Facebook.HttpMethod.GET, OnIdentity);
		}

		void OnIdentity(FBResult result)
		{
			if (!string.IsNullOrEmpty(result.Error))
			{
				OnLoginFailed("Facebook profile : " + result.Error);
				return;
			}
			JSONObject me = new JSONObject(result.Text, false);
			fbId = me.GetField("id").str;
			firstName = me.GetField("first_name").str;
			lastName = me.GetField("last_name").str;
			email = me.GetField("email").str;
			FB.API("/me/friends", Facebook.HttpMethod.GET, OnFriends);
		}

		void OnFriends(FBResult result)
		{
			friendsIdList.Clear();
			if (string.IsNullOrEmpty(result.Error))
			{
				JSONObject friends = new JSONObject(result.Text, false).GetField("data");
				for (int i = 0; i < friends.Count; i++)
				{
					friendsIdList.Add(friends[i].GetField("id").str);
				}
			}
			MyDebug.Log("Facebook user " + fbId + " with " + friendsIdList.Count + " friends");
			GameAPI.instance.ConnectToServerAsFacebook(email, firstName, lastName, fbId, UserLogin.Device_ID);
		}

		// While the login screen is up (before the player is in the game, or after a reload) it
		// comes back; from the settings only the loading indicators go.
		void OnLoginFailed(string message)
		{
			MyDebug.Log(message);
			if (SceneLoader.instance.cam.activeSelf)
			{
				UserLogin.instance.IsFBButtonClicked = false;
				SceneLoader.instance.ShowLoginScreen();
			}
			else
			{
				ScreenHandler.instance.ActivateLoadingIndicator(false);
				ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
				ScreenHandler.instance.StartCoroutine(ScreenHandler.instance.OnFBLoginEnd(false));
			}
		}

		/// <summary>
		/// Shows the player's Facebook picture as the profile picture.
		/// </summary>
		public void LoadFBImage()
		{
			FB.API("/me/picture?type=large", Facebook.HttpMethod.GET, OnPicture);
		}

		void OnPicture(FBResult result)
		{
			if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
			{
				ObjManager.ProfileTexture = result.Texture;
			}
		}

		/// <summary>
		/// Opens Facebook's friend selector to invite friends to the game.
		/// </summary>
		public void CallAppRequestAsFriendSelector()
		{
			FB.AppRequest(inviteMessage, title: inviteTitle, callback: OnAppRequest);
		}

		void OnAppRequest(FBResult result)
		{
			if (string.IsNullOrEmpty(result.Error))
			{
				MyDebug.Log("Invites sent : " + result.Text);
				AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Socially_Active);
			}
		}
	}
}
