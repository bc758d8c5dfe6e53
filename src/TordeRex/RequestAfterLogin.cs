/*
 * Parsers for the messages that follow a login, and for room lists. The guest and Facebook
 * variants read host, port, the success flag and the nested user record, fill in fallback names,
 * build a small JsonObject holding name, email and login token, and copy the token into
 * Defined.PLAYER_ID. RequestAfterLogin reads a flat id, name and email record. RoomJsonData turns
 * a rooms array into Room entries with a lookup from name to id, and ActiveRoom reads one live
 * room together with its deck. Every constructor sets Defined.parserType while it works and resets
 * it to NONE when it succeeds.
 */
using System;
using P31RestKit;
using SimpleJson;
using FenlaDex;

namespace TordeRex
{
	//GUEST REQUEST AFTER LOG IN PARSER
	[Serializable]
	public class GuestRequestAfterLogin : IDisposable
	{
		public SimpleJson.JsonObject _json;
		public string host;
		public string port;
		public int id;
		public string first_name;
		public string last_name;
		public string email;
		public string login_token;
		public bool login_success;
		public string Device_ID;
		public int daily_bonus_time_remaining;
		public int next_daily_bonus_time;
		public bool is_daily_bonus_collected;
		public string country;
		public string currency;
		public int InApp_Made;
		public string User_Unique_Id;
		public bool is_special_deal;
		public int deal_end_time;
		public bool show_tutorial;
		public bool first_fb_sync;
		/// <summary>
		/// The string must hold host, port, loginSuccess and a user object. Each boolean field goes
		/// through bool.Parse, so its text must read true or false, in any case, or the constructor
		/// throws partway through.
		/// </summary>
		public GuestRequestAfterLogin(string jsonstring)
		{
			Defined.parserType = PARSERTYPE.GuestRequestAfterLogin;
			JSONObject js = new JSONObject (jsonstring,false);
			js.classnameexception = "GuestRequestAfterLogin";

			MyDebug.Log ("Guest Sign in Request after login");

			host = js.GetField ("host").str;
			// The port is kept as text here, whereas LoginParser converts it to an int.
			port = js.GetField ("port").ToString ();
			login_success = bool.Parse (js.GetField ("loginSuccess").ToString ());
			JSONObject user = js.GetField ("user");
			user.classnameexception = "GuestRequestAfterLogin";
			Device_ID = user.GetField ("device_id").str;
			daily_bonus_time_remaining = Defined.ToNullableInt32(user.GetField ("daily_bonus_time_remaining").ToString ());
			next_daily_bonus_time = Defined.ToNullableInt32(user.GetField ("next_daily_bonus_time").ToString ());
			is_daily_bonus_collected = bool.Parse (user.GetField ("is_daily_bonus_collected").ToString ());
			country = user.GetField ("country").str;
			currency = user.GetField ("currency").str;
			User_Unique_Id = user.GetField ("unique_id").str;
			is_special_deal = bool.Parse (user.GetField ("is_special_deal").ToString ());
			 
			float seconds ;
			// deal_end_time is parsed as a float and truncated toward zero, so "90.7" gives 90.
			// Text that does not parse gives 0 instead of throwing.
			deal_end_time = float.TryParse (user.GetField ("deal_end_time").ToString (), out seconds)? (int) seconds:0;
			InApp_Made = Defined.ToNullableInt32(user.GetField ("total_iap_made").ToString ());
			show_tutorial = bool.Parse(user.GetField("show_tutorial").ToString());
			first_fb_sync = bool.Parse(user.GetField("first_fb_sync").ToString());
			// A null or empty first name falls back to "Guest" and a missing last name to an empty
			// string. This keeps both names non-null for the ToString calls below.
			if (!string.IsNullOrEmpty (user.GetField ("first_name").str)) {
				first_name = user.GetField ("first_name").str;
			} else {
				first_name = "Guest";
			}
			if (!string.IsNullOrEmpty (user.GetField ("last_name").str)) {
				last_name = user.GetField ("last_name").str;
			} else {
				last_name = string.Empty;
			}

			email = user.GetField ("email").str;
			login_token = user.GetField ("login_token").str;
			_json = new SimpleJson.JsonObject ();
			_json.Add ("first_name", first_name.ToString ());
			_json.Add ("last_name", last_name.ToString());
			_json.Add ("email", email);
			// Calling ToString on login_token throws if the token is null. The constructor then
			// stops before Defined.PLAYER_ID is assigned.
			_json.Add ("login_token", login_token.ToString ());

			Defined.parserType = PARSERTYPE.NONE;

			MyDebug.Log ("Entry Parser of Guest : " + first_name + " " + last_name);
			// PLAYER_ID is written last, so any failure earlier in parsing leaves the previous
			// player id in place.
			Defined.PLAYER_ID = login_token;
		}

		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}


		~GuestRequestAfterLogin(){
			Dispose ();
		}
	}

	//FACEBOOK REQUEST AFTER LOG IN PARSER
	[Serializable]
	public class FacebookRequestAfterLogin : IDisposable
	{
		public SimpleJson.JsonObject _json;
		public string host;
		public string port;
		public int id;
		public string first_name;
		public string last_name;
		public string email;
		public string login_token;
		public bool login_success;
		public string Device_ID;
		public int daily_bonus_time_remaining;
		public int next_daily_bonus_time;
		public bool is_daily_bonus_collected;
		public string country;
		public string currency;
		public int InApp_Made;
		public string User_Unique_Id;
		public bool is_special_deal;
		public int deal_end_time;
		public bool show_tutorial;
		public bool first_fb_sync;

		/// <summary>
		/// Same layout and rules as the guest parser, except for the name fallbacks: "Facebook" for
		/// the first name and "Guest" for the last name.
		/// </summary>
		public FacebookRequestAfterLogin(string jsonstring)
		{
			Defined.parserType = PARSERTYPE.FacebookRequestAfterLogin;
			JSONObject js = new JSONObject (jsonstring,false);
			js.classnameexception = "FacebookRequestAfterLogin";

			MyDebug.Log ("Facebook Sign in Request after login");

			host = js.GetField ("host").str;
			port = js.GetField ("port").ToString ();
			login_success = bool.Parse (js.GetField ("loginSuccess").ToString ());
			JSONObject user = js.GetField ("user");
			user.classnameexception = "FacebookRequestAfterLogin";
			// The names, email and token read here are read again further down, where the name
			// fallbacks are applied, and the later values overwrite these.
			first_name = user.GetField ("first_name").str;
			last_name = user.GetField ("last_name").str;
			email = user.GetField ("email").str;
			login_token = user.GetField ("login_token").str;
			Device_ID = user.GetField ("device_id").str;
			daily_bonus_time_remaining = Defined.ToNullableInt32(user.GetField ("daily_bonus_time_remaining").ToString ());
			next_daily_bonus_time = Defined.ToNullableInt32(user.GetField ("next_daily_bonus_time").ToString ());
			is_daily_bonus_collected = bool.Parse (user.GetField ("is_daily_bonus_collected").ToString ());
			country = user.GetField ("country").str;
			currency = user.GetField ("currency").str;
			User_Unique_Id = user.GetField ("unique_id").str;
			is_special_deal = bool.Parse (user.GetField ("is_special_deal").ToString ());
			 
			float seconds ;
			deal_end_time = float.TryParse (user.GetField ("deal_end_time").ToString (), out seconds)? (int) seconds:0;
			InApp_Made = Defined.ToNullableInt32(user.GetField ("total_iap_made").ToString ());
			show_tutorial = bool.Parse(user.GetField("show_tutorial").ToString());
			first_fb_sync = bool.Parse(user.GetField("first_fb_sync").ToString());
			if (!string.IsNullOrEmpty (user.GetField ("first_name").str)) {
				first_name = user.GetField ("first_name").str;
			} else {
				first_name = "Facebook";
			}
			if (!string.IsNullOrEmpty (user.GetField ("last_name").str)) {
				last_name = user.GetField ("last_name").str;
			} else {
				last_name = "Guest";
			}

			email = user.GetField ("email").str;
			login_token = user.GetField ("login_token").str;
			_json = new SimpleJson.JsonObject ();
			_json.Add ("first_name", first_name.ToString ());
			_json.Add ("last_name", last_name.ToString());
			_json.Add ("email", email);
			_json.Add ("login_token", login_token.ToString ());

			Defined.parserType = PARSERTYPE.NONE;

			MyDebug.Log ("Entry Parser of Facebook : " + first_name + " " + last_name);
			Defined.PLAYER_ID = login_token;
		}
		
		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}
		
		
		~FacebookRequestAfterLogin(){
			Dispose ();
		}
	}

	#region OTHER PARSER

	[Serializable]
	public class RequestAfterLogin : IDisposable
	{
		public SimpleJson.JsonObject _json;
		public int id;
		public string first_name;
		public string last_name;
		public string email;


		/// <summary>
		/// Reads a flat record with id, first_name, last_name and email at its top level. _json
		/// stores id as a number and the other three as strings.
		/// </summary>
		public RequestAfterLogin(JSONObject _obj)
		{
			Defined.parserType = PARSERTYPE.RequestAfterLogin_JSON;
			id = int.Parse(_obj.GetField("id").ToString());
			first_name = _obj.GetField ("first_name").str;
			last_name = _obj.GetField ("last_name").str;
			email = _obj.GetField ("email").str;
			_json = new SimpleJson.JsonObject ();
			_json.Add ("id", id);
			_json.Add ("first_name", first_name);
			_json.Add ("last_name", last_name);
			_json.Add ("email", email);
			Defined.parserType = PARSERTYPE.NONE;
		}

		/// <summary>
		/// Same fields and the same _json layout as the JSONObject constructor, but parsed from the
		/// raw string.
		/// </summary>
		public RequestAfterLogin(string jsonstring)
		{
			Defined.parserType = PARSERTYPE.RequestAfterLogin_STRING;
			JSONObject js = new JSONObject (jsonstring,false);
			
			
			
			id = int.Parse(js.GetField("id").ToString());
			first_name = js.GetField ("first_name").str;
			last_name = js.GetField ("last_name").str;
			email = js.GetField ("email").str;
			_json = new SimpleJson.JsonObject ();
			_json.Add ("id", id);
			_json.Add ("first_name", first_name);
			_json.Add ("last_name", last_name);
			_json.Add ("email", email);
			Defined.parserType = PARSERTYPE.NONE;
		}
		
		
		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}
		
		~RequestAfterLogin(){
			Dispose ();
		}


		/// <summary>
		/// Returns the instance's own _json object, so changes made by the caller show up here too.
		/// </summary>
		public JsonObject getJson()
		{
			return _json;
		}

	}

	[Serializable]
	public class RoomJsonData : IDisposable
	{
		public System.Collections.Generic.List<Room> _rooms;
		
		/// <summary>
		/// Creates one Room for each element of the "rooms" array, in array order, reading an
		/// integer id and a name from each.
		/// </summary>
		public RoomJsonData(string json)
		{
			Defined.parserType = PARSERTYPE.RoomJsonData;
			JSONObject js = new JSONObject(json,false);
			JSONObject rooms = js.GetField("rooms");
			
			_rooms = new System.Collections.Generic.List<Room>();
			for (int i = 0; i<rooms.Count; i++) {
				Room r = new Room();
				r.id = int.Parse(rooms[i].GetField("id").ToString());
				r.name = rooms[i].GetField("name").str;
				_rooms.Add(r);
			}
			Defined.parserType = PARSERTYPE.NONE;
		}
		
		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}
		
		
		~RoomJsonData(){
			Dispose ();
		}
		
		
		/// <summary>
		/// Linear search using exact, case-sensitive name equality. With duplicate names, the first
		/// one in array order wins. Returns 0 when no name matches, which looks the same as a room
		/// whose id is 0.
		/// </summary>
		public int getRoomIDbyName(string name)
		{
			for (int i =0; i<_rooms.Count; i++) {
				if(_rooms[i].name == name)
				{
					return _rooms[i].id;
				}	
			}	
			return 0;
		}
	}
	
	public class Room :  IDisposable
	{
		public int id;
		public string name;
		public Room()
		{
			
		}
		

		
		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}
		
		
		~Room(){
			Dispose ();
		}
	}

	[Serializable]
	public class ActiveRoom :  IDisposable
	{
		public int id;
		public int room_id;
		public int num_players;
		public System.Collections.Generic.List<int> tokens;
		public int num_cards;

		/// <summary>
		/// Every integer field goes through int.Parse and throws on non-integer text. The deck is
		/// copied only into this room's tokens and does not touch Defined.GLOBALDECK.
		/// </summary>
		public ActiveRoom(JSONObject _jsobj)
		{
		 Defined.parserType = PARSERTYPE.ActiveRoom;
			id = int.Parse(_jsobj.GetField("id").ToString());
			room_id = int.Parse(_jsobj.GetField("room_id").ToString());
			num_players = int.Parse(_jsobj.GetField("num_players").ToString());
			
			JSONObject _tokensjs = _jsobj.GetField("deck");
			
			tokens = new System.Collections.Generic.List<int>();
			for (int i = 0; i<_tokensjs.Count; i++) {
				tokens.Add(int.Parse(_tokensjs[i].ToString()));
			}
			num_cards = int.Parse(_jsobj.GetField("num_cards").ToString());
			Defined.parserType = PARSERTYPE.NONE;
		}

		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}
		
		
		~ActiveRoom(){
			Dispose ();
		}
	}

	#endregion
}
