using System.Text.Json.Nodes;
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class LobbyTests
	{
		/// <summary>J5: the categories fill the carousel with their rooms, the centred room shows its title, lock, players
		/// online and tournament rank from the server; a locked room is not entered, an open one goes to RoomsOnClick.</summary>
		[Fact]
		public void CarouselShowsTheCategoriesRoomsAndEntersTheCentredOpenRoom()
		{
			using (Play play = new Play())
			using (Peer other = Peer.Facebook(play.Server, "fb-other", "Other"))
			{
				string token = Steps.ReturningGuest(play, 2, 100);
				using (Peer before = new Peer(play.Server, token)) before.Join(26, 1);   // the guest's Daily entry
				other.Join(1, 0);
				Steps.Lobby(play);
				var carousel = ObjectRefs.instance.carouselRefs;

				play.Click("Camera TournamentGameOnClick");
				Assert.Equal(UIScreen.Regular, ScreenHandler.instance._currentScreen);
				Assert.Equal("Daily Challenge", carousel.lbl_roomTitle.text);
				Assert.True(play.Until(() => carousel.lbl_rank.text == "1", 5), "rank");
				play.Click("Camera SpecialGameOnClick");
				Assert.Equal("Pure Bingo", carousel.lbl_roomTitle.text);

				play.Click("Camera NormalGameOnClick");
				Assert.Equal("Statue of Liberty", carousel.lbl_roomTitle.text);
				Assert.True(play.Until(() => carousel.lbl_player.text == "1", 5), "players online");
				Assert.False(carousel.lockBanner.activeSelf);
				play.Click("ThemeRotator RightArrowOnClick");
				Assert.Equal("Great Wall of China", carousel.lbl_roomTitle.text);
				Assert.True(carousel.lockBanner.activeSelf);
				ThemeRotator.instance.EnterRoomOnClick();   // locked: returns before RoomsOnClick, whose stop would throw here
				play.Click("ThemeRotator LeftArrowOnClick");
				Assert.Equal("Statue of Liberty", carousel.lbl_roomTitle.text);

				Steps.StopsInRoomsOnClick(ThemeRotator.instance.EnterRoomOnClick);
				Steps.RoomsOnClickBelowTheStop();   // connector.entryHandler.joinRoom
				Assert.True(play.Until(() => (int)other.Request("bingo.bingoHandler.getOnlinePlayers", new JsonObject { ["room_type"] = "Normal" })["onlinePlayer"][0]["players"] == 2, 5), "joined");
			}
		}
	}
}
