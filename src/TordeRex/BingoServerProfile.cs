/*
 * Wraps the game's calls to a bingo REST server. Each request method builds a WWWForm, usually
 * adds the shared server_token, and sends it with HTTP.Request to a path under BingoAPI, or to a
 * fixed maintenance or country address. It then handles the reply in a callback instead of
 * returning a value. Every callback first checks for a null request or response, then runs
 * Converter.ConverterDecode, whose ref flag decides whether the body is parsed or only a warning
 * is logged. Results land in static fields here, in FenlaDex.Defined, in MyPrefs, in PlayerSession
 * balances or in UI objects, and most decoded replies are also appended to
 * LoadFile.instance.bingomonitoringstring. User-scoped calls take the login token from the guest
 * or Facebook login object, chosen by UserLogin.instance.IsCurrentUserIsGuest, so that login must
 * exist first. The gift calls share acceptedtablist: getProfileGiftAcceptedList builds it and
 * AddAcceptedOperation later credits balances from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FenlaDex;
using UnityEngine.UI;

namespace TordeRex
{
	/// <summary>
	/// Serializable holder whose static fields carry the active endpoint, server token and
	/// server-wide flags, so every instance talks to the same server with the same token. The one
	/// instance field, acceptedtablist, carries gift state between getProfileGiftAcceptedList and
	/// AddAcceptedOperation.
	/// </summary>
	[Serializable]
	public class BingoServerProfile : IDisposable
	{
		#region Primary Variables Decleration 

		/// <summary>
		/// Static login token. The request methods below declare a local of the same name that
		/// shadows it, so each takes its token from the guest or Facebook login object rather than
		/// from this field.
		/// </summary>
		public static string login_token;
		/// <summary>
		/// The production base is a const, while the no-bots and bots variants are mutable statics,
		/// so only those two can be changed at run time.
		/// </summary>
		public const string _bingoApi_for_production = "https://api.bingo-server.example/api/v1/";
		public static string _bingoApi_for_noBots = "https://api.bingo-server.example/api/v1/";
		public static string _bingoApi_for_Bots = "https://api.bingo-server.example/api/v1/";
		/// <summary>
		/// Active base address that each BingoAPI-relative request joins with its path, for example
		/// BingoAPI + "users/" + id + ".json". Most paths are appended with no separator. It is
		/// read but never assigned in this class, so it must hold a base before any such request
		/// runs.
		/// </summary>
		public static string BingoAPI;

		/// <summary>
		/// Maintenance address, separate from BingoAPI. Only ServerStatus uses it, so that check
		/// does not depend on BingoAPI having been set.
		/// </summary>
		public const string Server_CheckAPI = "https://maintenance.bingo-server.example/api/v1/games/Bingolive.json";

		/// <summary>
		/// Server token variants in the same pattern as the base addresses: the production value is
		/// const and the other two can be reassigned.
		/// </summary>
		public const string _serverToken_for_production = "YOUR_SERVER_TOKEN";
		public static string _serverToken_for_noBots = "YOUR_SERVER_TOKEN";
		public static string _serverToken_for_Bots = "YOUR_SERVER_TOKEN";
		/// <summary>
		/// Sent as the "token" field of every request except ServerStatus. Like BingoAPI, it is
		/// read but not assigned here.
		/// </summary>
		public static string server_token;

		/// <summary>
		/// Stays empty until ServerStatus or CallOffMaintenance sets it. Both store either an
		/// upper-cased state or the fallback "RUNNING".
		/// </summary>
		public static string SERVER_Status = string.Empty;
		/// <summary>
		/// Set from the maintenance reply's update_required field, but only when that reply has
		/// more than one field. CallOffMaintenance forces it to false.
		/// </summary>
		public static bool IsUpdateRequired;

		/// <summary>
		/// Null until getProfileGiftAcceptedList decodes a reply while ReceivedGiftList is
		/// non-null. That call replaces the whole list each time, so isDeleted marks on earlier
		/// entries do not carry over.
		/// </summary>
		public List<AcceptedListType> acceptedtablist;

		/// <summary>
		/// Fee-paid flags, one per tournament period. CheckTournamentFeeStatus fills all three, and
		/// CollectTournamentReward clears one of them according to the current room name.
		/// </summary>
		public static bool IsDailyTournamentFeePaid;
		public static bool IsWeeklyTournamentFeePaid;
		public static bool IsMonthlyTournamentFeePaid;

		#endregion

		#region IDisposable 

		/// <summary>
		/// Holds nothing to release. It only tells the garbage collector to skip the finalizer, so
		/// a disposed instance is collected without a finalization pass.
		/// </summary>
		public void Dispose ()
		{
			GC.SuppressFinalize (this);
		}

		/// <summary>
		/// Runs only when Dispose was not called first, and routes straight to Dispose.
		/// </summary>
		~BingoServerProfile ()
		{
			Dispose ();
		}

		#endregion 

		#region Server Methods 

		/// <summary>
		/// Maintainance.
		/// </summary>
		public void ServerStatus ()
		{
			// Without a connection no request is sent and the no-internet dialog is shown.
			// SERVER_Status and IsCheckServerResponse are left unchanged in that case.
			if (GameAPI.instance.IsInternetAvailable ()) {
				MyDebug.Log ("Inside Maintainence 'ServerStatus' check --> ");
				WWWForm _serverStatus_form = new WWWForm ();
			
				// Device and game version are fixed strings, so this check always reports Android
				// and 6.0 whatever build runs it.
				_serverStatus_form.AddField ("device", "Android");
                _serverStatus_form.AddField("game_version", "6.0"); 
                MyDebug.Log("Server_CheckAPI = https://maintenance.bingo-server.example/api/v1/games/Bingolive.json");
				
				HTTP.Request _serverStatusReq = new HTTP.Request ("get",
				                                                 BingoServerProfile.Server_CheckAPI,
				                                                 _serverStatus_form);
				// Each of the callback's three branches sets IsCheckServerResponse to true. The
				// flag therefore marks that the check finished, not that the server answered with
				// a real state.
				_serverStatusReq.Send ((HTTP.Request _serverStatus_request) => {

					bool __ResponseResult = false;

					// A missing request or response is treated as a running server rather than as
					// maintenance, and the check is marked finished.
					if (_serverStatus_request == null || _serverStatus_request.response == null) {
						MyDebug.LogError ("ServerStatus is NULL");
						SERVER_Status = "RUNNING";
						FenlaDex.Defined.IsCheckServerResponse = true;
						return;
					}//if
					// The ref flag filled by this decode step decides which branch follows. The
					// body is parsed as JSON only when the flag comes back true.
					Converter.ConverterDecode (
						_serverStatus_request.response.Text, 
						ref __ResponseResult);

					if (__ResponseResult) {
						MyDebug.Log ("SERVER MAINTAINANCE Result : " + _serverStatus_request.response.Text);
						LoadFile.instance.bingomonitoringstring.Add ("Bingo Server Parser  " + _serverStatus_request.response.Text);
						JSONObject _maintainanceParser = new JSONObject (_serverStatus_request.response.Text);
						// An empty object is only logged as an error; execution continues to the
						// state read below.
						if (_maintainanceParser.Count == 0) {
							MyDebug.LogError ("ServerStatus is Empty");
						}
						// Upper-casing makes the stored value independent of the server's letter
						// case; for example a state of "maintenance" is stored as "MAINTENANCE".
						SERVER_Status = _maintainanceParser.GetField ("state").str.ToUpper ();
						MyDebug.Log ("SERVER STATUS ----> " + SERVER_Status);


						// update_required is read only when more than one field is present, so a
						// reply holding just state leaves IsUpdateRequired at its earlier value.
						// bool.Parse accepts "true" or "false" in any letter case and throws
						// FormatException on other text.
						if (_maintainanceParser.Count > 1) {
							IsUpdateRequired = bool.Parse (_maintainanceParser.GetField ("update_required").ToString ());
							MyDebug.Log ("Is Check Server Response STATUS ----> " + IsUpdateRequired);
						}
					
						FenlaDex.Defined.IsCheckServerResponse = true;
					} else {
						// A body that fails decoding gets the same fallback as a missing response:
						// "RUNNING" plus the finished flag.
						MyDebug.LogWarning ("Could not parse 'ServerStatus' JSON response!");
						SERVER_Status = "RUNNING";
						FenlaDex.Defined.IsCheckServerResponse = true;
						return;
					}
				});


			} else {
				MyDebug.Log ("Internet Connection Not Available.");
				SceneLoader.instance.ShowNoInternetDialog ();
			}

		}



		/// <summary>
		/// if he wants to perform 'offline maintainence'
		/// </summary>
		public void CallOffMaintenance ()
		{
			// Reaches the same end state as a successful check reporting a running server with no
			// update, without touching the network, and marks the check as finished.
			MyDebug.Log ("SERVER MAINTAINANCE OFFLINE : ");
			SERVER_Status = "RUNNING";
			IsUpdateRequired = false;
			FenlaDex.Defined.IsCheckServerResponse = true;
			LoadFile.instance.bingomonitoringstring.Add ("Bingo Server offline maintenece");

		}


		/// <summary>
		/// Posts the device id and guest flag to open a session. The flag is sent through
		/// bool.ToString, so the default true goes out as "True". The reply is only logged and
		/// recorded; nothing here stores a session or token from it.
		/// </summary>
		public void SignInAsGuest (string device_id, bool isGuest = true)
		{
			MyDebug.Log ("Inside SignInAsGuest");
			// Only this method and ServerStatus show the no-internet dialog; most other
			// connectivity checks in this class only log.
			if (GameAPI.instance.IsInternetAvailable ()) {
				WWWForm _signInGuest_form = new WWWForm ();
			
				_signInGuest_form.AddField ("device_id", device_id);
				_signInGuest_form.AddField ("is_guest", isGuest.ToString ());
				_signInGuest_form.AddField ("token", server_token);
			
				HTTP.Request _signInGuest_Req = new HTTP.Request ("post",
				                                                  BingoServerProfile.BingoAPI + "sessions.json",
				                                                  _signInGuest_form);
				_signInGuest_Req.Send ((HTTP.Request _signInGuest_request) => {
					bool __ResponseResult = false;
					if (_signInGuest_request == null || _signInGuest_request.response == null) {
						MyDebug.LogError ("SignInAsGuest Response NULL");
						return;
					}//if
					Converter.ConverterDecode (
						_signInGuest_request.response.Text, 
						ref __ResponseResult);

					if (__ResponseResult) {
						MyDebug.Log ("SignInAsGuest : " + _signInGuest_request.response.Text.ToString ());
						LoadFile.instance.bingomonitoringstring.Add ("Signin as guest   " + _signInGuest_request.response.Text);
					} else {
						Debug.LogWarning ("Could not parse 'SignInAsGuest' JSON response!");
						return;
					}
				});

			} else {
				MyDebug.Log ("Internet Connection Not Available.");
				SceneLoader.instance.ShowNoInternetDialog ();
			}
		}

		/// <summary>
		/// Fetches the current user's profile by login token and hands the body to
		/// BingoProfileGameData, then stores it through SavePlayerPrefsData.
		/// </summary>
		public void GetUserInfo ()
		{
			MyDebug.Log ("Inside GetUserInfo");
			if (GameAPI.instance.IsInternetAvailable ()) {
				var id = string.Empty;
				// The chosen login object is dereferenced without a null check, so the guest or
				// Facebook login matching the current user type must already exist.
				if (UserLogin.instance.IsCurrentUserIsGuest) {
					id = FenlaDex.Defined._guestLogin.login_token.ToString ();
				} else {
					id = FenlaDex.Defined._facebookLogin.login_token.ToString ();
				}
				WWWForm _getUserInfo_form = new WWWForm ();
				_getUserInfo_form.AddField ("id", id);
				_getUserInfo_form.AddField ("token", server_token);
				
				// The id goes both into the path and into the form's "id" field.
				HTTP.Request _getUserInfo_Req = new HTTP.Request ("get",
				                                                  BingoServerProfile.BingoAPI + "users/" + id + ".json",
				                                                  _getUserInfo_form);
				_getUserInfo_Req.Send ((HTTP.Request _userInfo_request) => {
					bool __ResponseResult = false;
					if (_userInfo_request == null || _userInfo_request.response == null) {
						MyDebug.LogError ("GetUserInfo Response NULL");
						return;
					}
					Converter.ConverterDecode (
						_userInfo_request.response.Text, 
						ref __ResponseResult);

					if (__ResponseResult) {
						// An exception from building or saving the profile is caught and logged,
						// so it does not propagate out of the callback.
						try {
							var SPD = new BingoProfileGameData (_userInfo_request.response.Text);
							SPD.SavePlayerPrefsData ();
						} catch (Exception e) {
							MyDebug.LogError ("GetUserInfo: " + e.Message);
						}
					} else {
						Debug.LogWarning ("Could not parse 'GetUserInfo' JSON response!");
						return;
					}
				});

			} else {
				// No dialog here; the missing connection is only logged through NGUIDebug, and no
				// request is sent.
				NGUIDebug.Log ("____________NO INTERNET_____________");
			}
		}



		/// <summary>
		/// Sends a caller-built form as a PUT to the user's record after appending id and token, so
		/// the caller supplies only the fields to change. The passed form is modified in place, so
		/// reusing it would add id and token a second time.
		/// </summary>
		public void SetUserInfo (WWWForm form)
		{
			MyDebug.Log ("Inside SetUserInfo");
			if (GameAPI.instance.IsInternetAvailable ()) {
				var id = string.Empty;
				if (UserLogin.instance.IsCurrentUserIsGuest) {
					// Unlike the other user-scoped calls, this one checks the login object for
					// null. A missing one ends the call before any request, with a log line and no
					// other signal.
					if (FenlaDex.Defined._guestLogin == null) {
						MyDebug.Log ("Response be nullify ********************** ");
						return;
					}
					id = FenlaDex.Defined._guestLogin.login_token.ToString ();
				} else {
					if (FenlaDex.Defined._facebookLogin == null) {
						MyDebug.Log ("Response be nullify ********************** ");
						return;
					}
					id = FenlaDex.Defined._facebookLogin.login_token.ToString ();
				}
				form.AddField ("id", id);
				form.AddField ("token", server_token);
				
				HTTP.Request _setUserInfo_Req = new HTTP.Request ("put",
				                                                  BingoServerProfile.BingoAPI + "users/" + id + ".json",
				                                                  form);
				_setUserInfo_Req.Send ((HTTP.Request _setUserInfo_request) => {
					bool __ResponseResult = false;
					if (_setUserInfo_request == null || _setUserInfo_request.response == null) {
						MyDebug.LogError ("SetUserInfo Response NULL");
						return;
					}
					Converter.ConverterDecode (
						_setUserInfo_request.response.Text, 
						ref __ResponseResult);

					if (__ResponseResult) {
						MyDebug.Log ("SET USER INFO " + _setUserInfo_request.response.Text);
						LoadFile.instance.bingomonitoringstring.Add ("Set User Info as guest   " + _setUserInfo_request.response.Text);
					} else {
						Debug.LogWarning ("Could not parse 'SetUserInfo' JSON response!");
						return;
					}
				});

			} else {
				NGUIDebug.Log ("____________NO INTERNET_____________");
			}
		}



		/// <summary>
		/// Requests a room's leaderboard with for=Global. GetFriendsTournamentLeaderboard uses the
		/// same path with for=Friends and writes the same field, so whichever reply is handled last
		/// is the one kept in FenlaDex.Defined.tournamentleaderboard.
		/// </summary>
		public void GetGlobalTournamentLeaderboard (int roomId)
		{
			MyDebug.Log ("Inside 'GetGlobalTournamentLeaderboard'");
			// Neither leaderboard method checks IsInternetAvailable before sending.
			var login_token = string.Empty;
			if (UserLogin.instance.IsCurrentUserIsGuest) {
				login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
			} else {
				login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
			}
			WWWForm _leaderboard_form = new WWWForm ();
			_leaderboard_form.AddField ("login_token", login_token);
			_leaderboard_form.AddField ("token", server_token);
			_leaderboard_form.AddField ("for", "Global");
			
			// roomId is joined into the path; for example roomId 3 gives
			// room_configs/3/leader_board.json.
			HTTP.Request _getGlobalLeaderboard_Req = new HTTP.Request ("get",
			                                                           BingoServerProfile.BingoAPI + "room_configs/" + roomId + "/leader_board.json",
			                                                           _leaderboard_form);
			_getGlobalLeaderboard_Req.Send ((HTTP.Request _leaderboard_request) => {
				bool __ResponseResult = false;
				if (_leaderboard_request == null || _leaderboard_request.response == null) {
					MyDebug.LogError ("GetGlobalTournamentLeaderboard Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_leaderboard_request.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					LoadFile.instance.bingomonitoringstring.Add ("Get Tournament Leaderboard   " + _leaderboard_request.response.Text);
					MyDebug.Log ("GetGlobalTournamentLeaderboard() result : " + _leaderboard_request.response.Text);
					// DestroyLeaderBoardOnHide runs before the newly parsed LeaderBoard replaces
					// the stored one.
					ScreenHandler.instance.DestroyLeaderBoardOnHide ();
					var LeaderBoardParser = new LeaderBoard (_leaderboard_request.response.Text);
					FenlaDex.Defined.tournamentleaderboard = LeaderBoardParser;

				} else {
					Debug.LogWarning ("Could not get 'GetGlobalTournamentLeaderboard()' JSON response!");
					return;
				}
			});
		}

		/// <summary>
		/// Same request as the global leaderboard apart from for=Friends and the log texts. Its
		/// reply also overwrites FenlaDex.Defined.tournamentleaderboard.
		/// </summary>
		public void GetFriendsTournamentLeaderboard (int roomId)
		{
			MyDebug.Log ("Inside 'Get Friends Tournament Leaderboard'");
			var login_token = string.Empty;
			if (UserLogin.instance.IsCurrentUserIsGuest) {
				login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
			} else {
				login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
			}
			WWWForm _leaderboard_form = new WWWForm ();
			_leaderboard_form.AddField ("login_token", login_token);
			_leaderboard_form.AddField ("token", server_token);
			_leaderboard_form.AddField ("for", "Friends");
			
			HTTP.Request _getGlobalLeaderboard_Req = new HTTP.Request ("get",
			                                                           BingoServerProfile.BingoAPI + "room_configs/" + roomId + "/leader_board.json",
			                                                           _leaderboard_form);
			_getGlobalLeaderboard_Req.Send ((HTTP.Request _leaderboard_request) => {
				bool __ResponseResult = false;
				if (_leaderboard_request == null || _leaderboard_request.response == null) {
					MyDebug.LogError ("GetFriendsTournamentLeaderboard Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_leaderboard_request.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					LoadFile.instance.bingomonitoringstring.Add ("Friend Tournament Leaderboard   " + _leaderboard_request.response.Text);
					ScreenHandler.instance.DestroyLeaderBoardOnHide ();
					MyDebug.Log ("GetFriendsTournamentLeaderboard() result : " + _leaderboard_request.response.Text);
						
					var LeaderBoardParser = new LeaderBoard (_leaderboard_request.response.Text);
					FenlaDex.Defined.tournamentleaderboard = LeaderBoardParser;

						
				} else {
					Debug.LogWarning ("Could not get 'GetFriendsTournamentLeaderboard()' JSON response!");
					return;
				}
			});
		}

		/// <summary>
		/// Calls the user's in_game_inapp path. room_config_id is taken from
		/// FenlaDex.Defined.SERVER_ROOM_ID rather than from the roomId argument.
		/// </summary>
		public void RetryTournamentRounds (int roomId)
		{
			MyDebug.Log ("Inside 'RetryTournamentRounds'");
			var login_token = string.Empty;
			if (UserLogin.instance.IsCurrentUserIsGuest) {
				login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
			} else {
				login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
			}
			WWWForm _retryRounds_form = new WWWForm ();
			_retryRounds_form.AddField ("id", login_token);
			_retryRounds_form.AddField ("token", server_token);
			_retryRounds_form.AddField ("room_config_id", FenlaDex.Defined.SERVER_ROOM_ID.ToString ());

			HTTP.Request _retryRounds_Req = new HTTP.Request ("get",
				                                                   BingoServerProfile.BingoAPI + "users/" + login_token + "/in_game_inapp.json",
				                                                   _retryRounds_form);
			_retryRounds_Req.Send ((HTTP.Request _retryRounds_request) => {
				bool __ResponseResult = false;
				if (_retryRounds_request == null || _retryRounds_request.response == null) {
					MyDebug.LogError ("RetryTournamentRounds Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_retryRounds_request.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					MyDebug.Log ("RetryTournamentRounds result : " + _retryRounds_request.response.Text);
					LoadFile.instance.bingomonitoringstring.Add ("RetryTournamentRounds result :   " + _retryRounds_request.response.Text);
					// Only a decoded reply sets IsRetryPurchaseSuccessfull, and nothing in this
					// method resets it, so a true value may come from an earlier call.
					FenlaDex.Defined.IsRetryPurchaseSuccessfull = true;
						
				} else {
					Debug.LogWarning ("Could not get 'RetryTournamentRounds' JSON response!");
					return;
				}
			});
		}


		/// <summary>
		/// Gets the online players of room.
		/// </summary>
		/// <param name="room">Room.</param>
		public void GetOnlinePlayersOfRoom (Rooms room)
		{
			// Maps the Rooms value to room_type text: Normal, Special and Tournament become
			// "normal", "special" and "tournament". Any other value is logged and sent as an empty
			// room_type; the request still goes out.
			if (GameAPI.instance.IsInternetAvailable ()) {
				MyDebug.Log ("Inside 'GetOnlinePlayersOfRoom'");
				var login_token = string.Empty;
				string _roomType = string.Empty;
				if (room == Rooms.Normal) {
					_roomType = "normal";
				} else if (room == Rooms.Special) {
					_roomType = "special";
				} else if (room == Rooms.Tournament) {
					_roomType = "tournament";
				} else {
					MyDebug.Log ("Room Name Invalid");
					_roomType = string.Empty;
				}
				
				if (UserLogin.instance.IsCurrentUserIsGuest) {
					login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
				} else {
					login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
				}
				MyDebug.Log ("Login Token :" + login_token + " , Room Type " + _roomType);
				WWWForm OnlinePlayer_form = new WWWForm ();
				OnlinePlayer_form.AddField ("id", login_token);
				OnlinePlayer_form.AddField ("token", server_token);
				OnlinePlayer_form.AddField ("room_type", _roomType);

				
				HTTP.Request _getOnlinePlayersOfRoom_Req = new HTTP.Request ("get",
				                                                             BingoServerProfile.BingoAPI + "users/" + login_token + "/get_online_players.json",
				                                                             OnlinePlayer_form);
				_getOnlinePlayersOfRoom_Req.Send ((HTTP.Request OnlineResponse) => {
					bool __ResponseResult = false;
					if (OnlineResponse == null || OnlineResponse.response == null) {
						MyDebug.LogError ("GetOnlinePlayersOfRoom Response NULL");
						return;
					}
					Converter.ConverterDecode (
						OnlineResponse.response.Text, 
						ref __ResponseResult);

					if (__ResponseResult) {
						MyDebug.Log ("Get Online Players Of Room (result) : " + OnlineResponse.response.Text);
						
						LoadFile.instance.bingomonitoringstring.Add ("Get Online Players Of Room (result) : " + OnlineResponse.response.Text);
						// The parser instance is not kept, so whatever it does with the reply
						// happens inside its constructor.
						new RoomOnlineDataParser (OnlineResponse.response.Text);
						
					} else {
						Debug.LogWarning ("Could not get 'GetOnlinePlayersOfRoom' JSON response!");
						return;
					}
				});

			} else {
				NGUIDebug.Log ("____________NO INTERNET_____________");
			}
		}



		/// <summary>
		/// Gets the tournament ranks.
		/// </summary>
		public void GetTournamentRanks ()
		{
			MyDebug.Log ("Inside 'GetTournamentRanks'");
			var login_token = string.Empty;
			var _roomType = "tournament";


            if (UserLogin.instance.IsCurrentUserIsGuest)
            {
                login_token = FenlaDex.Defined._guestLogin.login_token.ToString();
            }
            else
            {
                login_token = FenlaDex.Defined._facebookLogin.login_token.ToString();
            }

			WWWForm _getTournamentRanks_form = new WWWForm ();
			_getTournamentRanks_form.AddField ("id", login_token);
			_getTournamentRanks_form.AddField ("token", server_token);
			_getTournamentRanks_form.AddField ("room_type", _roomType);
			
			HTTP.Request _getTournamentRanks_Req = new HTTP.Request ("get",
			                                                         BingoServerProfile.BingoAPI + "users/" + login_token + "/player_rank.json",
			                                                         _getTournamentRanks_form);
			_getTournamentRanks_Req.Send ((HTTP.Request _tournamentRanks_response) => {
				bool __ResponseResult = false;
				if (_tournamentRanks_response == null || _tournamentRanks_response.response == null) {
					MyDebug.LogError ("GetTournamentRanks Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_tournamentRanks_response.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					MyDebug.Log ("Get Tournament Ranks (result) : " + _tournamentRanks_response.response.Text);
					
					LoadFile.instance.bingomonitoringstring.Add ("Get Tournament Ranks (result) : " + _tournamentRanks_response.response.Text);
					new TournamentRanksParser (_tournamentRanks_response.response.Text);
					
				} else {
					Debug.LogWarning ("Could not get 'GetTournamentRanks' JSON response!");
					return;
				}
			});
			
		}





		#endregion
		#region BINGO GIFTS API MANAGER

		/// <summary>
		/// Gets the server name of the gift type.
		/// </summary>
		/// <param name="gift">GIF type coins, powerups or tickets.</param>
		public string getGiftType (GIFTTYPE gift)
		{
			// Returns the enum name for the three known gift types; for example GIFTTYPE.tickets
			// gives "tickets". Any other value gives an empty string, which AskGiftFromFriend then
			// sends as gift_type.
			switch (gift) {
			case GIFTTYPE.coins:
				return GIFTTYPE.coins.ToString ();
			case GIFTTYPE.powerups:
				return GIFTTYPE.powerups.ToString ();
			case GIFTTYPE.tickets:
				return GIFTTYPE.tickets.ToString ();
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Confirms a pending gift request identified by the asking friend's login token. The
		/// request id is looked up in RequestGiftList, the list seeWhomAskGiftList refreshes, so
		/// that list must hold the request before this call.
		/// </summary>
		public void SendGiftToPlayer (string targetid, GIFTTYPE gift, string giftvalue)
		{
			var login_token = string.Empty;
			
			
			if (UserLogin.instance.IsCurrentUserIsGuest) {
				login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
			} else {
				login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
			}
			// Stays 0 when no entry matches targetid, and the PUT then goes to
			// gift_requests/0.json. The loop does not break, so with duplicate tokens the last
			// matching entry's id is used.
			var TargetPlayerGiftRequestId = 0;
			for (int j = 0; j < FenlaDex.Defined.RequestGiftList._facebook_friends.Count; j++) {
				if (FenlaDex.Defined.RequestGiftList._facebook_friends [j].userLoginToken == targetid) {
					TargetPlayerGiftRequestId = FenlaDex.Defined.RequestGiftList._facebook_friends [j].id;
				}
			}
							
			WWWForm _sendGift = new WWWForm ();
			_sendGift.AddField ("login_token", login_token);
			// Marks the request confirmed. Unlike ReceiveGiftFromPlayer, it does not send
			// active=false.
			_sendGift.AddField ("gift_request[confirmed]", "true");
			_sendGift.AddField ("gift_request[id]", TargetPlayerGiftRequestId.ToString ());			
			_sendGift.AddField ("token", server_token);
            MyDebug.Log("ID " + login_token + "  , targetId " + targetid + "   " + giftvalue + "  ,  " + TargetPlayerGiftRequestId);
            HTTP.Request sendGiftReq = new HTTP.Request("put",
			                                                 BingoServerProfile.BingoAPI + "gift_requests/" + TargetPlayerGiftRequestId + ".json",
			                                                 _sendGift);
			sendGiftReq.Send ((HTTP.Request sendGift_request) => {
				bool __ResponseResult = false;
				if (sendGift_request == null || sendGift_request.response == null) {
					MyDebug.LogError ("SendGiftToPlayer Response NULL");
					return;
				}
				Converter.ConverterDecode (
					sendGift_request.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					// The success flag is set before the log and analytics steps, so it is already
					// true if a later step throws.
					FenlaDex.Defined.IsGiftSentSuccessfull = true;
					MyDebug.Log ("SendGiftToPlayer result : " + sendGift_request.response.Text);
					LoadFile.instance.bingomonitoringstring.Add ("SendGiftToPlayer result : " + sendGift_request.response.Text);
					var analyticsData = new Dictionary<string,object> ();
					// RewardType holds the enum value itself and RewardValue the caller's string
					// unchanged.
					analyticsData.Add ("RewardType", gift);
					analyticsData.Add ("RewardValue", giftvalue);
					UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent ("SendGift", analyticsData);
				} else {
					Debug.LogWarning ("Could not get 'SendGiftToPlayer' JSON response!");
					return;
				}
			});
		}

		/// <summary>
		/// Copies id, gift type and value of each received gift into a new AcceptedListType list,
		/// in the same order; isDeleted stays at its default false. An empty input gives an empty
		/// list.
		/// </summary>
		public List<AcceptedListType> getAcceptedList (List<GiftProfile> acceptedgifts)
		{
			var _acceptedlist = new List<AcceptedListType> ();
			for (int i = 0; i < acceptedgifts.Count; i++) {
				var _gift = new AcceptedListType ();
				_gift.id = acceptedgifts [i].id;
				_gift.gifttype = acceptedgifts [i].gifttype;
				_gift.value = acceptedgifts [i].gift_value;
				_acceptedlist.Add (_gift);
			}
			return _acceptedlist;
		}

		public void AddAcceptedOperation (int deletedid)
		{
			// Requires acceptedtablist to have been built by getProfileGiftAcceptedList. The Count
			// check only skips an empty list.
			if (acceptedtablist.Count > 0) {
				for (int i = 0; i < acceptedtablist.Count; i++) {
					// Only entries flagged isDeleted whose id matches are credited, and the flag
					// is cleared, so each flagging pays out once. For example, an entry {id 42,
					// coins, value 100, isDeleted true} raises coins by 100 on
					// AddAcceptedOperation(42), and a repeat call with 42 adds nothing. The loop
					// keeps going after a match, so several flagged entries sharing an id are all
					// credited.
					if (acceptedtablist [i].isDeleted) {
						if (deletedid == acceptedtablist [i].id) {
							acceptedtablist [i].isDeleted = false;
							// Each balance is updated by reading the current value, adding the
							// gift value and writing it back through PlayerSession. A gift type
							// other than the three listed changes no balance but still sends the
							// ReceiveGift event.
							if (acceptedtablist [i].gifttype == GIFTTYPE.coins) {
								FenlaDex.PlayerSession.setCoins (FenlaDex.PlayerSession.getCoins () + acceptedtablist [i].value);
							} else if (acceptedtablist [i].gifttype == GIFTTYPE.powerups) {
								FenlaDex.PlayerSession.setProfileBingoPowerUps (FenlaDex.PlayerSession.getBingoPowerUps () + acceptedtablist [i].value);
							} else if (acceptedtablist [i].gifttype == GIFTTYPE.tickets) {
								FenlaDex.PlayerSession.setBingoTickets (FenlaDex.PlayerSession.getBingoTickets () + acceptedtablist [i].value);
							}
							var analyticsData = new Dictionary<string,object> ();
							analyticsData.Add ("RewardType", acceptedtablist [i].gifttype);
							analyticsData.Add ("RewardValue", acceptedtablist [i].value);
							UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent ("ReceiveGift", analyticsData);
						}
					}
					
				}
			}
		}
		/// <summary>
		/// Receives the gift from player.
		/// it will used to accept gift request in game
		/// </summary>
		/// <param name="playeruserid">Playeruserid.</param>
		public void ReceiveGiftFromPlayer (string playeruserid)
		{
			// Accepts a received gift by a PUT that marks it confirmed and inactive. playeruserid
			// is used both in the path and as gift_request[id].
			var login_token = string.Empty;
			
			
			if (UserLogin.instance.IsCurrentUserIsGuest) {
				login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
			} else {
				login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
			}
			
			WWWForm _receiveGift = new WWWForm ();
			_receiveGift.AddField ("login_token", login_token);
			_receiveGift.AddField ("gift_request[confirmed]", "true");
			_receiveGift.AddField ("gift_request[id]", playeruserid.ToString ());
			_receiveGift.AddField ("gift_request[active]", "false");
			_receiveGift.AddField ("token", server_token);
			HTTP.Request _receiveGiftReq = new HTTP.Request ("put",
			                                                 BingoServerProfile.BingoAPI + "gift_requests/" + playeruserid + ".json",
			                                                 _receiveGift);
			_receiveGiftReq.Send ((HTTP.Request _receiveGift_request) => {
				bool __ResponseResult = false;
				if (_receiveGift_request == null || _receiveGift_request.response == null) {
					MyDebug.LogError ("ReceiveGiftFromPlayer Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_receiveGift_request.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					MyDebug.Log ("ReceiveGiftFromPlayer =========> json " + _receiveGift_request.response.Text);
					LoadFile.instance.bingomonitoringstring.Add ("Deleted =========> json " + _receiveGift_request.response.Text);
					// The entry to credit is chosen by the id in the reply, not by the argument,
					// so the reply must carry the gift request's id for AddAcceptedOperation to
					// find a match.
					var deleterequestjson = new JSONObject (_receiveGift_request.response.Text);
					
					// After crediting, the recipient achievement is marked, the profile is sent
					// and the bingo profile is updated, in that order.
					AddAcceptedOperation (FenlaDex.Defined.ToNullableInt32 (deleterequestjson.GetField ("id").ToString ()));
					AchievementManager.instance.SetAchievementAsCompleted (AchievementType.Recepient);
					LoadFile.instance.SendUserProfiledata ();
					ObjManager.gameLogic.BingoUpdateUserProfile ();
				} else {
					Debug.LogWarning ("Could not get 'ReceiveGiftFromPlayer' JSON response!");
					return;
				}
			});
		}
		/// <summary>
		/// it will called first ever in script for accepted list
		/// </summary>
		public void getProfileGiftAcceptedList ()
		{
			// Loads the gifts this user has received, fills ReceivedGiftList from the reply and
			// rebuilds acceptedtablist from it, giving AddAcceptedOperation its entries.
			var login_token = string.Empty;
			
			
			if (UserLogin.instance.IsCurrentUserIsGuest) {
				login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
			} else {
				login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
			}
			
			WWWForm _profileAccepted = new WWWForm ();
			_profileAccepted.AddField ("token", server_token);
			_profileAccepted.AddField ("id", login_token);
			
			HTTP.Request _profileAcceptedReq = new HTTP.Request ("get",
			                                                     BingoServerProfile.BingoAPI + "users/" + login_token + "/received_gift.json",
			                                                     _profileAccepted);
			_profileAcceptedReq.Send ((HTTP.Request _acceptDone_request) => {
				bool __ResponseResult = false;
				if (_acceptDone_request == null || _acceptDone_request.response == null) {
					MyDebug.LogError ("getProfileGiftAcceptedList Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_acceptDone_request.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					LoadFile.instance.bingomonitoringstring.Add ("PROFILE ACCEPTED LIST  : " + _acceptDone_request.response.Text);
					// The received-tab counter is reset to 0 on every decoded reply, even when
					// ReceivedGiftList is null and nothing else is updated.
					ObjManager.SetReceivedTabInGame = 0;
					if (FenlaDex.Defined.ReceivedGiftList != null) {
						MyDebug.Log ("PROFILE ACCEPTED LIST  : " + _acceptDone_request.response.Text);
						FenlaDex.Defined.ReceivedGiftList.getReceivedGiftList (_acceptDone_request.response.Text);
						// The empty-state panel is shown and the loading indicator hidden only
						// when the list is empty and the received tab is the selected one. A
						// non-empty list leaves both untouched here.
						if (FenlaDex.Defined.ReceivedGiftList._facebook_friends.Count == 0 && ObjManager.GiftMenuRefs.receivedTab.value) {
							ObjManager.GiftMenuRefs.noReceived.SetActive (true);
							ObjManager.GiftMenuRefs.loading.SetActive (false);
						}
						ProfileManager.TotalGiftsReceived = FenlaDex.Defined.ReceivedGiftList._facebook_friends.Count;
						// A fresh list replaces the old one, so entries and marks from the
						// previous load are dropped.
						acceptedtablist = new List<AcceptedListType> (getAcceptedList (FenlaDex.Defined.ReceivedGiftList._facebook_friends));
					}
				} else {
					Debug.LogWarning ("Could not get 'getProfileGiftAcceptedList' JSON response!");
					return;
				}
			});
		}
		
		/// <summary>
		/// it will called first ever in script for sent list 
		/// </summary>
		public void sendProfileGiftList ()
		{
			// Fetches the sent-gift list. The reply is only logged and recorded; nothing is parsed
			// or stored.
			var login_token = string.Empty;
			
			
			if (UserLogin.instance.IsCurrentUserIsGuest) {
				login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
			} else {
				login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
			}
			
			WWWForm _profileSent = new WWWForm ();
			_profileSent.AddField ("token", server_token);
			_profileSent.AddField ("id", login_token);
			
			HTTP.Request _profileSentReq = new HTTP.Request ("get",
			                                                 BingoAPI + "users/" + login_token + "/sent_gift.json",
			                                                 _profileSent);
			_profileSentReq.Send ((HTTP.Request _acceptedgift_request) => {
				bool __ResponseResult = false;
				if (_acceptedgift_request == null || _acceptedgift_request.response == null) {
					MyDebug.LogError ("sendProfileGiftList Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_acceptedgift_request.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					LoadFile.instance.bingomonitoringstring.Add ("SENT GIFT LIST  : " + _acceptedgift_request.response.Text);
					MyDebug.Log ("SENT GIFT LIST  : " + _acceptedgift_request.response.Text);
				} else {
					Debug.LogWarning ("Could not get 'sendProfileGiftList' JSON response!");
					return;
				}
			});
		}
		
		/// <summary>
		/// Asks the gift from friend.
		/// </summary>
		/// <param name="targetid">Targetid.</param>
		/// <param name="gift">Gift.</param>
		public void AskGiftFromFriend (string targetid, GIFTTYPE gift, int index = 0)
		{
            // Posts a new gift request with is_asked true to the friend given by targetid. On
            // success it disables the ask tab at index and sends an AskGift analytics event
            // carrying the gift type.
            string login_token;
			if (UserLogin.instance.IsCurrentUserIsGuest) { 
				login_token = FenlaDex.Defined._guestLogin.login_token.ToString (); 
			} else {
				login_token = FenlaDex.Defined._facebookLogin.login_token.ToString (); 
			}
			WWWForm __askAGiftForm = new WWWForm (); 
			__askAGiftForm.AddField ("login_token", login_token);
			__askAGiftForm.AddField ("send_to_token", targetid);
			// getGiftType sends the enum name, or an empty string for an unknown type.
			__askAGiftForm.AddField ("gift_type", getGiftType (gift));
			__askAGiftForm.AddField ("token", server_token);
			__askAGiftForm.AddField ("is_asked", "true");
			
			HTTP.Request __askGiftFriendReq = new HTTP.Request ("post",
                                                               BingoAPI + "gift_requests.json",
                                                               __askAGiftForm);
			__askGiftFriendReq.Send ((HTTP.Request _askGift_request) => 
                {
				bool __ResponseResult = false;
                if (_askGift_request == null || _askGift_request.response == null) {
					MyDebug.LogError ("AskGiftFromFriend Response NULL");
					return;
				}
                Converter.ConverterDecode (
					_askGift_request.response.Text, 
					ref __ResponseResult);


                if (__ResponseResult) {
                    MyDebug.Log ("ASK GIFT FROM FRIEND : " + _askGift_request.response.Text);
                    LoadFile.instance.bingomonitoringstring.Add("ASK GIFT FROM FRIEND : " + _askGift_request.response.Text);
                     
                    MyDebug.Log("target Id to LOCK GIFT ------------------------------>>> " + targetid);
                    var tempJson = new JSONObject(_askGift_request.response.Text);

					// index defaults to 0, so a caller that omits it disables the first ask tab.
					DynamicObjs.DisableAskTab (index);
					var analyticsData = new Dictionary<string,object> ();
					analyticsData.Add ("RewardType", gift);
					UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent ("AskGift", analyticsData);
				} else {
					Debug.LogWarning ("Could not get 'AskGiftFromFriend' JSON response!");
					return;
				}
			});
		}
		/// <summary>
		/// gets the asked gift you have give the request of and you can cancel
		/// </summary>
		///

		public void seeWhomAskGiftList ()
		{
            // Loads the gift requests other players made of this user into RequestGiftList, which
            // SendGiftToPlayer searches for request ids. It also updates the request count and the
            // empty-state UI.
            string login_token;
            if (UserLogin.instance.IsCurrentUserIsGuest)
            {
                login_token = FenlaDex.Defined._guestLogin.login_token.ToString();
            }
            else
            {
                login_token = FenlaDex.Defined._facebookLogin.login_token.ToString();
            }
            
			WWWForm __seeFriendsAskList = new WWWForm ();
			__seeFriendsAskList.AddField ("token", server_token);
            __seeFriendsAskList.AddField ("id", login_token);
			 
			HTTP.Request __seeFriendsListReq = new HTTP.Request ("get",
			                                                     BingoAPI + "users/" + login_token + "/ask_for_gift_by.json",
			                                                     __seeFriendsAskList);
			__seeFriendsListReq.Send ((HTTP.Request _seeWhomAsk_request) => {
				bool __ResponseResult = false;
				if (_seeWhomAsk_request == null || _seeWhomAsk_request.response == null) {
					MyDebug.LogError ("seeWhomAskGiftList Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_seeWhomAsk_request.response.Text, 
					ref __ResponseResult);


				if (__ResponseResult) {
					LoadFile.instance.bingomonitoringstring.Add ("WHOM ASK GIFT " + _seeWhomAsk_request.response.Text);
					// The request-tab counter is reset for every decoded reply, before checking
					// whether RequestGiftList exists.
					ObjManager.SetRequestTabInGame = 0;
					MyDebug.Log ("WHOM ASK GIFT " + _seeWhomAsk_request.response.Text);
					if (FenlaDex.Defined.RequestGiftList != null) {
						FenlaDex.Defined.RequestGiftList.getAskWhomList (_seeWhomAsk_request.response.Text);
						if (FenlaDex.Defined.RequestGiftList._facebook_friends.Count == 0 && ObjManager.GiftMenuRefs.requestTab.value) {
							ObjManager.GiftMenuRefs.noRequest.SetActive (true);
							ObjManager.GiftMenuRefs.loading.SetActive (false);
						}
						ProfileManager.TotalGiftRequests = FenlaDex.Defined.RequestGiftList._facebook_friends.Count;
					}
				} else {
					Debug.LogWarning ("Could not get 'seeWhomAskGiftList' JSON response!");
					return;
				}
			});
		}
		/// <summary>
		/// Deletes the gift request.
		/// </summary>
		/// <param name="targetPlayerID">Target player I.</param>
		public void DeleteGiftRequest (string targetPlayerID)
		{
			// Deletes the gift request named in the path by targetPlayerID. The form's
			// "targetPlayerID" field carries the caller's own login token, not the argument. The
			// reply is only logged and recorded.
			var login_token = string.Empty;
			
			
			if (UserLogin.instance.IsCurrentUserIsGuest) {
				login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
			} else {
				login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
			}
			
			WWWForm _deleteGiftRequest = new WWWForm ();
			_deleteGiftRequest.AddField ("token", server_token);
			_deleteGiftRequest.AddField ("targetPlayerID", login_token);
			MyDebug.Log ("ID => " + login_token + "   ,   targetPlayerid " + targetPlayerID);
			HTTP.Request _deleteGiftRequestReq = new HTTP.Request ("delete",
			                                                       BingoAPI + "gift_requests/" + targetPlayerID + ".json",
			                                                       _deleteGiftRequest);
			_deleteGiftRequestReq.Send ((HTTP.Request _deleteGiftReq_request) => {
				bool __ResponseResult = false;
				if (_deleteGiftReq_request == null || _deleteGiftReq_request.response == null) {
					MyDebug.LogError ("DeleteGiftRequest Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_deleteGiftReq_request.response.Text, 
					ref __ResponseResult);


				if (__ResponseResult) {
					LoadFile.instance.bingomonitoringstring.Add ("DELETE GIFT REQUEST " + _deleteGiftReq_request.response.Text);
					MyDebug.Log ("DELETE GIFT REQUEST " + _deleteGiftReq_request.response.Text);
				} else {
					Debug.LogWarning ("Could not get 'DeleteGiftRequest' JSON response!");
					return;
				}
			});
		}

		/// <summary>
		/// it is used in ask_fromlist menu not onlytime
		/// </summary>
		public void GetAllFriendList ()
		{
            // Loads the user's friend list into ProfileFriendList for the ask menu. It resets the
            // ask-tab counter and shows the empty-state panel when there are no friends and the
            // ask tab is selected.
            string login_token;
            if (UserLogin.instance.IsCurrentUserIsGuest)
            {
                login_token = FenlaDex.Defined._guestLogin.login_token.ToString();
            }
            else
            {
                login_token = FenlaDex.Defined._facebookLogin.login_token.ToString();
            }
			
			WWWForm requestGiftList = new WWWForm ();
            requestGiftList.AddField ("id", login_token);
			requestGiftList.AddField ("token", server_token);
            MyDebug.Log("GET ALL FRIENDS " + BingoAPI + "users/" + login_token + "/my_friends.json");
            HTTP.Request _requestGiftList_Req = new HTTP.Request ("get",
                                                                  BingoAPI + "users/" + login_token + "/my_friends.json",
			                                                  requestGiftList);
			_requestGiftList_Req.Send ((HTTP.Request allFriendsListResponse) => {
				bool __ResponseResult = false;
				if (allFriendsListResponse == null || allFriendsListResponse.response == null) {
					MyDebug.LogError ("GetAllFriendList Response NULL");
					return;
				}
				Converter.ConverterDecode (
					allFriendsListResponse.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					LoadFile.instance.bingomonitoringstring.Add ("GET ALL FRIENDS REQUEST " + allFriendsListResponse.response.Text);
					ObjManager.SetAskTabInGame = 0;
					MyDebug.Log ("GET ALL FRIENDS REQUEST " + allFriendsListResponse.response.Text);
					if (FenlaDex.Defined.ProfileFriendList != null) {
						FenlaDex.Defined.ProfileFriendList.GetOneTimeAllFriendJsonList (allFriendsListResponse.response.Text);
						if (FenlaDex.Defined.ProfileFriendList._facebook_friends.Count == 0 && ObjManager.GiftMenuRefs.askTab.value) {
							ObjManager.GiftMenuRefs.noAsk.SetActive (true);
							ObjManager.GiftMenuRefs.loading.SetActive (false);
						}
					}
				} else {
					Debug.LogWarning ("Could not get 'GetAllFriendList' JSON response!");
					return;
				}
			});
		}

		/// <summary>
		/// Gets the bingo point json string.
		/// </summary>
		public void GetBingoPointJsonString ()
		{
            // Stores the raw bingo-point reply in BINGOPOINTJSONSTRING without parsing it. The
            // login token goes only in the form, because the path is not user-specific.
            string login_token;
            if (UserLogin.instance.IsCurrentUserIsGuest)
            {
                login_token = FenlaDex.Defined._guestLogin.login_token.ToString();
            }
            else
            {
                login_token = FenlaDex.Defined._facebookLogin.login_token.ToString();
            }
			
			WWWForm _bingoPointJSOnRequestGiftList = new WWWForm ();
			_bingoPointJSOnRequestGiftList.AddField ("id", login_token);
			_bingoPointJSOnRequestGiftList.AddField ("token", server_token);
			HTTP.Request _bingoPointJsonRequestGiftList_Req = new HTTP.Request ("get",
			                                                                    BingoAPI + "bingo_points.json",
			                                                                    _bingoPointJSOnRequestGiftList);
			
			
			_bingoPointJsonRequestGiftList_Req.Send ((HTTP.Request _bingoPointgiftResponse) => {
				bool __ResponseResult = false;
				if (_bingoPointgiftResponse == null || _bingoPointgiftResponse.response == null) {
					MyDebug.LogError ("GetBingoPointJsonString Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_bingoPointgiftResponse.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					LoadFile.instance.bingomonitoringstring.Add ("Bingo Point card json string " + _bingoPointgiftResponse.response.Text);
					MyDebug.Log ("Bingo Point card json string " + _bingoPointgiftResponse.response.Text);
					// A failed or missing reply leaves the previous string in place.
					FenlaDex.Defined.BINGOPOINTJSONSTRING = _bingoPointgiftResponse.response.Text;
				} else {
					Debug.LogWarning ("Could not get 'GetAllFriendList' JSON response!");
					return;
				}
			});
		}

		/// <summary>
		/// Gets the scratch card json string.
		/// </summary>
		public void GetScratchCardJsonString ()
		{
            // Same as GetBingoPointJsonString but for scratch card rewards. The raw reply is kept
            // in SCRATCHCARDJSONSTRING for later parsing, and a failed reply leaves the old value.
            string login_token;
            if (UserLogin.instance.IsCurrentUserIsGuest)
            {
                login_token = FenlaDex.Defined._guestLogin.login_token.ToString();
            }
            else
            {
                login_token = FenlaDex.Defined._facebookLogin.login_token.ToString();
            }
			
			WWWForm _scratchCardRequestGiftList = new WWWForm ();
			_scratchCardRequestGiftList.AddField ("id", login_token);
			_scratchCardRequestGiftList.AddField ("token", server_token);
			HTTP.Request _scratchCardRequestGiftList_Req = new HTTP.Request ("get",
			                                                                 BingoAPI + "scratch_card_rewards.json",
			                                                                 _scratchCardRequestGiftList);
			
			
			_scratchCardRequestGiftList_Req.Send ((HTTP.Request _scratchCardgiftResponse) => {
				bool __ResponseResult = false;
				if (_scratchCardgiftResponse == null || _scratchCardgiftResponse.response == null) {
					MyDebug.LogError ("GetScratchCardJsonString Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_scratchCardgiftResponse.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					LoadFile.instance.bingomonitoringstring.Add ("Scratch card json string " + _scratchCardgiftResponse.response.Text);
					MyDebug.Log ("Scratch card json string " + _scratchCardgiftResponse.response.Text);
					FenlaDex.Defined.SCRATCHCARDJSONSTRING = _scratchCardgiftResponse.response.Text;
				} else {
					Debug.LogWarning ("Could not get 'GetAllFriendList' JSON response!");
					return;
				}
			});
		}

		/// <summary>
		/// gets the friends profile
		/// </summary>
		/// <param name="friendlogintoken">Friend login token.</param>
		public void GetFriendsProfile (string friendlogintoken)
		{
			// Fetches another player's profile by login token, fills a new BingoProfileGameData
			// from it and opens the profile dialog through AddFriendData.
			if (GameAPI.instance.IsInternetAvailable ()) {
				
				var id = string.Empty;
				// Both branches assign the argument, so the id does not depend on the current
				// login type.
				if (UserLogin.instance.IsCurrentUserIsGuest) {
					id = friendlogintoken;
				} else {
					id = friendlogintoken;
				}
				WWWForm getFriendsProfile_form = new WWWForm ();
				getFriendsProfile_form.AddField ("token", server_token);
				HTTP.Request getFriendsProfile_Req = new HTTP.Request ("get",
				                                                       BingoAPI + "users/" + id + ".json",
				                                                       getFriendsProfile_form);
				getFriendsProfile_Req.Send ((HTTP.Request _getFriendsProfile_request) => {
					bool __ResponseResult = false;
					if (_getFriendsProfile_request == null || _getFriendsProfile_request.response == null) {
						MyDebug.LogError ("GetFriendsProfile Response NULL");
						// The tint panel is hidden on each of the three callback outcomes, so a
						// failed request does not leave it active.
						ObjManager.OtherRefs.tintPanel.SetActive (false);
						return;
					}
					Converter.ConverterDecode (
						_getFriendsProfile_request.response.Text, 
						ref __ResponseResult);

					if (__ResponseResult) {
						LoadFile.instance.bingomonitoringstring.Add ("Get Friends Profile " + _getFriendsProfile_request.response.Text);
						MyDebug.Log ("Bingo Profile Game Data  " + _getFriendsProfile_request.response.Text);
						// A new BingoProfileGameData replaces the stored friend profile before it
						// is filled, so the stored object is the one built from the latest decoded
						// reply.
						FenlaDex.Defined.friendprofile = new BingoProfileGameData ();
						FenlaDex.Defined.friendprofile.FacebookFriendProfile (_getFriendsProfile_request.response.Text);
						AddFriendData (FenlaDex.Defined.friendprofile);
						ObjManager.OtherRefs.tintPanel.SetActive (false);
						
					} else {
						Debug.LogWarning ("Could not get 'GetAllFriendList' JSON response!");
						ObjManager.OtherRefs.tintPanel.SetActive (false);
						return;
					}
				});
			} else {
				NGUIDebug.Log ("____________NO INTERNET_____________");
			}
			
		}

		/// <summary>
		/// gets the max xp
		/// </summary>
		/// <returns>The max xp.</returns>
		/// <param name="levelnumber">Levelnumber.</param>
		static int getMaxXP (int levelnumber)
		{
			if (levelnumber < LoadFile.instance.levels.Count) {
				for (int i = 0; i < LoadFile.instance.levels.Count; i++) {
					if (LoadFile.instance.levels [i].level == levelnumber) {
						return LoadFile.instance.levels [i + 1].Xps;
					}
				}
			} else {
				return getOverLevelXP (levelnumber);
				
			}
			return 0;
			
		}

		/// <summary>
		/// it is used for calculation the overlevel xps which are not present in our csv file
		/// </summary>
		/// <returns>The over level xp.</returns>
		/// <param name="levelnumber">Levelnumber.</param>
		static int getOverLevelXP (int levelnumber)
		{
			int _lastLevelXp = LoadFile.instance.levels [LoadFile.instance.levels.Count - 2].Xps;
			int _lastOverLeveldXp = LoadFile.instance.levels [LoadFile.instance.levels.Count - 1].Xps;
			int _diffOverLeveldXp = _lastOverLeveldXp - _lastLevelXp + _lastOverLeveldXp;
			int _levelDiff = (levelnumber - LoadFile.instance.levels.Count + 1);
			return _levelDiff * _diffOverLeveldXp;
			
		}
		/// <summary>
		/// Adds the friend data.
		/// </summary>
		/// <param name="btr">Btr.</param>
		static void AddFriendData (BingoProfileGameData btr)
		{
			// Copies the friend's profile fields into ProfileStats, marks it as a friend, fills in
			// the XP threshold, and hands it to the profile menu before opening that dialog.
			ProfileStats stats = new ProfileStats ();
			MyDebug.Log ("Image Ur; " + btr.image_url);
			stats.name = btr.first_name + " " + btr.last_name;
			// The picture comes from the friend tile at ScreenHandler.instance.profileIndex, not
			// from btr.image_url, so profileIndex must point at the friend whose profile was
			// fetched.
			stats.image = DynamicObjs.friends [ScreenHandler.instance.profileIndex].Image.mainTexture as Texture2D;
			stats.currentXp = btr.xp_earned;
			
			
			stats.level = btr.current_level;
			// The bar's maximum comes from the level table, not from the server reply.
			stats.maxXp = getMaxXP (btr.current_level);
			
			
			
			stats.jigsawCompleted = btr.total_jigsaw_completed;
			stats.bingoMade = btr.total_bingo;
			stats.daubsMade = btr.total_daubs;
			stats.cardsUsed = btr.total_card_used;
			stats.powerUpsUsed = btr.powerups_used;
			
			stats.coins = btr.total_coins;
			stats.tickets = btr.ticket_bought;
			stats.isFriend = true;
			stats.powerUpsLeft = btr.powerup_remaining;
			
			// Without stored jigsaw data, one PieceID of nine zeros is built per puzzle texture
			// and serialized. For example, three textures give three entries of nine zeros each.
			if (!string.IsNullOrEmpty (btr.jigsaw_data_string)) {
				stats.jigsawData = btr.jigsaw_data_string;
			} else {
				var _tempPieceId = new List<PieceID> ();
				for (int i = 0; i < PuzzleManager.instance.texNames.Count; i++) {
					_tempPieceId.Add (new PieceID () { idList =  new int[]{ 0, 0, 0, 0, 0, 0, 0, 0, 0} .ToList ()});
									}// for
				stats.jigsawData = MyPrefs.GetStringFromObj<List<PieceID>> (_tempPieceId);
			
			}//else
			// The stats are handed to ProfileManager before the dialog opens, so the menu has its
			// data when it is shown.
			ProfileManager.SetProfileMenu = stats;
			ScreenHandler.instance.OpenDialogOnClick (ObjectRefs.instance.profileMenuRefs.profileMenu);
		
		}


		#endregion
		#region Debug Bug API

		/// <summary>
		/// Posts a client bug with its type and a message prefixed by user id, version and
		/// test-mode flag. test_mode is the negation of MyDebug.IsMailBug, so with IsMailBug false
		/// the report is sent as a test.
		/// </summary>
		public void ReportClientBug (string bugType, string errorMessage)
		{
			if (GameAPI.instance.IsInternetAvailable ()) {
				
				// The pending bug message is cleared before the report is built, not after the
				// server confirms it.
				FenlaDex.Defined.ClientBugReport_Message = string.Empty;
				WWWForm reportclientbugForm = new WWWForm ();
				reportclientbugForm.AddField ("token", server_token);
				reportclientbugForm.AddField ("bug_type", bugType);
				reportclientbugForm.AddField ("exception", "UserID: " + FenlaDex.Defined.UserUniqueID + " Version: " + FenlaDex.Defined.version + " Test Mode:" + !MyDebug.IsMailBug + " " + errorMessage);
				reportclientbugForm.AddField ("test_mode", (!MyDebug.IsMailBug).ToString ());
				// Connectivity is checked a second time just before the request, so a connection
				// lost between the two checks is logged and no report is sent.
				if (GameAPI.instance.IsInternetAvailable ()) {
					// The try covers creating and sending the request; an exception there is
					// logged and not rethrown.
					try {
						HTTP.Request reportclientbug_Req = new HTTP.Request ("post",
						                                                     BingoAPI + "/client_bugs.json",
						                                                     reportclientbugForm);
						reportclientbug_Req.Send ((HTTP.Request _bug_response) => {
							bool __ResponseResult = false;
							// A null reply is dropped silently, unlike the other callbacks, so a
							// failed report adds no log entry.
							if (_bug_response == null || _bug_response.response == null) {
								return;
							}
							Converter.ConverterDecode (
								_bug_response.response.Text, 
								ref __ResponseResult);

							if (__ResponseResult) {
								MyDebug.Log ("Report Client Bug --------------------->> " + _bug_response.response.Text);
							} else {
								MyDebug.Log ("Could not get 'ReportClientBug' JSON response!");
							}
						});
					} catch (Exception e) {
						MyDebug.Log (e.Message);
					}
				} else {
					MyDebug.Log ("Internet Connection Lost......#################");
					
				}
			} else {
				NGUIDebug.Log ("____________NO INTERNET_____________");
			}
		}

		#endregion

		#region Dynamic Package

		/// <summary>
		/// Gets the dynamic in-app packages for the given type.
		/// </summary>
		/// <param name="inapptype">Inapptype.</param>
		public void DynamicInApp (FenlaDex.InappType inapptype)
		{
			// Requests the in-app package list for the given type in
			// FenlaDex.Defined.CurrencyCode. Any type other than normal is stored in the special
			// parser and flag, so only normal has its own slot.
			FenlaDex.Defined.ClientBugReport_Message = string.Empty;
			WWWForm dynamicInAppForm = new WWWForm ();
			dynamicInAppForm.AddField ("token", server_token);
			dynamicInAppForm.AddField ("currency", FenlaDex.Defined.CurrencyCode);
			dynamicInAppForm.AddField ("iap_type", inapptype.ToString ());
			HTTP.Request reportclientbug_Req = new HTTP.Request ("get",
			                                                     BingoAPI + "/dynamic_iaps.json",
			                                                     dynamicInAppForm);
			reportclientbug_Req.Send ((HTTP.Request _bug_response) => {
				bool __ResponseResult = false;
				if (_bug_response == null || _bug_response.response == null) {
					MyDebug.LogError ("DynamicInApp Response NULL");
					return;
				}
				Converter.ConverterDecode (
					_bug_response.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					LoadFile.instance.bingomonitoringstring.Add ("Dynamic In App " + _bug_response.response.Text);
					
					if (inapptype == FenlaDex.InappType.normal) {
						MyDebug.Log ("DynamicInApp Result #########################  NORMAL :--------------------->> " + _bug_response.response.Text);
						FenlaDex.Defined.normaldynamicInappParser = new DynamicInAppParser (inapptype, _bug_response.response.Text);
						// The called flag is set only after the parser is stored, so a true flag
						// means its parser holds this reply.
						FenlaDex.Defined.IsNormalDynamicInAppCalled = true;
					} else {
						MyDebug.Log ("DynamicInApp Result #########################  SPECIAL :--------------------->> " + _bug_response.response.Text);
						FenlaDex.Defined.specialdynamicInappParser = new DynamicInAppParser (inapptype, _bug_response.response.Text);
						FenlaDex.Defined.IsSpecialDynamicInAppCalled = true;
					}
					
				} else {
					Debug.LogWarning ("Could not get 'DynamicInApp' JSON response!");
				}
			});
		}

		#endregion

		#region Tournament API

		/// <summary>
		/// Checks my tournament reward.
		/// </summary>
		/// <param name="RoomID">Room I.</param>
		public void CheckMyTournamentReward (int RoomID)
		{
			// Fetches the user's rank and rewards for a room. On success it stores the parsed
			// result, flags the tournament tab as opened and marks the connection as available.
			FenlaDex.Defined.ClientBugReport_Message = string.Empty;
			if (GameAPI.instance.IsInternetAvailable ()) {
               
				var login_token = string.Empty;
				if (UserLogin.instance.IsCurrentUserIsGuest) {
					login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
				} else {
					login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
				}
				WWWForm dynamicInAppForm = new WWWForm ();
				dynamicInAppForm.AddField ("token", server_token);
				dynamicInAppForm.AddField ("room_config_id", RoomID.ToString ());
				HTTP.Request reportclientbug_Req = new HTTP.Request ("get",
				                                                     BingoAPI + "users/" + login_token + "/my_rank_and_rewards.json",
				                                                     dynamicInAppForm);
				reportclientbug_Req.Send ((HTTP.Request _bug_response) => {
					bool __ResponseResult = false;
					if (_bug_response == null || _bug_response.response == null) {
						MyDebug.LogError ("CheckMyTournamentReward Response NULL");
						return;
					}
					Converter.ConverterDecode (
						_bug_response.response.Text, 
						ref __ResponseResult);

					if (__ResponseResult) {
						LoadFile.instance.bingomonitoringstring.Add ("Check TOurnament Reward " + _bug_response.response.Text);
						MyDebug.Log ("CheckMyTournamentReward Result :--------------------->> " + _bug_response.response.Text);
						FenlaDex.Defined.tournamentRewardParser = new TournamentRewardParser (_bug_response.response.Text);
						FenlaDex.Defined.IsTournamentTabOpened = true;
						// Only a decoded reply sets the connection flag; the failure branches
						// leave it as it was.
						GameAPI.instance.IsThereConnectionAvailable = true;
					} else {
						Debug.LogWarning ("Could not get 'CheckMyTournamentReward' JSON response!");
					}
				});

			} else {
				NGUIDebug.Log ("____________NO INTERNET_____________");
			}
		}

		/// <summary>
		/// Collects the tournament reward.
		/// </summary>
		/// <param name="RewardID">Reward I.</param>
		public void CollectTournamentReward (int RewardID)
		{
			// Marks a reward as collected by its id. On success it clears the fee flag for the
			// current room and ends the screen transition.
			FenlaDex.Defined.ClientBugReport_Message = string.Empty;
			if (GameAPI.instance.IsInternetAvailable ()) {
                
				var login_token = string.Empty;
				if (UserLogin.instance.IsCurrentUserIsGuest) {
					login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
				} else {
					login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
				}
				WWWForm collectTournamentRewardForm = new WWWForm ();
				collectTournamentRewardForm.AddField ("token", server_token);
				HTTP.Request collectTournamentRewardReq = new HTTP.Request ("put",
				                                                            BingoAPI + "rewards/" + RewardID + "/mark_as_collected.json",
				                                                            collectTournamentRewardForm);
				collectTournamentRewardReq.Send ((HTTP.Request _collectReward_response) => {
					bool __ResponseResult = false;
					if (_collectReward_response == null || _collectReward_response.response == null) {
						MyDebug.LogError ("CollectTournamentReward Response NULL");
						return;
					}
					Converter.ConverterDecode (
						_collectReward_response.response.Text, 
						ref __ResponseResult);

					if (__ResponseResult) {
						LoadFile.instance.bingomonitoringstring.Add ("Collect Tournament Reward " + _collectReward_response.response.Text);
						MyDebug.Log ("CollectTournamentReward Result :--------------------->> " + _collectReward_response.response.Text);
						// Only the flag matching the room name is cleared; for example "Weekly"
						// clears IsWeeklyTournamentFeePaid, and any other name clears none.
						switch (FenlaDex.Defined.roomname) {
						case "Daily_Free":
							IsDailyTournamentFeePaid = false;
							break;
						case "Weekly":
							IsWeeklyTournamentFeePaid = false;
							break;
						case "Monthly":
							IsMonthlyTournamentFeePaid = false;
							break;
						}
						ObjAnimator.EndTransition (null, null);
					} else {
						Debug.LogWarning ("Could not put 'CollectTournamentReward' JSON response!");
					}
					// Set after decoding whether or not decoding succeeded, but not when the
					// response is missing, because that branch returns first.
					FenlaDex.Defined.IsTournamentRewardCollected = true;
				});
			} else {
				NGUIDebug.Log ("____________NO INTERNET_____________");
			}
			
		}

		/// <summary>
		/// Checks the tournament fee status.
		/// </summary>
		public void CheckTournamentFeeStatus ()
		{
			// Fetches which tournament fees the user has paid and stores them in the three static
			// flags.
			FenlaDex.Defined.ClientBugReport_Message = string.Empty;
			if (GameAPI.instance.IsInternetAvailable ()) {
                
				var login_token = string.Empty;
				if (UserLogin.instance.IsCurrentUserIsGuest) {
					login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
				} else {
					login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
				}
				
				WWWForm dynamicInAppForm = new WWWForm ();
				dynamicInAppForm.AddField ("token", server_token);
				
				HTTP.Request reportclientbug_Req = new HTTP.Request ("get",
				                                                     BingoAPI + "users/" + login_token + "/tournament_fee_paid.json",
				                                                     dynamicInAppForm);
				reportclientbug_Req.Send ((HTTP.Request _fee_response) => {
					bool __ResponseResult = false;
					if (_fee_response == null || _fee_response.response == null) {
						MyDebug.LogError ("CheckTournamentFeeStatus Response NULL");
						return;
					}
					Converter.ConverterDecode (
						_fee_response.response.Text, 
						ref __ResponseResult);

					if (__ResponseResult) {
						LoadFile.instance.bingomonitoringstring.Add ("Check Tournament Fee Status " + _fee_response.response.Text);
						MyDebug.Log ("CheckTournamentFeeStatus Result :--------------------->> " + _fee_response.response.Text);
						JSONObject DateJson = new JSONObject (_fee_response.response.Text);
						
						// The flags are parsed in the order daily, weekly, monthly. If a parse
						// throws part-way, the flags already parsed keep their new values and the
						// rest keep their old ones.
						IsDailyTournamentFeePaid = bool.Parse (DateJson.GetField ("daily").ToString ());
						IsWeeklyTournamentFeePaid = bool.Parse (DateJson.GetField ("weekly").ToString ());
						IsMonthlyTournamentFeePaid = bool.Parse (DateJson.GetField ("monthly").ToString ());
					} else {
						Debug.LogWarning ("Could not get 'CheckTournamentFeeStatus' JSON response!");
					}
				});
			} else {
				NGUIDebug.Log ("____________NO INTERNET_____________");
			}
		}

		/// <summary>
		/// Tournaments the remaining time.
		/// used
		/// </summary>
		public void TournamentRemainingTime ()
		{
			// Fetches the time left for each tournament period and stores the three values in
			// FenlaDex.Defined.
			if (GameAPI.instance.IsInternetAvailable ()) {
				FenlaDex.Defined.ClientBugReport_Message = string.Empty;
                var login_token = string.Empty;
						if (UserLogin.instance.IsCurrentUserIsGuest) {
							login_token = FenlaDex.Defined._guestLogin.login_token.ToString ();
						} else {
							login_token = FenlaDex.Defined._facebookLogin.login_token.ToString ();
						}
				WWWForm dynamicInAppForm = new WWWForm ();
                        dynamicInAppForm.AddField ("token", server_token);
						
                        HTTP.Request reportclientbug_Req = new HTTP.Request ("get",
                                                                             BingoAPI + "users/" + login_token + "/tournaments_remaining_time.json",
                                                                             dynamicInAppForm);
                        reportclientbug_Req.Send ((HTTP.Request _Time_response) => {
                            bool __ResponseResult = false;
							if (_Time_response == null || _Time_response.response == null) {
								MyDebug.LogError ("TournamentRemainingTime Response NULL");
								return;
							}
                            Converter.ConverterDecode (
                            	_Time_response.response.Text, 
                            	ref __ResponseResult);

                            if (__ResponseResult) {
								LoadFile.instance.bingomonitoringstring.Add ("Tournament Time Result  " + _Time_response.response.Text);
								MyDebug.Log ("TournamentRemainingTime Result :--------------------->> " + _Time_response.response.Text);
								JSONObject timeData = new JSONObject (_Time_response.response.Text);
								// The fields keyed "26", "27" and "28" are converted through
								// ToNullableInt32 and stored as the daily, weekly and monthly time
								// left, in that order.
								FenlaDex.Defined.DailyTournamentTimeLeft = FenlaDex.Defined.ToNullableInt32 (timeData.GetField ("26").ToString ());
								FenlaDex.Defined.WeeklyTournamentTimeLeft = FenlaDex.Defined.ToNullableInt32 (timeData.GetField ("27").ToString ());
								FenlaDex.Defined.MonthyTournamentTimeLeft = FenlaDex.Defined.ToNullableInt32 (timeData.GetField ("28").ToString ());
                            } else {
                                Debug.LogWarning ("Could not get 'TournamentRemainingTime' JSON response!");
                            }
                        });
			} else {
				NGUIDebug.Log ("____________NO INTERNET_____________");
			}
		}

		#endregion

		#region GetCountry Name

		public void GetCountryName ()
		{
			// Looks up the player's country from a fixed absolute address rather than from
			// BingoAPI. Success stores country_name under the "Country" key; a null or undecodable
			// reply stores a default name instead.
			FenlaDex.Defined.ClientBugReport_Message = string.Empty;
		
			WWWForm dynamicInAppForm = new WWWForm ();
			dynamicInAppForm.AddField ("token", server_token);
			MyDebug.Log ("GetCountryName Result :----########### Response ------------");
			HTTP.Request reportclientbug_Req = new HTTP.Request ("get",
			                                                     " https://api.bingo-server.example/api/v1/fetch_country.json",
			                                                     dynamicInAppForm);
			reportclientbug_Req.Send ((HTTP.Request _country_response) => {
				bool __ResponseResult = false;
				if (_country_response == null || _country_response.response == null) {
					Debug.LogWarning ("NULL 'GetCountryName' JSON response!");
					//if a country not found set
					LoadFile.instance.countryhit++;
					MyPrefs.SetInt ("CountryHit", LoadFile.instance.countryhit);
					MyPrefs.SetString ("Country", "United State");
					LoadFile.instance.isServerRequest = false;
					return;
				}
				Converter.ConverterDecode (
					_country_response.response.Text, 
					ref __ResponseResult);

				if (__ResponseResult) {
					MyDebug.Log ("GetCountryName Result :----########### Response ----------------->> " + _country_response.response.Text);
					LoadFile.instance.bingomonitoringstring.Add ("Get Country Codr ot name  " + _country_response.response.Text);
					JSONObject countryJson = new JSONObject (_country_response.response.Text);
					var data = countryJson.GetField ("country_name").str;
					MyPrefs.SetString ("Country", data);
					// On success the counter is set to 4 outright rather than incremented, and
					// saved under the same "CountryHit" key the failure paths use.
					LoadFile.instance.countryhit = 4;
					MyPrefs.SetInt ("CountryHit", LoadFile.instance.countryhit);
				} else {
					Debug.LogWarning ("Could not get 'GetCountryName' JSON response!");
					//if a country not found set
					LoadFile.instance.countryhit++;
					MyPrefs.SetInt ("CountryHit", LoadFile.instance.countryhit);
					MyPrefs.SetString ("Country", "United State");
					LoadFile.instance.isServerRequest = false;
				}
			});

		}
		#endregion
		#region GiftManager


		/// <summary>
		/// One received gift in flat form. id is compared with the id in ReceiveGiftFromPlayer's
		/// reply, and value is the amount AddAcceptedOperation adds. isDeleted is false on creation
		/// and must be true for an entry to be credited.
		/// </summary>
		public class AcceptedListType
		{
			public int id;
			public GIFTTYPE gifttype;
			public int value;
			public bool isDeleted;
		}

		#endregion

	}
}
