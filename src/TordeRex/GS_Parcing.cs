/*
 * Turns JSON message text into typed values, with one class per kind of message, using the
 * JSONObject library. Most classes do all their parsing in the constructor; ServerTimeParser does
 * it in getTime, and DynamicInAppParser in MethodDynamicInAppParser. Each parser sets
 * FenlaDex.Defined.parserType to its own PARSERTYPE before reading fields and back to NONE
 * afterward, so the shared field shows which parser is running. An early return or an exception
 * skips the reset, leaving the value set. Several parsers also write straight into shared state on
 * FenlaDex.Defined, such as the winner id, the in-game leaderboard, room player counts and
 * tournament ranks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TordeRex;
using System;

namespace TordeRex {
    /// <summary>
    /// Parses one bingo-progress message from its body object. It records the scorer's id and
    /// position, updates the global winner fields, and appends the scorer to the shared in-game
    /// leaderboard.
    /// </summary>
    [Serializable]
    public class OnGameProgressDataParser : IDisposable
    {

        public int totalBingosLeft;
		public string WinnerPlayerId;


        public OnGameProgressDataParser(string jsonstring)
        {
            FenlaDex.Defined.parserType = PARSERTYPE.OnGameProgressDataParser;
			JSONObject jsonobj = new JSONObject (jsonstring);
			JSONObject body = jsonobj.GetField ("body");
			// Each numeric field is turned into text with ToString and then converted by
			// ToNullableInt32, rather than read as a number directly.
			totalBingosLeft = FenlaDex.Defined.ToNullableInt32(body.GetField ("totalBingosLeft").ToString());

			WinnerPlayerId = body.GetField ("playerId").str;
			// WINNER_ID is overwritten on every progress message, so it holds the most recent
			// scorer, who may not be the local player.
			FenlaDex.Defined.WINNER_ID = WinnerPlayerId;

            LeaderBoard.LeaderBoardPlayer player = new LeaderBoard.LeaderBoardPlayer();

			// The rank comes from bingoPosition and is stored on the leaderboard entry whether or
			// not the scorer is the local player.
			player.rank = FenlaDex.Defined.ToNullableInt32(body.GetField ("bingoPosition").ToString());
			// string.Equals on two strings compares ordinally and is case-sensitive. Only a match
			// with the local PLAYER_ID updates PLAYER_POSITION and registers the rank on the
			// theme.
			if (string.Equals (FenlaDex.Defined.PLAYER_ID, WinnerPlayerId)) {

				MyDebug.Log ("<b>WinnerID</b> = " + WinnerPlayerId+" ,rank = "+player.rank);
				FenlaDex.Defined.PLAYER_POSITION = player.rank;

				ObjManager.gameLogic.theme.PlayerRank.Add (FenlaDex.Defined.PLAYER_POSITION, FenlaDex.Defined.PLAYER_ID);
			}

			// When someone else scored, PLAYER_POSITION still holds whatever value it had before
			// this message.
			MyDebug.Log ("PLAYER ID " + FenlaDex.Defined.PLAYER_ID + " , Winner Id  " + WinnerPlayerId+" , Player Position "+FenlaDex.Defined.PLAYER_POSITION);
			player.leader_image_url = body.GetField ("PlayerImage").str;
			player.name = body.GetField ("playerName").str;

			// The first progress message creates the InGameLeaderBoard around this player. Later
			// messages append to its _ingameplayerlist, so entries pile up in arrival order until
			// inGameLeaderBoard is set back to null.
			if (FenlaDex.Defined.inGameLeaderBoard == null) {
				FenlaDex.Defined.inGameLeaderBoard = new InGameLeaderBoard (player);
			} else {
				FenlaDex.Defined.inGameLeaderBoard._ingameplayerlist.Add(player);

			}

			// isPunchHit is raised after every progress message, whoever scored.
			FenlaDex.Defined.isPunchHit = true;
            FenlaDex.Defined.parserType = PARSERTYPE.NONE;
        }

		/// <summary>
		/// Dispose releases nothing; it only tells the garbage collector to skip this object's
		/// finalizer, and the finalizer itself only calls Dispose. Every parser in this namespace
		/// repeats this pair.
		/// </summary>
		public void Dispose(){
			GC.SuppressFinalize (this);
		}

		~OnGameProgressDataParser(){
			Dispose ();
		}

    }
		

    /// <summary>
    /// Copies the counters and status of a player-update message from its body object into public
    /// fields. Apart from parserType, it touches no shared state.
    /// </summary>
    [Serializable]
    public class OnPlayerUpdateDataParser : IDisposable
    {
        public int PlayersToAdd;
        public int Players;
        public int totalCards;

        public int totalBingoRemaining;

        public int GameStartsIn;
        public string GameStatus;

        public int BallPassed;
		public int gameEndsIn;
        public OnPlayerUpdateDataParser(string jsonstring)
        {
            FenlaDex.Defined.parserType = PARSERTYPE.OnPlayerUpdateDataParser;
			JSONObject jsonobj = new JSONObject (jsonstring);

			JSONObject jsonitems = jsonobj.GetField ("body");
			Players = FenlaDex.Defined.ToNullableInt32(jsonitems.GetField ("players").ToString ());
			PlayersToAdd = FenlaDex.Defined.ToNullableInt32(jsonitems.GetField ("playersToAdd").ToString ());
			totalCards = FenlaDex.Defined.ToNullableInt32(jsonitems.GetField ("totalCards").ToString ());
			totalBingoRemaining = FenlaDex.Defined.ToNullableInt32(jsonitems.GetField ("totalBingo").ToString ());
			GameStartsIn = FenlaDex.Defined.ToNullableInt32(jsonitems.GetField ("gameStartsIn").ToString ());
			// GameStatus is read with .str, so it keeps the raw string value instead of going
			// through the integer conversion.
			GameStatus = jsonitems.GetField ("gameStatus").str;
			BallPassed = FenlaDex.Defined.ToNullableInt32(jsonitems.GetField ("ballsPassed").ToString ());
			gameEndsIn = FenlaDex.Defined.ToNullableInt32 (jsonitems.GetField ("gameEndsIn").ToString ());
            FenlaDex.Defined.parserType = PARSERTYPE.NONE;
        }

		public void Dispose(){
			GC.SuppressFinalize (this);
		}


		~OnPlayerUpdateDataParser(){
			Dispose ();
		}
    }

    /// <summary>
    /// Extracts the sender's name and the message text from the body of a chat message. Both are
    /// read as raw strings.
    /// </summary>
    [Serializable]
    public class OnChatResponseParser : IDisposable
    {

		public string _chatUserName;
		public string _chatUserMessage;
        public OnChatResponseParser(string jsonstring)
        {
            FenlaDex.Defined.parserType = PARSERTYPE.OnChatResponseParser;
            JSONObject jsonobj = new JSONObject(jsonstring);

			JSONObject jsonitems = jsonobj.GetField ("body");

			_chatUserName = jsonitems.GetField("playerName").str;
			_chatUserMessage = jsonitems.GetField("chatMessage").str;
            FenlaDex.Defined.parserType = PARSERTYPE.NONE;
        }

		public void Dispose(){
			GC.SuppressFinalize (this);
		}

		~OnChatResponseParser(){
			Dispose ();
		}
    }

    /// <summary>
    /// Reads the remaining-bingo, card and player totals from the body of a game-over message. It
    /// reads totalBingosLeft under the same key as the progress parser.
    /// </summary>
    [Serializable]
    public class OnGameOverParser : IDisposable
    {

		public int BingoLeftCount;
		public int BingoTotalCards;
		public int BingoTotalPlayers;

        public OnGameOverParser(string jsonstring)
        {
            FenlaDex.Defined.parserType = PARSERTYPE.OnGameOverParser;
			JSONObject jsonobj = new JSONObject(jsonstring);

			JSONObject jsonitems = jsonobj.GetField ("body");

			BingoLeftCount =  FenlaDex.Defined.ToNullableInt32(jsonitems.GetField ("totalBingosLeft").ToString());
			BingoTotalCards = FenlaDex.Defined.ToNullableInt32(jsonitems.GetField ("totalCards").ToString());
			BingoTotalPlayers = FenlaDex.Defined.ToNullableInt32(jsonitems.GetField ("totalPlayers").ToString());
			FenlaDex.Defined.parserType = PARSERTYPE.NONE;
        }

		public void Dispose(){
			GC.SuppressFinalize (this);
		}

		~OnGameOverParser(){
			Dispose ();
		}
    }

    /// <summary>
    /// Constructing this object does no work. Each getTime call parses the string it is given and
    /// returns its playTime value as a float.
    /// </summary>
    [Serializable]
    public class ServerTimeParser : IDisposable
    {

		public ServerTimeParser()
        {
			
        }

		public float getTime(string jsonstring){
			FenlaDex.Defined.parserType = PARSERTYPE.ServerTimeParser;
			JSONObject jsonobj = new JSONObject(jsonstring);

			// playTime is read from the top level of the message here, not from a body object as
			// PlayTimeParser does.
			float time = float.Parse(jsonobj.GetField ("playTime").ToString ());
			FenlaDex.Defined.parserType = PARSERTYPE.NONE;
			return time;
		}

		public void Dispose(){
			GC.SuppressFinalize (this);
		}

		~ServerTimeParser(){
			Dispose ();
		}
    }

	/// <summary>
	/// Reads the play time and ball index from the body of a message and exposes them through
	/// getPlayTime and getBallIndex.
	/// </summary>
	public class PlayTimeParser : IDisposable{

		private int _playtime;
		private int BallIndex;

		public PlayTimeParser(string jsonstring){
			FenlaDex.Defined.parserType = PARSERTYPE.PlayTimeParser;
			JSONObject jsonobj = new JSONObject (jsonstring);

			JSONObject body = jsonobj.GetField ("body");
			float time = float.Parse(body.GetField ("playTime").ToString());
			// The cast truncates toward zero: a playTime of 12.9 becomes 12, and -0.5 becomes 0.
			_playtime = (int)time;
			BallIndex = FenlaDex.Defined.ToNullableInt32(body.GetField ("ballIndex").ToString());
			FenlaDex.Defined.parserType = PARSERTYPE.NONE;
		}

		public int getPlayTime(){
			
			return _playtime;
		}

		public int getBallIndex(){
			return BallIndex;
		}

		public void Dispose(){
			GC.SuppressFinalize (this);
		}


		~PlayTimeParser(){
			Dispose ();
		}
	}

    /// <summary>
    /// Reads a tournament configuration in three steps. The constructor takes the Tournament
    /// object, ParseData picks the section for the requested room, and setValues reads the numbers
    /// from that section, so setValues depends on ParseData having run first.
    /// </summary>
    [Serializable]
    public class TournamentParser : IDisposable
    {

        public int EntryCost;
        public int RoundLimit;
        public int DaubReward;

        public int BingoReward;

        public int RoundTicketReward;
        public int BingoTicketReward;
		public int first_coins;
		public int first_tickets;
		public int second_coins;
		public int second_tickets;
		public int third_coins;
		public int third_tickets;
		public int default_coins;
		public int default_tickets;

        private JSONObject _tournament_json_object;
        private JSONObject rules_json_object;
        private JSONObject rewards_json_object;
		private JSONObject prize_object;
        public TournamentParser(TOURNAMENTROOM _tournament_mode, string json_string)
        {
			MyDebug.Log ("JSON STRING " + json_string);
            FenlaDex.Defined.parserType = PARSERTYPE.TournamentParser;
            _tournament_json_object = (new JSONObject(json_string)).GetField("Tournament");
            ParseData(_tournament_mode);
            setValues();
			FenlaDex.Defined.parserType = PARSERTYPE.NONE;
            
        }

		public void Dispose(){
			GC.SuppressFinalize (this);
		}


		~TournamentParser(){
			Dispose ();
		}

        /// <summary>
        /// Each of the three known modes points the rules, rewards and prizes objects at its own
        /// section. Any other TOURNAMENTROOM value matches no case, which leaves those objects null
        /// on first construction and parserType at TournamentParser_DATA. setValues then throws
        /// "Rules is null......".
        /// </summary>
        public void ParseData(TOURNAMENTROOM _tournament_mode)
        {
            FenlaDex.Defined.parserType = PARSERTYPE.TournamentParser_DATA;
            switch (_tournament_mode)
            {
                case TOURNAMENTROOM.Daily_Free:
                    rules_json_object = _tournament_json_object.GetField("Daily").GetField("Rules");
                    rewards_json_object = _tournament_json_object.GetField("Daily").GetField("Rewards");
					prize_object = _tournament_json_object.GetField("Daily").GetField("Prizes");
                    FenlaDex.Defined.parserType = PARSERTYPE.NONE;
                    break;
                case TOURNAMENTROOM.Weekly:
                    rules_json_object = _tournament_json_object.GetField("Weekly").GetField("Rules");
                    rewards_json_object = _tournament_json_object.GetField("Weekly").GetField("Rewards");
					prize_object = _tournament_json_object.GetField("Weekly").GetField("Prizes");
                    FenlaDex.Defined.parserType = PARSERTYPE.NONE;
                    break;
                case TOURNAMENTROOM.Monthly:
                    rules_json_object = _tournament_json_object.GetField("Monthly").GetField("Rules");
                    rewards_json_object = _tournament_json_object.GetField("Monthly").GetField("Rewards");
					prize_object = _tournament_json_object.GetField("Monthly").GetField("Prizes");
                    FenlaDex.Defined.parserType = PARSERTYPE.NONE;
                    break;
            }
        }

        public void setValues()
        {
			// Only rules and rewards are checked here; prize_object is used further down without a
			// check.
			if(rules_json_object == null){
				throw new Exception ("Rules is null......");
			}
			if (rewards_json_object == null) {
				throw new Exception ("Rewards be nullify ");
			}
            FenlaDex.Defined.parserType = PARSERTYPE.TournamentParser_SETVALUES;
            // int.Parse needs the field text to be an integer literal. Text such as 12.5 throws
            // FormatException, and every field after the failing one keeps its default value.
            EntryCost = int.Parse(rules_json_object.GetField("EntryCost").ToString());
			RoundLimit = int.Parse(rules_json_object.GetField("RoundLimit").ToString());
			DaubReward = int.Parse(rules_json_object.GetField("DaubReward").ToString());
            BingoReward = int.Parse(rewards_json_object.GetField("BingoReward").ToString());

            RoundTicketReward = int.Parse(rewards_json_object.GetField("RoundTicketReward").ToString());
            BingoTicketReward = int.Parse(rewards_json_object.GetField("BingoTicketReward").ToString());
			// Prizes is expected to hold First, Second, Third and Default objects, each with Coin
			// and Tickets counts.
			first_coins = int.Parse(prize_object.GetField ("First").GetField ("Coin").ToString ());
			first_tickets = int.Parse(prize_object.GetField ("First").GetField ("Tickets").ToString ());
			second_coins = int.Parse(prize_object.GetField ("Second").GetField ("Coin").ToString ());
			second_tickets = int.Parse(prize_object.GetField ("Second").GetField ("Tickets").ToString());
			third_coins = int.Parse(prize_object.GetField ("Third").GetField ("Coin").ToString ());
			third_tickets = int.Parse(prize_object.GetField ("Third").GetField ("Tickets").ToString ());
			default_coins = int.Parse(prize_object.GetField ("Default").GetField ("Coin").ToString ());
			default_tickets = int.Parse(prize_object.GetField ("Default").GetField ("Tickets").ToString());

            FenlaDex.Defined.parserType = PARSERTYPE.NONE;

         }

    }

	/// <summary>
	/// Looks up one theme level in the array stored in FenlaDex.Defined.BINGOPOINTJSONSTRING. It
	/// copies that level's xp, cell_coin and ticket_cost into the BingoPoints object supplied by
	/// the caller.
	/// </summary>
	public class BingoPointJsonParser:IDisposable{

		public int Xp;
		public int TicketCost;
		public int CellCoin;
		public int BpthemeLevel;

		private FenlaDex.BingoPoints _bingoPoint;


		public BingoPointJsonParser(int level_number,FenlaDex.BingoPoints _bp){
			FenlaDex.Defined.parserType = PARSERTYPE.BingoPointJsonParser;
			// getBingoPoints later returns exactly the _bp passed in here.
			_bingoPoint = _bp;

			JSONObject jobj = new JSONObject (FenlaDex.Defined.BINGOPOINTJSONSTRING);
			JSONObject levelObj = null;
			// The scan is linear and stops at the first entry whose theme_level equals
			// level_number, so any later duplicate of that level is ignored.
			for(int i=0;i<jobj.Count;i++){
				JSONObject data = jobj [i];
				int level = int.Parse (data.GetField ("theme_level").ToString ());
				if (level == level_number) {
					levelObj = data;
					break;
				}
			}

			// When no level matches, Xp, TicketCost, CellCoin and BpthemeLevel stay 0, _bingoPoint
			// is not written, and getLevel returns 0.
			if (levelObj != null) {
				MyDebug.Log ("Server Target Json json string " + levelObj.ToString());
				Xp = int.Parse (levelObj.GetField ("xp").ToString ());
				TicketCost = int.Parse (levelObj.GetField ("ticket_cost").ToString ());
				BpthemeLevel = int.Parse (levelObj.GetField ("theme_level").ToString ());
				CellCoin = int.Parse (levelObj.GetField ("cell_coin").ToString ());

				_bingoPoint.xp = Xp;
				_bingoPoint.cell_coin = CellCoin;
				_bingoPoint.purchase_ticket = TicketCost;
			}


			FenlaDex.Defined.parserType = PARSERTYPE.NONE;
		}


		public void Dispose(){
			GC.SuppressFinalize (this);
		}


		~BingoPointJsonParser(){
			Dispose ();
		}

		public FenlaDex.BingoPoints getBingoPoints(){
			return _bingoPoint;
		}

		public int getLevel(){
			return BpthemeLevel;
		}
	}


	/// <summary>
	/// Player count for one room, as produced by RoomOnlineDataParser.
	/// </summary>
	public class OnlineData{
		
		public int RoomID;
		public int PlayersInRoom;
	}

	/// <summary>
	/// Rank value for one room, as produced by TournamentRanksParser.
	/// </summary>
	public class OnlineRankData{

		public int RoomID;
		public int PlayersRank;
	}

	/// <summary>
	/// Rebuilds the shared FenlaDex.Defined.onlinedata list from the onlinePlayer array of a
	/// message.
	/// </summary>
	[Serializable]
	public class RoomOnlineDataParser: IDisposable{

		public RoomOnlineDataParser(string jsonstring){
			FenlaDex.Defined.parserType = PARSERTYPE.RoomOnlineDataParser;

			JSONObject jsonobj = new JSONObject (jsonstring);
			// The onlinePlayer field is serialized back to text and parsed again into a fresh
			// JSONObject, which is then read element by element by index.
			JSONObject online_players = new JSONObject (jsonobj.GetField ("onlinePlayer").ToString());

			// Clearing first makes the list reflect only this message. The list object is then
			// replaced by the sorted and filtered copies below.
			FenlaDex.Defined.onlinedata.Clear ();
			for (int i = 0; i < online_players.Count; i++) {

				FenlaDex.Defined.onlinedata.Add(new OnlineData(){
					RoomID = FenlaDex.Defined.ToNullableInt32(online_players[i].GetField("roomConfigid").ToString()),
					PlayersInRoom = FenlaDex.Defined.ToNullableInt32(online_players[i].GetField("players").ToString())
				});
			}

			// Entries are sorted by ascending RoomID, and then the entries with RoomID 22 or 20
			// are dropped. For example, ids 22, 3, 20, 5 end up as 3, 5.
			FenlaDex.Defined.onlinedata = FenlaDex.Defined.onlinedata.OrderBy (t => t.RoomID).ToList ();
			FenlaDex.Defined.onlinedata = FenlaDex.Defined.onlinedata.Where (t => t.RoomID != 22).Where (t => t.RoomID != 20).ToList ();

			FenlaDex.Defined.parserType = PARSERTYPE.NONE;
		}

		public void Dispose(){
			GC.SuppressFinalize (this);
		}


		~RoomOnlineDataParser(){
			Dispose ();
		}
	}


	/// <summary>
	/// When the parsed object has any fields, it replaces the shared onlineRankdata with one entry
	/// each for the keys "26", "27" and "28". An empty object changes nothing, leaves
	/// TournamentRankRecieved as it was, and leaves parserType at TournamentRanksParser.
	/// </summary>
	[Serializable]
	public class TournamentRanksParser : IDisposable
	{
		public TournamentRanksParser(string jsonstring)
		{
		
			
			FenlaDex.Defined.parserType = PARSERTYPE.TournamentRanksParser;
			JSONObject jsonobj = new JSONObject (jsonstring);
			MyDebug.Log ("_____Inside TournamentRanksParser()_________"+jsonobj.Count);
			if (jsonobj.Count > 0) {
				FenlaDex.Defined.onlineRankdata = new List<OnlineRankData> ();
				FenlaDex.Defined.onlineRankdata.Clear ();
				// All three keys are read with int.Parse, so each one must be present as an
				// integer. Otherwise the flag below is never set.
				FenlaDex.Defined.onlineRankdata.Add(new OnlineRankData(){
					RoomID = 26,
					PlayersRank = int.Parse(jsonobj.GetField("26").ToString())
				});
				FenlaDex.Defined.onlineRankdata.Add(new OnlineRankData(){
					RoomID = 27,
					PlayersRank = int.Parse(jsonobj.GetField("27").ToString())
				});
				FenlaDex.Defined.onlineRankdata.Add(new OnlineRankData(){
					RoomID = 28,
					PlayersRank = int.Parse(jsonobj.GetField("28").ToString())
				});
				FenlaDex.Defined.onlineRankdata = FenlaDex.Defined.onlineRankdata.OrderBy (t => t.RoomID).ToList ();
				foreach (OnlineRankData ab in FenlaDex.Defined.onlineRankdata) {
					MyDebug.Log ("RoomID : " + ab.RoomID + "\tPlayersRank : " + ab.PlayersRank);
				}
				// The flag is raised only after all three ranks have parsed.
				FenlaDex.Defined.TournamentRankRecieved = true;
				FenlaDex.Defined.parserType = PARSERTYPE.NONE;
			}
		}

		public void Dispose(){
			GC.SuppressFinalize (this);
		}


		~TournamentRanksParser(){
			Dispose ();
		}
	}

	/// <summary>
	/// Reads a tournament reward (id, coins, tickets and rank) from the top level of a message.
	/// </summary>
	[Serializable]
	public class TournamentRewardParser: IDisposable{

		public int id;
		public int coins;
		public int tickets;
		public int rank;
		public TournamentRewardParser(string gamejsondata){
			FenlaDex.Defined.parserType = PARSERTYPE.TournamentRewardParser;
			MyDebug.Log ("<<<<<<<<<<<<<<<<<<<<<Inside TournamentRewardParser()>>>>>>>>>>>>>>>>>>>>>>>>>");
			JSONObject jsonobj = new JSONObject (gamejsondata);
			// An empty object returns early. The fields stay 0 and parserType stays at
			// TournamentRewardParser.
			if(jsonobj.Count == 0){
				MyDebug.Log ("TournamentRewardParser empty");
				return;
			}
			// When id is missing it stays 0. An id of 0 is handled the same way, so coins, tickets
			// and rank are read only for a non-zero id.
			JSONObject test = jsonobj.GetField ("id");
			if(test != null){
				
				id = FenlaDex.Defined.ToNullableInt32(test.ToString ());
			}

			if (id != 0) {
				coins = FenlaDex.Defined.ToNullableInt32 (jsonobj.GetField ("coins").ToString ());
				tickets = FenlaDex.Defined.ToNullableInt32 (jsonobj.GetField ("tickets").ToString ());
				rank = FenlaDex.Defined.ToNullableInt32 (jsonobj.GetField ("rank").ToString ());
			} else {
				MyDebug.Log ("____________Id Is null______________");
			}
			FenlaDex.Defined.parserType = PARSERTYPE.NONE;
		}


		public void Dispose(){
			GC.SuppressFinalize (this);
		}

		~TournamentRewardParser(){
			Dispose ();
		}
	}

	/// <summary>
	/// Dynamic in app parser.
	/// </summary>
	[Serializable]
	public class DynamicInAppParser:IDisposable{

		/// <summary>
		/// The constructor creates exactly one of these two lists, and which one is non-null
		/// decides the branch taken in MethodDynamicInAppParser and what inappdatas returns.
		/// </summary>
		private List<NormalInAppData> normaldatas;
		private List<NormalInAppData> specialdatas;

		public List<NormalInAppData> inappdatas{ 
			get{ 
				if (normaldatas != null)
					return normaldatas;
				return specialdatas;
			}
		}


		/// <summary>
		/// The type only chooses which list to create; both cases then call the same parsing
		/// method.
		/// </summary>
		public DynamicInAppParser(FenlaDex.InappType type, string jsonstring){

			if (type == FenlaDex.InappType.normal) {
				normaldatas = new List<NormalInAppData> ();
				MethodDynamicInAppParser (jsonstring);
			} else {
				specialdatas = new List<NormalInAppData> ();
				MethodDynamicInAppParser (jsonstring);
			}
		}

		public void Dispose(){
			GC.SuppressFinalize (this);
		}

		~DynamicInAppParser(){
			Dispose ();
		}

		/// <summary>
		/// Reads each array element into a NormalInAppData. The id, old_value, new_value and more
		/// fields go through ToNullableInt32, the two pricing fields through float.Parse, and the
		/// text fields are read with .str.
		/// </summary>
		public void MethodDynamicInAppParser (string gamejsondata){
			JSONObject jsonobj = new JSONObject (gamejsondata);
			FenlaDex.Defined.parserType = PARSERTYPE.DynamicInAppParser;
			if (normaldatas != null) {
				List<NormalInAppData> l_normalinappdata = new List<NormalInAppData> ();
				for (int i = 0; i < jsonobj.Count; i++) {
					JSONObject jsonitem = jsonobj [i];
					NormalInAppData mynormalinAppData = new NormalInAppData ();
					mynormalinAppData.id = FenlaDex.Defined.ToNullableInt32(jsonitem.GetField ("id").ToString ());
					mynormalinAppData.old_value = FenlaDex.Defined.ToNullableInt32(jsonitem.GetField ("old_value").ToString ());
					mynormalinAppData.new_value = FenlaDex.Defined.ToNullableInt32(jsonitem.GetField ("new_value").ToString ());

					mynormalinAppData.old_pricing = float.Parse (jsonitem.GetField ("old_pricing").ToString ());
					mynormalinAppData.new_pricing = float.Parse (jsonitem.GetField ("new_pricing").ToString ());

					// offer is optional. When it is absent, the offer field keeps its default
					// value.
					if (jsonitem.GetField ("offer") != null) {
						mynormalinAppData.offer = bool.Parse (jsonitem.GetField ("offer").ToString ());
					}

					mynormalinAppData.currency = jsonitem.GetField ("currency").str;
					mynormalinAppData.country = jsonitem.GetField ("country").str;
					mynormalinAppData.iap_id = jsonitem.GetField ("iap_id").str;
					mynormalinAppData.deal_value = jsonitem.GetField ("deal_value").str;
					mynormalinAppData.more = FenlaDex.Defined.ToNullableInt32(jsonitem.GetField ("more").ToString ());

					// The normal branch keeps only items whose id equals their 1-based position.
					// For ids 1, 2, 4, the first two are kept and the third, at position 3, is
					// dropped. normaldatas is then replaced, so repeated calls do not pile up
					// entries.
					if (mynormalinAppData.id == (i + 1)) {
						l_normalinappdata.Add (mynormalinAppData);
					}
				}
				normaldatas = l_normalinappdata;
			}
			else {
				for (int i = 0; i < jsonobj.Count; i++) {
					JSONObject jsonitem = jsonobj [i];
					NormalInAppData mynormalinAppData = new NormalInAppData ();
					mynormalinAppData.id = FenlaDex.Defined.ToNullableInt32(jsonitem.GetField ("id").ToString ());
					mynormalinAppData.old_value = FenlaDex.Defined.ToNullableInt32(jsonitem.GetField ("old_value").ToString ());
					mynormalinAppData.new_value = FenlaDex.Defined.ToNullableInt32(jsonitem.GetField ("new_value").ToString ());

					mynormalinAppData.old_pricing = float.Parse (jsonitem.GetField ("old_pricing").ToString ());
					mynormalinAppData.new_pricing = float.Parse (jsonitem.GetField ("new_pricing").ToString ());

					if (jsonitem.GetField ("offer") != null) {
						mynormalinAppData.offer = bool.Parse (jsonitem.GetField ("offer").ToString ());
					}

					mynormalinAppData.currency = jsonitem.GetField ("currency").str;
					mynormalinAppData.country = jsonitem.GetField ("country").str;
					mynormalinAppData.iap_id = jsonitem.GetField ("iap_id").str;
					mynormalinAppData.deal_value = jsonitem.GetField ("deal_value").str;
					mynormalinAppData.more = FenlaDex.Defined.ToNullableInt32(jsonitem.GetField ("more").ToString ());


					// The special branch keeps every item and appends to the existing
					// specialdatas, so a repeated call adds to the earlier entries. The list is
					// then sorted by ascending new_value, and OrderBy keeps the input order among
					// equal values.
					specialdatas.Add (mynormalinAppData);
				}
				specialdatas = specialdatas.OrderBy (t => t.new_value).ToList ();
			}

			FenlaDex.Defined.parserType = PARSERTYPE.NONE;
		}
	}
}
