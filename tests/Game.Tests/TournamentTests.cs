using System.Text.Json.Nodes;
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class TournamentTests
	{
		/// <summary>J19a and b: entering the Weekly takes its fee (a fee above the coins left is refused), the server's
		/// details open the round list, a round is joined and sat, and once the round is over the list moves on.</summary>
		[Fact]
		public void WeeklyTournamentTakesItsFeeAndKeepsThePlayedRound()
		{
			using (Play play = new Play())
			using (Peer other = Peer.Facebook(play.Server, "fb-other", "Other"))
			{
				string token = Steps.ReturningGuest(play, 14, 1000);
				Steps.Lobby(play);
				play.Click("Camera TournamentGameOnClick");
				play.Click("ThemeRotator RightArrowOnClick");
				Assert.Equal("Weekly", Defined.activeRoomAtCarousel);
				Assert.Equal("500", ObjectRefs.instance.carouselRefs.lbl_fee.text);

				Steps.StopsInRoomsOnClick(ThemeRotator.instance.EnterRoomOnClick);
				Assert.Equal("500", ObjectRefs.instance.mainMenuRefs.lbl_coins.text);
				Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
				play.Click("ThemeRotator RightArrowOnClick");
				Assert.Equal("1000", ObjectRefs.instance.carouselRefs.lbl_fee.text);
				ThemeRotator.instance.EnterRoomOnClick();   // the Monthly fee is more than is left: not entered
				Assert.Contains(ObjManager.NoticeList.NotEnoughCoins, ScreenHandler.instance.openDialogs);
				Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
				Assert.True(play.Until(() => !ScreenHandler.instance.IsDialogInTransition, 3), "notice shown");
				ScreenHandler.instance.CloseBtnOnClick(ObjManager.NoticeList.NotEnoughCoins);
				Assert.True(play.Until(() => !ThemeRotator.instance.isPlaying, 3), "notice closed");
				play.Click("ThemeRotator LeftArrowOnClick");
				Assert.Equal("Weekly", Defined.activeRoomAtCarousel);

				Steps.RoomsOnClickBelowTheStop();
				Assert.True(play.Until(() => ScreenHandler.instance._currentScreen == UIScreen.TournamentRounds, 5), "round list");
				Assert.Equal("0", ObjectRefs.instance.tournamentMenuRefs.UserRank.text);

				play.Click("Camera RoundOnClick");  // joins round 1, then stops in OpenPurchaseScreen at ObjManager.cs:2180
				Assert.True(play.Until(() => (bool)other.Api("GET", "users/" + token + "/tournament_fee_paid.json")["weekly"], 5), "entry of the week");
				GameAPI_ResponseHandler.OnTicketPurchase(1);   // the sit of ScreenHandler.BuyCardsOnClick
				other.Join(27, 1);
				other.Request("bingo.bingoHandler.sit", new JsonObject { ["cardsCount"] = 1 });
				Assert.True(play.Until(() => (bool)other.Request("bingo.bingoHandler.punch", new JsonObject())["success"], 5), "the round's only bingo");
				Steps.RoomsOnClickBelowTheStop();
				Assert.True(play.Until(() => ObjectRefs.instance.tournamentMenuRefs.UserRank.text == "2", 5), "rank after the round");
				Assert.Equal(1, Defined.CurrentTournamentRoundNumber);   // round 2 is next
			}
		}

		/// <summary>J19d and c: the global board ranks the day's players by score, the friends board only the player and
		/// friends; once the day is over the Results pay the player's prize, which the server then marks collected.</summary>
		[Fact]
		public void DailyLeaderboardRanksThePlayersAndTheEndedDayPaysItsPrize()
		{
			using (Play play = new Play(1, 2))
			using (Peer other = Peer.Facebook(play.Server, "fb-other", "Other"))
			{
				string token = Steps.ReturningGuest(play, 10, 100);
				using (Peer earlier = new Peer(play.Server, token)) earlier.Join(26, 1);   // the guest's entry of the day
				other.Join(26, 1);
				other.Request("bingo.bingoHandler.sit", new JsonObject { ["cardsCount"] = 1 });
				Assert.True(play.Until(() => (bool)other.Request("bingo.bingoHandler.punch", new JsonObject())["success"], 5), "bingo of the other");

				Steps.Lobby(play);
				play.Click("Camera TournamentGameOnClick");
				Steps.StopsInRoomsOnClick(ThemeRotator.instance.EnterRoomOnClick);
				Steps.RoomsOnClickBelowTheStop();
				Assert.True(play.Until(() => ScreenHandler.instance._currentScreen == UIScreen.TournamentRounds, 5), "round list");
				Assert.Equal("2", ObjectRefs.instance.tournamentMenuRefs.UserRank.text);

				play.Click("Camera OpenGlobalLeaderboardTab");   // its rows stop at ScreenHandler.cs:657, GetChild(3) of the scene's empty row
				Assert.True(play.Until(() => ScreenHandler.instance.PlayerNamesList?.FirstOrDefault()?.text == "Other Peer", 5), "global board");
				Assert.Equal(new[] { "Other Peer:1000", "Guest:0" }, Defined.tournamentleaderboard.leaderboardplayers.Select(p => p.name + ":" + p.score));
				play.Click("Camera OpenFriendLeaderboardTab");
				Assert.True(play.Until(() => Defined.tournamentleaderboard?.leaderboardplayers?.Count == 1, 5), "friends board");
				Assert.Equal("Guest", Defined.tournamentleaderboard.leaderboardplayers[0].name);

				Steps.EndPeriods(play.Server);
				Steps.RoomsOnClickBelowTheStop();
				Assert.True(play.Until(() => ScreenHandler.instance.openDialogs.Contains(ObjManager.TournamentResultRefs.tournamentResultMenu), 5), "results");
				var parsed = Defined.tournamentRewardParser;   // what OnDialogOpen does for the scene's dialog named "Results"
				DynamicObjs.SetTournamentResult(parsed.coins, parsed.tickets, Defined.tournamentRoomData.totalScore, parsed.rank);
				Assert.Equal("2nd 3000 30", ObjManager.TournamentResultRefs.lbl_rank.text + " " + ObjManager.TournamentResultRefs.lbl_coins.text
					+ " " + ObjManager.TournamentResultRefs.lbl_tickets.text);
				play.Click("ObjAnimator TournamentCollectRewards");
				Assert.True(play.Until(() => ObjectRefs.instance.mainMenuRefs.lbl_coins.text == "3100", 5), "prize of the 2nd");
				Assert.Equal("40", ObjectRefs.instance.mainMenuRefs.lbl_tickets.text);
				Assert.Equal(3100, PlayerPrefs.GetInt("TotalCoins"));
				Assert.Empty(other.Api("GET", "users/" + token + "/my_rank_and_rewards.json", ("room_config_id", "26")).AsObject());

				// A board page that starts at rank 2, with two players tied there, keeps every player in rank order.
				JsonArray rows = new JsonArray();
				foreach ((string name, int rank) in new[] { ("Cy", 4), ("Ann", 2), ("Bo", 2) })
					rows.Add(new JsonObject { ["rank"] = rank, ["full_name"] = name, ["score"] = 0, ["image_url"] = "" });
				LeaderBoard board = new LeaderBoard(new JsonObject { ["leader_board"] = rows, ["my_rank"] = 4 }.ToJsonString());
				Assert.Equal(new[] { "2 Ann", "2 Bo", "4 Cy" }, board.leaderboardplayers.Select(p => p.rank + " " + p.name));
			}
		}

		/// <summary>J19e: a Daily with every round played offers the paid retry; billing answers unpaid and the server
		/// grants no new attempt.</summary>
		[Fact]
		public void RetryOfAPlayedOutDailyIsAnsweredUnpaidAndGrantsNoAttempt()
		{
			using (Play play = new Play(1, 2))
			{
				string token = Steps.ReturningGuest(play, 10, 100);
				using (Peer before = new Peer(play.Server, token))   // the guest's three rounds of the day, each won at once
					for (int round = 1; round <= 3; round++)
					{
						before.Join(26, round);
						before.Request("bingo.bingoHandler.sit", new JsonObject { ["cardsCount"] = 1 });
						Assert.True(play.Until(() => (bool)before.Request("bingo.bingoHandler.punch", new JsonObject())["success"], 5), "round " + round);
					}
				Steps.Lobby(play);
				play.Click("Camera TournamentGameOnClick");
				Steps.StopsInRoomsOnClick(ThemeRotator.instance.EnterRoomOnClick);
				Steps.RoomsOnClickBelowTheStop();
				Assert.True(play.Until(() => ObjManager.TournamentMenuRefs.lbl_Retry.text == "$0.99", 5), "retry offered");
				Assert.True(ObjManager.TournamentMenuRefs.RetryButton.activeSelf);

				Assert.Contains("dailytournament_buy_one", Steps.Unpaid(play, () => play.Click("Camera RetryTournament")));
				ObjManager.TournamentMenuRefs.lbl_Retry.text = "";
				Steps.RoomsOnClickBelowTheStop();
				Assert.True(play.Until(() => ObjManager.TournamentMenuRefs.lbl_Retry.text == "$0.99", 5), "still played out");
			}
		}
	}
}
