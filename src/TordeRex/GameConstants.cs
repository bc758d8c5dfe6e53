/*
 * Holds the game's fixed identity and store settings in one static class: the name, target OS,
 * version values, analytics and store keys, community, policy and store links, and the in-app
 * product codes.
 */
using UnityEngine;

namespace TordeRex
{
	public static class GameConstants
	{
		public const string  GAME_NAME = "Bingo Live";
		public const string DEVICE_OS = "Android";
		/// <summary>
		/// The float version and the string version number are separate values, so changing one
		/// does not update the other.
		/// </summary>
		public const float CURRENT_VERSION = 1.6f;
		public const string VERSION_NUMBER = "6.0";

		public const string projectId = "YOUR_PROJECT_ID";

		//For Crittercism
		public const string CrittercismAppID = "YOUR_CRITTERCISM_APP_ID";


		// For Google Play
		public const string InAPP_Key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		public static string[] Purchase_Id ;
		
		public static bool IsTestMode = false;

		public static string FLURRY_ID = "YOUR_FLURRY_API_KEY";
		public static string FacebookPageLink = "https://www.facebook.com/pages/Bingo-Live/100000000000001?fref=ts";
		public static string JoinCommunityLink = "https://www.facebook.com/pages/Bingo-Live/100000000000001?fref=ts";
		public static string PrivacyPolicyLink = "https://lanvovel.example/privacy-policy/";
		public static string TermsAndConiditionLink = "https://lanvovel.example/terms/";
		public static string UpdateURL = "market://details?id=com.lanvovel.bingolive";
		public static string RateUsURL = "market://details?id=com.lanvovel.bingolive";
		public static string SlotURL = "market://details?id=com.lanvovel.slots";
		public static string FreeSpinPurchase_Id = "minigames_wheel_one";
		public static string ScratcherPurchase_Id = "minigames_scratch_one";
		public static string RetryDailyTournamentPurchase_Id = "dailytournament_buy_one";
		public static string RetryWeeklyTournamentPurchase_Id = "weeklytournament_buy_one";
		public static string RetryMonthlyTournamentPurchase_Id = "monthlytournament_buy_one";
		/// <summary>
		/// Static fields are initialized in textual order, so the single-item codes above are
		/// already set when this array copies them. Reassigning those fields later leaves the array
		/// unchanged. The list holds fifteen codes: five coin packs, five ticket packs, then the
		/// three tournament retries, the scratcher and the free spin.
		/// </summary>
		public static string[] DefaultPurchase_Id = {"coins_bingolive_one","coins_bingolive_two","coins_bingolive_three","coins_bingolive_four","coins_bingolive_five",
													 "ticket_bingolive_one","ticket_bingolive_two","ticket_bingolive_three","ticket_bingolive_four","ticket_bingolive_five",
													 RetryDailyTournamentPurchase_Id,RetryWeeklyTournamentPurchase_Id,RetryMonthlyTournamentPurchase_Id,
													 ScratcherPurchase_Id,
													 FreeSpinPurchase_Id};
	}
}
