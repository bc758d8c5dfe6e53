// Helpers of the lobby, tournament, shop, mini-game and friends tests: Peer, another player of the stand-in server
// driven over its protocol (the engine runs one game per process); Steps, the shared steps of the jobs.
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json.Nodes;
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	sealed class Peer : IDisposable
	{
		static readonly HttpClient Http = new HttpClient();
		readonly TcpClient tcp;
		readonly StreamReader reader;
		readonly StreamWriter writer;
		readonly int httpPort;
		int id;
		public string Token;

		/// <summary>Enters the game server as the player of the login token.</summary>
		public Peer(GameServer.StandInServer server, string token)
		{
			httpPort = server.HttpPort;
			tcp = new TcpClient("127.0.0.1", server.GamePort);
			reader = new StreamReader(tcp.GetStream());
			writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true };
			if (token == null) return;
			Token = token;
			Request("connector.entryHandler.enter", new JsonObject { ["login_token"] = Token });
		}

		/// <summary>Logs in a Facebook player with the given friends and enters the game server.</summary>
		public static Peer Facebook(GameServer.StandInServer server, string fbId, string name, params string[] friends)
		{
			return Login(server, new JsonObject { ["loginType"] = "registration", ["fb_id"] = fbId,
				["first_name"] = name, ["last_name"] = "Peer", ["fb_friend_list"] = string.Join(",", friends) });
		}

		/// <summary>Registers a new guest and enters the game server.</summary>
		public static Peer Guest(GameServer.StandInServer server)
		{
			return Login(server, new JsonObject { ["loginType"] = "registration", ["is_guest"] = true });
		}

		static Peer Login(GameServer.StandInServer server, JsonObject login)
		{
			Peer peer = new Peer(server, null);
			peer.Token = peer.Request("gate.gateHandler.getConnector", login)["user"]["login_token"].GetValue<string>();
			peer.Request("connector.entryHandler.enter", new JsonObject { ["login_token"] = peer.Token });
			return peer;
		}

		public JsonObject Join(int room, int round)
		{
			return Request("connector.entryHandler.joinRoom", new JsonObject { ["roomConfigId"] = room, ["roundNumber"] = round });
		}

		public JsonObject Request(string route, JsonObject body)
		{
			writer.WriteLine(new JsonObject { ["id"] = ++id, ["route"] = route, ["body"] = body }.ToJsonString());
			while (true)
			{
				JsonObject msg = JsonNode.Parse(reader.ReadLine()).AsObject();
				if (msg["id"] != null && (int)msg["id"] == id) return msg["body"].AsObject();
			}
		}

		/// <summary>A call of the HTTP API with the form the game sends; answers the parsed JSON.</summary>
		public JsonNode Api(string method, string path, params (string, string)[] form)
		{
			var request = new HttpRequestMessage(new HttpMethod(method), "http://127.0.0.1:" + httpPort + "/api/v1/" + path)
			{ Content = new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)).Append(new("token", "t"))) };
			return JsonNode.Parse(Http.Send(request).Content.ReadAsStringAsync().Result);
		}

		public void Dispose() { tcp.Dispose(); }
	}

	static class Steps
	{
		/// <summary>A returning guest of the given level and coins, made on the server and remembered in the prefs
		/// (call before the boot's first frame); answers the login token.</summary>
		public static string ReturningGuest(Play play, int level, int coins)
		{
			using (Peer peer = new Peer(play.Server, null))
			{
				string token = peer.Api("POST", "sessions.json", ("device_id", "returning"))["login_token"].GetValue<string>();
				peer.Api("PUT", "users/" + token + ".json", ("user[current_level]", level.ToString()), ("user[coins]", coins.ToString()));
				PlayerPrefs.SetString("Device_ID", "returning");
				PlayerPrefs.SetString("IsFreshUser", "No");
				UserLogin.FreshUser = "No";
				return token;
			}
		}

		/// <summary>The lobby once the server's room list is in, as a player would wait for it.</summary>
		public static void Lobby(Play play)
		{
			play.InLobby();
			Assert.True(play.Until(() => Defined._room_data != null && Messages.instance.isShowFriends, 5), "rooms");
		}

		/// <summary>Runs a purchase and answers billing's answer, which the stand-in always gives unpaid.</summary>
		public static string Unpaid(Play play, Action purchase)
		{
			string answer = null;
			Action<string, int> failed = (error, code) => answer = error;
			GoogleIABManager.purchaseFailedEvent += failed;
			try
			{
				purchase();
				Assert.True(play.Until(() => answer != null, 5), "billing's answer");
				return answer;
			}
			finally { GoogleIABManager.purchaseFailedEvent -= failed; }
		}

		/// <summary>Ends the tournament periods of every entry on the stand-in server, as the end of the day, week or
		/// month would (the server keeps its entries in a private list; the test moves them to a past period).</summary>
		public static void EndPeriods(GameServer.StandInServer server)
		{
			var entries = (System.Collections.IList)typeof(GameServer.StandInServer).GetField("_entries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(server);
			foreach (object entry in entries) entry.GetType().GetField("Period").SetValue(entry, "2000-01-01");
		}

		/// <summary>Runs a click whose entry stops at the first line of RoomMenuHandler.RoomsOnClick, NumberDisplay.cs:99
		/// (Array.Copy of the scene's empty token array), and checks that it got there.</summary>
		public static void StopsInRoomsOnClick(Action click)
		{
			Exception stop = Record.Exception(click);
			Assert.Contains("RoomMenuHandler.RoomsOnClick", stop?.StackTrace ?? "no stop");
			Assert.Contains("NumberDisplay.Initialize", stop.StackTrace);
		}

		/// <summary>What RoomMenuHandler.RoomsOnClick does below its blocked first line for the carousel's centred room:
		/// the room, its theme and the server's join (a tournament's details).</summary>
		public static void RoomsOnClickBelowTheStop()
		{
			RoomData data = ThemeRotator.instance.tweenObj[ThemeRotator.instance.MCenter].GetComponent<RoomData>();
			RoomMenuHandler menu = RoomMenuHandler.instance;
			menu._gameroom = Defined._gameroom;
			menu.room_no = data.gameRoom == GAMEROOM.NORMAL_ROOM ? (int)data.normalRoom
				: data.gameRoom == GAMEROOM.SPECIAL_ROOM ? (int)data.specialRoom : (int)data.tournamentRoom;
			menu._roomname = data.gameRoom == GAMEROOM.NORMAL_ROOM ? data.normalRoom.ToString()
				: data.gameRoom == GAMEROOM.SPECIAL_ROOM ? data.specialRoom.ToString() : data.tournamentRoom.ToString();
			Defined.roomname = menu._roomname;
			ObjManager.gameLogic._gametheme = ObjManager.gameLogic.getTheme();
			if (data.gameRoom == GAMEROOM.TOURNAMENT_ROOM)
				GameAPI_ResponseHandler.OnTournamentRoomClickServerProcess(Defined.roomname);
			else
				GameAPI_ResponseHandler.OnRoomClickServerProcess(Defined.roomname, 0);
		}
	}
}
