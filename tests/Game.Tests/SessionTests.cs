using System.Text.Json.Nodes;
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class SessionTests
	{
		// J4: the profile goes to the server under its own names (vertical and horizontal bingos apart).
		[Fact]
		public void ProfileSyncStoresTheProfileOnTheServer()
		{
			using (Play play = new Play())
			{
				play.InLobby();
				play.Click("TutorialManager CloseTutorial");   // no sync while the tutorial runs
				// The reward screen shows the room's jigsaw count, which the sync reads back from that label; its own
				// line stops at the scene's empty background array (PuzzleManager.cs:264), so the count is set as it sets it.
				ProfileManager.JigsawPiecesCollected = PuzzleManager.instance.CountPiecesCollected("Statue_of_Liberty_USA");
				PlayerSession.setCoins(2345);
				PlayerSession.setTotalKeys(7);
				PlayerSession.setVerticalMatch(3);
				PlayerSession.setHorizontalMatch(5);
				PlayerSession.setDiagonalMatch(2);
				PlayerSession.setCornerMatch(1);
				LoadFile.instance.SendUserProfiledata();

				JsonObject stored = null;
				Assert.True(play.Until(() => (int)(stored = Wire.Profile(play, Defined._guestLogin.login_token))["coins"] == 2345, 5), "profile stored");
				Assert.Equal(7, (int)stored["keys"]);
				Assert.Equal(3, (int)stored["bingo_by_vertical_pattern"]);
				Assert.Equal(5, (int)stored["bingo_by_horizontal_pattern"]);
				Assert.Equal(2, (int)stored["bingo_by_diagonal_pattern"]);
				Assert.Equal(1, (int)stored["bingo_by_corner_pattern"]);
			}
		}

		// J33: the server's maintenance push shows "connection lost", whose closing reloads to the login screen; a login of
		// the same player elsewhere shows the "logged in elsewhere" notice.
		[Fact]
		public void ServerPushesSendThePlayerBack()
		{
			using (Play play = new Play())
			{
				play.InLobby();
				play.Click("TutorialManager CloseTutorial");   // while it runs the reload stops at a blank label (ProfileManager.cs:171)
				GameObject lost = ObjectRefs.instance.noticeRefs.ConnectionLost;
				play.Server.Maintenance = true;
				Assert.True(play.Until(() => ScreenHandler.instance.openDialogs.Contains(lost) && !ScreenHandler.instance.IsDialogInTransition), "connection lost");
				ScreenHandler.instance.CloseBtnOnClick(lost);
				Assert.True(play.Until(() => SceneLoader.instance.cam.activeSelf && GameAPI.POMELO_CLIENT == null), "login screen");

				play.Server.Maintenance = false;
				Defined.IsMultipleLoginOccured = false;
				play.Click("_ScriptObj GuestSignIn");
				Assert.True(play.Until(() => ScreenHandler.instance._currentScreen == UIScreen.Main && !SceneLoader.instance.cam.activeSelf), "lobby");
				new Peer(play.Server, Defined._guestLogin.login_token).Dispose();   // the same player enters from another client
				Assert.True(play.Until(() => ScreenHandler.instance.openDialogs.Contains(ObjectRefs.instance.noticeRefs.loginFacebook)), "notice");
				Assert.True(Defined.IsMultipleLoginOccured);
				Defined.IsMultipleLoginOccured = false;
			}
		}

		// J33: with the server gone, the next request is not answered and the watchdog reloads to the login screen.
		[Fact]
		public void LostServerReloadsToTheLoginScreen()
		{
			using (Play play = new Play())
			{
				Defined._room_data = null;
				play.InLobby();
				play.Click("TutorialManager CloseTutorial");
				Assert.True(play.Until(() => Defined._room_data != null), "rooms");
				play.Server.Dispose();
				play.Click("Camera NormalGameOnClick");
				play.Click("ThemeRotator EnterRoomOnClick");   // stops at NumberDisplay.cs:99 (empty scene array); its next step:
				GameAPI_ResponseHandler.OnRoomClickServerProcess("Statue_of_Liberty_USA", 0);
				Assert.False(SceneLoader.instance.login.activeSelf && SceneLoader.instance.cam.activeSelf);
				Assert.True(play.Until(() => SceneLoader.instance.login.activeSelf && SceneLoader.instance.cam.activeSelf
					&& GameAPI.POMELO_CLIENT == null, 15), "login screen");
			}
		}

		// J35: a client bug report reaches the server with its type, the player and the run-time lines; a socket
		// handshake error is reported as a connection issue.
		[Fact]
		public void ClientBugReportReachesTheServer()
		{
			using (Play play = new Play())
			using (Tap tap = new Tap())
			{
				play.InLobby();
				// what a failed parse and a socket error leave for the report (GameLogic.cs:113-127 sets the flag, but the
				// socket error it waits for is never raised by the present code)
				BingoMonitor.bingomonitor.AddLine("answer seen before the error");
				Defined.parserType = PARSERTYPE.GuestRequestAfterLogin;
				Defined.ClientBugReport_Message = "Error initializing handshake";
				Defined.ERRORSEND = true;
				Messages.instance.SendErrorMessage();
				Assert.True(play.Until(() => tap.From("[client_bug]") != null, 5), "report");

				string report = tap.From("[client_bug]");
				Assert.StartsWith("[client_bug] type=GuestRequestAfterLogin test_mode=False UserID: " + Defined.UserUniqueID, report);
				Assert.Contains("Internet Connection Issue or User Forcely Close App", report);
				Assert.Contains("answer seen before the error", report);
				Assert.False(Defined.ERRORSEND);
			}
		}
	}
}
