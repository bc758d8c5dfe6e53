using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

#if UNITY_IPHONE
#endif
using System.Net.Sockets;
using System.Threading;
using SimpleJson;
using pomeloUnityClient;
using WelteNix;
using FenlaDex;

namespace TordeRex
{
	public class GameAPI : MonoBehaviour
	{
		public static GameAPI instance = null;
		public static PomeloClient POMELO_CLIENT = null;
	
		private Thread thread = null;
		public static int IsFBLoggedIn ;
		public string SERVER_HOST;
		public string SERVER_PORT;
		public string ip;

		public string ProductionHost="gate.game-server.example";
		public string LocalHost_with_BOTS="gate.game-server.example";
		public string LocalHost_without_BOTS="gate.game-server.example";

		public string ProductionPort="3014";
		public string LocalPort_with_BOTS="3014";
		public string LocalPort_without_BOTS="3014";
		public bool IsThereConnectionAvailable = false;
		
		public static string UserDeviceToken = string.Empty;
		
	
		bool _networkAvailable=false;
		public static string facebookUserID 
		{
			get{return MyPrefs.GetString("facebookUserID", null);}
			set{MyPrefs.SetString("facebookUserID", value);}
		}
	
		public bool _firstTimeUserLoginHit=false;

		void Awake ()
		{
						instance = this;
		}

		void Start ()
		{
			SERVER_HOST = LocalHost_without_BOTS;
			SERVER_PORT = LocalPort_without_BOTS;

			this.thread = new Thread(() => {
							ip = GetIPAddress(instance.SERVER_HOST);
			});
			thread.Start();

			BingoServerProfile.BingoAPI=BingoServerProfile._bingoApi_for_Bots;
			BingoServerProfile.server_token=BingoServerProfile._serverToken_for_Bots;

				if (!MyPrefs.HasKey ("IsFBLoggedIn")) {
						MyPrefs.SetInt ("IsFBLoggedIn", 0);

						IsFBLoggedIn = MyPrefs.GetInt ("IsFBLoggedIn", 0);
				} else {
						IsFBLoggedIn = MyPrefs.GetInt ("IsFBLoggedIn", 0);
				}
		}

		public static void CreateInstance ()
		{	
				if (instance == null) {
						GameObject go = new GameObject ("_GameAPI");						
						GameObject parent = GameObject.Find ("_ScriptObj");	
						instance = go.AddComponent<GameAPI> ();						
						go.transform.parent = parent.transform;
						DontDestroyOnLoad (go);
				}
				//Instantiate all the friends list so that we do not need instantiate friend container at every friend operation
				FriendsInstance ();
				Defined.bingoServerProfile = new BingoServerProfile ();
		}
		
		private static void FriendsInstance()
		{
			Defined.ProfileFriendList = null;
			Defined.ProfileFriendList = new FriendList ();
			Defined.RequestGiftList = new FriendList();
			Defined.ReceivedGiftList = new FriendList();
		}
		public void ConnectToServerAsGuest ()
		{	

						if (instance.IsInternetAvailable ()) {

							MyDebug.Log ("SERVER HOST " + SERVER_HOST);
							if (SERVER_HOST.Contains(".com")){
								SERVER_HOST = Dns.GetHostAddresses(SERVER_HOST)[0].ToString();
							}
								
								MyDebug.Log (SERVER_HOST.ToString () + "Connecting to server as a Guest... -> " + UserDeviceToken);
								StartCheckServerResponse();
								POMELO_CLIENT = new PomeloClient (SERVER_HOST + ":" + SERVER_PORT);
								Defined.parserType = PARSERTYPE.ConnectToServerAsGuest;

								JsonObject msg = new JsonObject ();
								if (UserLogin.FreshUser == "Yes") {
										MyDebug.Log ("Connecting to server as a FRESH GUEST.");
										if (string.IsNullOrEmpty (Defined.CountryCode))
												msg.Add ("country", "United State");
										else
												msg.Add ("country", Defined.CountryCode);
										
										msg.Add ("loginType", "registration");
										msg.Add ("is_guest", true);
										msg.Add ("deviceType", "Android");
										msg.Add ("gameVersion", "6.0");
								} else {
										MyDebug.Log ("Connecting to server as a OLD GUEST... -> " + UserDeviceToken);
										if (string.IsNullOrEmpty (Defined.CountryCode))
												msg.Add ("country", "United State");
										else
												msg.Add ("country", Defined.CountryCode);
										MyDebug.Log("country"+Defined.CountryCode);
										msg.Add ("is_guest", true);
										msg.Add ("device_id", UserDeviceToken);
										msg.Add ("loginType", "login");
										msg.Add ("deviceType", "Android");
										msg.Add ("gameVersion", "6.0");
								}
								MyDebug.Log ("JSON DATA " + msg.ToString ());
								MyDebug.Log("SERVER_HOST : "+SERVER_HOST+" SERVER_PORT ::"+SERVER_PORT);
								POMELO_CLIENT.request ("gate.gateHandler.getConnector", msg, GameAPI_ResponseHandler.OnGuestSignInAndConnectResponse);
						} else {
								MyDebug.Log ("Internet Connection Not Available.");
								ScreenHandler.instance.OpenDialogOnClick (ObjectRefs.instance.noticeRefs.noInternet);
						}
	
		}

		public void ConnectToServerAsFacebook (string emailId, string firstName, string lastName, string FBID, string DeviceId)
		{

						if (instance.IsInternetAvailable ()) {

								    if (SERVER_HOST.Contains(".com")){
										SERVER_HOST = Dns.GetHostAddresses(SERVER_HOST)[0].ToString();
                                     }

								MyDebug.Log ("Connecting to server as a Facebook... -> " + DeviceId);
								StartCheckServerResponse();
								POMELO_CLIENT = new PomeloClient (SERVER_HOST + ":" + SERVER_PORT);
								Defined.parserType = PARSERTYPE.ConnectToServerAsFacebook;
								JsonObject msg = new JsonObject ();
	
								if (UserLogin.FreshUser == "Yes") {
										MyDebug.Log ("Connecting to server as a FRESH FACEBOOK USER.");
									if (string.IsNullOrEmpty (Defined.CountryCode))
												msg.Add ("country", "United State");
										else
												msg.Add ("country", Defined.CountryCode);
										
										msg.Add ("loginType", "registration");
										msg.Add ("email", emailId);
										msg.Add ("first_name", firstName);
										msg.Add ("last_name", lastName);
										msg.Add ("fb_id", FBID);
										msg.Add ("fb_friend_list", FacebookBinding.instance.friendsIdList);
										msg.Add ("deviceType", "Android");
										msg.Add ("gameVersion", "6.0");
								} else {
										MyDebug.Log ("Connecting to server as a OLD FACEBOOK USER.");
										
										if (string.IsNullOrEmpty (Defined.CountryCode))
												msg.Add ("country", "United State");
										else
												msg.Add ("country", Defined.CountryCode);
										
										msg.Add ("loginType", "login");
										msg.Add ("email", emailId);
										msg.Add ("first_name", firstName);
										msg.Add ("last_name", lastName);
										msg.Add ("fb_id", FBID);
										msg.Add ("device_id", DeviceId);
										msg.Add ("fb_friend_list", FacebookBinding.instance.friendsIdList);
										msg.Add ("deviceType", "Android");
										msg.Add ("gameVersion", "6.0");

								}
								MyDebug.Log("DeviceId :: "+DeviceId);
						MyDebug.Log ("emailID : " + emailId + " || firstName : " + firstName + " || lastName : " + lastName + " || FB Id : " + FBID);
								POMELO_CLIENT.request ("gate.gateHandler.getConnector", msg, GameAPI_ResponseHandler.OnFacebookSignInAndConnectResponse);
						} else {
								MyDebug.Log ("Internet Connection Not Available.");
								ScreenHandler.instance.OpenDialogOnClick (ObjectRefs.instance.noticeRefs.noInternet);
						}
		}

		public IEnumerator CheckServerResponse()
		{
			
			float timeTaken = 0.0f;
			
			float maxTime = 10.0f;
			IsThereConnectionAvailable = false;
			
			while(true)
			{
				timeTaken += Time.deltaTime;
				if (!IsThereConnectionAvailable)
				{
					if (timeTaken > maxTime)
					{
						
						MyDebug.Log("Connection Lost from the server");
						if(ScreenHandler.instance != null)
						{
							ScreenHandler.instance.ActivateLoadingIndicator(false);
							ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
						}
					
						if(FB.IsLoggedIn)
						{
							ReloadFacebookGame();
						}
						else
						{
							ReloadGame();
						}
						break;
					}
				}
				else
				{
					MyDebug.Log("Connection Lost from the server check -------  Stop");
					
					break;
				}
				yield return null;
			}
			yield return null;
		}
		
		public void StartCheckServerResponse()
		{
			MyDebug.Log("Connection Lost from the server -------  start");
			StopCoroutine ("CheckServerResponse");
			StartCoroutine ("CheckServerResponse");
		}
		public void ReloadGame ()
		{
			StopCoroutine ("Reload");
			StartCoroutine ("Reload");
		}
		public void ReloadFacebookGame ()
		{
			StopCoroutine ("ReloadFB");
			StartCoroutine ("ReloadFB");
		}

		IEnumerator Reload ()
		{
			ScreenHandler.instance.ActivateLoadingIndicator (false);
			ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim (false);
			MyDebug.Log ("Reload Game");
			Disconnect ();
			ScreenHandler.instance.GameReset();
		    yield return new WaitForSeconds(0.1f);
			SceneLoader.instance.ShowLoginScreen ();
			if (FB.IsLoggedIn && !FenlaDex.Defined.IsMultipleLoginOccured) {
				MyDebug.Log (".................Reloading game for facebook......................");
				SceneLoader.instance.InitGame();
			}
			LoadFile.instance.bingomonitoringstring.Clear();
			LoadFile.instance.jsonkeys.Clear();
		}
		
		IEnumerator ReloadFB ()
	   {
		   ScreenHandler.instance.ActivateLoadingIndicator (false);
		   ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
			MyDebug.Log ("ReloadFB Game");
			Disconnect ();
			ScreenHandler.instance.GameReset();
			yield return new WaitForSeconds(0.1f);
			SceneLoader.instance.ShowLoginScreen ();
		    LoadFile.instance.bingomonitoringstring.Clear();
		    LoadFile.instance.jsonkeys.Clear();
	   }

		public void GetBingoPointAndScratch ()
		{	
				new BingoServerProfile ().GetBingoPointJsonString ();
				new BingoServerProfile ().GetScratchCardJsonString ();
		}

		public void Disconnect ()
		{
				FenlaDex.Defined.IsPlayerSit = false;
				if (POMELO_CLIENT != null) {
						POMELO_CLIENT.disconnect ();
						POMELO_CLIENT = null;
				}
			MyDebug.Log("Disconnected..!!");
		}

		public bool IsInternetAvailable ()
		{
				return AndroidUtility.CheckInternetConnection ();
		}

		public IEnumerator NetworkPing()
		{
				Ping pingMasterServer = new Ping (ip);
				float startTime = Time.time;
				while (!pingMasterServer.isDone && Time.time <startTime+3.0f) {
						
						yield return new WaitForSeconds (0.1f);
				}

				if (pingMasterServer.isDone) {
						_networkAvailable = true;	
				
						if (_firstTimeUserLoginHit == false) 
							{
								_firstTimeUserLoginHit = true;
							}
						}

				else {
						
						_networkAvailable = false;
				}
				yield return new WaitForSeconds (0.1f);
		}

		public string GetIPAddress (string hostname)
		{   
			MyDebug.Log("HOST  NAME "+hostname);
				try {
                    IPHostEntry ipHostInfo = Dns.GetHostEntry (hostname);
                    foreach (IPAddress address in ipHostInfo.AddressList) {
                        if (address.AddressFamily == AddressFamily.InterNetwork) {
                            return address.ToString ();
                        }
                    }
                } catch (Exception) {
                    return string.Empty;
                }
                return string.Empty;
        }

	}
}
