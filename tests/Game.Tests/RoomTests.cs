using System.Text.Json.Nodes;
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class RoomTests
	{
		[Fact]
		public void EnteringARoomGivesItsDeckTheWaitMessageAndTheCardPrice()
		{
			using (Play play = RoomPlay.Lobby())
			{
				play.Enter();
				Assert.Equal(Enumerable.Range(1, 75), Defined.game_play_tokens.OrderBy(n => n));
				Assert.Equal(75, Defined.TOKENS_COUNT);
				Assert.True(ObjectRefs.instance.buyCardsMenuRefs.BuyCardToStartGame.activeSelf);
				Assert.Equal(1, ObjManager.gameLogic.pt.purchase_ticket);
				Assert.Equal(UIScreen.CardSelection, ScreenHandler.instance._currentScreen);
			}
		}

		[Fact]
		public void BuyingCardsSitsPaysTicketsAndNumbersTheCardsFromTheDeck()
		{
			using (Play play = RoomPlay.Lobby())
			{
				play.Enter();
				play.Buy(2);
				Assert.Equal(UIScreen.Wait, ScreenHandler.instance._currentScreen);
				Assert.Equal(8, MyPrefs.GetInt("BingoTickets", 0));
				Assert.Equal("8", ObjectRefs.instance.mainMenuRefs.lbl_tickets.text);
				play.Click("Camera BuyCardsOnClick");   // a second tap while the seat is awaited: no second purchase, no charge
				Assert.Equal(8, MyPrefs.GetInt("BingoTickets", 0));
				play.Started();
				// The cards are numbered (Messages.GenerateTicket); showing them stops at Messages.cs:662 (no ticket grids).
				for (int card = 0; card < 2; card++)
				{
					int[] numbers = ((BingoImp)Defined._defined_bingo_computation.getBingo(card)).bingocellmatrix;
					Assert.Equal(0, numbers[12]);
					Assert.Equal(24, numbers.Where(n => n != 0).Distinct().Count(n => Defined.game_play_tokens.Contains(n)));
				}
			}
		}

		[Fact]
		public void PlayTimePushesMoveTheCurrentBall()
		{
			using (Play play = RoomPlay.InRound())
			{
				GameLogic logic = ObjManager.gameLogic;
				Assert.True(play.Run(() => logic.current_number_of_ball >= 3 && logic.current_number_of_ball == Defined.server_BallIndex));
				Assert.Equal(logic.current_number_of_ball, Defined.server_timer / 5);
			}
		}

		[Fact]
		public void DaubingCalledNumbersFillsThePowerUpBar()
		{
			using (Play play = RoomPlay.InRound())
			{
				// A tap reaches Messages.CellMarked through a raycast on a card's cell (BingoEvent; the stand-in has no pointer),
				// and there is no card (Messages.cs:662); so sent, it stops at its first line (ThemePlay.cs:359, no card pressed).
				play.Click("Messages CellMarked");
				FillPowerUpBar(play);
				Assert.Equal(1f, ObjManager.PowerPlayPanel.GetComponentsInChildren<UISlider>(true)[0].value);
				Assert.NotEqual(POWERPLAYTYPES.NONE, ObjManager.gameLogic.theme.powertype);
				Assert.NotEmpty(ObjManager.GameScreenRefs.pwSpritePowerPlay.spriteName);
			}
		}

		// Three correct daubs' step that raises the meter.
		static void FillPowerUpBar(Play play)
		{
			for (int daub = 0; daub < 3; daub++) ObjManager.gameLogic.theme.IncrementGlobalPowerPlay();
			Assert.True(play.Run(() => ScreenHandler.instance._isPowerUpBarFilled), "power-up bar full");
		}

		[Fact]
		public void ClaimingABingoPunchesAndTakesTheOwnRank()
		{
			using (Play play = RoomPlay.InRound())
			{
				Defined.PLAYER_POSITION = 0;
				// The card's bingo button reaches Messages.QuadButtonPressed through a raycast on a card, and there is no card
				// (Messages.cs:662); so sent, it stops at its first use of the card (Messages.cs:404). A valid claim's next
				// step is the punch.
				play.Click("Messages QuadButtonPressed");
				GameAPI_ResponseHandler.OnBingoPunchAction();
				Assert.True(play.Run(() => ObjectRefs.instance.buyCardsMenuRefs.lbl_bingosLeft.text == "0 Bingos Left"), "gameProgress");
				Assert.Equal(1, Defined.PLAYER_POSITION);
				Assert.True(Defined.is_current_card_punch);
				// A claim the server refuses (the round is over) leaves the card unpunched.
				GameAPI_ResponseHandler.OnBingoPunchAction();
				Assert.True(play.Run(() => !Defined.is_current_card_punch), "second claim refused");
			}
		}

		[Fact]
		public void UsingAPowerUpSpendsOneAndEmptiesTheBar()
		{
			using (Play play = RoomPlay.InRound())
			{
				FillPowerUpBar(play);
				Defined.IsPowerPlayActive = true;   // set where the cards are made (Messages.cs:698), below their stop
				play.Click("ObjAnimator SetPowerPlay");
				Assert.Equal(4, MyPrefs.GetInt("BingoPowerUps", 0));
				Assert.Equal(0, Defined.GLOBAL_POWER_PLAY_COUNT);
				Assert.False(ScreenHandler.instance._isPowerUpBarFilled);
			}
		}

		[Fact]
		public void ARevealedBallIsCalledOnce()
		{
			using (Play play = RoomPlay.InRound())
			{
				// Reveal & Daub draws the next ball and marks it on the chart (NumberDisplay.TweenRevealedBalls); the draw
				// stops after the mark, at NumberDisplay.cs:399 (the scene's empty ball labels).
				int ball = NumberDisplay.instance._tokenList[0];
				Assert.NotNull(Record.Exception(() => NumberDisplay.instance.TweenRevealedBalls()));
				Assert.Single(NumberDisplay.instance._generatedList, n => n == ball);
				Assert.Contains(ball, ObjManager.gameLogic.theme.themeui.display_grid_datas);   // a daub on it counts
			}
		}

		[Fact]
		public void BuyingPowerUpsTakesCoinsOrAsksForMore()
		{
			using (Play play = RoomPlay.InRound())
			{
				PlayerSession.setProfileBingoPowerUps(0);   // all used
				play.Click("Camera BuyMorePowerUps");
				Assert.True(play.Run(() => ScreenHandler.instance.openDialogs.Contains(ObjManager.NoticeList.NotEnoughCoins)), "not enough coins");
				Assert.Equal(0, MyPrefs.GetInt("BingoPowerUps", -1));
				PlayerSession.setCoins(450);   // as the shop leaves them; the purchase stops after the wallet's update, at
				play.Click("Camera BuyMorePowerUps");   // ObjManager.cs:651 (the power-up bar's sprite names)
				Assert.Equal(150, MyPrefs.GetInt("TotalCoins", 0));
				Assert.Equal(5, MyPrefs.GetInt("BingoPowerUps", 0));
				Assert.Equal("150", ObjectRefs.instance.mainMenuRefs.lbl_coins.text);
			}
		}

		[Fact]
		public void ChatGoesThroughTheRoomAndShowsAsARow()
		{
			using (Play play = RoomPlay.Lobby())
			{
				play.Enter();
				int row = DynamicObjs.chatMsgCount;
				UIInput.current = ObjectRefs.instance.gameScreenRefs.lbl_chatMsg;
				UIInput.current.value = "Hello room";
				play.Click("Camera SubmitChatMessage");
				Assert.Equal("", UIInput.current.value);
				Assert.True(play.Run(() => DynamicObjs.chatMsgCount == row + 1), "chatProgress");
				Assert.Equal("Guest says:", DynamicObjs.chatMessages[row].lbl_sender.text);
				Assert.Equal("Hello room", DynamicObjs.chatMessages[row].lbl_message.text);
			}
		}

		[Fact]
		public void LeavingTheRoomStandsUpAndGoesBackToTheCarousel()
		{
			using (Play play = RoomPlay.Lobby())
			{
				play.Enter();
				// The options dialog's lobby button; LobbyOnClick stops after the standUp request, in the profile upload
				// (Messages.cs:121, LoadFile.cs:383).
				play.Click("Camera SetIsLeaveRoom");
				play.Click("Camera LeaveRoomBtnOnClick");
				Assert.Equal(NORMALROOM.none, Defined.CurrentNormalRoom);
				Assert.True(play.Run(() => !Defined.IsPlayerInRoom), "standUp answer");
				// Its consumer hands PlayerLeaveRoomAction to the end of the loading transition, which never comes: the
				// transition's end is the clip event (DynamicEvents.EndAnimation) of the scene's transition menu, so
				// ObjAnimator.cs:2623 returns. The delegate is run by its name, as the event would.
				play.Frames(0.1);
				play.Click("Messages PlayerLeaveRoomAction");
				Assert.Equal(UIScreen.Regular, ScreenHandler.instance._currentScreen);
			}
		}

		[Fact]
		public void TheRoundsEndPaysTheBingoReward()
		{
			using (Play play = RoomPlay.InRound())
			{
				Defined.PLAYER_POSITION = 0;
				GameAPI_ResponseHandler.OnBingoPunchAction();
				// gameProgress: its consumer, Messages.BingoGameProgressCalled, stops at Messages.cs:983 (the bingos-left
				// labels) before its next line keeps the rank.
				Assert.True(play.Run(() => Defined.PLAYER_POSITION == 1 && Defined.IsGameOverAtSpectate), "gameOver");
				ObjManager.gameLogic.theme.playerpositions.Add(Defined.PLAYER_POSITION);
				// gameOver: its consumer, Messages.BingoGameOver, stops at Messages.cs:796 (ProfileManager.TotalPlayers)
				// before its next step ends the match; the standUp answer then opens the reward screen and pays the reward.
				play.Click("Camera CurrentMatchOver");
				Assert.True(play.Run(() => ObjManager.ShowGameRewardMenu), "reward screen");
				play.Frames(0.2);
				// The reward screen's animation stops at RewardAnimator.cs:93 (the scene's rays), before the rank cards;
				// the collect button's step for them saves the profile (and stops in its upload, LoadFile.cs:383).
				PlayerLoop.Guard(ObjManager.gameLogic.theme.SavePlayerProfile);
				Assert.Equal(200, MyPrefs.GetInt("TotalCoins", 0));
				Assert.Equal(10, MyPrefs.GetInt("BingoTickets", 0));
				Assert.Equal(1, MyPrefs.GetInt("TotalPlayed", 0));
			}
		}

		[Fact]
		public void CheatMenuWritesTheWalletFromItsLabels()
		{
			using (Play play = RoomPlay.Lobby())
			{
				// Opening the CheatMenu dialog fills its labels from the prefs; the player edits them and applies.
				play.Click("Camera SetCheatMenu");
				Assert.Equal("100", ObjectRefs.instance.cheatRefs.lbl_coins.text);
				ObjectRefs.instance.cheatRefs.lbl_coins.text = "5000";
				ObjectRefs.instance.cheatRefs.lbl_tickets.text = "50";
				ObjectRefs.instance.cheatRefs.lbl_keys.text = "7";
				ObjectRefs.instance.cheatRefs.lbl_powerups.text = "9";
				play.Click("Camera CheatBtnOnClick");
				Assert.Equal(new[] { 5000, 50, 7, 9 }, new[] { "TotalCoins", "BingoTickets", "Keys", "BingoPowerUps" }.Select(k => MyPrefs.GetInt(k, 0)));
				Assert.Equal("5000", ObjectRefs.instance.mainMenuRefs.lbl_coins.text);
				Assert.False(TutorialManager.IsActive);
			}
		}

		[Fact]
		public void InputModeToggleFlipsItsLabel()
		{
			using (Play play = RoomPlay.InRound())
			{
				UILabel label = ScreenHandler.instance.GetUserInpuObj().GetComponentInChildren<UILabel>();
				play.Click("GameLogic ChangeUserInput");
				Assert.Equal("Automatic", label.text);
				play.Click("GameLogic ChangeUserInput");
				Assert.Equal("Manual", label.text);
			}
		}

		// Mended slip (GameAPI_ResponseHandler.OnTicketPurchasedResponse): a seat taken with exactly the last ball of the
		// late join passed (5, Speed Bingo 3) joins the running round, as Messages reads the same count (<=): the seat's
		// answer becomes the round's data (OnTicketPurchaseAction takes its deck in place of the join's).
		[Theory]
		[InlineData("Statue_of_Liberty_USA", 1, 5)]
		[InlineData("Speed_Bingo", 16, 3)]
		public void ASeatAtTheLastBallOfTheLateJoinJoinsTheRunningRound(string room, int roomId, int balls)
		{
			using (Play play = RoomPlay.Lobby(1, 100))
			using (Peer rival = Peer.Guest(play.Server))   // a second player seated in the room, so that its rounds run
			{
				rival.Join(roomId, 0);
				rival.Request("bingo.bingoHandler.sit", new JsonObject { ["cardsCount"] = 4 });
				// The cheat menu gives the level that opens the room (Speed Bingo: 4).
				play.Click("Camera SetCheatMenu");
				ObjectRefs.instance.cheatRefs.lbl_level.text = "4";
				play.Click("Camera CheatBtnOnClick");
				play.Enter(room);
				List<int> joined = Defined.game_play_tokens;
				Assert.True(play.Run(() => Defined.server_BallIndex == balls), "ball " + balls);
				play.Buy(1);
				Assert.Equal(balls, Defined.NewUpdatedBallCount);
				Assert.NotSame(joined, Defined.game_play_tokens);
				Assert.Equal(joined, Defined.game_play_tokens);
				Assert.Equal(joined.Count, Defined.TOKENS_COUNT);
				Assert.False(Defined.IsBingoBallElapsed);
			}
		}
	}
}
