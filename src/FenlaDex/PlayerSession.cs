/*
 * Persists player progress through MyPrefs under fixed string keys and keeps one static Profile
 * shared by every caller. Most values come in getter/setter pairs; setters for coins, tickets,
 * power-ups, keys, XP and level also mirror the value into Profiling's game data or server stats
 * and, when the debug tracker exists, log it to BingoPointProgressShow. Parameterless setters copy
 * from the shared profile and need it set; PlayerSaveOperation and SetProfileDataByGlobal move
 * values between profile and prefs in opposite directions. Theme lock states live under keys
 * THEME1 to THEME28.
 */
using UnityEngine;
using TordeRex;
using WelteNix;

namespace FenlaDex
{
	public class PlayerSession {

		public static string playername;
		public static PlayerPrefs playerprefs;
		/// <summary>
		/// Static, so constructing a PlayerSession replaces the profile seen by all static methods.
		/// </summary>
		public static Profile profile;

		public PlayerSession(Profile pf){
			profile=pf;
		}

		public static int getTotalGamesPlayed()
		{
			return MyPrefs.GetInt ("TotalPlayed", 0);
		}

		public static void setTotalGamesPlayed(int value)
		{
			MyPrefs.SetInt ("TotalPlayed", value);

			// Runs on every write, whatever the new value; the three Regular achievement types are
			// each passed to AchievementManager.
			AchievementManager.instance.SetAchievementAsCompleted (AchievementType.Regular);
			AchievementManager.instance.SetAchievementAsCompleted (AchievementType.Regular_II);
			AchievementManager.instance.SetAchievementAsCompleted (AchievementType.Regular_III);
		}

		public static float getXPFraction()
		{
			// Level comes from ProfileManager.Level rather than the stored "Levels" key.
			int Level = ProfileManager.Level ;  // getting current level

			int CurrentLevelXp = LoadFile.instance.gatXpbyCurrentLevel(Level); //getting current level xp
			int CurrentLevelXpLimit = LoadFile.instance.gatMaxXpbyLevel(Level); // getting current level upper limit

			int Xps = getXps ();  // getting current xp from playerprefs

			// Example: bounds 70 and 100 with 85 stored XP give xpval 15 and size 30, so the
			// fraction is 0.5; at 100 XP it is 1.
			int size = CurrentLevelXpLimit - CurrentLevelXp;  // local progress bar size by difference

			int xpval =Xps - CurrentLevelXp ;  // xp remining after current level upgrade

			// Adding 0.0f forces float division; with integers 15/30 would truncate to 0. If both
			// bounds are equal the divisor is 0 and the result is infinity or NaN instead of an
			// exception.
			float localspan = (xpval / (size + 0.0f));  // get value for progress bar 

			return localspan;  // return progress bar at 
		}

  

		public static void setGameStartStatus(int _value)
		{
			// Stored as an int flag; reads as 0 when unset.
			MyPrefs.SetInt ("GameStart", _value);
		}

		public static int getStartGameStatus()
		{
			return MyPrefs.GetInt ("GameStart",0);
		}


		public static void setXp()
		{
			// Reads profile.xp directly, so profile must be set before calling.
			MyPrefs.SetInt ("XPs", profile.xp);

			Profiling._gamedata.Current_Xp = profile.xp;
		}

		public static void setXp(int xp)
		{
			// Writes the given XP to both the pref and Profiling; getXPFraction and the level
			// computation read it back through getXps.
			MyPrefs.SetInt ("XPs", xp);

			Profiling._gamedata.Current_Xp = xp;
		}

		public static void setProfileLevel()
		{
			// Without a profile nothing is written, including the Profiling copy.
			if (profile != null) {

				MyPrefs.SetInt ("Levels", profile.level);
				Profiling._gamedata.Profile_Level = profile.level;
			}
		}

		/// <summary>
		/// Unlike the parameterless overload this writes even when profile is null, and does not
		/// touch the profile's own level.
		/// </summary>
		public static void setProfileLevel(int level)
		{
			MyPrefs.SetInt ("Levels", level);

			Profiling._gamedata.Profile_Level = level;

		}


		public static void setBingoCount(int bingonumber)
		{
			// Only the pref is written; no Profiling copy or tracker entry.
			MyPrefs.SetInt ("TotalBingos", bingonumber);
		}

		public static int getTotalBingo()
		{
			return MyPrefs.GetInt ("TotalBingos", 0);
		}



		public static void setWheelSpinCount(int num)
		{
			MyPrefs.SetInt ("FreeSpinCounts", num);
		}

		public static int getWheelSpinCount()
		{
			// An unset key reads as 3, so a fresh install starts with three free spins;
			// getScratcherCount does the same.
			return MyPrefs.GetInt ("FreeSpinCounts", 3);
		}

		public static void setScratcherCount(int num)
		{
			MyPrefs.SetInt ("FreeScratcherCounts", num);
		}

		public static int getScratcherCount()
		{
			return MyPrefs.GetInt ("FreeScratcherCounts", 3);
		}





		public static void setDefaultProfileLevel()
		{
			// Writes only the pref; Profiling's Profile_Level is left as it was.
			MyPrefs.SetInt ("Levels", 1);
		}


		public static void setBingoTickets()
		{

			// Requires profile non-null. The false argument further down tags the debug entry as
			// Indirect, meaning copied from the profile.
			MyPrefs.SetInt ("BingoTickets", profile.bingoTickets);

			Profiling._gamedata.Total_Tickets = profile.bingoTickets;

			// The tracker is optional; when MyDebug has none, the save still completes without
			// logging.
			if (MyDebug.instance.bingopoints != null) {
		
				MyDebug.instance.bingopoints.AddTicket (profile.bingoTickets, false);
			}

		}

		public static void setBingoTickets(int bingotickets)
		{
			
			MyPrefs.SetInt ("BingoTickets", bingotickets);

			Profiling._gamedata.Total_Tickets = bingotickets;

			if (MyDebug.instance.bingopoints != null) {

				// true marks the entry Direct, as every int overload here does.
				MyDebug.instance.bingopoints.AddTicket (bingotickets, true);
			}

		}


		public static void setTotalMysteryChestOpened(int totalmystery)
		{
			// Opened-chest and opened-key counters are pref-only and default to 0.
			MyPrefs.SetInt ("MysteryOpened", totalmystery);
		}

		public static int getTotalMysteryChestOpened()
		{
			return MyPrefs.GetInt ("MysteryOpened", 0);
		}

		public static void setTotalMysteryKeyOpened(int key)
		{
			MyPrefs.SetInt ("KeyOpened", key);
		}

		public static int getTotalMysteryKeyOpened()
		{
			return MyPrefs.GetInt ("KeyOpened", 0);
		}



		public static void setProfileBingoPowerUps()
		{
			MyPrefs.SetInt ("BingoPowerUps", profile.powerUps);
			Profiling._gamedata.Total_Powerups = profile.powerUps;

			if (MyDebug.instance.bingopoints != null) {

				MyDebug.instance.bingopoints.AddPowerup (profile.powerUps, false);
			}
		}

		public static void setProfileBingoPowerUps(int bingoPowerups)
		{
			// Same flow as the ticket overload: pref, Profiling total, then a Direct tracker
			// entry.
			MyPrefs.SetInt ("BingoPowerUps", bingoPowerups);
			Profiling._gamedata.Total_Powerups = bingoPowerups;

			if (MyDebug.instance.bingopoints != null) {

				MyDebug.instance.bingopoints.AddPowerup (bingoPowerups, true);
			}
		}

		public static void setCoins()
		{

			MyDebug.Log ("Coins value=====>" + profile.cell_coin);


			// Saves profile.cell_coin as it is, with no negative check, unlike setCoins(int).
			MyPrefs.SetInt ("TotalCoins", profile.cell_coin);

			Profiling._gamedata.Total_Coins = profile.cell_coin;
			// Both Profiling records receive the same absolute total.
			Profiling._serverstats.Total_Coin_Collected_In_Game = profile.cell_coin;

			if (MyDebug.instance.bingopoints != null) {

				MyDebug.instance.bingopoints.AddCoin (profile.cell_coin, false);
			}
		}

		public static void setCoins(int coins)
		{
			// A negative total is logged and discarded: no pref, Profiling, tracker or profile
			// update happens.
			if (coins < 0) {

				MyDebug.LogWarning ("Coins Negative value");
				return;
			}
				

			MyPrefs.SetInt ("TotalCoins", coins);

			Profiling._gamedata.Total_Coins = coins;
			Profiling._serverstats.Total_Coin_Collected_In_Game = coins;

			if (MyDebug.instance.bingopoints != null) {

				MyDebug.instance.bingopoints.AddCoin (coins, true);
			}

			// Keeps the shared profile equal to the stored total, so a later PlayerSaveOperation
			// will not overwrite it with a higher stale value.
			if (profile != null) {

				profile.cell_coin = coins;
			}

		}

		public static string getProfileName()
		{
			// Returns null when no name has been stored.
			return MyPrefs.GetString ("ProfileName",null);
		}

		public static int getLevels()
		{
			return MyPrefs.GetInt ("Levels",0);
		}

		public static int getCoins()
		{
			return MyPrefs.GetInt ("TotalCoins",0);
		}

		public static int getBingoTickets()
		{
			return MyPrefs.GetInt ("BingoTickets",0);
		}



		public static int getBingoPowerUps()
		{
			return MyPrefs.GetInt ("BingoPowerUps",0);
		}

		public static int getTotalMysteryChest()
		{
			// Separate from "MysteryOpened"; this key holds the chest total compared in
			// PlayerSaveOperation.
			return MyPrefs.GetInt ("Mystery",0);
		}

		public static void setTotalMysteryChest()
		{
			
			// Requires profile non-null; only the pref is written.
			MyPrefs.SetInt ("Mystery", profile._mystery_chest);
		}

		public static void setTotalMysteryChest(int totalmystery)
		{

			MyPrefs.SetInt ("Mystery", totalmystery);
		}

		public static void SetFreeCell(int freecellcount)
		{
			// The free cell count goes to server stats, not game data, and the Free_Stuff
			// achievement is passed on every call.
			Profiling._serverstats.Total_Free_Daubs = freecellcount;

			MyPrefs.SetInt ("FreeCell", freecellcount);

			AchievementManager.instance.SetAchievementAsCompleted (AchievementType.Free_Stuff);

		}

		public static int getFreeCellCount()
		{

			return MyPrefs.GetInt ("FreeCell", 0);

		}


		public static int getTotalKeys()
		{
			return MyPrefs.GetInt ("Keys", 0);
		}

		public static void setTotalKeys()
		{

			// Copies profile._keys into both Profiling records and the pref, tagging the debug
			// entry Indirect; profile must be set.
			Profiling._gamedata.Total_Keys = profile._keys;
			Profiling._serverstats.Total_Keys_Collected = profile._keys;

			MyPrefs.SetInt ("Keys", profile._keys);

			if (MyDebug.instance.bingopoints != null) {

				MyDebug.instance.bingopoints.AddKey (profile._keys, false);
			}
		}



		/// <summary>
		/// The four match counters (horizontal, vertical, diagonal, corner) are plain stored ints
		/// with default 0 and no side effects.
		/// </summary>
		public static void setHorizontalMatch(int hor)
		{
			MyPrefs.SetInt ("Horizontal", hor);
		}

		public static int getHorizontalMatch()
		{
			return MyPrefs.GetInt ("Horizontal", 0);
		}

		public static void setVerticalMatch(int hor)
		{
			MyPrefs.SetInt ("Vertical", hor);
		}

		public static int getVerticalMatch()
		{
			return MyPrefs.GetInt ("Vertical", 0);
		}

		public static void setDiagonalMatch(int hor)
		{
			MyPrefs.SetInt ("Diagonal", hor);
		}

		public static int getDiagonalMatch()
		{
			return MyPrefs.GetInt ("Diagonal", 0);
		}

		public static void setCornerMatch(int hor)
		{
			MyPrefs.SetInt ("Corner", hor);
		}

		public static int getCornerMatch()
		{
			return MyPrefs.GetInt ("Corner", 0);
		}

		public static void SetIsAllQuadBingo(bool val)
		{
			// bool.ToString stores "True" or "False".
			MyPrefs.SetString ("AllQuadBingo", val.ToString ());
		}

		public static bool getIsAllQuadBingo()
		{
			// Accepts either capitalisation; an unset key gives null and so false.
			if (MyPrefs.GetString ("AllQuadBingo", null) == "True" || MyPrefs.GetString ("AllQuadBingo", null) == "true") {

				return true;
			}

			return false;
		}


		public static void setTotalKeys(int keys)
		{

			// Negative totals are logged and ignored, leaving all stored values unchanged.
			if (keys < 0) {

				MyDebug.Log ("Keys be negative .....");

				return;
			}

			// Same record order as setTotalKeys(): Profiling first, then the pref, then the
			// tracker.
			Profiling._gamedata.Total_Keys = keys;
			Profiling._serverstats.Total_Keys_Collected = keys;

			MyPrefs.SetInt ("Keys", keys);


			if (MyDebug.instance.bingopoints != null) {

				MyDebug.instance.bingopoints.AddKey (keys, true);
			}


		}

		public static int getXps()
		{

			return MyPrefs.GetInt ("XPs", 0);
		}


		public static void PlayerSaveOperation()
		{

			// Runs only while the game screen is shown and a profile exists; otherwise nothing is
			// saved.
			if (ScreenHandler.instance._isGameScreenOn && profile != null) {
		
				// Each value is saved only when the in-memory one is larger, so this pass never
				// lowers a stored total; example: 500 coins in the profile against 450 stored
				// writes 500, while 400 writes nothing.
				if (profile.cell_coin > getCoins () && profile != null) {
					setCoins ();
				}

				if (profile.bingoTickets > getBingoTickets ()) {
					setBingoTickets ();
				}

				// Power-ups and keys use >=, so an unchanged value is still rewritten and logged
				// to the tracker on each pass.
				if (profile.powerUps >= getBingoPowerUps ()) {
					setProfileBingoPowerUps ();
				}

				if (profile.level > getLevels ()) {
					setProfileLevel ();
				}

				if (profile.xp > getXps ()) {
					setXp ();
				}

				// Mystery chests use strict >, so equal counts are skipped.
				if (profile._mystery_chest > getTotalMysteryChest ()) {
					setTotalMysteryChest ();
				}


				if (profile._keys >= getTotalKeys ()) {
					setTotalKeys ();
				}
			}
		}


		public static void SetProfileDataByGlobal()
		{
			// Reverse of PlayerSaveOperation: prefs overwrite the profile for coins, keys, tickets
			// and power-ups only; level, XP and chests are not copied, and nothing happens without
			// a profile.
			if (profile != null) {

				profile.cell_coin 	 = getCoins ();
				profile._keys 		 = getTotalKeys ();
				profile.bingoTickets = getBingoTickets ();
				profile.powerUps 	 = getBingoPowerUps ();
			}
		}


		public static void setThemeStatus(BingoThemes themes, int _value)
		{

			// Each listed theme maps to its own key from THEME1 to THEME28; a theme without a case
			// stores nothing.
			switch (themes) {
		
			case BingoThemes.Statue_of_Liberty_USA:

				{
					// THEME1 is always stored as 1 whatever _value is, matching getThemeStatus,
					// which returns 1 for it without reading prefs.
					MyPrefs.SetInt ("THEME1", 1);
				}
				break;

			case BingoThemes.Great_Wall_of_China:

				{
					MyPrefs.SetInt ("THEME2", _value);
				}
				break;


			case BingoThemes.Mt_Rushmore:
				{
					MyPrefs.SetInt ("THEME3", _value);
				}
				break;


			case BingoThemes.Las_Vegas:
				{
					MyPrefs.SetInt ("THEME4", _value);
				}
				break;


			case BingoThemes.Hawai_Islands:
				{
					MyPrefs.SetInt ("THEME5", _value);
				}
				break;


			case BingoThemes.Machu_Picchu:
				{
					MyPrefs.SetInt ("THEME6", _value);
				}
				break;


			case BingoThemes.Hollywood:
				{
					MyPrefs.SetInt ("THEME7", _value);
				}
				break;


			case BingoThemes.Christ_Statue_Rio:
				{
					MyPrefs.SetInt ("THEME8", _value);
				}
				break;


			case BingoThemes.Golden_Gate_Bridge_USA:
				{
					MyPrefs.SetInt ("THEME9", _value);
				}
				break;


			case BingoThemes.The_Colosseum_Rome:
				{
					MyPrefs.SetInt ("THEME10", _value);
				}
				break;


			case BingoThemes.Pyramids_of_Giza:
				{
					MyPrefs.SetInt ("THEME11", _value);
				}
				break;


			case BingoThemes.Stonehenge_England:
				{
					MyPrefs.SetInt ("THEME12", _value);
				}
				break;


			case BingoThemes.Eiffel_Tower_Paris:
				{
					MyPrefs.SetInt ("THEME13", _value);
				}
				break;


			case BingoThemes.Opera_House_Sydney:
				{
					MyPrefs.SetInt ("THEME14", _value);
				}
				break;

			case BingoThemes.Leaning_Tower_of_PisaItaly:
				{
					MyPrefs.SetInt ("THEME15", _value);
				}
				break;
			case BingoThemes.Speed_Bingo:

				{
					MyPrefs.SetInt ("THEME16", _value);
				}
				break;

			case BingoThemes.QuickShot_Bingo:
				{
					MyPrefs.SetInt ("THEME17", _value);
				}break;


			case BingoThemes.Reverse_Bingo:
				{
					MyPrefs.SetInt ("THEME18", _value);
				}break;


			case BingoThemes.Pure_Bingo:
				{
					MyPrefs.SetInt ("THEME19", _value);
				}break;


			case BingoThemes.BetBingo:
				{
					MyPrefs.SetInt ("THEME20", _value);
				}break;

			case BingoThemes.Multiple_Bingo:
				{
					MyPrefs.SetInt ("THEME21", _value);
				}break;


			case BingoThemes.TreasureHunt_Bingo:
				{
					MyPrefs.SetInt ("THEME22", _value);
				}break;


			case BingoThemes.Crazy_Bingo:
				{
					MyPrefs.SetInt ("THEME23", _value);
				}break;

			case BingoThemes.Solid_Bingo:
				{
					MyPrefs.SetInt ("THEME24", _value);
				}break;


			case BingoThemes.BlackOut_Bingo:
				{
					MyPrefs.SetInt ("THEME25", _value);
				}break;

				// Daily Weekly and Monthly 

			case BingoThemes.Daily_Free:
				{
					MyPrefs.SetInt ("THEME26", _value);
				}break;

			case BingoThemes.Weekly:
				{
					MyPrefs.SetInt ("THEME27", _value);
				}break;

			case BingoThemes.Monthly:
				{
					MyPrefs.SetInt ("THEME28", _value);
				}break;

			



			}
		}

		public static int getThemeStatus(BingoThemes _theme)
		{

			switch (_theme) {

			case BingoThemes.Statue_of_Liberty_USA:

				return 1;

			case BingoThemes.Great_Wall_of_China:

				return MyPrefs.GetInt ("THEME2", 0);

			case BingoThemes.Mt_Rushmore:
				{
					return MyPrefs.GetInt ("THEME3", 0);
				}
			case BingoThemes.Las_Vegas:
				{
					return MyPrefs.GetInt ("THEME4", 0);
				}
			case BingoThemes.Hawai_Islands:
				{
					return MyPrefs.GetInt ("THEME5", 0);
				}
			case BingoThemes.Machu_Picchu:
				{
					return MyPrefs.GetInt ("THEME6", 0);
				}
			case BingoThemes.Hollywood:
				{
					return MyPrefs.GetInt ("THEME7", 0);
				}
			case BingoThemes.Christ_Statue_Rio:
				{
					return MyPrefs.GetInt ("THEME8", 0);
				}
			case BingoThemes.Golden_Gate_Bridge_USA:
				{
					return MyPrefs.GetInt ("THEME9", 0);
				}
			case BingoThemes.The_Colosseum_Rome:
				{
					return MyPrefs.GetInt ("THEME10", 0);
				}
			case BingoThemes.Pyramids_of_Giza:
				{
					return MyPrefs.GetInt ("THEME11", 0);
				}
			case BingoThemes.Stonehenge_England:
				{
					return MyPrefs.GetInt ("THEME12", 0);
				}
			case BingoThemes.Eiffel_Tower_Paris:
				{
					return MyPrefs.GetInt ("THEME13", 0);
				}
			case BingoThemes.Opera_House_Sydney:
				{
					return MyPrefs.GetInt ("THEME14", 0);
				}
			case BingoThemes.Leaning_Tower_of_PisaItaly:
				{
					return MyPrefs.GetInt ("THEME15", 0);
				}

			case BingoThemes.Speed_Bingo:
				{
					return MyPrefs.GetInt ("THEME16", 0);
				}

			case BingoThemes.QuickShot_Bingo:
				{
					return MyPrefs.GetInt ("THEME17", 0);
				}

			case BingoThemes.Reverse_Bingo:
				{
					return MyPrefs.GetInt ("THEME18", 0);
				}

			case BingoThemes.Pure_Bingo:
				{
					return MyPrefs.GetInt ("THEME19", 0);
				}

			case BingoThemes.BetBingo:
				{
					return MyPrefs.GetInt ("THEME20", 0);
				}

			case BingoThemes.Multiple_Bingo:
				{
					return MyPrefs.GetInt ("THEME21", 0);
				}

			case BingoThemes.TreasureHunt_Bingo:
				{
					return MyPrefs.GetInt ("THEME22", 0);
				}

			case BingoThemes.Crazy_Bingo:
				{
					return MyPrefs.GetInt ("THEME23", 0);
				}

			case BingoThemes.Solid_Bingo:
				{
					return MyPrefs.GetInt ("THEME24", 0);
				}


			case BingoThemes.BlackOut_Bingo:
				{
					return MyPrefs.GetInt ("THEME25", 0);
				}




			case BingoThemes.Daily_Free:
				{
					return MyPrefs.GetInt ("THEME26", 0);
				}

			case BingoThemes.Weekly:
				{
					return MyPrefs.GetInt ("THEME27", 0);
				}

			case BingoThemes.Monthly:
				{
					return MyPrefs.GetInt ("THEME28", 0);
				}

			

			}

			// Reached only for themes without a case; unset keys also read as 0 through the
			// defaults above.
			return 0;
		}

		////======  Themes Saving and getting room status ===============


		public static void LockAllThemes()
		{
			// THEME1 and the Daily, Weekly and Monthly keys THEME26 to THEME28 stay 1; every other
			// theme key is reset to 0.
			MyPrefs.SetInt ("THEME1", 1);
			MyPrefs.SetInt ("THEME2", 0);
			MyPrefs.SetInt ("THEME3", 0);
			MyPrefs.SetInt ("THEME4", 0);
			MyPrefs.SetInt ("THEME5", 0);
			MyPrefs.SetInt ("THEME6", 0);
			MyPrefs.SetInt ("THEME7", 0);
			MyPrefs.SetInt ("THEME8", 0);
			MyPrefs.SetInt ("THEME9", 0);
			MyPrefs.SetInt ("THEME10", 0);
			MyPrefs.SetInt ("THEME11", 0);
			MyPrefs.SetInt ("THEME12", 0);
			MyPrefs.SetInt ("THEME13", 0);
			MyPrefs.SetInt ("THEME14", 0);
			MyPrefs.SetInt ("THEME15", 0);
			MyPrefs.SetInt ("THEME16", 0);
			MyPrefs.SetInt ("THEME17", 0);
			MyPrefs.SetInt ("THEME18", 0);
			MyPrefs.SetInt ("THEME19", 0);

			MyPrefs.SetInt ("THEME20", 0);
			MyPrefs.SetInt ("THEME21", 0);
			MyPrefs.SetInt ("THEME22", 0);
			MyPrefs.SetInt ("THEME23", 0);
			MyPrefs.SetInt ("THEME24", 0);
			MyPrefs.SetInt ("THEME25", 0);

			MyPrefs.SetInt ("THEME26", 1);
			MyPrefs.SetInt ("THEME27", 1);
			MyPrefs.SetInt ("THEME28", 1);  // Daily Weekly and Monthly

		}


		public static void UnLockAllThemes()
		{

			// Sets all 28 theme keys to 1.
			MyPrefs.SetInt ("THEME1", 1);
			MyPrefs.SetInt ("THEME2", 1);
			MyPrefs.SetInt ("THEME3", 1);
			MyPrefs.SetInt ("THEME4", 1);
			MyPrefs.SetInt ("THEME5", 1);
			MyPrefs.SetInt ("THEME6", 1);
			MyPrefs.SetInt ("THEME7", 1);
			MyPrefs.SetInt ("THEME8", 1);
			MyPrefs.SetInt ("THEME9", 1);
			MyPrefs.SetInt ("THEME10", 1);
			MyPrefs.SetInt ("THEME11", 1);
			MyPrefs.SetInt ("THEME12", 1);
			MyPrefs.SetInt ("THEME13", 1);
			MyPrefs.SetInt ("THEME14", 1);
			MyPrefs.SetInt ("THEME15", 1);
			MyPrefs.SetInt ("THEME16", 1);
			MyPrefs.SetInt ("THEME17", 1);
			MyPrefs.SetInt ("THEME18", 1);

			MyPrefs.SetInt ("THEME19", 1);
			MyPrefs.SetInt ("THEME20", 1);
			MyPrefs.SetInt ("THEME21", 1);
			MyPrefs.SetInt ("THEME22", 1);
			MyPrefs.SetInt ("THEME23", 1);
			MyPrefs.SetInt ("THEME24", 1);
			MyPrefs.SetInt ("THEME25", 1);

			MyPrefs.SetInt ("THEME26", 1);
			MyPrefs.SetInt ("THEME27", 1);
			MyPrefs.SetInt ("THEME28", 1);

		}



		public static void resetValues()
		{
		}


}
}
