// Rewards: mystery chests (J16), jigsaw pieces (J17), the daily bonus (J23), achievements (J24) and the special deal
// (J36), through the game's own code as far as it runs without the scene's content.
using System.Net.Http;
using System.Text.Json.Nodes;
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>What the tests of rewards and progress share.</summary>
	static class Round
	{
		public const string Room = "Statue_of_Liberty_USA";

		/// <summary>Runs frames until the server keeps the value under key.</summary>
		public static bool Told(Play play, string key, string value)
		{
			return play.Until(() => { Thread.Sleep(20); return Wire.Profile(play, Defined._guestLogin.login_token)[key]?.ToString() == value; }, 5);
		}

		/// <summary>
		/// The round of a room as far as the game makes it. Entering stops at NumberDisplay.cs:99, the join's answer at
		/// Messages.cs:1372 and dealing the cards at Messages.cs:661 (the scene's card lists are empty), so this sets the
		/// room as RoomMenuHandler.RoomsOnClick does below its stop, takes the room's points as Messages.cs:1367, and makes
		/// the ThemePlay of GameLogic.InitialiseTheme (GameLogic.cs:474) and the chest of the dealt cards (Messages.cs:697).
		/// </summary>
		public static ThemePlay Start(string room = Room)
		{
			Defined._gameroom = GAMEROOM.NORMAL_ROOM;
			RoomMenuHandler.instance._roomname = Defined.roomname = room;
			RoomMenuHandler.instance.room_no = (int)Enum.Parse(typeof(NORMALROOM), room);
			GameLogic game = ObjManager.gameLogic;
			game._gametheme = game.getTheme();
			game.pt = Defined.getThemeXP(game._gametheme, new BingoPoints());
			game.theme = new ThemePlay(1, game.pt);
			game.theme.mysterychestreward = new MysteryChestReward(PuzzleManager.instance.GetUnfilledPieces(room), game.pt.cell_coin, game.pt.purchase_ticket);
			ScreenHandler.instance._isSliderReset = ScreenHandler.instance._isGameScreenOn = true;   // the game screen is on (ScreenHandler.cs:490)
			return game.theme;
		}

		public static List<AchievementManager.AchievementData> Achievements()
		{
			return MyPrefs.Load<List<AchievementManager.AchievementData>>("AchievementData");
		}
	}

	public class RewardTests
	{
		[Fact]
		public void MysteryChestGivesAnUnownedPieceCoinsTicketsOrPowerUpsWhileAKeyIsLeft()
		{
			using (Play play = new Play().PastTutorial())
			{
				ThemePlay theme = Round.Start();
				BingoPoints pt = ObjManager.gameLogic.pt;
				theme.UserProfileOperation(new PointSystem { _mystery_chest = 1 }, null);   // a chest cell daubed
				PlayerSession.profile = theme._user_profile;   // as the collect before the chest sets it (ThemePlay.cs:447)
				List<int> unowned = PuzzleManager.instance.GetUnfilledPieces(Round.Room), given = new List<int>();
				int coins = 0, tickets = 0, powerUps = 0;
				for (int open = 1; open <= 30; open++)
				{
					// gives the prize, then stops at RewardAnimator.cs:407: the chest count label is set by the round's end (J15)
					play.Click("ObjAnimator OpenMysteryChest");
					Assert.Equal(open, PlayerSession.getTotalMysteryChestOpened());
					Assert.Equal(open, PlayerSession.getTotalMysteryKeyOpened());
					if (ProfileManager.CoinsReward > 0)
					{
						coins++;
						Assert.InRange(ProfileManager.CoinsReward, pt.cell_coin * 10, pt.cell_coin * 20);
						Assert.Equal(PlayerSession.getCoins() + ProfileManager.CoinsReward, theme._user_profile.cell_coin);
						Assert.Equal(0, ProfileManager.TicketsReward);
					}
					else if (ProfileManager.TicketsReward > 0)
					{
						tickets++;
						Assert.InRange(ProfileManager.TicketsReward, pt.purchase_ticket, pt.purchase_ticket * 3);
						Assert.Equal(PlayerSession.getBingoTickets() + ProfileManager.TicketsReward, theme._user_profile.bingoTickets);
					}
					else if (ProfileManager.PowerUpReward > 0)
					{
						powerUps++;
						Assert.Equal(PlayerSession.getBingoPowerUps() + ProfileManager.PowerUpReward, theme._user_profile.powerUps);
					}
					else
					{
						int piece = PuzzleManager.instance.JigsawRewardID;
						Assert.Contains(piece, unowned);
						Assert.DoesNotContain(piece, given);
						given.Add(piece);
					}
				}
				Assert.True(coins > 0 && tickets > 0 && powerUps > 0 && given.Count > 0, coins + " coins, " + tickets + " tickets, " + powerUps + " power-ups, " + given.Count + " pieces");
				// the rooms without a jigsaw deal their cards with a chest of no piece (Messages.cs:697)
				foreach (SPECIALROOM room in new[] { SPECIALROOM.Reverse_Bingo, SPECIALROOM.BetBingo, SPECIALROOM.TreasureHunt_Bingo })
					Assert.Empty(PuzzleManager.instance.GetUnfilledPieces(room.ToString()));

				// no key left, as ShowReward would spend them (RewardAnimator.cs:414, 423; it stops at 410 on the scene's
				// animations even with the chest count set): the chest stays shut
				ProfileManager.TotalKeys = 0;
				PlayerSession.setTotalKeys(0);
				play.Click("ObjAnimator OpenMysteryChest");
				Assert.Equal(30, PlayerSession.getTotalMysteryChestOpened());

				play.Click("ObjAnimator SkipMysteryChest");   // skipping warns that the chest is lost
				Assert.True(play.Until(() => ScreenHandler.instance.openDialogs.Contains(ObjManager.NoticeList.ChestLostForever), 5));
			}
		}

		[Fact]
		public void NinthJigsawPieceCompletesThePuzzleOncePaysItsRewardAndIsKept()
		{
			using (Play play = new Play().PastTutorial())
			{
				Defined.roomname = Round.Room;
				play.Click("RewardAnimator ContinueJigsaw");   // stops at RewardAnimator.cs:361 on the scene's reward pieces
				for (int piece = 0; piece < 8; piece++)
					PuzzleManager.instance.ShowPiece(piece, Round.Room);   // what RewardAnimator.ShowChestAgain calls next
				Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 1, 0 }, MyPrefs.Load<List<PieceID>>("PieceID")[0].idList);
				Assert.Equal(100, PlayerSession.getCoins());

				// the ninth bought in the shop for 50 coins, as the scene's cost labels say
				List<UILabel> costs = (List<UILabel>)typeof(Pieces).GetField("costLabels", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(PuzzleManager.instance.selectedPuzzle);
				costs.AddRange(Enumerable.Range(0, 9).Select(i => new GameObject("Cost" + i).AddComponent<UILabel>()));
				PuzzleManager.instance.selectedPuzzle.CostList = Enumerable.Repeat(50, 9).ToList();
				ProfileManager.JigsawPiecesCollected = 8;   // the reward screen's label that the upload reads (LoadFile.cs:383)
				PuzzleManager.instance.UnlockPiece(new GameObject("Piece9"));
				PieceID puzzle = MyPrefs.Load<List<PieceID>>("PieceID")[0];
				Assert.True(puzzle.isCompleted);
				Assert.Equal(new[] { 1050, 20, 10 }, new[] { PlayerSession.getCoins(), PlayerSession.getBingoTickets(), PlayerSession.getBingoPowerUps() });
				Assert.Equal("1000", ObjectRefs.instance.jigsawCompleteRefs.lbl_coins.text);
				Assert.True(Round.Achievements()[(int)AchievementType.Collector].IsAchievementCompleted);

				PuzzleManager.instance.Start();   // as the next login loads it
				Assert.Equal(9, PuzzleManager.instance.CountPiecesCollected(Round.Room));
				Assert.Equal(1, ProfileManager.PuzzleCompleted);
			}
		}

		[Fact]
		public void DailyBonusIsOfferedUntilCollectedAndPaysOncePerPeriod()
		{
			using (Play play = new Play().PastTutorial())
			{
				Assert.True(play.Until(() => ObjManager.IsDailyBonusAvailable && ObjectRefs.instance.miniGamesRefs.Label_CoinsDailyReward.text == "100", 3));
				Assert.Equal("2", ObjectRefs.instance.miniGamesRefs.Label_TicketsDailyReward.text);

				play.Click("CheckDailyBonus CollectDailyBonus");
				play.Click("CheckDailyBonus CollectDailyBonus");
				Assert.Equal(new[] { 200, 12 }, new[] { PlayerSession.getCoins(), PlayerSession.getBingoTickets() });
				Assert.Equal("200", ObjectRefs.instance.mainMenuRefs.lbl_coins.text);
				Assert.True(play.Until(() => !ObjManager.IsDailyBonusAvailable, 3));
				Assert.True(Round.Told(play, "is_daily_bonus_collected", "true"));

				Defined.DailyBonusTimeLeft = 1;   // the period is nearly over
				Assert.True(play.Until(() => ObjManager.IsDailyBonusAvailable, 4));
				play.Click("CheckDailyBonus CollectDailyBonus");
				Assert.Equal(300, PlayerSession.getCoins());
			}
		}

		[Fact]
		public void AchievementCompletesAtItsCountAndPaysItsRewardOnce()
		{
			using (Play play = new Play().PastTutorial())
			{
				ThemePlay theme = Round.Start();
				string before = Wire.Profile(play, Defined._guestLogin.login_token)["achievement_data_string"].ToString();
				int keysFest = (int)AchievementType.Keys_Fest;
				for (int daub = 1; daub < 25; daub++)
					theme.UserProfileOperation(new PointSystem { _keys = 1 }, null);   // a key cell daubed
				Assert.Equal(24, Round.Achievements()[keysFest].AchiementCompletedCount);
				Assert.False(Round.Achievements()[keysFest].IsAchievementCompleted);

				theme.UserProfileOperation(new PointSystem { _keys = 1 }, null);
				Assert.True(Round.Achievements()[keysFest].IsAchievementCompleted);
				Assert.True(play.Until(() => { Thread.Sleep(20); return Wire.Profile(play, Defined._guestLogin.login_token)["achievement_data_string"].ToString() != before; }, 5));

				// DynamicEvents.CollectAchievement on the goal's row; the rows, made from a blank template, carry no script
				Action<int> collect = goal =>
				{
					play.Frames(0.1);
					GameObject row = GameObject.Find("achievement" + goal);
					int index = DynamicObjs.achievements.FindIndex(t => t.tab == row);
					Assert.NotEqual(-1, index);
					PlayerLoop.Guard(() => AchievementManager.instance.SetAchievementAsCollected(index));   // its upload stops at LoadFile.cs:383
				};
				collect(keysFest);
				collect(keysFest);
				collect((int)AchievementType.Regular);   // not completed yet
				Assert.Equal(100 + 250, PlayerSession.getCoins());
				Assert.Equal("350", ObjectRefs.instance.mainMenuRefs.lbl_coins.text);
				Assert.True(Round.Achievements()[keysFest].IsAchievementCollected);
				Assert.False(Round.Achievements()[(int)AchievementType.Regular].IsAchievementCollected);
			}
		}

		[Fact]
		public void SpecialDealOfTheServerShowsItsTimerUntilItEnds()
		{
			using (Play play = new Play())
			{
				play.Server.SpecialDealSeconds = 6;   // data.json's deal, made short
				play.InLobby();
				UILabel timeLeft = ObjectRefs.instance.mainMenuRefs.lbl_SpecialOfferTimeLeft;
				Assert.True(ObjectRefs.instance.mainMenuRefs.promoBtn.activeSelf);
				Assert.InRange(Defined.SpecialDealTimeRemaining, 2, 6);
				Assert.True(play.Until(() => timeLeft.text == ScreenHandler.TimeLeftString(Defined.SpecialDealTimeRemaining - 1), 2));
				Assert.True(play.Until(() => timeLeft.text == "01 Seconds", 6));
				Assert.Equal("01 Seconds", ObjManager.SpecialOfferMenuRefs.lbl_TimeLeft.text);
				Assert.True(play.Until(() => !ObjectRefs.instance.mainMenuRefs.promoBtn.activeSelf, 3));
				Assert.Equal("00d : 00h : 00m : 00s", timeLeft.text);
			}
		}
	}
}
