/*
 * Keeps the progress of the thirty achievement goals of AchievementType. Each goal has a record
 * (AchieveID = type + 1) that counts the calls of SetAchievementAsCompleted up to the goal's count,
 * is then completed, and pays its coin reward once when collected. The records are kept with
 * MyPrefs under "AchievementData", which the login fills with the server's copy and
 * LoadFile.SendAchievementData uploads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FenlaDex;

namespace TordeRex
{
	public class AchievementManager : MonoBehaviour
	{
		[Serializable]
		public class AchievementData
		{
			public int AchieveID;
			public string AchievementName;
			public string AchievementDescription;
			public int AchievementReward;
			public int AchiementCompletedCount;
			public bool IsAchievementCompleted;
			public bool IsAchievementCollected;
		}

		public static AchievementManager instance;

		/// <summary>
		/// Sprite, count, name, description and coin reward of each goal, indexed by AchieveID - 1
		/// (the order of AchievementType).
		/// </summary>
		public static string[] AchievementSpriteNameArray = {
			"Ach_Regular", "Ach_Regular", "Ach_Regular",
			"Ach_PoweredUp", "Ach_PoweredUp", "Ach_PoweredUp",
			"Ach_LevelUp", "Ach_MoreRooms", "Ach_LikeAPro", "Ach_ProDauber", "Ach_Spender",
			"Ach_Collector", "Ach_Collector", "Ach_LuckyChap", "Ach_Quicky", "Ach_Believer",
			"Ach_SoLucky", "Ach_MysteryChestLover", "Ach_FreeStuff", "Ach_KeysFest", "Ach_Astrologer",
			"Ach_VerticalWinner", "Ach_HorizontalWinner", "Ach_DiagonalWinner", "Ach_Recepient",
			"Ach_CoinCollector", "Ach_Player", "Ach_Participant", "Ach_SociallyActive", "Ach_AGoodPerson"
		};

		public static int[] AchiementMaxCountArray = {
			10, 50, 100,
			10, 50, 100,
			5, 4, 25, 500, 1,
			1, 5, 5, 3, 100,
			1, 10, 10, 25, 10,
			10, 10, 10, 5,
			1000, 1, 5, 1, 10
		};

		static string[] achievementNames = {
			"Regular", "Regular II", "Regular III",
			"Powered Up", "Powered Up II", "Powered Up III",
			"Level Up", "More Rooms", "Like A Pro", "Pro Dauber", "Spender",
			"Collector", "Collector II", "Lucky Chap", "Quicky", "Believer",
			"So Lucky", "Mystery Chest Lover", "Free Stuff", "Keys Fest", "Astrologer",
			"Vertical Winner", "Horizontal Winner", "Diagonal Winner", "Recepient",
			"Coin Collector", "Player", "Participant", "Socially Active", "A Good Person"
		};

		static string[] achievementDescriptions = {
			"Play 10 games", "Play 50 games", "Play 100 games",
			"Use 10 power-ups", "Use 50 power-ups", "Use 100 power-ups",
			"Level up 5 times", "Unlock 4 new rooms", "Call 25 bingos", "Daub 500 numbers", "Make a purchase in the shop",
			"Complete a jigsaw puzzle", "Complete 5 jigsaw puzzles", "Get 5 instant bingos", "Get a bingo within 70 seconds 3 times", "Play 100 cards",
			"Get a bingo on all your cards in one game", "Open 10 mystery chests", "Collect 10 free daubs", "Collect 25 keys in game", "Daub 10 numbers with Reveal & Daub",
			"Get 10 vertical bingos", "Get 10 horizontal bingos", "Get 10 diagonal bingos", "Accept 5 gifts from friends",
			"Collect 1000 coins from cells", "Finish a tournament in the top 3", "Enter 5 tournaments", "Invite your Facebook friends", "Send 10 gifts to friends"
		};

		static int[] achievementRewards = {
			100, 300, 600,
			100, 300, 600,
			250, 300, 250, 500, 200,
			300, 1000, 300, 300, 400,
			500, 300, 200, 250, 250,
			250, 250, 250, 200,
			500, 1000, 300, 200, 300
		};

		public List<AchievementData> achievementData = new List<AchievementData>();

		// the records as they were last kept
		string keptData;

		// new records were made that the server has not had yet
		bool isUnsent;

		void Awake()
		{
			instance = this;
		}

		void Start()
		{
			LoadAchievementData(false);
		}

		/// <summary>
		/// Loads the records kept under "AchievementData". When there are none (a fresh player, or
		/// a server copy that does not hold the thirty goals) new records are made and kept; with
		/// flag set (the data has just come from the login) new records are sent to the server.
		/// </summary>
		public void LoadAchievementData(bool flag)
		{
			List<AchievementData> stored = MyPrefs.Load<List<AchievementData>>("AchievementData", false);
			bool isNew = stored == null || stored.Count != AchievementSpriteNameArray.Length;
			achievementData = isNew ? NewAchievementData() : stored;
			isUnsent |= isNew;
			SaveAchievementData();
			if (flag && isUnsent)
			{
				SendAchievementData();
			}
		}

		/// <summary>
		/// Counts one step of the goal; at the goal's count it is completed and the server is told.
		/// </summary>
		public void SetAchievementAsCompleted(AchievementType type)
		{
			Refresh();
			AchievementData data = achievementData.Find(t => t.AchieveID == (int)type + 1);
			if (data.IsAchievementCompleted)
			{
				return;
			}
			data.AchiementCompletedCount++;
			if (data.AchiementCompletedCount >= AchiementMaxCountArray[(int)type])
			{
				data.AchiementCompletedCount = AchiementMaxCountArray[(int)type];
				data.IsAchievementCompleted = true;
				MyDebug.Log("Achievement completed : " + data.AchievementName);
			}
			SaveAchievementData();
			if (data.IsAchievementCompleted)
			{
				SendAchievementData();
			}
		}

		/// <summary>
		/// Pays the coin reward of the completed goal at index (the row of the achievements menu)
		/// once.
		/// </summary>
		public void SetAchievementAsCollected(int index)
		{
			Refresh();
			AchievementData data = achievementData[index];
			if (!data.IsAchievementCompleted || data.IsAchievementCollected)
			{
				return;
			}
			data.IsAchievementCollected = true;
			PlayerSession.setCoins(PlayerSession.getCoins() + data.AchievementReward);
			ProfileManager.TotalCoins = PlayerSession.getCoins();
			AudioManager.instance.PlaySFX(SFXType.Coins);
			SaveAchievementData();
			LoadFile.instance.SendUserProfiledata();
			SendAchievementData();
		}

		void SendAchievementData()
		{
			isUnsent = false;
			LoadFile.instance.SendAchievementData();
		}

		// The login keeps the server's records under the same key: those are loaded before
		// anything is counted on.
		void Refresh()
		{
			if (MyPrefs.GetString("AchievementData", null) != keptData)
			{
				LoadAchievementData(false);
			}
		}

		void SaveAchievementData()
		{
			MyPrefs.Save<List<AchievementData>>(achievementData, "AchievementData", false);
			keptData = MyPrefs.GetString("AchievementData", null);
			ObjManager.SetAchievementInfo = achievementData;
		}

		List<AchievementData> NewAchievementData()
		{
			List<AchievementData> list = new List<AchievementData>();
			for (int i = 0; i < AchievementSpriteNameArray.Length; i++)
			{
				list.Add(new AchievementData()
				{
					AchieveID = i + 1,
					AchievementName = achievementNames[i],
					AchievementDescription = achievementDescriptions[i],
					AchievementReward = achievementRewards[i]
				});
			}
			return list;
		}
	}
}
