using System.Text.Json.Nodes;
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>The plain slips mended in e4dc6a7.</summary>
	public class SlipTests
	{
		/// <summary>Slip 2 (WheelSpin.cs: a stop between 340 and 360 degrees matched no sector) and slip 3 (GS_Parcing.cs:
		/// Weekly and Monthly read the Daily prizes), through the tournaments' Prizes dialog (J19f). The game's own
		/// Patterns give every tournament the same prizes, so the boot reads a copy whose Weekly and Monthly prizes are
		/// twice and four times the Daily ones.</summary>
		[Fact]
		public void WheelPast340AndWeeklyAndMonthlyPrizesGiveTheirOwnValues()
		{
			string resources = PlayerLoop.ResourcesPath, copy = Path.Combine(Path.GetTempPath(), "bingo-resources-" + Guid.NewGuid());
			try
			{
				Directory.CreateDirectory(Path.Combine(copy, "Bingo"));
				File.Copy(Path.Combine(resources, "Bingo", "MiniGames.json"), Path.Combine(copy, "Bingo", "MiniGames.json"));
				JsonNode patterns = JsonNode.Parse(File.ReadAllText(Path.Combine(resources, "Bingo", "Patterns.json")));
				foreach ((string tournament, int times) in new[] { ("Weekly", 2), ("Monthly", 4) })
					foreach (var prize in patterns["Tournament"][tournament]["Prizes"].AsObject())
						foreach (string what in new[] { "Coin", "Tickets" })
							prize.Value[what] = (int)prize.Value[what] * times;
				File.WriteAllText(Path.Combine(copy, "Bingo", "Patterns.json"), patterns.ToJsonString());
				PlayerLoop.ResourcesPath = copy;

				using (Play play = new Play())
				{
					Steps.ReturningGuest(play, 20, 5000);
					Steps.Lobby(play);

					WheelSpin wheel = UnityEngine.Object.FindObjectOfType<WheelSpin>();
					int tickets = PlayerPrefs.GetInt("BingoTickets");
					wheel.SetDefault();   // as StartSpin does
					wheel.transform.Find("Wheel").eulerAngles = new Vector3(0, 0, 350);
					wheel.StartCoroutine("AwardBonus");
					Assert.True(play.Until(() => PlayerPrefs.GetInt("BingoTickets") == tickets + 5, 3), "5 tickets of the sector 340-25");
					Assert.Equal("5", wheel.lbl_Reward.text);

					play.Click("Camera TournamentGameOnClick");
					foreach (string expected in new[] { "10000 100 6000 60 4000 40", "20000 200 12000 120 8000 80" })
					{
						play.Click("ThemeRotator RightArrowOnClick");
						Steps.StopsInRoomsOnClick(ThemeRotator.instance.EnterRoomOnClick);
						Steps.RoomsOnClickBelowTheStop();
						Assert.True(play.Until(() => ScreenHandler.instance._currentScreen == UIScreen.TournamentRounds && !Defined.IsTournamentTabOpened, 5));
						ScreenHandler.instance.OpenDialogOnClick(ObjManager.TournamentPrizesRefs.tournamentPrizes);
						DynamicObjs.SetTournamentPrize();   // what OnDialogOpen does for the scene's dialog named "Prizes"
						var labels = ObjManager.TournamentPrizesRefs;
						Assert.Equal(expected, string.Join(" ", labels.lbl_1stCoins.text, labels.lbl_1stTickets.text, labels.lbl_2ndCoins.text,
							labels.lbl_2ndTickets.text, labels.lbl_3rdCoins.text, labels.lbl_3rdTickets.text));
					}
				}
			}
			finally
			{
				PlayerLoop.ResourcesPath = resources;
				Directory.Delete(copy, true);
			}
		}

		/// <summary>Slip 7 (DynamicEvents.cs: an accept marked the gift by its row's position, which the removal of an
		/// accepted row shifts): two gifts received from two friends are both credited.</summary>
		[Fact]
		public void SecondReceivedGiftIsCreditedAfterTheFirstRowIsRemoved()
		{
			using (Play play = new Play())
			using (Peer bea = Peer.Facebook(play.Server, "fb-bea", "Bea", "fb-me"))
			using (Peer cy = Peer.Facebook(play.Server, "fb-cy", "Cy", "fb-me"))
			{
				SocialTests.FacebookLobby(play);
				string me = Defined._facebookLogin.login_token;
				foreach ((Peer friend, string type) in new[] { (bea, "coins"), (cy, "tickets") })   // asked earlier, sent now
				{
					JsonNode ask = friend.Api("POST", "gift_requests.json", ("login_token", me), ("send_to_token", friend.Token), ("gift_type", type), ("is_asked", "true"));
					friend.Api("PUT", "gift_requests/" + ask["id"] + ".json", ("login_token", friend.Token), ("gift_request[confirmed]", "true"), ("gift_request[id]", ask["id"].ToString()));
				}
				int coins = PlayerPrefs.GetInt("TotalCoins"), tickets = PlayerPrefs.GetInt("BingoTickets");
				SocialTests.ReceivedTab(play, 2);
				DynamicObjs.receivedTabs[0].tab.GetComponent<DynamicEvents>().AcceptGift();
				Assert.True(play.Until(() => PlayerPrefs.GetInt("TotalCoins") == coins + 200, 5), "first gift");
				DynamicObjs.receivedTabs[0].tab.GetComponent<DynamicEvents>().AcceptGift();   // the second, now the first row
				Assert.True(play.Until(() => PlayerPrefs.GetInt("BingoTickets") == tickets + 5, 5), "second gift");
			}
		}
	}
}
