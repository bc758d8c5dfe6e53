using System.Text.Json.Nodes;
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class SocialTests
	{
		/// <summary>Logs the game in as the Facebook player fb-me with the given friends and waits for the lobby.</summary>
		internal static void FacebookLobby(Play play, params string[] friends)
		{
			FB.Identity = new FBIdentity { Id = "fb-me", FirstName = "Al", LastName = "Main", Email = "al@example.org", FriendIds = friends.ToList() };
			play.Booted();
			play.Click("_ScriptObj FacebookSignIn");
			Assert.True(play.Until(() => ScreenHandler.instance._currentScreen == UIScreen.Main && !SceneLoader.instance.cam.activeSelf
				&& Defined._room_data != null && Messages.instance.isShowFriends), "lobby");   // rooms and friends in
		}

		/// <summary>J25: the friends panel lists the Facebook friends who play, with their room and cards; joining a friend
		/// in an open room centres it and enters it, a friend in a locked room gives the locked notice; a friend's
		/// picture opens the friend's profile from the server.</summary>
		[Fact]
		public void FriendsPanelListsFriendsAndJoinsTheFriendsRoom()
		{
			using (Play play = new Play())
			using (Peer bea = Peer.Facebook(play.Server, "fb-bea", "Bea", "fb-me"))
			using (Peer cy = Peer.Facebook(play.Server, "fb-cy", "Cy"))
			{
				bea.Join(1, 0);
				bea.Request("bingo.bingoHandler.sit", new JsonObject { ["cardsCount"] = 2 });
				cy.Join(2, 0);
				FacebookLobby(play, "fb-cy");

				play.Click("ObjAnimator ToggleFriendsMenu");
				Assert.True(play.Until(() => DynamicObjs.friendsTabCount == 2, 5), "rows");
				Assert.Equal("Bea Peer|2 Cards in Statue of Liberty|Cy Peer|0 Card in Great Wall of China",
					string.Join("|", DynamicObjs.friends.Take(2).SelectMany(f => new[] { f.lbl_name.text, f.lbl_status.text })));
				Assert.Equal(Color.green, DynamicObjs.friends[0].status_dot.color);
				Assert.True(DynamicObjs.friends[0].joinBtn.activeSelf);

				FriendsTab locked = DynamicObjs.friends[1];
				locked.tab.GetComponent<DynamicEvents>().JoinFriend(locked.lbl_status);
				Assert.Contains(ObjManager.NoticeList.RoomLocked, ScreenHandler.instance.openDialogs);
				Assert.Equal("The \"Great_Wall_of_China\" is locked.", ObjManager.NoticeList.lbl_roomLockedMsg.text);

				FriendsTab open = DynamicObjs.friends[0];
				Steps.StopsInRoomsOnClick(() => open.tab.GetComponent<DynamicEvents>().JoinFriend(open.lbl_status));
				Assert.Equal(UIScreen.Regular, ScreenHandler.instance._currentScreen);
				Assert.Equal("Statue of Liberty", ObjectRefs.instance.carouselRefs.lbl_roomTitle.text);
				Steps.RoomsOnClickBelowTheStop();   // with the friend's row: connector.entryHandler.joinFriendsRoom
				Assert.True(play.Until(() => (int)bea.Request("bingo.bingoHandler.getOnlinePlayers", new JsonObject { ["room_type"] = "Normal" })["onlinePlayer"][0]["players"] == 2, 5), "in the friend's room");

				open.tab.GetComponent<DynamicEvents>().OpenFriendProfile();
				Assert.True(play.Until(() => ObjManager.ProfileMenuRefs.ProfileUsername.text == "Bea Peer Profile", 5), "friend's profile");
				Assert.Equal("100", ObjManager.ProfileMenuRefs.lbl_totalCoins.text);   // as the server keeps it
			}
		}

		/// <summary>Shows one tab of the gift menu, as tapping it does, and asks the server for its rows.</summary>
		internal static void GiftTab(Play play, string tab)
		{
			var gifts = ObjManager.GiftMenuRefs;
			gifts.askTab.value = tab == "Ask";
			gifts.receivedTab.value = tab == "Received";
			gifts.requestTab.value = tab == "Request";
			play.Click("Camera " + tab + "TabOnClick");
		}

		/// <summary>The Received tab with its rows. Its answer stops at BingoServerProfile.cs:712 (ProfileManager.cs:198 parses
		/// the scene's gift badge label, which has no text here) before the next line keeps the rows for accepting; the
		/// test runs that line, with the game's own getAcceptedList.</summary>
		internal static void ReceivedTab(Play play, int rows)
		{
			GiftTab(play, "Received");
			Assert.True(play.Until(() => DynamicObjs.receivedTabCount == rows, 5), "gifts received");
			Defined.bingoServerProfile.acceptedtablist = Defined.bingoServerProfile.getAcceptedList(Defined.ReceivedGiftList._facebook_friends);
		}

		/// <summary>J26 and the stand-in server's issue: a gift asked by one player reaches the other, who sends it, and it
		/// is credited once accepted; a friend's asks are sent or denied.</summary>
		[Fact]
		public void GiftAskedReachesTheFriendAndIsCreditedOnceAcceptedAndAsksAreSentOrDenied()
		{
			using (Play play = new Play())
			using (Peer bea = Peer.Facebook(play.Server, "fb-bea", "Bea", "fb-me"))
			{
				FacebookLobby(play);
				string me = Defined._facebookLogin.login_token;
				int coins = PlayerPrefs.GetInt("TotalCoins");

				GiftTab(play, "Ask");
				Assert.True(play.Until(() => DynamicObjs.askTabCount == 1, 5), "friend to ask");
				Assert.Equal("Bea Peer", DynamicObjs.askTabs[0].lbl_name.text);
				DynamicObjs.askTabs[0].tab.GetComponent<DynamicEvents>().AskCoins(DynamicObjs.askTabs[0].lbl_coin);
				JsonNode asked = null;
				Assert.True(play.Until(() => (asked = bea.Api("GET", "users/" + bea.Token + "/ask_for_gift_by.json").AsArray().SingleOrDefault()) != null, 5), "ask reaches the friend");
				Assert.Equal(me + " coins Al Main", asked["user_login_token"] + " " + asked["gift_type"] + " " + asked["full_name"]);
				bea.Api("PUT", "gift_requests/" + asked["id"] + ".json", ("login_token", bea.Token), ("gift_request[confirmed]", "true"), ("gift_request[id]", asked["id"].ToString()));

				ReceivedTab(play, 1);
				Assert.Equal("has sent you 200 Coins", DynamicObjs.receivedTabs[0].lbl_received.text);
				DynamicObjs.receivedTabs[0].tab.GetComponent<DynamicEvents>().AcceptGift();
				Assert.True(play.Until(() => PlayerPrefs.GetInt("TotalCoins") == coins + 200, 5), "credited");
				Assert.Equal((coins + 200).ToString(), ObjectRefs.instance.mainMenuRefs.lbl_coins.text);
				Assert.Empty(bea.Api("GET", "users/" + me + "/received_gift.json").AsArray());

				foreach ((string type, string shown) in new[] { ("tickets", "5 Tickets"), ("powerups", "2 Powerups") })
				{
					bea.Api("POST", "gift_requests.json", ("login_token", bea.Token), ("send_to_token", me), ("gift_type", type), ("is_asked", "true"));
					GiftTab(play, "Request");
					Assert.True(play.Until(() => DynamicObjs.requestTabCount == 1, 5), "ask of the friend");
					Assert.Equal("has asked you for " + shown, DynamicObjs.requestTabs[0].lbl_request.text);
					DynamicEvents row = DynamicObjs.requestTabs[0].tab.GetComponent<DynamicEvents>();
					if (type == "tickets") row.SendGift(DynamicObjs.requestTabs[0].lbl_request);
					else row.DeleteTab();   // denied
					Assert.True(play.Until(() => bea.Api("GET", "users/" + me + "/ask_for_gift_by.json").AsArray().Count == 0, 5), "answered");
				}
				JsonNode sent = bea.Api("GET", "users/" + bea.Token + "/received_gift.json").AsArray().Single();
				Assert.Equal("tickets 5", sent["gift_type"] + " " + sent["gift_value"]);
			}
		}

		/// <summary>J27: the invite goes to Facebook's friend selector, and the sent invites complete Socially_Active.</summary>
		[Fact]
		public void InvitingFacebookFriendsCompletesSociallyActive()
		{
			using (Play play = new Play())
			{
				FacebookLobby(play, "fb-bea");
				play.Click("Camera InviteFacebookFriends");
				Assert.True(play.Until(() => MyPrefs.Load<List<AchievementManager.AchievementData>>("AchievementData")
					.Single(a => a.AchieveID == (int)AchievementType.Socially_Active + 1).IsAchievementCompleted, 5), "achievement");
			}
		}
	}
}
