using System.Text.Json.Nodes;
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class LoginErrorTests
	{
		// The login's error paths: a refused login, an empty answer, a user the login parsers cannot read and an enter
		// that the server refuses keep the player out of the lobby, and a parser that fails names itself (the type of the
		// client bug report).
		[Fact]
		public void FailedLoginAnswersKeepThePlayerOut()
		{
			using (Play play = new Play())
			using (ScriptedServer gate = new ScriptedServer())
			{
				JsonObject good;
				using (Peer peer = new Peer(play.Server, null))
					good = peer.Request("gate.gateHandler.getConnector", new JsonObject { ["loginType"] = "registration" });
				play.Booted();
				FB.Logout();
				Defined._guestLogin = null;
				Defined._facebookLogin = null;
				Defined._room_data = null;
				GameAPI.instance.SERVER_PORT = gate.Port.ToString();

				string With(string field, JsonNode value, int port = 0)   // the good answer with one field changed; enter goes to the gate
				{
					JsonObject a = (JsonObject)good.DeepClone();
					a["user"][field] = value;
					a["port"] = port == 0 ? gate.Port : port;
					return a.ToJsonString();
				}
				void Answer(string answer, string signIn = "GuestSignIn")
				{
					gate.Answers["gate.gateHandler.getConnector"] = answer;
					GameAPI_ResponseHandler.GUEST_DATA = GameAPI_ResponseHandler.FACEBOOK_DATA = null;
					Defined.parserType = PARSERTYPE.NONE;
					play.Click("_ScriptObj " + signIn);
					Assert.True(play.Until(() => (GameAPI_ResponseHandler.GUEST_DATA ?? GameAPI_ResponseHandler.FACEBOOK_DATA) != null, 5), "answer");
					Assert.DoesNotContain("connector.entryHandler.enter", gate.Routes);
				}

				Answer("{\"loginSuccess\":false}");
				Assert.Null(GameAPI.POMELO_CLIENT);
				Assert.False(GameAPI.instance.IsThereConnectionAvailable);   // the watchdog will reload
				Answer("{}");
				Assert.False(GameAPI.instance.IsThereConnectionAvailable);
				Answer(new JsonObject { ["loginSuccess"] = true, ["host"] = "127.0.0.1", ["port"] = gate.Port, ["user"] = new JsonObject() }.ToJsonString());
				Assert.Equal(PARSERTYPE.GuestRequestAfterLogin, Defined.parserType);
				Assert.Null(Defined._guestLogin);
				Answer(With("total_daubs", "many"));
				Assert.Equal(PARSERTYPE.BingoProfileGameData, Defined.parserType);
				Assert.Equal("", MyPrefs.GetString("Device_ID"));
				FB.Identity = new FBIdentity { Id = "fb-ada", FirstName = "Ada" };
				Answer(With("show_tutorial", "maybe"), "FacebookSignIn");
				Assert.Equal(PARSERTYPE.FacebookRequestAfterLogin, Defined.parserType);
				Assert.Null(Defined._facebookLogin);

				Answer(With("login_token", "no-such-token", play.Server.GamePort));   // the stand-in server answers enter with 500
				Assert.True(play.Until(() => GameAPI.POMELO_CLIENT == null, 5), "disconnected");
				Assert.False(UserLogin.instance.IsConnectedToServer);
				Assert.Null(Defined._room_data);
				Assert.False(Defined.IsUpdateUserProfile);
				FB.Logout();
			}
		}

		// The login and profile parsers that the present login does not call, and the rooms, friends and in-app lists it
		// asks after the login, given an empty or a malformed answer.
		[Fact]
		public void ParsersNameThemselvesWhenAnAnswerIsBroken()
		{
			foreach ((Action parse, PARSERTYPE type) in new (Action, PARSERTYPE)[] {
				(() => new LoginParser(""), PARSERTYPE.LoginParser),
				(() => new LoginParser("{\"host\":\"127.0.0.1\"}"), PARSERTYPE.LoginParser),
				(() => new RequestAfterLogin(""), PARSERTYPE.RequestAfterLogin_STRING),
				(() => new RequestAfterLogin(new JSONObject("{\"id\":\"x\"}")), PARSERTYPE.RequestAfterLogin_JSON),
				(() => new RoomJsonData("{}"), PARSERTYPE.RoomJsonData),
				(() => new FriendList().GetOneTimeFriendJsonList("[{}]"), PARSERTYPE.GiftProfile_WITHFRIENDS),
				(() => new DynamicInAppParser(InappType.normal, "[{}]"), PARSERTYPE.DynamicInAppParser) })
			{
				Defined.parserType = PARSERTYPE.NONE;
				Assert.ThrowsAny<Exception>(parse);
				Assert.Equal(type, Defined.parserType);
			}

			BingoProfileGameData empty = new BingoProfileGameData("{}");   // an empty profile is not read at all
			Assert.Null(empty.logintoken);
			Assert.Equal(PARSERTYPE.NONE, Defined.parserType);
			Assert.Empty(new DynamicInAppParser(InappType.normal, "{}").inappdatas);
		}
	}
}
