// Helpers of the room and round tests: entering a room, buying cards and starting a round as far as the game's code
// goes without the scenes' arrays, then the game's own next step below each line that stops (file:line given).
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	static class RoomPlay
	{
		/// <summary>Runs frames until the condition holds. A playerUpdate push's consumer, Messages.BingoPlayerUpdateCalled,
		/// stops at Messages.cs:970 (ProfileManager.TotalPlayers: the scene's empty lbl_players array) after its own logic
		/// and before its last line clears its flag, which would stop Messages' pump for good: the flag is cleared here
		/// once the consumer has run (it runs in the frame its push arrives).</summary>
		public static bool Run(this Play play, Func<bool> condition, double seconds = 10)
		{
			return play.Until(() =>
			{
				Defined.IsPlayerUpdateCalled = false;
				return condition();
			}, seconds);
		}

		/// <summary>A guest in the lobby who has closed the tutorial (a fresh player starts in it, and it keeps the
		/// profile from the server).</summary>
		public static Play Lobby(int waitSeconds = 1, int secondMs = 50)
		{
			return new Play(waitSeconds, secondMs).PastTutorial();
		}

		public static Play PastTutorial(this Play play)
		{
			play.InLobby();
			Assert.True(play.Until(() => Defined.BINGOPOINTJSONSTRING != null), "bingo points");
			play.Click("TutorialManager CloseTutorial");
			Assert.False(TutorialManager.IsActive);
			return play;
		}

		/// <summary>From the lobby into a room of the carousel, to the buy-cards screen.</summary>
		public static void Enter(this Play play, string room = "Statue_of_Liberty_USA")
		{
			bool special = Enum.IsDefined(typeof(SPECIALROOM), room);
			play.Click(special ? "Camera SpecialGameOnClick" : "Camera NormalGameOnClick");
			play.Frames(0.1);
			for (int turn = 0; turn < 30 && ThemeRotator.instance.GetRoomName(ThemeRotator.instance.MCenter) != room; turn++)
				play.Click("ThemeRotator RightArrowOnClick");
			Defined.IsNewRoomJoined = false;
			// The play button: RoomMenuHandler.RoomsOnClick stops at its first line, NumberDisplay.cs:99 (Initialize copies
			// the scene's ball objects, none here); its next lines take the room from the tile and ask to join it.
			play.Click("ThemeRotator EnterRoomOnClick");
			Steps.RoomsOnClickBelowTheStop();
			// The answer's consumer, Messages.RoomJoinResponseAction, stops at Messages.cs:1372 (the card costs' labels, the
			// scene's empty cardList); its next step opens the buy-cards screen, whose SetScreen(CardSelection) stops at
			// ObjManager.cs:2180 (the scene's empty leaderBoardPanel array), and its last line clears its flag.
			Assert.True(play.Run(() => Defined.IsNewRoomJoined), "joinRoom answer");
			play.Frames(0.05);
			PlayerLoop.Guard(() => RoomMenuHandler.instance.EnterRoom());
			Defined.IsNewRoomJoined = false;
		}

		/// <summary>Buys cards on the buy-cards screen. The tap, ObjAnimator.SelectCard(card), finds no card: the cards are
		/// the scene's ObjManager.CardList (empty) and it acts only in the state the cards' appear animation sets; its
		/// next lines set the count and buy (ScreenHandler.BuyCardsOnClick, which stops after the sit request and the
		/// tickets' payment in the profile upload, LoadFile.cs:383: ProfileManager.JigsawPiecesCollected reads a label
		/// the scene gives a text, empty here).</summary>
		public static void Buy(this Play play, int cards)
		{
			Defined.CURRENT_CARDS_COUNT = cards;
			play.Click("Camera BuyCardsOnClick");
			Assert.True(play.Run(() => Defined.IsPlayerSit), "sit answer");
		}

		/// <summary>Waits for the round the cards were bought for. Its consumer, Messages.BingoGameStartedCalled, stops at
		/// its first line, Messages.cs:1034 (ProfileManager.BingoLeft: the scene's empty lbl_bingosLeft array); its next
		/// lines make the round active. The round's game screen, SetScreen(Game) once the cards are made, is not reached
		/// (Messages.cs:662: ScreenHandler.getCellsGrid, the scene's empty tickets); its ShowGameMenu would stop at
		/// ObjManager.cs:2180 anyway, above its last lines (ScreenHandler.cs:489-490): the power-up bar ready, the
		/// game screen on (which the ball clock and the profile's saving ask for).</summary>
		public static void Started(this Play play)
		{
			Assert.True(play.Run(() => Defined.IsGameStartedCalled && ObjManager.gameLogic.theme != null), "gameStarted");
			ObjManager.gameLogic.StopSpectatorModeSimulation();
			Defined.IsCurrentGameActive = true;
			Defined.IsGameOverAtSpectate = false;
			Defined.IsGameStartedCalled = false;
			ScreenHandler.instance.IsGameOverByUser = false;
			ScreenHandler.instance._isSliderReset = true;
			ScreenHandler.instance._isGameScreenOn = true;
		}

		/// <summary>A round of one card, started.</summary>
		public static Play InRound()
		{
			Play play = Lobby();
			play.Enter();
			play.Buy(1);
			play.Started();
			return play;
		}
	}

}
