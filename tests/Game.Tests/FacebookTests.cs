using System.Text.Json.Nodes;
using FenlaDex;
using Host;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class FacebookTests
	{
		static FBIdentity Ada()
		{
			return new FBIdentity { Id = "fb-ada", FirstName = "Ada", LastName = "Lovelace", Email = "ada@example.com", FriendIds = { "fb-fran" } };
		}

		// J3: the Facebook button signs the identity in, the server knows the player by it, and the settings log out.
		[Fact]
		public void FacebookSignInConnectsAsTheFacebookUserAndLogsOut()
		{
			using (Play play = new Play())
			{
				FB.Logout();
				Peer.Facebook(play.Server, "fb-fran", "Fran").Dispose();   // a friend who already plays
				FB.Identity = Ada();
				play.Booted();
				play.Click("_ScriptObj FacebookSignIn");
				Assert.True(play.Until(() => ObjManager.FBSettingMessage == "Logout" && Defined.ProfileFriendList._facebook_friends.Count > 0),
					"Facebook lobby with friends");

				Assert.False(UserLogin.instance.IsCurrentUserIsGuest);
				JsonObject stored = Wire.Profile(play, Defined._facebookLogin.login_token);
				Assert.Equal("Ada", (string)stored["first_name"]);
				Assert.Equal("Lovelace", (string)stored["last_name"]);
				Assert.Equal("ada@example.com", (string)stored["email"]);
				Assert.Equal("Fran Peer", Defined.ProfileFriendList._facebook_friends.Single().full_name);
				Assert.Equal(100 + 1500, PlayerSession.getCoins());   // first Facebook sync reward
				Assert.Equal(1, MyPrefs.GetInt("IsFBLoggedIn", 0));

				play.Click("Camera FBLogin_FromSettings");
				Assert.True(play.Until(() => SceneLoader.instance.login.activeSelf && GameAPI.POMELO_CLIENT == null), "login screen");
				Assert.False(FB.IsLoggedIn);
				Assert.Equal(0, MyPrefs.GetInt("IsFBLoggedIn", 1));

				FB.Identity = null;   // back at the login screen a cancelled sign-in leaves it up
				play.Click("_ScriptObj FacebookSignIn");
				Assert.True(play.Until(() => !UserLogin.instance.IsFBButtonClicked, 5), "answer of the sign-in");
				Assert.True(SceneLoader.instance.login.activeSelf);
			}
		}

		// J3: a second start logs the Facebook player in by itself, to the same lobby as the button.
		[Fact]
		public void SecondStartLogsTheFacebookPlayerInToAWholeLobby()
		{
			using (Play play = new Play())
			{
				FB.Logout();
				FB.Identity = Ada();
				play.Booted();
				play.Click("_ScriptObj FacebookSignIn");
				Assert.True(play.Until(() => ObjManager.FBSettingMessage == "Logout"), "Facebook lobby");

				PlayerLoop.Quit();   // the game ends; its prefs stay in the file
				PlayerLoop.Reset();
				Play.ResetStatics();   // a new process, still logged in to Facebook
				FB.Identity = Ada();
				Scenes.Start(play.Server.GamePort, play.Server.HttpPort);
				Assert.True(play.Until(() => PlayerLoop.LoadedScene == Scenes.BingoLive && ObjManager.FBSettingMessage == "Logout" && !SceneLoader.instance.cam.activeSelf), "Facebook lobby");
				play.Frames(1);
				ObjectRefs.MainMenuRefs lobby = ObjectRefs.instance.mainMenuRefs;
				Assert.Equal("100 10 20 5 1", string.Join(" ", lobby.lbl_coins.text, lobby.lbl_tickets.text, lobby.lbl_keys.text, lobby.lbl_powerplays.text, lobby.lbl_level.text));
			}
		}

		// J3: without an identity the login is cancelled and the login screen stays; a guest connects Facebook from the
		// settings and stays the same player on the server.
		[Fact]
		public void CancelledLoginStaysAndAGuestConnectsFromSettings()
		{
			using (Play play = new Play())
			{
				FB.Logout();   // no Facebook session left by an earlier start
				play.Booted();
				play.Click("_ScriptObj FacebookSignIn");
				Assert.True(play.Until(() => !UserLogin.instance.IsFBButtonClicked), "answer of the sign-in");
				Assert.True(SceneLoader.instance.login.activeSelf);
				Assert.False(SceneLoader.instance.loginIndicator.activeSelf);

				play.Click("_ScriptObj GuestSignIn");
				Assert.True(play.Until(() => ObjManager.FBSettingMessage == "Connect"), "guest lobby");
				string id = Defined.UserUniqueID;
				FB.Identity = Ada();
				play.Click("Camera FBLogin_FromSettings");
				Assert.True(play.Until(() => ObjManager.FBSettingMessage == "Logout"), "Facebook lobby");

				Assert.Equal(id, Defined.UserUniqueID);
				Assert.Equal("Ada", (string)Wire.Profile(play, Defined._facebookLogin.login_token)["first_name"]);
				Assert.Equal(100 + 1500, PlayerSession.getCoins());
				FB.Logout();
			}
		}
	}
}
