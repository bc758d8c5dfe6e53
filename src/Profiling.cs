/*
 * Holds the player's profile values (GameData) and accumulated play statistics (ServerStats) as
 * serializable objects. Every property setter stores its value and then runs the class's save
 * hook. Both hooks work the same way. While their own flag on FenlaDex.Defined is still false, a
 * call only raises that flag. Each later call goes on to SendServerData. Profiling creates one
 * static instance of each class when the type is first used, and in Awake points its own fields at
 * those same objects, so every component shares one copy.
 */
using UnityEngine;
using System;


[Serializable]
public class GameData : System.IDisposable
{
	/// <summary>
	/// Backing fields for the properties below. The shown code reads and writes them only through
	/// those properties, so a direct write here would skip SaveGameData.
	/// </summary>
	private int TempCoin,TempTickets,TempKeys,TempPowerups, TempXp, TempLevel;
	private int TempDaubs;
	private int TempTotalBingo;
	private int Temp_Total_Cards,Temp_Total_Powerups,Temp_Total_Jigsaw_Completed;
  /// <summary>
  /// Jigsaw progress and achievements are kept as opaque strings; nothing in this class parses or
  /// checks their format.
  /// </summary>
  private string tempJigsawdata,tempachievement;
  private int temptotalfreespincount,Tempscratchcount;
  /// <summary>
  /// Timers are stored as strings, not numbers, and are handed back exactly as they were set.
  /// </summary>
  private string tempdailybonustimeremaining,tempspecialrewardtimer;
  private int temptotalreceivedgifts,temptotalrequestgift,temptotalfriendinvitation;
 

	/// <summary>
	/// Every setter in this class follows the same two steps: store the value, then call
	/// SaveGameData. Writing the value a property already holds still triggers the hook. No range
	/// check is made, so negative or overflowed counts pass through unchanged.
	/// </summary>
	public int Total_Coins {
		get {
			return TempCoin;
		}
		set {
			TempCoin = value;
			SaveGameData ();
		}
	}

	public int Total_Tickets {
		get {
			return TempTickets;
		}
		set {
			TempTickets = value;
			SaveGameData ();
		}
	}
	public int Total_Keys {
		get {
			return TempKeys;
		}
		set {
			TempKeys = value;
			SaveGameData ();
		}
	}

	public int Total_Powerups {
		get {
			return TempPowerups;
		}
		set {
			TempPowerups = value;
			SaveGameData ();
		}
	}
	public int Current_Xp {
		get {
			return TempXp;
		}
		set {
			TempXp = value;
			SaveGameData ();
		}
	}
	public int Profile_Level {
		get {
			return TempLevel;
		}
		set {
			TempLevel = value;
			SaveGameData ();
		}
	}

	public int Total_Daubs {
		get {
			return TempDaubs;
		}
		set {
			TempDaubs = value;
			SaveGameData ();
		}
	}

	public int Total_Bingo {
		get {
			return TempTotalBingo;
		}
		set {
			TempTotalBingo = value;
			SaveGameData ();
		}
	}

	public int Total_Card_Used {
		get {
			return Temp_Total_Cards;
		}
		set {
			Temp_Total_Cards = value;
			SaveGameData ();
		}
	}

	public int Total_PowerUp_Used {
		get {
			return Temp_Total_Powerups;
		}
		set {
			Temp_Total_Powerups = value;
			SaveGameData ();
		}
	}

	public int Total_Jigsaw_Completed {
		get {
			return Temp_Total_Jigsaw_Completed;
		}
		set {
			Temp_Total_Jigsaw_Completed = value;
			SaveGameData ();
		}

	}
  public string Jigsaw_data
  {
    get
    {
      return tempJigsawdata;
    }
    set
    {
      tempJigsawdata = value;
      SaveGameData();
    }

  }
  public string Achivement_Data
  {
    get
    {
      return tempachievement;
    }
    set
    {
      tempachievement = value;
      SaveGameData();
    }

  }
  public int Total_Free_Spin_Count
  {
    get
    {
      return temptotalfreespincount;
    }
    set
    {
      temptotalfreespincount = value;
      SaveGameData();
    }

  }
  public int Total_Scratch_Count
  {
    get
    {
      return Tempscratchcount;
    }
    set
    {
      Tempscratchcount = value;
      SaveGameData();
    }

  }
  public string Daily_Bonus_TIme_Remaining
  {
    get
    {
      return tempdailybonustimeremaining;
    }
    set
    {
      tempdailybonustimeremaining = value;
      SaveGameData();
    }

  }
  public string Special_Reward_Timer
  {
    get
    {
      return tempspecialrewardtimer;
    }
    set
    {
      tempspecialrewardtimer = value;
      SaveGameData();
    }

  }
  public int Total_Received_Gifts
  {
    get
    {
      return temptotalreceivedgifts;
    }
    set
    {
      temptotalreceivedgifts = value;
      SaveGameData();
    }

  }
  public int Total_Requests_Gift
  {
    get
    {
      return temptotalrequestgift;
    }
    set
    {
      temptotalrequestgift = value;
      SaveGameData();
    }

  }
  public int Total_Friend_Invitation
  {
    get
    {
      return temptotalfriendinvitation;
    }
    set
    {
      temptotalfriendinvitation = value;
      SaveGameData();
    }

  }



	public void SendServerData ()
	{
		if (FenlaDex.Defined.SENDING) {

		}
	}

	/// <summary>
	/// The first call, while FenlaDex.Defined.GAMEDATAINITIALLYCALL is false, only sets that flag
	/// and does not call SendServerData. For example, of two property writes in a fresh session,
	/// the first is swallowed and the second reaches SendServerData. The flag is never cleared
	/// here, so every call after the first goes through.
	/// </summary>
	public void SaveGameData ()
	{
		if (!FenlaDex.Defined.GAMEDATAINITIALLYCALL) {
			FenlaDex.Defined.GAMEDATAINITIALLYCALL = true;
		} else {
			SendServerData ();
		}
	}

	/// <summary>
	/// The finalizer only calls Dispose, which itself does nothing but GC.SuppressFinalize; the
	/// class holds no other resource to release.
	/// </summary>
	~GameData () {		
		Dispose ();		
	}

	/// <summary>
	/// Calling this directly tells the garbage collector to skip this object's finalizer later; no
	/// field is reset.
	/// </summary>
	public void Dispose () {
		GC.SuppressFinalize (this);
	}



}

/// <summary>
/// Counters and personal bests built like GameData, but gated by a separate flag,
/// FenlaDex.Defined.STATSDATAINITIALLYCALL. The first write to GameData and the first write to
/// ServerStats are therefore each swallowed on their own.
/// </summary>
[Serializable]
public class ServerStats : System.IDisposable
{
	/// <summary>
	/// Backing fields. As in GameData, assigning these directly bypasses SaveData, so callers go
	/// through the matching properties.
	/// </summary>
	private int Temp_TicketPurchased;
	private int Temp_Total_Jigsaw_pieces_collected;
	private int Temp_Total_Achievement_Won;
	private int Temp_Total_Jigsaw_Completed;
	private int Temp_Total_Powerup_Used;
	private int Temp_Total_Bingo;
	private int Temp_Total_Daily_Participated;
	private int Temp_Total_Weekly_Participated;
	private int Temp_Total_Monthly_Participated;
	private int Temp_Total_Daily_Won;
	private int Temp_Total_Weekly_Won;
	private int Temp_Total_Monthly_Won;
	private int Temp_Best_Daily_Won;
	private int Temp_Best_Weekly_Won;
	private int Temp_Best_Monthly_Won;
	private int Temp_Best_Normal_Position;
	private int Temp_Best_Special_Position;
	private bool Temp_Is_invited_facebook_friend;
	private bool Temp_Is_gifted_to_friend;
	private bool Temp_Is_bingo_on_all_card;
	/// <summary>
	/// The only float statistic here; every other statistic is an int or a bool.
	/// </summary>
	private float Temp_fastest_bingo_time;
	private int Temp_Total_Ticket_Purchased;
	private int Temp_Total_Mystery_Chest_Open;
	private int Temp_Total_Free_Daubs;
	private int Temp_Total_Keys_Collected;
	private int Temp_Total_Vertical_Bingo;
	private int Temp_Total_Horizontal_Bingo;
	private int Temp_Total_Diagonal_Bingo;
	private int Temp_Total_Coin_Collected_In_Game;
	private int Temp_Total_Room_Unlocked;
  private int Temp_Total_Received_Gifts;
  private int Temp_Total_Requests_Gift;
  private int Temp_Total_Friend_Invitation;
  private int Temp_Total_Corner_Bingo;
    

	/// <summary>
	/// Same store-then-save pattern as GameData: each assignment, even one that repeats the current
	/// value, calls SaveData once.
	/// </summary>
	public int TicketPurchased {

		get {
			return Temp_TicketPurchased;
		}
		set {
			Temp_TicketPurchased = value;
			SaveData ();
		}

	}

	public int Total_Jigsaw_pieces_collected {
		get {
			return Temp_Total_Jigsaw_pieces_collected;
		}
		set {
			Temp_Total_Jigsaw_pieces_collected = value;
			SaveData ();
		}

	}

	public int Total_Achievement_Won {
		get {
			return Temp_Total_Achievement_Won;
		}
		set {
			Temp_Total_Achievement_Won = value;
			SaveData ();
		}
	}

	public int Total_Jigsaw_Completed {
		get {
			return Temp_Total_Jigsaw_Completed;
		}
		set {
			Temp_Total_Jigsaw_Completed = value;
			SaveData ();
		}
	}

	public int Total_Powerup_Used {
		get {
			return Temp_Total_Powerup_Used;
		}
		set {
			Temp_Total_Powerup_Used = value;
			SaveData ();
		}
	}

	public int Total_Bingo {
		get {
			return Temp_Total_Bingo;
		}
		set {
			Temp_Total_Bingo = value;
			SaveData ();
		}
	}

	public int Total_Daily_Participated {
		get {
			return Temp_Total_Daily_Participated;
		}
		set {
			Temp_Total_Daily_Participated = value;
			SaveData ();
		}
	}

	public int Total_Weekly_Participated {
		get {
			return Temp_Total_Weekly_Participated;
		}
		set {
			Temp_Total_Weekly_Participated = value;
			SaveData ();
		}
	}

	public int Total_Monthly_Participated {
		get {
			return Temp_Total_Monthly_Participated;
		}
		set {
			Temp_Total_Monthly_Participated = value;
			SaveData ();
		}
	}

	public int Total_Daily_Won {
		get {
			return Temp_Total_Daily_Won;
		}
		set {
			Temp_Total_Daily_Won = value;
			SaveData ();
		}
	}

	public int Total_Weekly_Won {
		get {
			return Temp_Total_Weekly_Won;
		}
		set {
			Temp_Total_Weekly_Won = value;
			SaveData ();
		}
	}

	public int Total_Monthly_Won {
		get {
			return Temp_Total_Monthly_Won;
		}
		set {
			Temp_Total_Monthly_Won = value;
			SaveData ();
		}
	}

	public int Best_Daily_Won {
		get {
			return Temp_Best_Daily_Won;
		}
		set {
			Temp_Best_Daily_Won = value;
			SaveData ();
		}
	}

	public int Best_Weekly_Won {
		get {
			return Temp_Best_Weekly_Won;
		}
		set {
			Temp_Best_Weekly_Won = value;
			SaveData ();
		}
	}

	public int Best_Monthly_Won {
		get {
			return Temp_Best_Monthly_Won;
		}
		set {
			Temp_Best_Monthly_Won = value;
			SaveData ();
		}
	}

	public int Best_Normal_Position {
		get {
			return Temp_Best_Normal_Position;
		}
		set {
			Temp_Best_Normal_Position = value;
			SaveData ();
		}
	}

	public int Best_Special_Position {
		get {
			return Temp_Best_Special_Position;
		}
		set {
			Temp_Best_Special_Position = value;
			SaveData ();
		}
	}

	public bool Is_invited_facebook_friend {
		get {
			return Temp_Is_invited_facebook_friend;
		}
		set {
			Temp_Is_invited_facebook_friend = value;
			SaveData ();
		}
	}

	public bool Is_gifted_to_friend {
		get {
			return Temp_Is_gifted_to_friend;
		}
		set {
			Temp_Is_gifted_to_friend = value;
			SaveData ();
		}
	}

	public bool Is_bingo_on_all_card {
		get {
			return Temp_Is_bingo_on_all_card;
		}
		set {
			Temp_Is_bingo_on_all_card = value;
			SaveData ();
		}
	}

	public float fastest_bingo_time {
		get {
			return Temp_fastest_bingo_time;
		}
		set {
			Temp_fastest_bingo_time = value;
			SaveData ();
		}
	}

	public int Total_Ticket_Purchased {
		get {
			return Temp_Total_Ticket_Purchased;
		}
		set {
			Temp_Total_Ticket_Purchased = value;
			SaveData ();
		}
	}

	public int Total_Mystery_Chest_Open {
		get {
			return Temp_Total_Mystery_Chest_Open;
		}
		set {
			Temp_Total_Mystery_Chest_Open = value;
			SaveData ();
		}
	}

	public int Total_Free_Daubs {
		get {
			return Temp_Total_Free_Daubs;
		}
		set {
			Temp_Total_Free_Daubs = value;
			SaveData ();
		}
	}

	public int Total_Keys_Collected {
		get {
			return Temp_Total_Keys_Collected;
		}
		set {
			Temp_Total_Keys_Collected = value;
			SaveData ();
		}
	}

	public int Total_Vertical_Bingo {
		get {
			return Temp_Total_Vertical_Bingo;
		}
		set {
			Temp_Total_Vertical_Bingo = value;
			SaveData ();
		}
	}

	public int Total_Horizontal_Bingo {
		get {
			return Temp_Total_Horizontal_Bingo;
		}
		set {
			Temp_Total_Horizontal_Bingo = value;
			SaveData ();
		}
	}

	public int Total_Diagonal_Bingo {
		get {
			return Temp_Total_Diagonal_Bingo;
		}
		set {
			Temp_Total_Diagonal_Bingo = value;
			SaveData ();
		}
	}
	public int Total_Corner_Bingo
    {
		get {
			return Temp_Total_Corner_Bingo;
		}
		set {
			Temp_Total_Corner_Bingo = value;
			SaveData ();
		}
	}
	public int Total_Coin_Collected_In_Game {
		get {
			return Temp_Total_Coin_Collected_In_Game;
		}
		set {
			Temp_Total_Coin_Collected_In_Game = value;
			SaveData ();
		}
	}

	public int Total_Room_Unlocked {
		get {
			return Temp_Total_Room_Unlocked;
		}
		set {
			Temp_Total_Room_Unlocked = value;
			SaveData ();
		}
	}
	public	int Total_Received_Gifts
	{
		get {
			return Temp_Total_Received_Gifts;
		}
		set {
			Temp_Total_Received_Gifts = value;
			SaveData ();
		}
	}

	public int Total_Requests_Gift
	{
		get {
			return Temp_Total_Requests_Gift;
		}
		set {
			Temp_Total_Requests_Gift = value;
			SaveData ();
		}
	}

	public int Total_Friend_Invitation
	{
		get {
			return Temp_Total_Friend_Invitation;
		}
		set {
			Temp_Total_Friend_Invitation = value;
			SaveData ();
		}
	}

	/// <summary>
	/// Gated like GameData.SaveGameData, but on its own flag. The first call in a session only
	/// raises STATSDATAINITIALLYCALL; each later call reaches SendServerData.
	/// </summary>
	public void SaveData ()
	{
		if (!FenlaDex.Defined.STATSDATAINITIALLYCALL) {
			FenlaDex.Defined.STATSDATAINITIALLYCALL = true;
		} else {
			SendServerData ();
		}

	}

	public void SendServerData ()
	{
		if (FenlaDex.Defined.SENDING) {
		}
	}

	/// <summary>
	/// Copies puzzle progress from ProfileManager and PuzzleManager.instance into three counters.
	/// Each assignment goes through a setter, so SaveData runs three times. The second line needs
	/// PuzzleManager.instance to be non-null, or it throws a NullReferenceException.
	/// </summary>
	public void SendPuzzleManagerData ()
	{
		Total_Jigsaw_Completed = ProfileManager.PuzzleCollected;
		Total_Jigsaw_pieces_collected = PuzzleManager.instance.GetTotalFilledPieces ();
		Total_Room_Unlocked= ProfileManager.PuzzleCollected;
	}

	~ServerStats () {		
		Dispose ();		
	}

	public void Dispose () {
		GC.SuppressFinalize (this);
	}


}

/// <summary>
/// Scene component that exposes the two shared data objects so that other scripts and the Unity
/// inspector can reach them.
/// </summary>
public class Profiling : MonoBehaviour {
	

	/// <summary>
	/// Created once, when the Profiling type is first used, regardless of how many Profiling
	/// components exist in the scene.
	/// </summary>
	public static GameData _gamedata=new GameData();
	public static ServerStats _serverstats = new ServerStats ();
	public GameData gamedata;
	public ServerStats serverdata;
	/// <summary>
	/// Only references are copied, so gamedata and _gamedata are the same object. A write through
	/// either one runs the same setter and shows through both.
	/// </summary>
	void Awake()
	{
		gamedata = _gamedata;
		serverdata = _serverstats;
	}

}
