// Progress: XP and levels (J18, with the mended slip 6), the own profile and its kept counts (J28, UserProfile) and
// the tutorial (J30), through the game's own code as far as it runs without the scene's content.
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class ProgressTests
	{
		[Fact]
		public void XpAtTheThresholdRaisesTheLevelAndUnlocksTheLevelsRoom()
		{
			using (Play play = new Play().PastTutorial())
			{
				Defined.ISLEVELUP = false;
				Defined.lastRoomUnlocked = null;
				PlayerSession.setXp(290);   // 10 short of level 2 (Patterns "Levels": 300)
				ThemePlay theme = Round.Start();
				RewardAnimator.instance.animState = RewardAnimator.RewardAnimState.RankCardAppear;   // the rank cards of the round's end (J15)
				play.Click("ObjAnimator CollectRewards");   // saves the profile, then stops at ThemePlay.cs:452 (LoadFile.cs:383)
				Assert.Equal(1, PlayerSession.getLevels());
				Assert.False(Defined.ISLEVELUP);

				theme.UserProfileOperation(ObjManager.gameLogic.pt, null);   // one more daub: 10 XP
				play.Click("ObjAnimator CollectRewards");
				Assert.Equal(new[] { 2, 300 }, new[] { PlayerSession.getLevels(), PlayerSession.getXps() });
				Assert.Equal("2", ObjectRefs.instance.mainMenuRefs.lbl_level.text);
				Assert.True(Defined.ISLEVELUP);
				Assert.Equal("Daily_Free", Defined.lastRoomUnlocked);
				Assert.DoesNotContain("Daily_Free", ObjManager.LockedRoomsList);
				Assert.Equal(2, MyPrefs.GetInt("CardAvailable", 0));

				// past the end of the table (its last level, 30, at 49300 XP) level 30 rises at 52400 XP (mended slip 6)
				PlayerSession.setProfileLevel(30);
				PlayerSession.setXp(52390);
				theme = Round.Start();
				play.Click("ObjAnimator CollectRewards");
				Assert.Equal(30, PlayerSession.getLevels());
				theme.UserProfileOperation(ObjManager.gameLogic.pt, null);
				play.Click("ObjAnimator CollectRewards");
				Assert.Equal(31, PlayerSession.getLevels());
				Assert.Equal("31", ObjectRefs.instance.mainMenuRefs.lbl_level.text);
				// level 31 rises at the next level's 104800 XP, not again at its own 52400
				theme.UserProfileOperation(ObjManager.gameLogic.pt, null);
				play.Click("ObjAnimator CollectRewards");
				Assert.Equal(31, PlayerSession.getLevels());
			}
		}

		[Fact]
		public void OwnProfileShowsTheSavedStatsAndTheCountsUserProfileKeeps()
		{
			using (Play play = new Play().PastTutorial())
			{
				ThemePlay theme = Round.Start();
				Defined.CURRENT_CARDS_COUNT = 2;
				play.Click("Camera BuyCardsOnClick");   // 2 cards of 1 ticket
				for (int daub = 0; daub < 3; daub++)
					theme.IncrementGlobalPowerPlay();   // three daubs fill the power-up bar
				Defined.IsPowerPlayActive = true;   // as the dealt cards set it (Messages.cs:698)
				play.Click("GameLogic SetPowerPlay");
				// daubs are counted by Messages.CellMarked on the dealt cards, which are not reached (Messages.cs:661)

				MyPrefs.SetInt("UserTotalCardUsed", 10);   // the next login writes the server's total (BingoProfileParser.cs:367)
				Defined.CURRENT_CARDS_COUNT = 1;
				PlayerLoop.Guard(() => ScreenHandler.instance.SetScreen(UIScreen.CardSelection));   // a later round's buy-cards screen (stops at ObjManager.cs:2180)
				play.Click("Camera BuyCardsOnClick");
				UserProfile.instance = null;
				UserProfile.CreateInstance();   // as the next start makes it
				Assert.Equal(new[] { 11, 1, 0 }, new[] { UserProfile.instance.userTotalCardUsed, UserProfile.instance.userTotalPowerupsUsed, UserProfile.instance.userTotalDaubs });

				// the "ProfileMenu" dialog calls SetMyProfile (ScreenHandler.cs:1108); the dialog's blank stand-in is named
				// after its field, "profileMenu", so the dialog's case is not met
				play.Click("Camera SetMyProfile");
				ObjectRefs.ProfileMenuRefs profile = ObjectRefs.instance.profileMenuRefs;
				Assert.Equal(new[] { "11", "1", "0", "0", "7", "4", "100", "1", "0/300" }, new[] { profile.lbl_cardsUsed.text,
					profile.lbl_powerupsUsed.text, profile.lbl_DaubsMade.text, profile.lbl_bingoMade.text, profile.lbl_totalTickets.text,
					profile.lbl_powerupsLeft.text, profile.lbl_totalCoins.text, profile.lbl_Level.text, profile.lbl_xp.text });
			}
		}

		[Fact]
		public void TutorialRunsForAFreshPlayerAndItsEndRestoresTheWalletAndTellsTheServer()
		{
			using (Play play = new Play())
			{
				play.InLobby();
				Assert.True(TutorialManager.IsActive);
				play.Click("Camera NormalGameOnClick");
				// back in the lobby the tutorial empties the wallet (ObjManager.cs:2103); ShowMainMenu stops before, at
				// ObjManager.cs:2096 (the gift counter's label is blank), so its next step is called
				play.Click("Camera HomeBtnOnClick");
				TutorialManager.ResetProfileDefaults();
				Assert.Equal("0", ObjectRefs.instance.mainMenuRefs.lbl_coins.text);

				play.Click("TutorialManager BackToMain");   // DisableTutorial stops at TutorialManager.cs:103 (LoadFile.cs:383)
				Assert.False(TutorialManager.IsActive);
				Assert.Equal(0, MyPrefs.GetInt("IsTutorialActive", 1));
				Assert.Equal(new[] { 100, 10, 20, 5 }, new[] { PlayerSession.getCoins(), PlayerSession.getBingoTickets(), PlayerSession.getTotalKeys(), PlayerSession.getBingoPowerUps() });
				Assert.Equal("100", ObjectRefs.instance.mainMenuRefs.lbl_coins.text);

				Assert.Equal("True", Wire.Profile(play, Defined._guestLogin.login_token)["show_tutorial"].ToString(), true);
				LoadFile.instance.SetTutorial(false);   // DisableTutorial's next step (TutorialManager.cs:105)
				Assert.True(Round.Told(play, "show_tutorial", "false"));
			}
		}
	}
}
