/*
 * Parsers for tournament state, for a ticket-room snapshot and for the tournament leaderboard.
 * TournamentRoomData reads validity, the current round, scores per round, totals and timers, and
 * publishes the round number to Defined.CurrentTournamentRoundNumber. TicketRoomData reads a full
 * room snapshot and ranks the punch board. When the board has entries, it replaces
 * Defined.inGameLeaderBoard with those players, and it always replaces Defined.GLOBALDECK with the
 * deck. LeaderBoard reads leader_board entries sorted by rank, and its LeaderBoardPlayer objects
 * carry the image coroutine that InGameLeaderBoard starts.
 */
using System;
using System.Collections;
using UnityEngine;
using P31RestKit;
using SimpleJson;
using FenlaDex;
namespace TordeRex
{
	[Serializable]
	public class TournamentRoomData : IDisposable
	{
		/// <summary>
		/// A round and score pair, both 0 until they are filled in from the "scores" array.
		/// </summary>
		public class TournamentScore{
			public int round;
			public int score;
			public TournamentScore ()
			{
				round = score = 0;
			}
		}
		public bool IsTournamentValid;
		public  System.Collections.Generic.List<TournamentScore> tournamentScores;
		public int totalScore;
		public int playerRank;
		public int remainTime;
		public int RoundNumber;
		public int RoundAttempt;
		public int rewardId;
		public int nextRoundBeginsIn;
		public bool IsRewardCollected;

		public TournamentRoomData(string jsonstring)
		{
		 Defined.parserType = PARSERTYPE.TournamentRoomData;
			MyDebug.Log ("TournamentRoomData Parsing ---> "+jsonstring.ToString());
			JSONObject js = new JSONObject (jsonstring,false);
			IsTournamentValid = bool.Parse (js.GetField ("valid").ToString ());

			JSONObject roundDetail_Obj = js.GetField("roundDetails");
			
			// roundDetails is checked through its text form, so a JSON null gives RoundNumber 0
			// and leaves RoundAttempt at its default of 0.
			if(roundDetail_Obj.ToString() == "null")
			{
				RoundNumber = 0;
				MyDebug.Log("roundDetails --- NULL");
			}
			else{
				RoundAttempt = Defined.ToNullableInt32(roundDetail_Obj.GetField("attempt_number").ToString ());
				RoundNumber = Defined.ToNullableInt32 (roundDetail_Obj.GetField ("round_number").ToString ());
				MyDebug.Log ("Round Number of Current Tournament............!!! --------- " +RoundNumber);
			}
			
			// The round is published on every parse, so a null roundDetails also resets the shared
			// round number to 0.
			Defined.CurrentTournamentRoundNumber = RoundNumber;

			JSONObject tournamentscores_obj = js.GetField ("scores");
			tournamentScores = new System.Collections.Generic.List<TournamentScore> ();
			for (int i = 0; i<tournamentscores_obj.Count; i++) {
				TournamentScore tscore = new TournamentScore();
				tscore.round = Defined.ToNullableInt32(tournamentscores_obj[i].GetField("round").ToString());
				tscore.score = Defined.ToNullableInt32(tournamentscores_obj[i].GetField("score").ToString());
				tournamentScores.Add(tscore);
			}

			totalScore = Defined.ToNullableInt32(js.GetField ("totalScore").ToString ());
			playerRank = Defined.ToNullableInt32(js.GetField ("playerRank").ToString ());
			remainTime = Defined.ToNullableInt32(js.GetField ("remainingTime").ToString ());
			rewardId = Defined.ToNullableInt32(js.GetField ("rewardId").ToString ());
			nextRoundBeginsIn = Defined.ToNullableInt32(js.GetField ("nextRoundBeginsIn").ToString ());
			IsRewardCollected = bool.Parse(js.GetField("rewardCollected").ToString());
			
			Defined.parserType = PARSERTYPE.NONE;
		}
		
		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}
		
		~TournamentRoomData(){
			Dispose ();
		}

		/// <summary>
		/// Reading this property has side effects. It writes the signed remainTime to
		/// Defined.TournamentTimeLeft and its absolute value to ObjManager.TimeRemaining, then
		/// returns that value. For example, remainTime -120 stores -120 and returns 120.
		/// </summary>
		public int TimeRemaining
		{
			get{
				Defined.TournamentTimeLeft = remainTime;
				ObjManager.TimeRemaining = Mathf.Abs(remainTime);
				return ObjManager.TimeRemaining;
			}
		}

		/// <summary>
		/// Returns the score of the first entry whose round matches. It returns 0 when the list is
		/// empty or no round matches.
		/// </summary>
		public int getScoreByRoundID(int roundid)
		{
			if (tournamentScores.Count > 0) {
				for (int i= 0; i<tournamentScores.Count; i++) {
					if(tournamentScores[i].round == roundid)
					{
						return tournamentScores[i].score;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Reads the shared Defined value rather than this instance's RoundNumber, and adds one to
		/// it. For example, RoundNumber 2 gives 3, and a null roundDetails gives 1. A later parse
		/// that changes the shared value also changes the result.
		/// </summary>
		public int getCurrentRound()
		{
			MyDebug.Log("getCurrentRound ------------ from TournamentRoomData parser" + (Defined.CurrentTournamentRoundNumber+1));
			return Defined.CurrentTournamentRoundNumber+1;
		}

		public int getTotalScore()
		{
			return totalScore;
		}

		public int getRank()
		{
		   return playerRank;
		}
	}

	[Serializable]
	public class TicketRoomData : IDisposable
	{
		public class TournamentScore{
			public int round;
			public int score;
			public TournamentScore ()
			{
				round = score = 0;
			}
		}
		public int roomId;
		public int round;
		public int attempt;
		public bool IsTournamentValid;
		public  System.Collections.Generic.List<TournamentScore> tournamentScores;
		
		public System.Collections.Generic.List<PunchList> punchList;
		public int totalScore;
		public int playerRank;
		public int remainTime;
		public int bingosLeft;
		public int playerBingoCounts;
		public System.Collections.Generic.List<int> tokens;
		public int totalCards;
		public int Players;
		public int playersToBeAdded;
		public double GamePlayTime;
		public int currentBallIndex;
		public int gameStartsIn;
		public int gameEndsIn;
		public bool success;
		public string gameStatus;


		/// <summary>
		/// A single punch-board row. Its rank comes from the row's position in the array, not from
		/// the JSON.
		/// </summary>
		public class PunchList {
			public string player_name;
			public int Player_Rank;
			public string player_image;
			public PunchList()
			{
				
			}
		}

		
		/// <summary>
		/// The string must provide every field read below. Each constructor call replaces two
		/// pieces of shared state: Defined.GLOBALDECK always, and Defined.inGameLeaderBoard when
		/// the punch board has entries.
		/// </summary>
		public TicketRoomData(string jsonstring)
		{
			Defined.parserType = PARSERTYPE.TicketRoomData;
			tokens = new System.Collections.Generic.List<int> ();
			JSONObject js = new JSONObject (jsonstring,false);
			roomId = Defined.ToNullableInt32(js.GetField ("roomId").ToString ());
			round = Defined.ToNullableInt32(js.GetField ("round").ToString ());
			attempt = Defined.ToNullableInt32(js.GetField ("attempt").ToString ());
			IsTournamentValid = bool.Parse (js.GetField ("valid").ToString ());

			gameStatus = js.GetField ("gameStatus").str;
			
			JSONObject tournamentscores_obj = js.GetField ("scores");
			tournamentScores = new System.Collections.Generic.List<TournamentScore> ();
			for (int i = 0; i<tournamentscores_obj.Count; i++) {
				TournamentScore tscore = new TournamentScore();
				tscore.round = Defined.ToNullableInt32(tournamentscores_obj[i].GetField("round").ToString());
				tscore.score = Defined.ToNullableInt32(tournamentscores_obj[i].GetField("score").ToString());
				tournamentScores.Add(tscore);
			}
			
			punchList = new System.Collections.Generic.List<PunchList>();
			System.Collections.Generic.List<LeaderBoard.LeaderBoardPlayer>  _otherPlayers = new System.Collections.Generic.List<LeaderBoard.LeaderBoardPlayer>();
			
			JSONObject punchList_obj = js.GetField ("punchBoard");

			for(int i = 0; i< punchList_obj.Count; i++)
			{
				PunchList list = new PunchList();
				// Rank is the array index plus one, so the server's order is the ranking. For
				// example, the third entry gets rank 3.
				list.Player_Rank = i+1;
				list.player_name = punchList_obj[i].GetField("player_name").str;
				list.player_image = punchList_obj[i].GetField("player_image").str;

				LeaderBoard.LeaderBoardPlayer player = new LeaderBoard.LeaderBoardPlayer();
				player.name = list.player_name;
				player.rank = list.Player_Rank;
				player.leader_image_url = list.player_image;

				MyDebug.Log("Player Name "+player.name +" , Rank "+player.rank);
				
				_otherPlayers.Add(player);
				punchList.Add(list);
			}
			// An empty punch board leaves the previous Defined.inGameLeaderBoard in place instead
			// of clearing it.
			if(_otherPlayers.Count >0)
			{
				Defined.inGameLeaderBoard = new InGameLeaderBoard(_otherPlayers);

			}
			gameStartsIn = Defined.ToNullableInt32 (js.GetField ("gameStartsIn").ToString());
			gameEndsIn = Defined.ToNullableInt32(js.GetField ("gameEndsIn").ToString());
			currentBallIndex = Defined.ToNullableInt32 (js.GetField ("currentBallIndex").ToString());
			totalScore = Defined.ToNullableInt32(js.GetField ("totalScore").ToString ());
			playerRank = Defined.ToNullableInt32(js.GetField ("playerRank").ToString ());
			remainTime = Defined.ToNullableInt32(js.GetField ("remainingTime").ToString ());
			bingosLeft = Defined.ToNullableInt32(js.GetField ("totalBingosLeft").ToString ());
			playerBingoCounts = Defined.ToNullableInt32(js.GetField ("playerBingoCounts").ToString ());

			// The shared deck is replaced with a new list that holds the same values as tokens.
			Defined.GLOBALDECK = new System.Collections.Generic.List<int>();
			MyDebug.Log("TICKET ROOM DATA ADDDDDDDDDD   GLOBAL TOKENNNNNNNNNNNNNNNNNNNN ");
			JSONObject tokens_obj = js.GetField("deck");
			for (int i = 0; i<tokens_obj.Count; i++) {
					int _value = int.Parse(tokens_obj[i].ToString());
				tokens.Add(_value); 
				Defined.GLOBALDECK.Add(_value);
			}
			Defined.PrintList ("Incoming deck ", tokens);
			totalCards = Defined.ToNullableInt32(js.GetField ("totalCards").ToString ());
			Players = Defined.ToNullableInt32(js.GetField ("players").ToString ());
			playersToBeAdded = Defined.ToNullableInt32 (js.GetField ("playersToAdd").ToString ());
			// The value is parsed as a float, so it only carries float precision even though it is
			// stored in a double.
			GamePlayTime = float.Parse (js.GetField ("gamePlayTime").ToString ());
			success = bool.Parse (js.GetField ("success").ToString ());
			
			
			Defined.parserType = PARSERTYPE.NONE;
		}

		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}
		
		~TicketRoomData(){
			Dispose ();
		}

		/// <summary>
		/// Has the same side effects as the integer version, and returns the absolute seconds as
		/// total hours, minutes and seconds. For example, 3725 gives "01 : 02 : 05". Hours are not
		/// capped at 24, so 90000 gives "25 : 00 : 00".
		/// </summary>
		public string TimeRemaining
		{
			get{
				Defined.TournamentTimeLeft = remainTime;
				ObjManager.TimeRemaining = Mathf.Abs(remainTime);
				TimeSpan t = TimeSpan.FromSeconds( Mathf.Abs(remainTime) );

				string s = string.Format("{0:D2} : {1:D2} : {2:D2}", 
				                         (int)t.TotalHours, 
				                         t.Minutes,
				                         t.Seconds);
				MyDebug.Log ("Time PLay of Tournament :: " + s);
				return s;
			}
		}

		public int getScoreByRoundID(int roundid)
		{
			if (tournamentScores.Count > 0) {
				for (int i= 0; i<tournamentScores.Count; i++) {
					if(tournamentScores[i].round == roundid)
					{
						return tournamentScores[i].score;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns the parsed round exactly as received, without the plus one that
		/// TournamentRoomData adds.
		/// </summary>
		public int getCurrentRound()
		{
			return round;
		}

		public int getTotalScore()
		{
			return totalScore;
		}

		public int getRank()
		{
			return playerRank;
		}
	}

	[Serializable]
	public class LeaderBoard : IDisposable
	{

		/// <summary>
		/// isTextureApply becomes true once DownLoadImage has settled on a texture, whether
		/// downloaded or default. isTextureOperate is set by InGameLeaderBoard before it starts the
		/// download.
		/// </summary>
		[Serializable]
		public class LeaderBoardPlayer :  IDisposable
		{
			public int rank;
			public string name;
			public int score;
			public string leader_image_url;
			public Texture profiletexture;
			public bool isTextureApply;
			public  bool isTextureOperate;
			
			public LeaderBoardPlayer()
			{
				isTextureApply = false;
			}
			public void Dispose()
			{
				GC.SuppressFinalize (this);
			}
			/// <summary>
			/// The default photo is assigned first, so the player has a texture while the download
			/// runs. The text values "null" and "undefined" count as no URL.
			/// </summary>
			public IEnumerator DownLoadImage()
			{
				profiletexture =	ObjectRefs.instance.tournamentLeaderboardRefs.DefaultProfilePhoto;
				if(leader_image_url == "null" || leader_image_url == "undefined")
				{
					leader_image_url = null;
				}
				if(!string.IsNullOrEmpty(leader_image_url))
				{
					WWW www = new WWW(leader_image_url);
					
					// Waits one frame at a time until the request finishes. On an error it
					// disposes the request, marks the texture as applied and stops, which keeps
					// the default photo.
					while(!www.isDone || !string.IsNullOrEmpty(www.error))
					{
						if(!string.IsNullOrEmpty(www.error))
						{
							www.Dispose();
							isTextureApply =true;
							yield break;
						}
						yield return null;
					}
					
					Texture2D texture = www.texture;
					// Compresses the downloaded texture in place with normal quality before it
					// replaces the default photo.
					texture.Compress(false);
					profiletexture = texture;
					
					isTextureApply =true;
					MyDebug.Log("Bytes Downloaded ===> Leaderboard Player "+www.bytesDownloaded);
					www.Dispose();
					yield return texture;
				}
				else
				{
					profiletexture = ObjectRefs.instance.tournamentLeaderboardRefs.DefaultProfilePhoto;
					isTextureApply = true;
					MyDebug.Log("setting Default Image...");
					yield return profiletexture;
				}
			}
			
			~LeaderBoardPlayer()
			{
				Dispose();
			}
		}

		public System.Collections.Generic.List<LeaderBoardPlayer> leaderboardplayers;
		public int myrank;

		/// <summary>
		/// If leader_board is absent, leaderboardplayers stays null and myrank stays 0.
		/// IsTournamentLeaderboardGenerated is still set to true on that path.
		/// </summary>
		public LeaderBoard(string jsonstring)
		{
			Defined.parserType = PARSERTYPE.LeaderBoard;
			MyDebug.Log ("TOURNAMRNTY JSON STRING " + jsonstring);
			System.Collections.Generic.List<LeaderBoardPlayer> players = new System.Collections.Generic.List<LeaderBoardPlayer>();
			JSONObject js = new JSONObject(jsonstring,false);
			JSONObject players_json = js.GetField("leader_board");
			if (players_json != null) {
				int _count = players_json.Count;
				for (int i = 0; i<players_json.Count; i++) {
					LeaderBoardPlayer p = new LeaderBoardPlayer();
					p.rank = int.Parse(players_json[i].GetField("rank").ToString());
					p.name = players_json[i].GetField("full_name").str;
					p.score = int.Parse(players_json[i].GetField("score").ToString());
					p.leader_image_url = players_json[i].GetField("image_url").str;
					players.Add (p);
				}
				// OrderBy is a stable sort, so entries with equal ranks keep the server's order.
				// For example, ranks 3, 1, 2 become 1, 2, 3.
				leaderboardplayers = new System.Collections.Generic.List<LeaderBoardPlayer>(System.Linq.Enumerable.OrderBy(players, p => p.rank));
				MyDebug.Log("LeaderBoardPlayer : " + leaderboardplayers.Count);
				myrank = int.Parse (js.GetField ("my_rank").ToString ());
				// isleaderop is cleared only when the leaderboard was actually filled.
				ScreenHandler.instance.isleaderop = false;
				Defined.IsTournamentLeaderboardGenerated = true;
			} else {
				Defined.IsTournamentLeaderboardGenerated = true;
			}
			Defined.parserType = PARSERTYPE.NONE;
		}
		public void Dispose()
		{
			GC.SuppressFinalize (this);
		}
		
		
		~LeaderBoard(){
			Dispose ();
		}
		/// <summary>
		/// Needs leaderboardplayers to be set, which happens only when the JSON contained
		/// leader_board.
		/// </summary>
		public void PrintData()
		{
			for (int i = 0; i<leaderboardplayers.Count; i++) {
				MyDebug.Log("Rank "+leaderboardplayers[i].rank+" , User Id "+leaderboardplayers[i].name+"  , Score "+leaderboardplayers[i].score);
			}
		}
	}
}
