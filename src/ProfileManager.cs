/*
 * Presents player profile, currency, reward, tournament and timer values as static properties
 * whose state lives mostly in UI label text and sliders reached through ObjectRefs.instance and
 * ObjManager. Getters parse the displayed text back into numbers, and setters format numbers into
 * text and toggle badge objects. Several setters trigger others: TotalKeys sets MoreKeys, which
 * rereads power-plays, tickets and coins; each gift counter recomputes TotalGifts; and a TotalXp
 * above 1 increments Level, whose setter updates the shared locked rooms list and currentroomname.
 * Most getters use int.Parse on label text, so the matching setter must run first or the read
 * throws. Counters on the game reward menu hand their value to RewardAnimator instead of writing
 * it while that animator is in its Start state.
 */
using UnityEngine;
using System.Collections.Generic;
using TordeRex;
using FenlaDex;

public class ProfileManager
{
	/// <summary>
	/// Written only by the Level setter, and only when its guard passes. After the first-time sweep
	/// it holds the name at roomscardinfo index 0. Otherwise it holds the name at index Level-1,
	/// even when that room was already unlocked.
	/// </summary>
	public static string currentroomname = null;
	#region --------------------SCREENS-PROPERTIES--------------------
	/// <summary>
	/// Gets or sets the room title.
	/// </summary>
	/// <value>The room title.</value>
	public static string RoomTitle 
	{
		get 
		{ 
			return ObjectRefs.instance.carouselRefs.lbl_roomTitle.text; 
		}
		set 
		{ 
			ObjectRefs.instance.carouselRefs.lbl_roomTitle.text = value; 
		}
	}
	
	/// <summary>
	/// Gets or sets the puzzles collected.
	/// </summary>
	/// <value>The puzzles collected.</value>
	public static int PuzzleCollected 
	{
		get 
		{ 
			// State for the puzzle counts lives on PuzzleManager rather than in a label, so these
			// reads involve no text parsing.
			return PuzzleManager.instance.totalPuzzleCollected; 
		}
		set 
		{ 
			PuzzleManager.instance.totalPuzzleCollected = value;
			
		}
	}
	
	/// <summary>
	/// Gets or sets the puzzles completed.
	/// </summary>
	/// <value>The puzzles completed.</value>
	public static int PuzzleCompleted 
	{
		get 
		{ 
			return PuzzleManager.instance.completedPuzzles; 
		}
		set 
		{ 

			PuzzleManager.instance.completedPuzzles = value;
			// Any completed count from 1 through 5 marks both Collector and Collector_II as
			// completed, and does so on every such assignment. Zero, negatives and 6 or more mark
			// nothing. For example, setting 3 completes both, and setting 6 completes neither.
			if (value > 0 && value < 6) {
				TordeRex.AchievementManager.instance.SetAchievementAsCompleted (TordeRex.AchievementType.Collector);
				TordeRex.AchievementManager.instance.SetAchievementAsCompleted (TordeRex.AchievementType.Collector_II);
			}
		}
	}

	public static int Level
	{
		get 
		{ 
			// The level is the number shown in the main menu level label, so this throws if that
			// label does not hold an integer.
			return int.Parse (ObjectRefs.instance.mainMenuRefs.lbl_level.text); 
		}
		set 
		{ 
			// The label is written before the room bookkeeping, so the shown level changes even
			// when the guard below fails.
			ObjectRefs.instance.mainMenuRefs.lbl_level.text = value.ToString ();
			// The guard needs loaded room data, a level that is a valid 1-based position (greater
			// than 0 and less than roomcardinfo.Count) and at least one puzzle texture name. The
			// bounds are checked on LoadFile.instance.roomcardinfo, while the lookups below index
			// ObjManager.gameLogic.roomscardinfo.
			if (LoadFile.instance != null&& LoadFile.instance.roomcardinfo.Count>value && value>0 && PuzzleManager.instance.texNames.Count > 0) {
				string roomname = null;
				//on very first time, all rooms are still in the locked rooms list so simply remove all the rooms which are already unlocked
				if (ObjManager.LockedRoomsList.Count == 25) {
					// With exactly 25 names in the list, rooms at indices value-1 down to 0 are
					// removed. For example, value 4 removes the rooms at indices 3, 2, 1 and 0.
					// Names already absent are skipped by Remove, and roomname ends holding the
					// index-0 name.
					for (int i = value - 1; i >= 0; i--) {
						roomname = ObjManager.gameLogic.roomscardinfo [i].roomname;
						ObjManager.LockedRoomsList.Remove (roomname);
					}
				} else if (value > 0) {
					// Otherwise only the room for this level is looked at. For example, level 7
					// reads index 6.
					roomname = ObjManager.gameLogic.roomscardinfo [value - 1].roomname;
					
					// Only a room still in the locked list counts as newly unlocked. Assigning the
					// same level again finds it already removed and raises no flags.
					if (!string.IsNullOrEmpty (roomname) && ObjManager.LockedRoomsList.Contains (roomname)) {
						Defined.IsNewRoomUnlocked = true;
						ObjManager.LockedRoomsList.Remove (roomname);
						
						int lockedPiece = 0;
						foreach (string name in PuzzleManager.instance.texNames) {
							if (ObjManager.LockedRoomsList.Contains (name)) {
								lockedPiece ++;
							}
						}
						int jigsawPieceCollected = PuzzleManager.instance.texNames.Count - lockedPiece;
						// Recorded together with IsNewRoomUnlocked, and only when a room has
						// actually left the locked list.
						Defined.lastRoomUnlocked = roomname;
					}
				}
				currentroomname = roomname;
			} else {
				// When the guard fails (level 0, a level past the loaded rooms, or no data yet),
				// the whole locked list is emptied and currentroomname keeps its previous value.
				ObjManager.LockedRoomsList.Clear ();
			}
		}
	}
	/// <summary>
	/// Gets or sets the previous level.
	/// </summary>
	/// <value>The previous level.</value>
	public static int PreviousLevel
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_previousLevel.text); 
		}
		set 
		{ 
			ObjectRefs.instance.gameRewardMenuRefs.lbl_previousLevel.text = value.ToString ();
		}
	}

	/// <summary>
	/// Gets or sets the next level.
	/// </summary>
	/// <value>The next level.</value>
	public static int NextLevel
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_nextLevel.text); 
		}
		set 
		{ 
			ObjectRefs.instance.gameRewardMenuRefs.lbl_nextLevel.text = value.ToString ();
		}
	}
	
	#endregion
	
	/// <summary>
	/// Gets or sets the total online friends.
	/// </summary>
	/// <value>The total online friends.</value>
	public static int TotalOnlineFriends
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.friendsMenuRefs.lbl_notify.text); 
		}
		set 
		{ 
			ObjectRefs.instance.friendsMenuRefs.lbl_notify.text = value + string.Empty;
			// The badge hides only at exactly zero. Any other value, including a negative one,
			// shows it.
			if(value == 0)
			{
				ObjectRefs.instance.friendsMenuRefs.notify.SetActive(false);
			}
			else
			{
				ObjectRefs.instance.friendsMenuRefs.notify.SetActive(true);
			}
		}
	}
	
	#region --------------------GIFTS--------------------
	/// <summary>
	/// Gets or sets the total gift received.
	/// </summary>
	/// <value>The total gift received.</value>
	public static int TotalGiftsReceived
	{
		get 
		{ 
			// A hidden badge reads as 0 without parsing, whatever text its label still holds.
			return ObjectRefs.instance.giftMenuRefs.receivedNotify.activeSelf ? int.Parse (ObjectRefs.instance.giftMenuRefs.lbl_receivedNotify.text) : 0;
		}
		set 
		{ 
			ObjectRefs.instance.giftMenuRefs.lbl_receivedNotify.text = value + string.Empty;
			
			if(value == 0)
			{
				ObjectRefs.instance.giftMenuRefs.receivedNotify.SetActive(false);
			}
			else
			{
				ObjectRefs.instance.giftMenuRefs.receivedNotify.SetActive(true);
			}
			
			// Recomputes the main menu total from both gift getters after this badge's visibility
			// has been set. A zero here hides the badge, so it adds 0. For example, 2 received and
			// 3 requests give a TotalGifts of 5.
			TotalGifts = TotalGiftsReceived + TotalGiftRequests;
		}
	}
	
	/// <summary>
	/// Gets or sets the total gift request.
	/// </summary>
	/// <value>The total gift request.</value>
	public static int TotalGiftRequests
	{
		get 
		{ 
			return ObjectRefs.instance.giftMenuRefs.requestNotify.activeSelf ? int.Parse (ObjectRefs.instance.giftMenuRefs.lbl_requestNotify.text) : 0;
		}
		set 
		{ 
			ObjectRefs.instance.giftMenuRefs.lbl_requestNotify.text = value + string.Empty;
			
			if(value == 0)
			{
				ObjectRefs.instance.giftMenuRefs.requestNotify.SetActive(false);
			}
			else
			{
				ObjectRefs.instance.giftMenuRefs.requestNotify.SetActive(true);
			}
			
			// The same recomputation as for received gifts, so the two counters can be set in
			// either order and the total follows the last one.
			TotalGifts = TotalGiftsReceived + TotalGiftRequests;
		}
	}
	
	/// <summary>
	/// Gets or sets the total gifts.
	/// </summary>
	/// <value>The total gifts.</value>
	public static int TotalGifts
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.mainMenuRefs.lbl_giftsNotify.text); 
		}
		set 
		{ 
			ObjectRefs.instance.mainMenuRefs.lbl_giftsNotify.text = value + string.Empty;
			// The main menu gift badge shows for any non-zero total.
			if(value == 0)
			{
				ObjectRefs.instance.mainMenuRefs.giftsNotify.SetActive(false);
			}
			else
			{
				ObjectRefs.instance.mainMenuRefs.giftsNotify.SetActive(true);
			}
		}
	}
	#endregion
	
	#region --------------------ACHIEVEMENTS--------------------
	public static int UnCollectedAchievements
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.mainMenuRefs.lbl_achievementsNotify.text); 
		}
		set 
		{ 
			ObjectRefs.instance.mainMenuRefs.lbl_achievementsNotify.text = value + string.Empty;
			// The achievements badge follows the same rule: hidden at zero, shown otherwise.
			if(value == 0)
			{
				ObjectRefs.instance.mainMenuRefs.achievementsNotify.SetActive(false);
			}
			else
			{
				ObjectRefs.instance.mainMenuRefs.achievementsNotify.SetActive(true);
			}
		}
	}		
	#endregion
	
	public static float TotalXp
	{
		get 
		{ 
			return ObjectRefs.instance.mainMenuRefs.xpSlider.value; 
		}
		set 
		{ 
			// The slider holds a fraction of the current level. Any value above 1 raises Level by
			// one through its setter, which runs the room unlocking, and restarts the bar at 0,
			// dropping the overflow. For example, 1.3 gives the next level with an empty bar.
			// Exactly 1 stays at 1 without a level-up.
			if(value > 1)
			{
				// This reads the level label with int.Parse and writes it back, so the label must
				// already hold a number.
				Level ++;
				value = 0;
			}
			ObjectRefs.instance.mainMenuRefs.xpSlider.value = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the total coins.
	/// </summary>
	/// <value>The total coins.</value>
	public static int TotalCoins
	{
		get 
		{ 
			int x;
			// TryParse makes a blank or non-numeric coin label read as 0 instead of throwing.
			return int.TryParse(ObjectRefs.instance.mainMenuRefs.lbl_coins.text, out x) ? x : 0;
		}
		set 
		{			
			MyDebug.Log("Totalcoins=========="+value);
			ObjectRefs.instance.mainMenuRefs.lbl_coins.text = value.ToString ();
			// Coins are mirrored into the shop label so both screens agree.
			ObjectRefs.instance.shopMenuRefs.lbl_totalCoins.text = value.ToString ();
			
		}
	}
	
	/// <summary>
	/// Gets or sets the total keys.
	/// </summary>
	/// <value>The total keys.</value>
	public static int TotalKeys
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.mainMenuRefs.lbl_keys.text); 
		}
		set 
		{ 
			ObjectRefs.instance.mainMenuRefs.lbl_keys.text = value.ToString ();
			ObjectRefs.instance.shopMenuRefs.lbl_totalKeys.text = value.ToString ();	
			// Passing the same value through MoreKeys updates the reward-menu key labels and also
			// refreshes the shop's power-play, ticket and coin labels.
			MoreKeys = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the more keys.
	/// </summary>
	/// <value>The more keys.</value>
	public static int MoreKeys
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_moreKeys.text); 
		}
		set 
		{ 
			ObjectRefs.instance.gameRewardMenuRefs.lbl_moreKeys.text = value.ToString ();
			ObjectRefs.instance.gameRewardMenuRefs.lbl_keys_atbuyKeys.text = value.ToString ();
			
			ObjectRefs.instance.shopMenuRefs.lbl_totalKeys.text = value.ToString ();
			
			// These three lines reread values through their getters and rewrite the shop labels.
			// TotalPowerPlaysLeft and TotalTickets parse main menu labels with int.Parse, so those
			// labels must already hold numbers, while TotalCoins falls back to 0.
			ObjectRefs.instance.shopMenuRefs.lbl_powerupsLeft.text = TotalPowerPlaysLeft + string.Empty;
			ObjectRefs.instance.shopMenuRefs.lbl_totalTickets.text = TotalTickets + string.Empty;
			ObjectRefs.instance.shopMenuRefs.lbl_totalCoins.text = TotalCoins + string.Empty;
		}
	}
	
	/// <summary>
	/// Gets or sets the total tickets.
	/// </summary>
	/// <value>The total tickets.</value>
	public static int TotalTickets
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.mainMenuRefs.lbl_tickets.text); 
		}
		set 
		{ 
			ObjectRefs.instance.mainMenuRefs.lbl_tickets.text = value.ToString ();
			ObjectRefs.instance.shopMenuRefs.lbl_totalTickets.text = value.ToString ();	
		}
	}
	
	/// <summary>
	/// Gets or sets the total power plays left.
	/// </summary>
	/// <value>The total power plays left.</value>
	public static int TotalPowerPlaysLeft
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.mainMenuRefs.lbl_powerplays.text); 
		}
		set 
		{ 
			
			// The same count is written to the game screen, shop and main menu. The game screen
			// notify object shows only for a positive count.
			ObjectRefs.instance.gameScreenRefs.lbl_powerplayLeft.text = value.ToString ();
			
			ObjectRefs.instance.shopMenuRefs.lbl_powerupsLeft.text = value.ToString ();
			ObjectRefs.instance.mainMenuRefs.lbl_powerplays.text = value.ToString ();
			ObjectRefs.instance.gameScreenRefs.pwNotify.SetActive (value > 0 ? true : false);
			
			// While the tutorial is active the buy-power-ups flag is left untouched. Otherwise it
			// is set exactly when the count is zero or below.
			if(!TutorialManager.instance.isActive)
			{
				ObjManager.SetBuyPowerUps = (value > 0 ? false : true);
			}
			
		}
	}
	
	#region --------------------GAME_REWARDS--------------------
	/// <summary>
	/// Gets or sets the coins reward.
	/// </summary>
	/// <value>The coins reward.</value>
	public static int CoinsReward
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_coinReward.text); 
		}
		set 
		{ 
			
			// The reward label always updates. The running counter label updates only when
			// ObjAnimator is not in its Reward animation, so an animation in progress keeps
			// control of that counter.
			ObjectRefs.instance.gameRewardMenuRefs.lbl_coinReward.text = value.ToString ();
			if (ObjAnimator.animType != AnimType.Reward)
			{
				ObjectRefs.instance.gameRewardMenuRefs.lbl_coins.text = value.ToString ();
			}
			// Any reward assignment makes the bottom bar visible. It is never hidden here.
			if(!ObjectRefs.instance.gameRewardMenuRefs.bottomBar.activeSelf)
			{
				ObjectRefs.instance.gameRewardMenuRefs.bottomBar.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Gets or sets the tickets reward.
	/// </summary>
	/// <value>The tickets reward.</value>
	public static int TicketsReward
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_ticketReward.text); 
		}
		set 
		{ 
			
			// The ticket reward follows the same pattern as coins: the counter is skipped during
			// the Reward animation, and the bottom bar is forced visible.
			ObjectRefs.instance.gameRewardMenuRefs.lbl_ticketReward.text = value.ToString ();
			if (ObjAnimator.animType != AnimType.Reward)
			{
				ObjectRefs.instance.gameRewardMenuRefs.lbl_tickets.text = value.ToString ();
			}
			if(!ObjectRefs.instance.gameRewardMenuRefs.bottomBar.activeSelf)
			{
				ObjectRefs.instance.gameRewardMenuRefs.bottomBar.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Gets or sets the power up reward.
	/// </summary>
	/// <value>The power up reward.</value>
	public static int PowerUpReward
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_powerplayReward.text); 
		}
		set 
		{ 
			
			// The power-play reward follows the same pattern as coins and tickets.
			ObjectRefs.instance.gameRewardMenuRefs.lbl_powerplayReward.text = value.ToString ();
			if (ObjAnimator.animType != AnimType.Reward)
			{
				ObjectRefs.instance.gameRewardMenuRefs.lbl_powerplays.text = value.ToString ();
			}
			if(!ObjectRefs.instance.gameRewardMenuRefs.bottomBar.activeSelf)
			{
				ObjectRefs.instance.gameRewardMenuRefs.bottomBar.SetActive(true);
			}
		}
	}
	#endregion
	
	#region --------------------JIGSAW_COMPLETED_REWARDS--------------------
	public static int JigsawCompleteCoins
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.jigsawCompleteRefs.lbl_coins.text); 
		}
		set 
		{ 
			
			// The jigsaw-complete labels are plain numbers, so each getter here parses exactly
			// what its setter wrote.
			ObjectRefs.instance.jigsawCompleteRefs.lbl_coins.text = value.ToString ();
		}
	}
	
	public static int JigsawCompleteTickets
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.jigsawCompleteRefs.lbl_ticket.text); 
		}
		set 
		{ 
			
			ObjectRefs.instance.jigsawCompleteRefs.lbl_ticket.text = value.ToString ();
		}
	}
	
	public static int JigsawCompletePowerplays
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.jigsawCompleteRefs.lbl_powerplay.text); 
		}
		set 
		{ 
			
			ObjectRefs.instance.jigsawCompleteRefs.lbl_powerplay.text = value.ToString ();
			
		}
	}
	#endregion
	
	public static int JigsawPiecesCollected
	{
		get 
		{ 
			// The getter keeps only the part before "/" in text such as "4/9".
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_jigsaw.text.Split (new char[]{'/'}) [0]); 
		}
		set 
		{ 
			
			// The denominator is fixed at 9 whatever the value. For example, 4 shows "4/9".
			ObjectRefs.instance.gameRewardMenuRefs.lbl_jigsaw.text = value + "/9";
		}
	}
	
	#region --------------------LEVEL_UP_REWARD--------------------
	/// <summary>
	/// Gets or sets the level up coins.
	/// </summary>
	/// <value>The level up coins.</value>
	public static int LevelUpCoins
	{
		get 
		{ 
			// Level-up labels carry a leading "x", as in "x25". The getter drops that first
			// character before parsing, and the other two level-up getters do the same.
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_levelUpCoins.text.Substring (1)); 
		}
		set 
		{ 
			ObjectRefs.instance.gameRewardMenuRefs.lbl_levelUpCoins.text = "x" + value.ToString ();
		}
	}
	
	/// <summary>
	/// Gets or sets the level up scratches.
	/// </summary>
	/// <value>The level up scratches.</value>
	public static int LevelUpScratches
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_levelUpScratches.text.Substring (1)); 
		}
		set 
		{ 
			ObjectRefs.instance.gameRewardMenuRefs.lbl_levelUpScratches.text = "x" + value.ToString ();
		}
	}
	
	/// <summary>
	/// Gets or sets the level up tickets.
	/// </summary>
	/// <value>The level up tickets.</value>
	public static int LevelUpTickets
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_levelUpTickets.text.Substring (1)); 
		}
		set 
		{ 
			ObjectRefs.instance.gameRewardMenuRefs.lbl_levelUpTickets.text = "x" + value.ToString ();
		}
	}
	#endregion
	
	#region --------------------IN_ROOM--------------------
	/// <summary>
	/// Gets or sets the player in room.
	/// </summary>
	/// <value>The player in room.</value>
	public static int PlayerInRoom
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.carouselRefs.lbl_player.text); 
		}
		set 
		{ 
			ObjectRefs.instance.carouselRefs.lbl_player.text = value.ToString ();
		}
	}
	
	/// <summary>
	/// Gets or sets the player rank in room.
	/// </summary>
	/// <value>The player rank in room.</value>
	public static int PlayerRankInRoom
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.carouselRefs.lbl_rank.text); 
		}
		set 
		{ 
			// Writing a rank also reveals the carousel rank label and hides its loading indicator.
			// This goes through ObjManager.CarouselRefs rather than ObjectRefs.
			ObjectRefs.instance.carouselRefs.lbl_rank.text = value.ToString ();
			ObjManager.CarouselRefs.lbl_rank.gameObject.SetActive (true);
			ObjManager.CarouselRefs.loading.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Gets or sets the puzzles collected in room.
	/// </summary>
	/// <value>The puzzles collected in room.</value>
	public static int JigsawCollectedInRoom
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.carouselRefs.lbl_jigsaw.text.Split (new char[]{'/'}) [0]); 
		}
		set 
		{ 
			// The same "n/9" format as JigsawPiecesCollected, parsed the same way by the getter.
			ObjectRefs.instance.carouselRefs.lbl_jigsaw.text = value + "/9";
		}
	}
	#endregion
	
	#region --------------------GAME_SCREEN--------------------
	public static string RewardPuzzleName
	{
		get 
		{ 
			return ObjectRefs.instance.gameRewardMenuRefs.lbl_puzzleName.text; 
		}
		set 
		{ 
			ObjectRefs.instance.gameRewardMenuRefs.lbl_puzzleName.text = value;
		}
	}
	#endregion
	
	/////////////////// Tournament
	/// <summary>
	/// Gets or sets the tournament total score.
	/// </summary>
	/// <value>The tournament total score.</value>
	public static int TournamentTotalScore
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.tournamentMenuRefs.TotalScore.text); 
		}
		set 
		{ 
			
			// The score is mirrored to the tournament menu and leaderboard. The getter reads only
			// the menu label.
			ObjectRefs.instance.tournamentMenuRefs.TotalScore.text = value.ToString ();
			ObjectRefs.instance.tournamentLeaderboardRefs.TotalScore.text = value.ToString ();
		}
	}
	
	/// <summary>
	/// Gets or sets the remaining time of tournament.
	/// </summary>
	/// <value>The tournament time left.</value>
	public static int TournamentRemainingTime
	{
		get 
		{ 
			// The first time-left label is turned back into seconds. The text is split on runs of
			// non-digits, the non-empty numbers are counted, and each number is weighted by its
			// position from the end: with four numbers the first is days, with three it is hours,
			// and so on. For example, "02d : 03h : 04m : 05s" gives 2*86400 + 3*3600 + 4*60 + 5 =
			// 183845.
			int seconds = 0;
			string str = ObjectRefs.instance.tournamentMenuRefs.lbl_TimeLeft [0].text;
			string[] array1 = System.Text.RegularExpressions.Regex.Split (str, "\\D+");
			int length = System.Array.FindAll (array1, t => t != string.Empty).Length;
			foreach (string s in array1) {
				if (!string.IsNullOrEmpty (s)) {
					switch (length) {
					case(4):
						seconds += int.Parse (s) * 24 * 3600;
						break;
					case(3):
						seconds += int.Parse (s) * 3600;
						break;
					case(2):
						seconds += int.Parse (s) * 60;
						break;
					case(1):
						seconds += int.Parse (s);
						break;
					}
				}
				// The count drops for every split entry, empty ones included. The setter's formats
				// all start with a digit, so the only empty entry is the trailing one after the
				// unit letters, and it comes after all the numbers.
				length--;
			}
			
			return seconds;
		}
		set 
		{
			// Splits total seconds into units. For example, 90061 gives 1 day, 1 hour, 1 minute
			// and 1 second.
			int days = value / (24 * 3600);
			int hours = (value % (24 * 3600)) / 3600;
			// The value is reduced to less than one day before minutes and seconds are taken, so
			// days never carry into them.
			value = value % (24 * 3600);
            int minutes = (value % 3600) / 60;
            int seconds = value % 60;
		
			// The largest non-zero unit picks the format. For example, 3725 shows "01h : 02m :
			// 05s", and 125 shows "02min : 05sec". Every label in lbl_TimeLeft receives the same
			// text.
			if (days > 0) {
				foreach (UILabel label in ObjectRefs.instance.tournamentMenuRefs.lbl_TimeLeft) {
					label.text = (days < 10 ? "0" : string.Empty) + days + "d : " + (hours < 10 ? "0" : string.Empty) + hours + "h : " + (minutes < 10 ? "0" : string.Empty) + minutes + "m : " + (seconds < 10 ? "0" : string.Empty) + seconds + "s";
				}
			} else if (hours > 0) {
				foreach (UILabel label in ObjectRefs.instance.tournamentMenuRefs.lbl_TimeLeft) {
					label.text = (hours < 10 ? "0" : string.Empty) + hours + "h : " + (minutes < 10 ? "0" : string.Empty) + minutes + "m : " + (seconds < 10 ? "0" : string.Empty) + seconds + "s";
				}
			} else if (minutes > 0) {
				foreach (UILabel label in ObjectRefs.instance.tournamentMenuRefs.lbl_TimeLeft) {
					label.text = (minutes < 10 ? "0" : string.Empty) + minutes + "min : " + (seconds < 10 ? "0" : string.Empty) + seconds + "sec";
				}
			} else if (seconds > 0) {
				foreach (UILabel label in ObjectRefs.instance.tournamentMenuRefs.lbl_TimeLeft) {
					label.text = (seconds < 10 ? "0" : string.Empty) + seconds + " Seconds";
				}
			} else {
				// At zero this shows "00d : 00h : 00m : 00s", which the getter reads back as 0.
				foreach (UILabel label in ObjectRefs.instance.tournamentMenuRefs.lbl_TimeLeft) {
					label.text = "0" + days + "d : " + (hours < 10 ? "0" : string.Empty) + hours + "h : " + (minutes < 10 ? "0" : string.Empty) + minutes + "m : " + (seconds < 10 ? "0" : string.Empty) + seconds + "s";
				}
			}		
		}
	}
	/// <summary>
	/// Gets or sets the bonus remaining time in mini games.
	/// </summary>
	/// <value>The DailyBonus time left.</value>
	public static int DailyBonusRemainingTime
	{
		get 
		{ 
			// This uses the same digit-run parsing as TournamentRemainingTime, applied to the
			// mini-games daily bonus label.
			int seconds = 0;
			string str = ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTime.text;
			string[] array1 = System.Text.RegularExpressions.Regex.Split (str, "\\D+");
			int length = System.Array.FindAll (array1, t => t != string.Empty).Length;
			foreach (string s in array1) {
				if (!string.IsNullOrEmpty (s)) {
					switch (length) {
					case(4):
						seconds += int.Parse (s) * 24 * 3600;
						break;
					case(3):
						seconds += int.Parse (s) * 3600;
						break;
					case(2):
						seconds += int.Parse (s) * 60;
						break;
					case(1):
						seconds += int.Parse (s);
						break;
					}
				}
				length--;
			}
			
			return seconds;
		}
		set 
		{
			// This uses the same unit split and format choice as TournamentRemainingTime. The main
			// menu label is formatted first and then copied to the mini-games label.
			int days = value / (24 * 3600);
			int hours = (value % (24 * 3600)) / 3600;
			value = value % (24 * 3600);
            int minutes = (value % 3600) / 60;
            int seconds = value % 60;
			if (days > 0) {
				ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTimeAtMainMenu.text = (days < 10 ? "0" : string.Empty) + days + "d : " + (hours < 10 ? "0" : string.Empty) + hours + "h : " + (minutes < 10 ? "0" : string.Empty) + minutes + "m : " + (seconds < 10 ? "0" : string.Empty) + seconds + "s";
				ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTime.text = ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTime.text = ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTimeAtMainMenu.text;
			} else if (hours > 0) {
				ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTimeAtMainMenu.text = (hours < 10 ? "0" : string.Empty) + hours + "h : " + (minutes < 10 ? "0" : string.Empty) + minutes + "m : " + (seconds < 10 ? "0" : string.Empty) + seconds + "s";
			ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTime.text = ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTime.text = ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTimeAtMainMenu.text;
			
			} else if (minutes > 0) {
				ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTimeAtMainMenu.text = (minutes < 10 ? "0" : string.Empty) + minutes + "min : " + (seconds < 10 ? "0" : string.Empty) + seconds + "sec";
				ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTime.text = ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTime.text = ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTimeAtMainMenu.text;
				
			} else if (seconds > 0) {
				ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTimeAtMainMenu.text = (seconds < 10 ? "0" : string.Empty) + seconds + " Seconds";
				ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTime.text =	ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTimeAtMainMenu.text;
			} else {
				// At zero both labels show a placeholder with no digits, so the getter finds no
				// numbers and returns 0.
				ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTimeAtMainMenu.text = "-- : -- : --";
				ObjectRefs.instance.miniGamesRefs.Label_DailyBonusTime.text = "-- : -- : --";
			}		
		}
	}
	
	/// <summary>
	/// Gets or sets the tournament rank.
	/// </summary>
	/// <value>The tournament rank.</value>
	public static int TournamentRank
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.tournamentMenuRefs.UserRank.text); 
		}
		set 
		{ 
			// The rank is written to both menus before the checks below, which parse the
			// leaderboard copy just written.
			ObjectRefs.instance.tournamentMenuRefs.UserRank.text = value.ToString ();
			ObjectRefs.instance.tournamentLeaderboardRefs.UserRank.text = value.ToString ();
			// Rank 0 shows the play tab and hides the profile tab. Any other rank does the
			// reverse.
			if(value==0)
			{
				ObjectRefs.instance.tournamentLeaderboardRefs.profileTab.SetActive(false);
				ObjectRefs.instance.tournamentLeaderboardRefs.playTab.SetActive(true);
			}
			else
			{
				ObjectRefs.instance.tournamentLeaderboardRefs.profileTab.SetActive(true);
				ObjectRefs.instance.tournamentLeaderboardRefs.playTab.SetActive(false);

				// Ranks 1 to 3 show a cup sprite and blank the leaderboard number. Afterwards only
				// the tournament menu label still holds the rank, and that is the label the getter
				// reads. Other ranks keep the number beside the MS_BTN_rank sprite.
				if(int.Parse(ObjectRefs.instance.tournamentLeaderboardRefs.UserRank.text)==1)
				{
					ObjectRefs.instance.tournamentLeaderboardRefs.UserRankSprite.spriteName = "Cup_Gold";
					ObjectRefs.instance.tournamentLeaderboardRefs.UserRank.text = string.Empty;
				}
				else if(int.Parse(ObjectRefs.instance.tournamentLeaderboardRefs.UserRank.text)==2)
				{
					ObjectRefs.instance.tournamentLeaderboardRefs.UserRankSprite.spriteName = "Cup_Silver";
					ObjectRefs.instance.tournamentLeaderboardRefs.UserRank.text = string.Empty;
				}
				else if(int.Parse(ObjectRefs.instance.tournamentLeaderboardRefs.UserRank.text)==3)
				{
					ObjectRefs.instance.tournamentLeaderboardRefs.UserRankSprite.spriteName = "Cup_Bronze";
					ObjectRefs.instance.tournamentLeaderboardRefs.UserRank.text = string.Empty;
				}
				else
				{
					ObjectRefs.instance.tournamentLeaderboardRefs.UserRankSprite.spriteName = "MS_BTN_rank";
				}
			}
		}
	}
	
	/// <summary>
	/// Gets or sets the card 1 freeze time.
	/// </summary>
	/// <value>The card1 freeze time.</value>
	public static int Card1FreezeTime
	{
		get 
		{ 
			UILabel[] lblArr = null;
			// Speed_Bingo reads the 3x3 label array and other themes read the 5x5Tab array. Card 1
			// uses element 0, and text such as "01:30" parses to 90 seconds.
			if(ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime3x3;
			}
			else
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime5x5Tab;
			}
			string[] str = lblArr [0].text.Split (new char[]{ ':' });
			return int.Parse (str [0]) * 60 + int.Parse (str [1]);
		}
		set 
		{ 
			int m = 0;
			int s = 0;
			// For example, 125 gives m 2 and s 5, shown as "02:05". Below 60 the minutes stay 0.
			// Minutes of 100 or more print unpadded, so 6000 shows "100:00".
			if (value >= 60) {
				m = value / 60;
				s = value % 60;
			} else {
				s = value;
			}
			
			string mm = m.ToString ();
			string ss = s.ToString ();
			if (m < 10) {
				mm = "0" + mm;
			}
			if (s < 10) {
				ss = "0" + ss;
			}
			UILabel[] lblArr = null;
			if(ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime3x3;
			}
			else
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime5x5Tab;
			}
			// The theme is checked again on write. If the theme changes between a set and a get,
			// the two use different label arrays.
			lblArr [0].text = mm + ":" + ss;
		}
	}
	/// <summary>
	/// Gets or sets the card 2 freeze time.
	/// </summary>
	/// <value>The Card2FreezeTime.</value>
	public static int Card2FreezeTime
	{
		get 
		{ 
			UILabel[] lblArr = null;
			if(ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime3x3;
			}
			else
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime5x5Tab;
			}
			// Card 2 repeats the Card 1 logic, using element 1 of the chosen array.
			string[] str = lblArr [1].text.Split (new char[]{ ':' });
			return int.Parse (str [0]) * 60 + int.Parse (str [1]);
		}
		set 
		{ 
			int m = 0;
			int s = 0;
			if (value >= 60) {
				m = value / 60;
				s = value % 60;
			} else {
				s = value;
			}
			
			string mm = m.ToString ();
			string ss = s.ToString ();
			if (m < 10) {
				mm = "0" + mm;
			}
			if (s < 10) {
				ss = "0" + ss;
			}
			UILabel[] lblArr = null;
			if(ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime3x3;
			}
			else
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime5x5Tab;
			}
			// The same mm:ss formatting as Card 1, written to element 1.
			lblArr [1].text = mm + ":" + ss;
		}
	}
	/// <summary>
	/// Gets or sets the Card 3 freeze time.
	/// </summary>
	/// <value>The Card 3 freeze time.</value>
	public static int Card3FreezeTime
	{
		get 
		{ 
			UILabel[] lblArr = null;
			if(ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime3x3;
			}
			else
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime5x5Tab;
			}
			// Card 3 uses element 2 of the theme's label array.
			string[] str = lblArr [2].text.Split (new char[]{ ':' });
			return int.Parse (str [0]) * 60 + int.Parse (str [1]);
		}
		set 
		{ 
			int m = 0;
			int s = 0;
			if (value >= 60) {
				m = value / 60;
				s = value % 60;
			} else {
				s = value;
			}
			
			string mm = m.ToString ();
			string ss = s.ToString ();
			if (m < 10) {
				mm = "0" + mm;
			}
			if (s < 10) {
				ss = "0" + ss;
			}
			UILabel[] lblArr = null;
			if(ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime3x3;
			}
			else
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime5x5Tab;
			}
			lblArr [2].text = mm + ":" + ss;
		}
	}
	
	/// <summary>
	/// Gets or sets the card 4 freeze time.
	/// </summary>
	/// <value>The card 4 freeze time.</value>
	public static int Card4FreezeTime
	{
		get 
		{ 
			UILabel[] lblArr = null;
			if(ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime3x3;
			}
			else
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime5x5Tab;
			}
			// Card 4 uses element 3, so each freeze-time array needs at least four labels.
			string[] str = lblArr [3].text.Split (new char[]{ ':' });
			return int.Parse (str [0]) * 60 + int.Parse (str [1]);
		}
		set 
		{ 
			int m = 0;
			int s = 0;
			if (value >= 60) {
				m = value / 60;
				s = value % 60;
			} else {
				s = value;
			}
			
			string mm = m.ToString ();
			string ss = s.ToString ();
			if (m < 10) {
				mm = "0" + mm;
			}
			if (s < 10) {
				ss = "0" + ss;
			}
			UILabel[] lblArr = null;
			if(ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime3x3;
			}
			else
			{
				lblArr = ObjectRefs.instance.gameScreenRefs.lbl_FreezeTime5x5Tab;
			}
			lblArr [3].text = mm + ":" + ss;
		}
	}

	/// <summary>
	/// Gets or sets the coin in game.
	/// </summary>
	/// <value>The coin in game screen.</value>
	public static int CoinInGame
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_coins.text); 
		}
		set 
		{ 
			// While the reward animation is in its Start state, the label and value go to
			// SetLabelsToUpdate instead of being written, and the text changes only through the
			// animator. In any other state the text is set immediately. The other in-game counters
			// below follow this pattern.
			if (RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.Start) {
				RewardAnimator.instance.SetLabelsToUpdate (ObjectRefs.instance.gameRewardMenuRefs.lbl_coins, 0, value);
			} else {
				ObjectRefs.instance.gameRewardMenuRefs.lbl_coins.text = value.ToString ();
			}
		}
	}
	
	/// <summary>
	/// Gets or sets the power ups in game.
	/// </summary>
	/// <value>The power ups in game screen.</value>
	public static int PowerUpsInGame
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_powerplays.text); 
		}
		set 
		{ 
			if (RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.Start) {
				RewardAnimator.instance.SetLabelsToUpdate (ObjectRefs.instance.gameRewardMenuRefs.lbl_powerplays, 0, value);
			} else {
				ObjectRefs.instance.gameRewardMenuRefs.lbl_powerplays.text = value.ToString ();
			}
		}
	}
	
	/// <summary>
	/// Gets or sets the ticket in game.
	/// </summary>
	/// <value>The ticket in game screen.</value>
	public static int TicketInGame
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_tickets.text); 
		}
		set 
		{ 
			if (RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.Start) {
				RewardAnimator.instance.SetLabelsToUpdate (ObjectRefs.instance.gameRewardMenuRefs.lbl_tickets, 0, value);
			} else {
				ObjectRefs.instance.gameRewardMenuRefs.lbl_tickets.text = value.ToString ();
			}
		}
	}
	
	/// <summary>
	/// Gets or sets the experience in game.
	/// </summary>
	/// <value>The experience in game screen.</value>
	public static int XpInGame
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_xp.text); 
		}
		set 
		{ 
			if (RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.Start) {
				RewardAnimator.instance.SetLabelsToUpdate (ObjectRefs.instance.gameRewardMenuRefs.lbl_xp, 0, value);
			} else {
				ObjectRefs.instance.gameRewardMenuRefs.lbl_xp.text = value.ToString ();
			}
		}
	}
	
	/// <summary>
	/// Gets or sets the chests in game.
	/// </summary>
	/// <value>The chests in game screen.</value>
	public static int ChestsInGame
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_chest.text); 
		}
		set 
		{ 
			if (RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.Start) {
				RewardAnimator.instance.SetLabelsToUpdate (ObjectRefs.instance.gameRewardMenuRefs.lbl_chest, 0, value);
			} else {
				ObjectRefs.instance.gameRewardMenuRefs.lbl_chest.text = value.ToString ();
			}
			// The open-keys and mystery-box labels update immediately, even during the animation.
			// For example, 5 shows "5keys" and "x5".
			ObjectRefs.instance.gameRewardMenuRefs.lbl_openKeys.text = value + "keys";
			ObjectRefs.instance.gameRewardMenuRefs.lbl_mysteryBox.text = "x" + value;
		}
	}
	
	/// <summary>
	/// Gets or sets the keys in game.
	/// </summary>
	/// <value>The keys in game screen.</value>
	public static int KeysInGame
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameRewardMenuRefs.lbl_keys.text); 
		}
		set 
		{ 
			if (RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.Start) {
				RewardAnimator.instance.SetLabelsToUpdate (ObjectRefs.instance.gameRewardMenuRefs.lbl_keys, 0, value);
			} else {
				ObjectRefs.instance.gameRewardMenuRefs.lbl_keys.text = value.ToString ();
			}
		}
	}
	
	/// <summary>
	/// Gets or sets the card2 unlock level.
	/// </summary>
	/// <value>The Card 2 unlock level.</value>
	public static int Card2UnlockLevel
	{
		get 
		{ 
			// Unlock levels exist only for cardList elements 1 to 3, so the first card has no
			// unlock label here.
			return int.Parse (ObjectRefs.instance.buyCardsMenuRefs.cardList [1].lbl_UnlockLevel.text);
		}
		set 
		{ 
			
			ObjectRefs.instance.buyCardsMenuRefs.cardList [1].lbl_UnlockLevel.text = value.ToString ();
		}
	}
	/// <summary>
	/// Gets or sets the card 3 unlock level.
	/// </summary>
	/// <value>The card 3 unlock level.</value>
	public static int Card3UnlockLevel
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.buyCardsMenuRefs.cardList [2].lbl_UnlockLevel.text);
		}
		set 
		{ 
			
			ObjectRefs.instance.buyCardsMenuRefs.cardList [2].lbl_UnlockLevel.text = value.ToString ();
		}
	}
	
	/// <summary>
	/// Gets or sets the Card 4 unlock level.
	/// </summary>
	/// <value>The Card 4 unlock level.</value>
	public static int Card4UnlockLevel
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.buyCardsMenuRefs.cardList [3].lbl_UnlockLevel.text);
		}
		set 
		{ 
			
			ObjectRefs.instance.buyCardsMenuRefs.cardList [3].lbl_UnlockLevel.text = value.ToString ();
		}
	}
	
	/// <summary>
	/// Gets or sets the level of the room.
	/// </summary>
	/// <value>The level of the Room.</value>
	public static int RoomUnlockLevel
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.carouselRefs.lbl_unlockLevel.text);
		}
		set 
		{ 					
			ObjectRefs.instance.carouselRefs.lbl_unlockLevel.text = value.ToString ();
		}
	}
	/// <summary>
	/// Gets or sets the score of all four rounds.
	/// </summary>
	/// <value>The score of  the tournament rounds.</value>
	public static List<int> TournamentRoundScore
	{
		get 
		{
			List<int> list = new List<int>();
			foreach(ObjectRefs.TournamentRound item in ObjManager.TournamentRounds)
			{
				// Takes the text after the first ':' in "Score : 12". int.Parse allows the
				// surrounding spaces.
				list.Add(int.Parse(item.lbl_Score.text.Split(':')[1]));
			}
			return list; 
		}
		set 
		{
			// Values are assigned to the rounds in order. The list needs at least as many entries
			// as ObjManager.TournamentRounds, or indexing throws, and extra entries are ignored.
			int num = 0;
			foreach(ObjectRefs.TournamentRound item in ObjManager.TournamentRounds)
			{
				item.lbl_Score.text = "Score : " + value[num];
				num = num + 1;
			}
		}
	}
	/// <summary>
	/// Gets or sets the player id.
	/// </summary>
	/// <value>The Player Id.</value>
	public static string PlayerId
	{
		get 
		{ 
			// Skips the 13-character "Player Id : #" prefix that the setter writes, so the getter
			// returns exactly the id that was set.
			return ObjectRefs.instance.profileMenuRefs.lbl_uniqueId.text.Substring(13);
		}
		set 
		{ 
			ObjectRefs.instance.profileMenuRefs.lbl_uniqueId.text = "Player Id : #" + value;
		}
	}
	/// <summary>
	/// Gets or sets the Number of bingos left.
	/// </summary>
	/// <value>The Number of bingos left.</value>
	public static int BingoLeft
	{
		get 
		{ 
			// Reads the number before the first space in text such as "3 Bingos Left".
			return int.Parse (ObjectRefs.instance.buyCardsMenuRefs.lbl_bingosLeft.text.Split (new char[]{' '}) [0]);
		}
		set 
		{ 
			string str = null;
			// The singular wording is used only at exactly 1. The two game-screen labels get the
			// bare number.
			if(value == 1)
			{
				str = " Bingo Left";
			}
			else
			{
				str = " Bingos Left";
			}
			ObjectRefs.instance.buyCardsMenuRefs.lbl_bingosLeft.text = value.ToString()+str;
			ObjectRefs.instance.gameScreenRefs.lbl_bingosLeft[0].text = value.ToString();
			ObjectRefs.instance.gameScreenRefs.lbl_bingosLeft[1].text = value.ToString();
			
			// The voice-over plays every time the count is set to Defined.FewBingoLimit while a
			// game is active, not just the first time.
			if(value == Defined.FewBingoLimit && Defined.IsCurrentGameActive)
			{
				AudioManager.instance.PlayVoiceOvers(VoiceOverType.LastFewBingos);
			}
		}
	}
	/// <summary>
	/// Gets or sets the Number of bingo balls left.
	/// </summary>
	/// <value>The Number of bingo balls left.</value>
	public static int BingoBalls
	{
		get 
		{ 
			// Only the first character is parsed, so a count of 10 or more reads back as its first
			// digit.
			return int.Parse (ObjectRefs.instance.buyCardsMenuRefs.lbl_BingoBalls.text.Substring(0,1));
		}
		set 
		{ 
			// Values under 5 show 5 minus the value. For example, 3 shows "2 Bingo Balls", 4 shows
			// "1 Bingo Ball", and a read then returns 2 or 1. A value of 5 or more leaves the
			// label as it was and raises the BingosLeftInGame wait message instead.
			if(value < 5)
			{
				value = 5 - value;
				string str = null;

				if(value == 1)
				{
					str = " Bingo Ball";
				}
				else
				{
					str = " Bingo Balls";
				}
				ObjectRefs.instance.buyCardsMenuRefs.lbl_BingoBalls.text = value.ToString()+str;
			}
			else
			{
				MyDebug.Log("<<<<<<<<<<<<<<<..........Bingo Ball elapsed to join the Current Game......>>>>>>>>>>");
				ObjManager.ShowWaitMessage = WaitMessageType.BingosLeftInGame;
			}
		}
	}
	/// <summary>
	/// Gets or sets the remaining time b4 game ends.
	/// </summary>
	/// <value>The Remaining time b4 game ends.</value>
	public static int TimeLeftB4GameEnds
	{
		get 
		{ 
			string[] str = ObjectRefs.instance.gameScreenRefs.lbl_timeLeft[0].text.Split (new char[]{ ':' });
			// Parses "mm:ss" into seconds. For example, "02:05" gives 125.
			return int.Parse (str [0]) * 60 + int.Parse (str [1]);
		}
		set 
		{
			int m = 0;
			int s = 0;
			if (value >= 60) {
				m = value / 60;
				s = value % 60;
			} else {
				s = value;
			}
			
			string mm = m.ToString ();
			string ss = s.ToString ();
			if (m < 10) {
				mm = "0" + mm;
			}
			if (s < 10) {
				ss = "0" + ss;
			}
			// Uses the same mm:ss formatting as the freeze timers, written to both game-screen
			// time labels.
			ObjectRefs.instance.gameScreenRefs.lbl_timeLeft[0].text = mm + ":" + ss;
			ObjectRefs.instance.gameScreenRefs.lbl_timeLeft[1].text = mm + ":" + ss;
		}
	}
	/// <summary>
	/// Gets or sets the wait time left.
	/// </summary>
	/// <value>The wait time left.</value>
	public static int WaitTimeLeft
	{
		get 
		{ 
			// The getter reads the number before the space. The setter uses " Second" only for
			// exactly 1.
			return int.Parse (ObjectRefs.instance.buyCardsMenuRefs.lbl_timeLeft.text.Split (new char[]{' '}) [0]);
		}
		set 
		{ 
			string str = null;
			if(value == 1)
			{
				str = " Second";
			}
			else
			{
				str = " Seconds";
			}
			ObjectRefs.instance.buyCardsMenuRefs.lbl_timeLeft.text = value.ToString()+str;
		}
	}
	/// <summary>
	/// Gets or sets the total achievements completed.
	/// </summary>
	/// <value>The total achievements completed.</value>
	public static int TotalAchievementsCompleted
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.achievementMenuRefs.lbl_totalProgress.text.Split (new char[]{'/'}) [0]);
		}
		set 
		{ 
			
			// The denominator is the number of entries in AchievementSpriteNameArray. The getter
			// returns the part before "/".
			ObjectRefs.instance.achievementMenuRefs.lbl_totalProgress.text = value + "/" + TordeRex.AchievementManager.AchievementSpriteNameArray.Length ;
		}
	}
	/// <summary>
	/// Gets or sets the number of players in game right now.
	/// </summary>
	/// <value>The Number of players.</value>
	public static int TotalPlayers
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameScreenRefs.lbl_players[0].text);
		}
		set 
		{ 
			// Both player-count labels are kept equal. The getter reads the first.
			ObjectRefs.instance.gameScreenRefs.lbl_players[0].text = value.ToString();
			ObjectRefs.instance.gameScreenRefs.lbl_players[1].text = value.ToString();
		}
	}
	/// <summary>
	/// Gets or sets the total number of cards left.
	/// </summary>
	/// <value>The Total number of cards left .</value>
	public static int TotalCardsLeft
	{
		get 
		{ 
			return int.Parse (ObjectRefs.instance.gameScreenRefs.lbl_Tickets[0].text);
		}
		set 
		{ 
			// The two card-count labels are mirrored the same way.
			ObjectRefs.instance.gameScreenRefs.lbl_Tickets[0].text = value.ToString();
			ObjectRefs.instance.gameScreenRefs.lbl_Tickets[1].text = value.ToString();
		}
	}
	/// <summary>
	/// Gets or sets the cost of the card1.
	/// </summary>
	/// <value>The Card1 cost.</value>
	public static int Card1Cost
	{
		get 
		{ 
			int x;
			// A zero cost is shown as "Free". TryParse turns that word back into 0, so zero
			// survives a write and read, and any other non-number also reads as 0.
			return int.TryParse(ObjectRefs.instance.buyCardsMenuRefs.cardList[0].lbl_cost.text, out x) ? x : 0;
			
		}
		set 
		{ 
			if (value == 0) {
				ObjectRefs.instance.buyCardsMenuRefs.cardList [0].lbl_cost.text = "Free";
			} else {
				ObjectRefs.instance.buyCardsMenuRefs.cardList [0].lbl_cost.text = value.ToString ();
			}
		}
	}

	/// <summary>
	/// Gets or sets the cost of the card2.
	/// </summary>
	/// <value>The Card2 cost.</value>
	public static int Card2Cost
	{
		get 
		{ 
			int x;
			return int.TryParse(ObjectRefs.instance.buyCardsMenuRefs.cardList[1].lbl_cost.text, out x) ? x : 0;
		}
		set 
		{ 
			if (value == 0) {
				ObjectRefs.instance.buyCardsMenuRefs.cardList [1].lbl_cost.text = "Free";
			} else {
				ObjectRefs.instance.buyCardsMenuRefs.cardList [1].lbl_cost.text = value.ToString ();
			}
		}
	}
	/// <summary>
	/// Gets or sets the cost of the card3.
	/// </summary>
	/// <value>The Card3 cost.</value>
	public static int Card3Cost
	{
		get 
		{ 
			int x;
			return int.TryParse(ObjectRefs.instance.buyCardsMenuRefs.cardList[2].lbl_cost.text, out x) ? x : 0;
		}
		set 
		{ 
			if (value == 0) {
				ObjectRefs.instance.buyCardsMenuRefs.cardList [2].lbl_cost.text = "Free";
			} else {
				ObjectRefs.instance.buyCardsMenuRefs.cardList [2].lbl_cost.text = value.ToString ();
			}
		}
	}
	/// <summary>
	/// Gets or sets the cost of the card4.
	/// </summary>
	/// <value>The Card4 cost.</value>
	public static int Card4Cost
	{
		get 
		{ 
			int x;
			return int.TryParse(ObjectRefs.instance.buyCardsMenuRefs.cardList[3].lbl_cost.text, out x) ? x : 0;
		}
		set 
		{ 
			if (value == 0) {
				ObjectRefs.instance.buyCardsMenuRefs.cardList [3].lbl_cost.text = "Free";
			} else {
				ObjectRefs.instance.buyCardsMenuRefs.cardList [3].lbl_cost.text = value.ToString ();
			}
		}
	}
	
	public static ProfileStats SetProfileMenu
	{
		set
		{
			// The texture-name count gives the denominator for both the puzzle label and the
			// puzzle slider.
			int totalPuzzles = PuzzleManager.instance.texNames.Count;
			ObjManager.ProfileMenuRefs.profilePicture.mainTexture = value.image;
			ObjManager.ProfileMenuRefs.lbl_bingoMade.text = value.bingoMade + string.Empty;
			ObjManager.ProfileMenuRefs.lbl_cardsUsed.text = value.cardsUsed + string.Empty;
			ObjManager.ProfileMenuRefs.lbl_totalCoins.text = value.coins + string.Empty;
			ObjManager.ProfileMenuRefs.lbl_DaubsMade.text = value.daubsMade + string.Empty;
			ObjManager.ProfileMenuRefs.lbl_totalpuzzles.text = value.jigsawCompleted + "/" + totalPuzzles + string.Empty;
			ObjManager.ProfileMenuRefs.ProfileUsername.text = value.name + " Profile";
			ObjManager.ProfileMenuRefs.lbl_powerupsLeft.text = value.powerUpsLeft + string.Empty;
			ObjManager.ProfileMenuRefs.lbl_powerupsUsed.text = value.powerUpsUsed + string.Empty;
			ObjManager.ProfileMenuRefs.lbl_totalTickets.text = value.tickets + string.Empty;
			ObjManager.ProfileMenuRefs.lbl_Level.text = value.level + string.Empty;
			ObjManager.ProfileMenuRefs.lbl_xp.text = value.currentXp + "/" + value.maxXp;
			// Replaces PuzzleManager's profile piece list with the one deserialized from the
			// profile's jigsawData string.
			PuzzleManager.instance.profilePieceIDs = MyPrefs.LoadObjFromString<List<PieceID>>(value.jigsawData);
			// The slider gets the fraction of completed puzzles. For example, 6 completed out of
			// 24 names gives 0.25.
			ObjManager.ProfileMenuRefs.puzzleSlider.value = (float)value.jigsawCompleted / totalPuzzles;
			// The unique id label is hidden for friends and shown otherwise.
			ObjManager.ProfileMenuRefs.lbl_uniqueId.gameObject.SetActive(value.isFriend ? false : true);
			// The level slider is computed by reparsing the "currentXp/maxXp" text just written.
			// For example, "150/600" gives 0.25.
			string[] xp = ObjManager.ProfileMenuRefs.lbl_xp.text.Split(new char[] { '/' });
			float level = float.Parse(xp[0]) / float.Parse(xp[1]);
			ObjManager.ProfileMenuRefs.levelSlider.value = level;
		}
	}
	
	public static MiniGameBtnLabels SetMiniGameBtnLabel
	{
		set
		{ 
			// Defined.Action records the chosen value before the label is set. A value with no
			// case below still sets Action but leaves the button text unchanged.
			Defined.Action = value;
			switch(value)
			{
			case MiniGameBtnLabels.BuyScratch:
				// "\n" splits each button caption onto two lines.
				ObjectRefs.instance.miniGamesRefs.lbl_miniGameBtn.text = "Buy 3 Scratches\n $0.99";
				break;
			case MiniGameBtnLabels.ScratchAgain:
				ObjectRefs.instance.miniGamesRefs.lbl_miniGameBtn.text = "Scratch\nAgain";
				break;
			case MiniGameBtnLabels.ScratchAll:
				ObjectRefs.instance.miniGamesRefs.lbl_miniGameBtn.text = "Scratch\nAll";
				break;
			case MiniGameBtnLabels.GetSpin:
				ObjectRefs.instance.miniGamesRefs.lbl_miniGameBtn.text = "GET 5 SPIN\n$0.99";
				break;
			case MiniGameBtnLabels.SpinAgain:
				ObjectRefs.instance.miniGamesRefs.lbl_miniGameBtn.text = "Spin\nAgain";
				break;
			case MiniGameBtnLabels.SpinIt:
				ObjectRefs.instance.miniGamesRefs.lbl_miniGameBtn.text = "Spin\nIt";
				break;
			case MiniGameBtnLabels.SpinNow:
				ObjectRefs.instance.miniGamesRefs.lbl_miniGameBtn.text = "Spin\nNow";
				break;
			}
		}
	}
}
