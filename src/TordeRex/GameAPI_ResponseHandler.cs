/*
 * Static handlers run a bingo client's session over a Pomelo connection: they send requests, parse
 * each JSON reply, and copy the results into static fields of Defined and a few singletons, where
 * other code reads them as values and ready flags. A sign-in reply replaces the Pomelo client with
 * one aimed at the host and port named in the reply, then sends connector.entryHandler.enter. A
 * "200" reply to that registers the broadcast listeners and chains getRooms and then myFriends.
 * Room, ticket, chat, punch and stand-up requests need that connection, and room requests also
 * need the room table from GetRoomData. During a round, pushes such as gameStarted, playerUpdate
 * and gameOver update the same shared game state.
 */
using System;
using System.Net;
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
using pomeloUnityClient;
using FenlaDex;
using TordeRex;

namespace TordeRex
{
	/// <summary>
	/// All members are static, so every handler shares one set of last-received payloads and one
	/// GameAPI.POMELO_CLIENT; a handler that replaces that client changes where every later request
	/// goes.
	/// </summary>
	public class GameAPI_ResponseHandler
	{
		/// <summary>
		/// Last raw sign-in reply for each login kind; the sign-in handlers store it first and then
		/// read host, port and user from it.
		/// </summary>
		public static JsonObject FACEBOOK_DATA;
		public static JsonObject GUEST_DATA;
		public static JsonObject USER_DATA;
		/// <summary>
		/// Reply to connector.entryHandler.enter; its code field decides whether the session
		/// continues.
		/// </summary>
		public static JsonObject GAME_START_DATA;
		/// <summary>
		/// Raw reply to getRooms, parsed into Defined._room_data right after it is stored.
		/// </summary>
		public static JsonObject ROOM_DATA;
		/// <summary>
		/// Code field of the enter reply as text; only the exact string "200" counts as success.
		/// </summary>
		public static string ResponseCode;
		public static string RoomDataResponse;



		//=============================== CONNECTION TO POMELO SERVER RESPONSES ===============================//		
		public static void OnFacebookSignInAndConnectResponse (JsonObject response)
		{
			// Handles the Facebook sign-in reply. The current client is disconnected first because
			// a successful login replaces GameAPI.POMELO_CLIENT with a new client for the server
			// named in the reply.
			MyDebug.Log ("FACEBOOK SignIn Response : "+response);

			//-------------previous instance of the pomelo client destroyed if any-----------------------------------//
			GameAPI.POMELO_CLIENT.disconnect();

			Defined.parserType = PARSERTYPE.NONE;
			FACEBOOK_DATA = response;

			JSONObject jsonObject = new JSONObject(response.ToString () , false);
			// loginSuccess is read as text through JSONObject and passed to bool.Parse, which
			// throws FormatException for anything other than a true or false string.
			string str_result_signIn = jsonObject.GetField ("loginSuccess").ToString();
			bool IsLoginSuccess_Facebook = bool.Parse (str_result_signIn);
			MyDebug.Log("LoginSuccessResponse   " + str_result_signIn + "   ,   IS LOGIN FACEBOOK ===========>>>>>>>>>>>   " + IsLoginSuccess_Facebook);
			if (IsLoginSuccess_Facebook)
			{
				MyDebug.Log("Inside login Facebook ");
				GameAPI.instance.IsThereConnectionAvailable =  true;
				UserLogin.instance.IsCurrentUserIsGuest = false;
				Defined.IsNetworkNotAvailable = false;

				// The whole reply is parsed again into FacebookRequestAfterLogin, and its fields
				// are copied into Defined so later code can read them without the reply.
				Defined._facebookLogin = new FacebookRequestAfterLogin(FACEBOOK_DATA.ToString());
				Defined.IsDailyBonusCollected = Defined._facebookLogin.is_daily_bonus_collected;
				Defined.CountryCode = Defined._facebookLogin.country;
				Defined.CurrencyCode = Defined._facebookLogin.currency;
				Defined.IsSpecialDealActive = Defined._facebookLogin.is_special_deal;
				Defined.SpecialDealTimeRemaining = Defined._facebookLogin.deal_end_time;
				Defined.UserUniqueID = Defined._facebookLogin.User_Unique_Id;
				// The display name joins first and last name with one space, while the guest path
				// uses the first name only.
				Defined.PlayerNameDisplayAtTournamentLeaderboard = Defined._facebookLogin.first_name + " " + Defined._facebookLogin.last_name;

				MyDebug.Log("Defined._facebookLogin.show_tutorial" + Defined._facebookLogin.show_tutorial
				            + ", TutorialManager.IsActive"+TutorialManager.IsActive);
				Defined.GiveFBRewardCoins = Defined._facebookLogin.first_fb_sync;
				TutorialManager.IsActive = Defined._facebookLogin.show_tutorial;
				// The reward is 1500 when first_fb_sync is true and 0 otherwise.
				Defined.FacebookLoginReward = Defined._facebookLogin.first_fb_sync?1500:0;

				// A positive remaining time wins. At 0 or below, the countdown falls back to
				// next_daily_bonus_time: for example, remaining 0 and next 3600 gives 3600.
				if (Defined._facebookLogin.daily_bonus_time_remaining > 0)
				{
					Defined.DailyBonusTimeLeft = Defined._facebookLogin.daily_bonus_time_remaining;
				}
				else
				{
					MyDebug.Log("________ Showing next_daily_bonus_time from Facebook Login");
					Defined.DailyBonusTimeLeft = Defined._facebookLogin.next_daily_bonus_time;
				}

				GameAPI.UserDeviceToken = Defined._facebookLogin.Device_ID;

				MyDebug.Log("Inside login guest 11111111111111");
				// Host and port come from the raw reply, not from the parsed object.
				string _string_HOST = ((FACEBOOK_DATA) ["host"]).ToString ();
				string _string_PORT = ((FACEBOOK_DATA) ["port"]).ToString ();
				// Only hosts containing ".com" go through DNS, and the first address returned is
				// used; any other host string, such as an IP literal, is passed through unchanged.
				// The lookup blocks and throws if the name cannot be resolved.
				if (_string_HOST.Contains (".com")) {

					_string_HOST = Dns.GetHostAddresses (_string_HOST) [0].ToString ();
				}

				//make new instance of poemo client and assign the appropriate address and port----------//
				GameAPI.POMELO_CLIENT = new PomeloClient (_string_HOST + ":" + _string_PORT);
				string _string_USER =  ((FACEBOOK_DATA)["user"]).ToString();
				JSONObject _object_USER = new JSONObject (_string_USER, false);
				// The user sub-object supplies the login tokens sent to the connector.
				Defined.bingoprofilegamedata = new BingoProfileGameData(_string_USER);

				// The Facebook enter payload carries the current login token, the previous login
				// token and the device-changed flag; the guest path sends only login_token.
				JsonObject _json_object = new JsonObject();
				_json_object.Add ("login_token", Defined.bingoprofilegamedata.logintoken);
				_json_object.Add ("previous_login_token", Defined.bingoprofilegamedata.previous_login_token);
				_json_object.Add ("deviceChanged" , Defined.bingoprofilegamedata.device_changed);

				Defined.SetPlayerPrefsData = true;
				MyDebug.Log("connector.entryHandler.enter -- REQUEST");
				// The reply goes to OnNewConnectionResponse, which continues the startup chain.
				GameAPI.POMELO_CLIENT.request ("connector.entryHandler.enter", _json_object, OnNewConnectionResponse);
			} else {
				// When loginSuccess is false, no new client is built and GameAPI.Disconnect is
				// called instead.
				GameAPI.instance.Disconnect();
				MyDebug.Log("Login Failed..!!!");
			}
		}


		/// <summary>
		/// Guest counterpart of the Facebook handler, with the same order: disconnect, parse, copy
		/// into Defined, resolve host, build the new client, send the enter request. Unlike the
		/// Facebook path, it marks the user as guest, sets TutorialManager.instance.isActive rather
		/// than the static flag, records InApp_Made, and does not set FacebookLoginReward.
		/// </summary>
		public static void OnGuestSignInAndConnectResponse (JsonObject response)
		{
			GameAPI.POMELO_CLIENT.disconnect();
			MyDebug.Log ("GUEST SignIn Response : "+response);
			Defined.parserType = PARSERTYPE.NONE;
			GUEST_DATA = response;

			JSONObject jsonObject = new JSONObject(response.ToString () , false);
			string str_result_signIn = jsonObject.GetField ("loginSuccess").ToString();
			bool IsLoginSuccess_Guest = bool.Parse (str_result_signIn);

			if (IsLoginSuccess_Guest)
			{
				MyDebug.Log("Is Login Guest ............   ");
				GameAPI.instance.IsThereConnectionAvailable =  true;
				UserLogin.instance.IsCurrentUserIsGuest = true;
				Defined.IsNetworkNotAvailable = false;

				Defined._guestLogin = new GuestRequestAfterLogin(GUEST_DATA.ToString());
				Defined.IsDailyBonusCollected = Defined._guestLogin.is_daily_bonus_collected;
				MyDebug.Log("Defined.IsDailyBonusCollected" + Defined.IsDailyBonusCollected);
				Defined.CountryCode = Defined._guestLogin.country;
				Defined.CurrencyCode = Defined._guestLogin.currency;
				Defined.UserTotalInAppMade = Defined._guestLogin.InApp_Made;
				Defined.UserUniqueID = Defined._guestLogin.User_Unique_Id;
				TutorialManager.instance.isActive = Defined._guestLogin.show_tutorial;
				Defined.IsSpecialDealActive = Defined._guestLogin.is_special_deal;
				Defined.SpecialDealTimeRemaining = Defined._guestLogin.deal_end_time;
				Defined.GiveFBRewardCoins = Defined._guestLogin.first_fb_sync;
				Defined.PlayerNameDisplayAtTournamentLeaderboard = Defined._guestLogin.first_name;

				if (Defined._guestLogin.daily_bonus_time_remaining > 0)
				{
					Defined.DailyBonusTimeLeft = Defined._guestLogin.daily_bonus_time_remaining;
				}
				else
				{
					MyDebug.Log("________ Showing next_daily_bonus_time from Guest Login");
					Defined.DailyBonusTimeLeft = Defined._guestLogin.next_daily_bonus_time;
				}

				GameAPI.UserDeviceToken = Defined._guestLogin.Device_ID;
				// Same host rule as the Facebook path: names containing ".com" are resolved, and
				// the first address is used.
				string _string_HOST = ((GUEST_DATA) ["host"]).ToString ();
				string _string_PORT = ((GUEST_DATA) ["port"]).ToString ();
				if (_string_HOST.Contains (".com")) {
					_string_HOST = Dns.GetHostAddresses (_string_HOST) [0].ToString ();
				}
				//make new instance of poemo client and assign the appropriate address and port----------//
				GameAPI.POMELO_CLIENT = new PomeloClient (_string_HOST + ":" + _string_PORT);

				string _string_USER = ((GUEST_DATA) ["user"]).ToString ();
				MyDebug.Log ("Before BingoProfileGameData...");
				Defined.bingoprofilegamedata = new BingoProfileGameData (_string_USER);

				JsonObject _json_object = new JsonObject ();
				_json_object.Add ("login_token", Defined.bingoprofilegamedata.logintoken);
				Defined.SetPlayerPrefsData = true;
				MyDebug.Log("Before join...");
				GameAPI.POMELO_CLIENT.request ("connector.entryHandler.enter", _json_object, OnNewConnectionResponse);
			} else {
				GameAPI.instance.Disconnect();
				MyDebug.Log("Login Failed..!!!");
			}
		}


		/// <summary>
		/// Second step of login. On code "200" it sets the live-session flags, registers broadcast
		/// listeners on the new client and requests getRooms. Any other code clears
		/// IsConnectedToServer, hides the login screen and disconnects.
		/// </summary>
		public static void OnNewConnectionResponse (JsonObject response)
		{
			GAME_START_DATA = response;
			MyDebug.Log ("connector.entryHandler.enter " + response);


			ResponseCode = ((GAME_START_DATA) ["code"]).ToString ();
			if (ResponseCode == "200") {
				MyDebug.Log ("Login Successfully..!!! || User is GUEST : " + UserLogin.instance.IsCurrentUserIsGuest);
				Defined.SENDING = true;
				UserLogin.instance.IsConnectedToServer = true;
				UserLogin.instance.IsFBButtonClicked = false;
				Defined.IsUpdateUserProfile = true;
				// Listeners belong to the client they are registered on, and each sign-in builds a
				// new client, so registration happens after every successful enter.
				BroadCastOperation ();
				GameAPI.POMELO_CLIENT.request ("bingo.bingoHandler.getRooms", null, GetRoomData);
			} else {
				UserLogin.instance.IsConnectedToServer = false;
				SceneLoader.instance.HideLoginScreen ();
				GameAPI.instance.Disconnect ();
				MyDebug.Log ("Login Failed..!!!");
			}
		}

		/*         AFTER EVERY NEW CONNECTION...THIS FUNCTION WILL CALL TO INITIALIZE ALL THE ROOM DATA AT A TIME           */
		public static void GetRoomData (JsonObject response)
		{
			// Fills Defined._room_data, which the room-click methods use to turn a room name into
			// its server id, then requests the friend list.
			ROOM_DATA = response;
			Defined._room_data = new RoomJsonData(ROOM_DATA.ToString());
			MyDebug.Log ("GetRoomData : "+ROOM_DATA.ToString ());
			GetMyFriendsData();
		}

		/*      ON ROOM CLICK,EVERY TIME WE HAVE TO JOIN NEW ROOM BY THIS FUNCTION     */
		public static void OnTournamentRoomClickServerProcess (string _roomname)
		{
			// Without room data the request payload cannot be built, so a connection-lost notice
			// is shown instead.
			if(Defined._room_data != null)
			{
				GameAPI.instance.StartCheckServerResponse ();
				JsonObject _json_object = new JsonObject ();

				// getRoomIDbyName is called twice with the same name: once for the payload and
				// once to record the id in SERVER_ROOM_ID.
				_json_object.Add ("roomConfigId", Defined._room_data.getRoomIDbyName(_roomname));

				Defined.SERVER_ROOM_ID = Defined._room_data.getRoomIDbyName(_roomname);
				MyDebug.Log ("Respond handler Room Name (in Tournament) : "+_roomname+" || Room ID : " + Defined.SERVER_ROOM_ID);
				GameAPI.POMELO_CLIENT.request ("bingo.bingoHandler.getMyTournamentDetails", _json_object, OnCurrentPlayerTournamentRoomJoined);
			}
			else
			{
				ScreenHandler.instance.OpenDialogOnClick(ObjManager.NoticeList.ConnectionLost);
			}
		}

		/// <summary>
		/// Stores the tournament details and raises the leaderboard-clear, reward-check and in-room
		/// flags.
		/// </summary>
		public static void OnCurrentPlayerTournamentRoomJoined(JsonObject response)
		{
			MyDebug.Log("On Current Player Tournament Room Joined :: "+response.ToString());
			Defined.IsClearLeaderboard = true;
			Defined.tournamentRoomData = new TournamentRoomData(response.ToString());
			Defined.CheckTournamentReward = true;
			Defined.IsPlayerInRoom = true;
		}

		/// <summary>
		/// Chooses one of two join requests. A pending friend-room join sends the selected friend's
		/// login token, taken from Defined.ProfileFriendList at index
		/// ThemeRotator.instance.loginIndex. Otherwise it sends the room config id and round
		/// number. Both paths expect GetRoomData to have filled Defined._room_data.
		/// </summary>
		public static void OnRoomClickServerProcess(string _roomname, int roundNumber)
		{
			// Starts the response check before either request; both join replies set
			// IsThereConnectionAvailable back to true.
			GameAPI.instance.StartCheckServerResponse ();
			if(Defined.IsJoiningFriendsRoom)
			{
				// Cleared before sending, so the next room click takes the normal join path.
				Defined.IsJoiningFriendsRoom = false;
				JsonObject _json_object = new JsonObject();
				_json_object.Add ("token", Defined.ProfileFriendList._facebook_friends[ThemeRotator.instance.loginIndex].userLoginToken);
				Defined.SERVER_ROOM_ID = Defined._room_data.getRoomIDbyName(_roomname);
				GameAPI.POMELO_CLIENT.request ("connector.entryHandler.joinFriendsRoom", _json_object, OnFriendsRoomJoined);
			}
			else
			{
			
				JsonObject _json_object = new JsonObject();
			
				_json_object.Add ("roomConfigId", Defined._room_data.getRoomIDbyName(_roomname));
				_json_object.Add ("roundNumber", roundNumber);

				Defined.SERVER_ROOM_ID = Defined._room_data.getRoomIDbyName(_roomname);
				MyDebug.Log ("Respond handler Room Name : "+_roomname+" || Room ID : " + Defined.SERVER_ROOM_ID + " || Round Number : "+roundNumber);
				GameAPI.POMELO_CLIENT.request ("connector.entryHandler.joinRoom", _json_object, OnCurrentPlayerRoomJoined);
			}
		}

		/// <summary>
		/// Builds TicketRoomData from the join reply and copies the called tokens into a fresh list
		/// and the counters into Defined. IsNewRoomJoined and IsPlayerInRoom are raised last, after
		/// the values they announce are in place.
		/// </summary>
		public static void OnCurrentPlayerRoomJoined (JsonObject response)
		{
			MyDebug.Log ("On Current Player Room Joined :: " + response.ToString ());
			Defined.IsClearLeaderboard = true;
			GameAPI.instance.IsThereConnectionAvailable = true;
			Defined.currentRoomData = new TicketRoomData(response.ToString());

			Defined.GameEndsIn = Defined.currentRoomData.gameEndsIn;

			Defined.game_play_tokens = new List<int>();

			for(int p = 0; p < Defined.currentRoomData.tokens.Count; p++)
			{
				Defined.game_play_tokens.Add(Defined.currentRoomData.tokens[p]);
			}
			// The token total depends on the room name in Defined.roomname, not on the reply:
			// "Speed_Bingo" gives 30, and every other room gives 75.
			if(Defined.roomname == "Speed_Bingo")
			{
				Defined.TOKENS_COUNT = 30;
			}
			else
			{
				Defined.TOKENS_COUNT = 75;
			}

			MyDebug.Log("currentRoomData(currentBallIndex) --- "+Defined.currentRoomData.currentBallIndex);
			Defined.CurrentGameStatus = Defined.currentRoomData.gameStatus;

			// All players counts seated players plus those waiting to be added; for example, 12 +
			// 3 gives 15.
			Defined.GameAllPlayers = Defined.currentRoomData.Players + Defined.currentRoomData.playersToBeAdded;
			Defined.BingosLeft = Defined.currentRoomData.bingosLeft;
			Defined.TotalCards = Defined.currentRoomData.totalCards;
			Defined.GameStartsAfter = Defined.currentRoomData.gameStartsIn;
			Defined.IsNewRoomJoined = true;
			Defined.IsPlayerInRoom = true;
		}
		//************************NEW FRIENDS*************************************

		public static void OnFriendsRoomJoined(JsonObject response)
		{
			MyDebug.Log("On Friends Room Joined Response :: "+response.ToString());
			Defined.IsClearLeaderboard = true;
			GameAPI.instance.IsThereConnectionAvailable = true;
			Defined.currentRoomData = new TicketRoomData(response.ToString());

			Defined.GameEndsIn = Defined.currentRoomData.gameEndsIn;

			Defined.game_play_tokens = new List<int>();
			
			for(int p = 0; p < Defined.currentRoomData.tokens.Count; p++)
			{
				Defined.game_play_tokens.Add(Defined.currentRoomData.tokens[p]);
			}
			if(Defined.roomname == "Speed_Bingo")
			{
				Defined.TOKENS_COUNT = 30;
			}
			else
			{
				Defined.TOKENS_COUNT = 75;
			}
			
			MyDebug.Log("currentRoomData(currentBallIndex) --- "+Defined.currentRoomData.currentBallIndex);
			Defined.CurrentGameStatus = Defined.currentRoomData.gameStatus;
			
			Defined.GameAllPlayers = Defined.currentRoomData.Players + Defined.currentRoomData.playersToBeAdded;
			Defined.BingosLeft = Defined.currentRoomData.bingosLeft;
			Defined.TotalCards = Defined.currentRoomData.totalCards;
			Defined.GameStartsAfter = Defined.currentRoomData.gameStartsIn;
			Defined.IsNewRoomJoined = true;
			Defined.IsPlayerInRoom = true;
		}

		//************************END NEW FRIENDS*********************************
		/* AFTER NEW ROOM CLICK AND NEW BINGO GAME STARTS, PLAYER CAN BUY TICKET BY THIS SERVER CALL */


		public static void OnTicketPurchase (int _ticketcount)
		{
			// Requests a seat with the given card count only while the player is not seated;
			// otherwise it just turns off both loading indicators.
			if(!Defined.IsPlayerSit)
			{
				// The sit reply sets IsThereConnectionAvailable back to true.
				GameAPI.instance.StartCheckServerResponse ();
				JsonObject _json_object = new JsonObject ();
				_json_object.Add ("cardsCount", _ticketcount);
				GameAPI.POMELO_CLIENT.request ("bingo.bingoHandler.sit", _json_object, OnTicketPurchasedResponse);
			}
			else
			{
				Debug.LogWarning("User Already Purchased the card(s)..!!");
				ScreenHandler.instance.ActivateLoadingIndicator(false, null, null);
				ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
			}
		}

		public static void OnTicketPurchasedResponse (JsonObject response)
		{
			MyDebug.Log ("OnTicketPurchasedResponse  "  + response.ToString ());

			// Parses the sit reply. beforeStart is stored inverted in
			// IsPlayerJoinGameBeforeFiveBall, and ballsPassed becomes NewUpdatedBallCount.
			JSONObject AfterSitObject = new JSONObject (response.ToString (), false);
			bool IsSit = bool.Parse (AfterSitObject.GetField("beforeStart").ToString());
			Defined.CurrentGameStatus = AfterSitObject.GetField ("body").GetField("gameStatus").str;
			MyDebug.Log("BEFORE GAME STARTED ************ BEFORE ***************  5 BALLS  :: "+!IsSit);
			Defined.IsPlayerJoinGameBeforeFiveBall = !IsSit;
			Defined.NewUpdatedBallCount = int.Parse(AfterSitObject.GetField("ballsPassed").ToString());
			GameAPI.instance.IsThereConnectionAvailable = true;
			Defined.IsBingoTicketPurchased = true;

			// Set before the branch below, because OnTicketPurchaseAction acts only when
			// IsPlayerSit is true.
			Defined.IsPlayerSit = true;
			MyDebug.Log("IsSit (beforeStart) --> "+IsSit
			            +"\tDefined.NewUpdatedBallCount : "+Defined.NewUpdatedBallCount);

			// Late joining is allowed up to 5 called balls, or 3 in Speed_Bingo. Example for a
			// normal room: beforeStart false, gameStatus PROGRESS and 4 balls calls
			// OnTicketPurchaseAction with the body; 6 balls sets IsBingoBallElapsed; beforeStart
			// true with 2 balls does neither.
			if(Defined.roomname != "Speed_Bingo")
			{
				if(!IsSit && Defined.CurrentGameStatus == "PROGRESS" && Defined.NewUpdatedBallCount <= 5)
				{
					OnTicketPurchaseAction(AfterSitObject.GetField ("body"));
				}
				else if(Defined.NewUpdatedBallCount > 5)
				{
					Defined.IsBingoBallElapsed = true;
				}
			}
			else
			{
				// Same rule with a limit of 3: a game in progress with 3 balls still joins, and 4
				// balls sets IsBingoBallElapsed.
				if(!IsSit && Defined.CurrentGameStatus == "PROGRESS" && Defined.NewUpdatedBallCount <= 3)
				{
					OnTicketPurchaseAction(AfterSitObject.GetField ("body"));
				}
				else if(Defined.NewUpdatedBallCount > 3)
				{
					Defined.IsBingoBallElapsed = true;
				}
			}
		}

		/// <summary>
		/// Last link of the login chain after GetRoomData; the reply fills the friend list that
		/// friend-room joins index into.
		/// </summary>
		public static void GetMyFriendsData()
		{
			Debug.LogWarning("Inside GetMyFriendsData #####################");
			GameAPI.POMELO_CLIENT.request("bingo.bingoHandler.myFriends", null, GetMyFriendsDataResonpse);
		}
		
		public static void GetMyFriendsDataResonpse(JsonObject response)
		{
			
			MyDebug.Log("GetMyFriendsDataResonpse ####################################: "+response.ToString());
			
			JSONObject messageObject = new JSONObject (response.ToString (), false);
			// A reply without friendList leaves the previous list and IsFBOnlinePlayerDataReceived
			// unchanged.
			if(messageObject.GetField("friendList") != null)
			{
				string _friendsList = new JSONObject (response.ToString (), false).GetField("friendList").ToString ();
				
				Defined.ProfileFriendList = new FriendList();
				Defined.ProfileFriendList.GetOneTimeFriendJsonList(_friendsList);
				Defined.IsFBOnlinePlayerDataReceived = true;
			}
		}
		
		/// <summary>
		/// Maps the room enum to the room_type text the server expects; any value other than
		/// Normal, Special or Tournament falls back to "Normal".
		/// </summary>
		public static void GetOnlinePLayers(Rooms room)
		{
			MyDebug.Log("Inside 'GetOnlinePLayers' --> "+room);
			//ADD ROOM NAME
			string _room = null;

			//PARAM ROOM_TYPE
			if(room == Rooms.Normal)
			{
				_room = "Normal";
			}
			else if(room == Rooms.Special)
			{
				_room = "Special";
			}
			else if(room == Rooms.Tournament)
			{
				_room = "Tournament";
			}
			else
			{
				MyDebug.Log("Room Name Invalid");
				_room = "Normal";
			}

			JsonObject _json_object = new JsonObject();
			_json_object.Add("room_type", _room);

			GameAPI.POMELO_CLIENT.request("bingo.bingoHandler.getOnlinePlayers", _json_object, OnGetOnlinePLayersResponse);
		}
		
		public static void OnGetOnlinePLayersResponse(JsonObject response)
		{
			MyDebug.Log("OnGetOnlinePLayersResponse Called --> "+response.ToString());
			RoomOnlineDataParser roomOnlineDataParser = new RoomOnlineDataParser(response.ToString ());
			Defined.IsOnlinePlayerDataReceived = true;
		}
		
		
		
		/// <summary>
		/// Applies game-start data for a player who sat in a running game. It does nothing unless
		/// the player is seated and no game is active. It sets TOKENS_COUNT from the number of
		/// tokens already called, not from the 30 or 75 used on room join.
		/// </summary>
		public static void OnTicketPurchaseAction (JSONObject jsonObject)
		{
			MyDebug.Log("OnTicketPurchaseAction called");
			MyDebug.Log("Defined.IsPlayerSit ::"+Defined.IsPlayerSit);
			MyDebug.Log("Defined.IsCurrentGameActive ::"+Defined.IsCurrentGameActive);
			if(Defined.IsPlayerSit && !Defined.IsCurrentGameActive)
			{
				OnGameStartData _game_start_data = new OnGameStartData (jsonObject);
				Defined.game_play_tokens = new List<int> ();
				Defined.game_play_tokens = _game_start_data.tokens;
				Defined.TOKENS_COUNT = _game_start_data.tokens.Count;
				Defined.NumberOfPlayers = _game_start_data.players;
				Defined.BingosLeft = _game_start_data.totalBingosLeft;
				Defined.TotalCards = _game_start_data.totalCards;
				Defined.GameEndsIn = _game_start_data.gameEndsIn;

				Defined.IsPlayerNotJoinedGame = true;
			}
		}

		public static void BroadCastOperation ()
		{
			// Each event name maps to one static handler below. The names must match what the
			// server pushes exactly, including spellings such as serverMaintenace.
			GameAPI.POMELO_CLIENT.On ("gameStarted", OnGameStarted);
			GameAPI.POMELO_CLIENT.On ("gameProgress", OnGameProgress);
			GameAPI.POMELO_CLIENT.On ("playerUpdate", OnPlayerUpdate);
			GameAPI.POMELO_CLIENT.On ("gameOver", OnGameOver);
			GameAPI.POMELO_CLIENT.On ("playTime", OnGamePlayTime);
			GameAPI.POMELO_CLIENT.On ("chatProgress", OnChatResponse);
			GameAPI.POMELO_CLIENT.On ("multipleLogin",OnMultipleResponse);
			GameAPI.POMELO_CLIENT.On ("serverMaintenace", OnServerMainteneceResponse);
			GameAPI.POMELO_CLIENT.On ("kickPlayer", OnKickPlayerResponse);
		}

		public static void OnServerMainteneceResponse (JsonObject broadcast)
		{
			// The maintenance, kick and multiple-login push handlers only raise a flag in Defined.
			MyDebug.Log ("On Server Maintenece Response --->" + broadcast.ToString ());
			Defined.IsServerUnderMaintenece = true;
		}

		public static void OnKickPlayerResponse (JsonObject broadcast)
		{
			MyDebug.Log ("On Kick Player Response --->" + broadcast.ToString ());
			Defined.IsServerKickPlayer = true;
		}

		public static void OnMultipleResponse (JsonObject broadcast)
		{
			MyDebug.Log (broadcast.ToString ());
			Defined.IsMultipleBroadcast = true;
		}

		/*         ALWAYS CALLING TO GET TIME COUNTER FROM SERVER       */ 
		public static void OnGamePlayTime(JsonObject broadcast)
		{
			// Each playTime push copies the server's timer and ball index into Defined and raises
			// isNumberCalled.
			MyDebug.Log ("OnGamePlayTime Response :: " + broadcast);
			PlayTimeParser playTimeParser = new PlayTimeParser(broadcast.ToString ());
			Defined.server_timer = playTimeParser.getPlayTime();
			Defined.server_BallIndex = playTimeParser.getBallIndex();
			Defined.isNumberCalled = true;
		}
		
		/*         BROADCAST ALWAYS CALLING TO UPDATE ALL PLAYER DETAILS NUMBER OF PLAYERS/BINGO LEFT/GAME TYPE ETC...          */
		public static void OnGameStarted (JsonObject broadcast)
		{
			MyDebug.Log ("On Game Started " + broadcast.ToString ());
			MyDebug.Log("Defined.IsPlayerSit   "+ Defined.IsPlayerSit+" , "+Defined.IsCurrentGameActive);
			// The leaderboard-clear flag is raised for every gameStarted push, even when
			// OnGameStartedAction ignores the push because a game is already active.
			Defined.IsClearLeaderboard = true;

			OnGameStartedAction(broadcast.ToString());
		}
		
		/// <summary>
		/// Applies a gameStarted push only while IsCurrentGameActive is false. A seated player gets
		/// IsGameStartedCalled and, if not yet playing and tokens were sent, the ticket flag
		/// matching CURRENT_CARDS_COUNT. An unseated player is marked as spectating.
		/// </summary>
		public static void OnGameStartedAction(string broadcast)
		{
			if(!Defined.IsCurrentGameActive)
			{

				OnGameStartData _game_start_data = new OnGameStartData (broadcast.ToString());
				Defined.NumberOfPlayers = _game_start_data.players;
				Defined.BingosLeft = _game_start_data.totalBingosLeft;
				Defined.TotalCards = _game_start_data.totalCards;
				Defined.GameEndsIn = _game_start_data.gameEndsIn;
				Defined.game_play_tokens = new List<int>();
				Defined.game_play_tokens = _game_start_data.tokens;


				if (Defined.IsPlayerSit)
				{
					MyDebug.Log ("Player is Entering the game after buying cards...!!");
					Defined.IsGameStartedCalled = true;


					if (!Defined.PLAYERISPLAYING)
					{
						if(_game_start_data.tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 1)
						{
							// The chained assignment sets PLAYERISPLAYING and the one-ticket flag
							// to true together. A card count outside 1 to 4, or an empty token
							// list, leaves PLAYERISPLAYING false.
							Defined.PLAYERISPLAYING = Defined.isSingleTicketActivate = true;
						}
						else if(_game_start_data.tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 2)
						{
							Defined.PLAYERISPLAYING = Defined.isDoubleTicketActivate = true;
						}
						else if(_game_start_data.tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 3)
						{
							Defined.PLAYERISPLAYING = Defined.isTripleTicketActivate = true;
						}
						else if(_game_start_data.tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 4)
						{
							Defined.PLAYERISPLAYING = Defined.isQuadrupleTicketActivate = true;
						}
					}
				}
				else
				{
					MyDebug.Log ("Player is spectating and not buying cards\nNow, He will spectating game progress...!!");
					Defined.IsPlayerNotJoinedGame = true;
					Defined.IsSpectateGameStartedCalled = true;
				}
			}
		}
		
		public static void OnGameProgress (JsonObject broadcast)
		{
			MyDebug.Log ("<b>OnGameProgress = </b>" + broadcast.ToString ());
			// Only the bingos-left count is taken from a progress push, and IsGameProgressCalled
			// announces it.
			OnGameProgressDataParser onGameProgressData = new OnGameProgressDataParser (broadcast.ToString ());
			Defined.BingosLeft = onGameProgressData.totalBingosLeft;
			Defined.IsGameProgressCalled = true;
		}
		
		public static void OnPlayerUpdate (JsonObject broadcast)
		{
			// Updates room counters from a playerUpdate push. While gameStatus is PROGRESS,
			// NumberOfPlayers takes the seated players, and TotalCards changes only within the
			// late-join limit of 5 balls, or 3 in Speed_Bingo. Outside PROGRESS, NumberOfPlayers
			// takes the players waiting to be added, and TotalCards always changes.
			MyDebug.Log("OnPlayerUpdate  "+ broadcast.ToString());
			OnPlayerUpdateDataParser onPlayerUpdateData = new OnPlayerUpdateDataParser (broadcast.ToString ());
			Defined.CurrentGameStatus = onPlayerUpdateData.GameStatus;
			Defined.NewUpdatedBallCount = onPlayerUpdateData.BallPassed;
			Defined.GameEndsIn = onPlayerUpdateData.gameEndsIn;
			
			if (Defined.CurrentGameStatus == "PROGRESS")
			{
				Defined.NumberOfPlayers = onPlayerUpdateData.Players;
				if(Defined.roomname != "Speed_Bingo")
				{
					if(Defined.NewUpdatedBallCount <= 5)
					{
						Defined.TotalCards = onPlayerUpdateData.totalCards;
					}
				}
				else
				{
					if(Defined.NewUpdatedBallCount <= 3)
					{
						Defined.TotalCards = onPlayerUpdateData.totalCards;
					}
				}
				
			}
			else
			{
				Defined.NumberOfPlayers = onPlayerUpdateData.PlayersToAdd;
				Defined.TotalCards = onPlayerUpdateData.totalCards;
			}
			
			// Example: 8 seated and 3 waiting gives GameAllPlayers 11 and GameActivePlayers 8.
			Defined.GameAllPlayers = onPlayerUpdateData.Players + onPlayerUpdateData.PlayersToAdd;
			Defined.GameActivePlayers = onPlayerUpdateData.Players;
			Defined.BingosLeft = onPlayerUpdateData.totalBingoRemaining;
			Defined.GameStartsAfter = onPlayerUpdateData.GameStartsIn;
			Defined.IsPlayerUpdateCalled = true;
		}
		
		public static void OnGameOver (JsonObject broadcast)
		{
			
			// Copies the final counts from the gameOver push. If the game was not ended by the
			// user, the seat is kept only when the Wait screen is showing, and IsCurrentGameOver
			// is raised.
			MyDebug.Log ("OnGameOver : " + broadcast.ToString());
			Defined.IsClearLeaderboard = true;
			OnGameOverParser onGameOverData = new OnGameOverParser (broadcast.ToString());
			Defined.BingosLeft = onGameOverData.BingoLeftCount;
			Defined.NumberOfPlayers = onGameOverData.BingoTotalPlayers;
			Defined.TotalCards = onGameOverData.BingoTotalCards;
			Defined.IsResetWaitMessageAtGameOver = true;
			
			if ( !ScreenHandler.instance.IsGameOverByUser)
			{
				MyDebug.Log("IsGameOverByUser");
				if(ScreenHandler.instance._currentScreen == UIScreen.Wait)
				{
					Defined.IsPlayerSit = true;
				}
				else
				{
					Defined.IsPlayerSit = false;
				}
				Defined.IsCurrentGameOver = true;
			}
		}
		
		public static void OnChatResponse (JsonObject broadcast)
		{
			// Keeps only the latest chat sender and message; a second push that arrives before
			// these are read overwrites the first.
			MyDebug.Log ("OnChatResponse : " + broadcast.ToString());
			OnChatResponseParser onChatResponse = new OnChatResponseParser (broadcast.ToString());
			Defined.ChatUserName = onChatResponse._chatUserName;
			Defined.ChatMessage = onChatResponse._chatUserMessage;
			Defined.IsChatUpdateCalled = true;
		}
		
		public static void OnBingoPunchAction ()
		{
			// Claims a bingo; the success field of the reply ends up in
			// Defined.is_current_card_punch.
			GameAPI.instance.StartCheckServerResponse();
			GameAPI.POMELO_CLIENT.request ("bingo.bingoHandler.punch", null, OnBingoPunchResponse);
		}

		public static void SendChatMessage (string message)
		{
			// The chat reply only restores IsThereConnectionAvailable; incoming chat arrives
			// through the chatProgress push instead.
			GameAPI.instance.StartCheckServerResponse ();
			JsonObject _json_object = new JsonObject ();
			_json_object.Add ("message", message);
			GameAPI.POMELO_CLIENT.request ("bingo.bingoHandler.chat", _json_object, OnChatMessageResponse);
		}

		public static void OnChatMessageResponse (JsonObject response)
		{
			MyDebug.Log ("OnChatMessageResponse : " + response.ToString ());
			GameAPI.instance.IsThereConnectionAvailable = true;
		}
		
		
		public static void OnBingoPunchResponse (JsonObject response)
		{
			MyDebug.Log ("OnBingoPunchResponse : " + response.ToString ());
			GameAPI.instance.IsThereConnectionAvailable = true;
			JSONObject getMessage = new JSONObject (response.ToString (), false);
			// success is parsed with bool.Parse, which throws FormatException if the value is not
			// a true or false string.
			string str_message_recieved = getMessage.GetField ("success").ToString ();
			bool is_current_card_punch = bool.Parse (str_message_recieved);
			
			Defined.is_current_card_punch = is_current_card_punch;
		}
		
		public static void PlayerLeaveRoom ()
		{
			// Sends standUp; the reply clears the seated and in-room flags and raises
			// IsPlayerLeavedRoom.
			MyDebug.Log("PLayer Leave Room");
			GameAPI.instance.StartCheckServerResponse();
			GameAPI.POMELO_CLIENT.request ("connector.entryHandler.standUp", null, OnRoomLeaveOperation);
		}
		
		public static void OnRoomLeaveOperation (JsonObject response)
		{
			GameAPI.instance.IsThereConnectionAvailable = true;
			MyDebug.Log("PLayer Leave Room : "+response);
			Defined.IsPlayerSit = false;
			Defined.IsPlayerInRoom = false;
			Defined.IsPlayerLeavedRoom = true;
		}
		
		public static void OnRoomTimeTaken ()
		{
			GameAPI.POMELO_CLIENT.request ("bingo.bingoHandler.getPlayTime", null, OnTimeDeck);
		}
		
		public static void OnTimeDeck (JsonObject _time_json)
		{
		}
		
		/*           TO SERVER,AFTER CORRECT DAUB                     */ 
		public static void OnCorrectDaubServerInformation ()
		{
			// Reports a correct daub to the server; the reply is only logged.
			GameAPI.POMELO_CLIENT.request ("bingo.bingoHandler.dob", null, OnCorrectDaubJson);
		}
		
		public static void OnCorrectDaubJson (JsonObject jsonmsg)
		{
			MyDebug.Log ("Correct json "+ jsonmsg);
		}
		//=============================== END CONNECTION TO POMELO SERVER RESPONSES ===============================//
	}
}
