using FenlaDex;
using Host;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class BootTests
	{
		// J1: the country and the server's state decide how the boot ends.
		[Fact]
		public void BootFollowsTheServersCountryAndState()
		{
			using (Play play = new Play())
			{
				play.Server.Country = "India";
				play.InLobby();
				Assert.Equal("India", MyPrefs.GetString("Country"));
				Assert.Equal(4, MyPrefs.GetInt("CountryHit", 0));
				Assert.Equal("INR", Defined.CurrencyCode);   // the server placed the player by the country sent at login
			}
			using (Play play = new Play())
			{
				play.Server.Maintenance = true;
				Assert.True(play.Until(() => SceneLoader.nativeDialogType != NativeDialogType.None, 10));
				play.Frames(1);
				Assert.Equal(NativeDialogType.UnderMaintenance, SceneLoader.nativeDialogType);
				Assert.Equal(Scenes.Boot, PlayerLoop.LoadedScene);
			}
			using (Play play = new Play())
			{
				play.Server.UpdateRequired = true;
				Assert.True(play.Until(() => SceneLoader.nativeDialogType != NativeDialogType.None, 10));
				play.Frames(1);
				Assert.Equal(NativeDialogType.Update, SceneLoader.nativeDialogType);
				Assert.Equal(Scenes.Boot, PlayerLoop.LoadedScene);
			}
			using (Play play = new Play())
			{
				play.Server.Dispose();   // no answer at all: three tries for the country, then the game starts anyway
				play.Booted();
				Assert.Equal("United State", MyPrefs.GetString("Country"));
				Assert.Equal(3, MyPrefs.GetInt("CountryHit", 0));
				Assert.Equal(NativeDialogType.None, SceneLoader.nativeDialogType);
			}
		}

		// J2: a second start with the same PlayerPrefs logs the same guest in again, and keeps the country it found.
		[Fact]
		public void SecondStartRemembersTheGuest()
		{
			using (Play play = new Play())
			{
				play.InLobby();
				string token = Defined._guestLogin.login_token, id = Defined.UserUniqueID, device = MyPrefs.GetString("Device_ID");

				PlayerLoop.Quit();   // the game ends; its prefs stay in the file
				PlayerLoop.Reset();
				Play.ResetStatics();   // a new process
				play.Server.Country = "India";
				Scenes.Start(play.Server.GamePort, play.Server.HttpPort);
				play.InLobby();

				Assert.Equal(token, Defined._guestLogin.login_token);
				Assert.Equal(id, Defined.UserUniqueID);
				Assert.Equal(device, MyPrefs.GetString("Device_ID"));
				Assert.Equal("United States", MyPrefs.GetString("Country"));
			}
		}
	}
}
