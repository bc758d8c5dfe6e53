/*
 * Logs in as a guest through Play and checks that the lobby shows the server's starting coins,
 * tickets and level, and that a device id was saved.
 */
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class LoginTests
	{
		[Fact]
		public void GuestLoginReachesTheLobbyWithTheServersWallet()
		{
			using (Play play = new Play())
			{
				// InLobby boots to the login screen, clicks the guest sign-in and waits until the
				// main screen is current and the camera object is inactive.
				play.InLobby();
				Assert.Equal("100", ObjectRefs.instance.mainMenuRefs.lbl_coins.text);
				Assert.Equal("10", ObjectRefs.instance.mainMenuRefs.lbl_tickets.text);
				Assert.Equal("1", ObjectRefs.instance.mainMenuRefs.lbl_level.text);
				Assert.Equal("127.0.0.1", Defined._guestLogin.host);   // the server's host as sent, not its JSON text
				Assert.False(string.IsNullOrEmpty(MyPrefs.GetString("Device_ID", "")));
			}
		}
	}
}
