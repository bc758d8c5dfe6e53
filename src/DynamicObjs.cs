/*
 * Static store of the UI rows shown in the leaderboard, friends, gift and chat panels, plus
 * writers for the tournament result and prize screens. Each list has a counter marking the next
 * unfilled row. An Add method first assigns counter + 1 to the matching ObjManager setter, then
 * fills the row at the counter's index and increments the counter, so the list must hold that many
 * rows by the time it is indexed. The gift Add methods do nothing unless their panel's toggle is
 * on, and chat messages are skipped on small devices.
 */
using System;
using System.Collections.Generic;
using FenlaDex;
using TordeRex;
using Extension;

public class DynamicObjs
{
	/// <summary>
	/// Rows are matched to server data by position, and DynamicEvents relies on the same index into
	/// the Defined friend lists.
	/// </summary>
	public static List<LeaderBoardTabInGame> leaderBoardTabsInGame = new List<LeaderBoardTabInGame>();
    public static List<ChatMessage>	chatMessages = new List<ChatMessage>();
	public static List<AchievementTab> achievements = new List<AchievementTab>();
	public static List<FriendsTab> friends = new List<FriendsTab>();
	public static List<AskTab> askTabs = new List<AskTab>();
	public static List<ReceivedTab> receivedTabs = new List<ReceivedTab>();
	public static List<RequestTab> requestTabs = new List<RequestTab>();

	/// <summary>
	/// Each counter is the number of rows filled so far and the index the next Add writes to;
	/// DeleteTab decrements the received and request counters.
	/// </summary>
	public static int leaderBoardTabsCount = 0;
	public static int friendsTabCount = 0;
	public static int askTabCount = 0;
	public static int receivedTabCount = 0;
	public static int requestTabCount = 0;
	public static int chatMsgCount = 0;

	public static void SetUserInLeaderBoardTab(UnityEngine.Texture img, string name, int rank)
	{
		// With an empty list the setter is given 0 before it is given counter + 1.
		if(leaderBoardTabsInGame.Count == 0)
		{
			ObjManager.SetLeaderBoardTabsInGame = 0;
        }

        ObjManager.SetLeaderBoardTabsInGame = leaderBoardTabsCount + 1;
		MyDebug.Log("leaderBoardTabsCount :: " + leaderBoardTabsCount + " || leaderBoardTabsInGame.Count :: " + leaderBoardTabsInGame.Count);

		// A counter beyond the list size is treated as bad server data: an error is logged and no
		// row is filled.
		if(leaderBoardTabsCount > leaderBoardTabsInGame.Count)
		{
			UnityEngine.Debug.LogError("False Rank Data from Server...!!");
			return;
		}

		if(img != null)
		{
			leaderBoardTabsInGame[leaderBoardTabsCount].Image.mainTexture = img;
		}

		// On small devices names are cut to eight characters, so "Abcdefghij" shows as "Abcdefgh".
		if(ScreenHandler.instance._deviceType == DeviceType.Small && name.Length > 8)
		name = name.Substring(0, 8);

		// Ranks 3 or below get a suffix from ObjManager.ordinal; higher ranks show the bare
		// number, so rank 12 shows "12".
		leaderBoardTabsInGame[leaderBoardTabsCount].lbl_rank.text = rank <= 3 ? rank + ObjManager.ordinal(rank) : rank + string.Empty;
		leaderBoardTabsInGame[leaderBoardTabsCount].lbl_name.text = name;

		leaderBoardTabsCount++;
	}
	
	public static void AddFriend(UnityEngine.Texture img, string name, string currentRoom, bool isOnline)
	{
		ObjManager.SetFriendsTabInGame = friendsTabCount + 1;

		// currentRoom is split three characters past its first "in": the prefix, with that third
		// character, becomes the status text and the rest is the room name, which JoinFriend
		// extracts the same way.
		string status = currentRoom.Substring(0, currentRoom.IndexOf("in") + 3);
		string roomName = currentRoom.Substring(currentRoom.IndexOf("in") + 3);

		if(img != null)
		{
			friends[friendsTabCount].Image.mainTexture = img;
		}
		friends[friendsTabCount].lbl_name.text = name;

		// Online friends get the status line, a green dot and the active join button, and add one
		// to ProfileManager.TotalOnlineFriends, which nothing here decrements; offline friends get
		// a red dot and the disabled button.
		if(isOnline)
		{
			friends[friendsTabCount].lbl_status.gameObject.SetActive(true);
			friends[friendsTabCount].lbl_status.text = status + roomName.FormatRoom();
			friends[friendsTabCount].status_dot.color = UnityEngine.Color.green;
			friends[friendsTabCount].joinBtn.SetActive(true);
			friends[friendsTabCount].joinBtnDisabled.SetActive(false);
			ProfileManager.TotalOnlineFriends++;
		}
		else
		{
			friends[friendsTabCount].lbl_status.gameObject.SetActive(false);
			friends[friendsTabCount].status_dot.color = UnityEngine.Color.red;
			friends[friendsTabCount].joinBtn.SetActive(false);
			friends[friendsTabCount].joinBtnDisabled.SetActive(true);
		}

		friendsTabCount++;

		MyDebug.Log("FRIENDS TAB COUNT " + friendsTabCount);
	}

	public static void AddAskTab(UnityEngine.Texture img, string name, int coins = 100, int tickets = 5, int powerUps = 2, int timeLeft = 0)
	{
		// Does nothing while the ask tab's toggle value is false. Defaults are 100 coins, 5
		// tickets and 2 power-ups.
		if(!ObjManager.GiftMenuRefs.askTab.value)
		{
			return;
		}

		ObjManager.SetAskTabInGame = askTabCount + 1;

		if(img != null)
		{
			askTabs[askTabCount].Image.mainTexture = img;
		}
		askTabs[askTabCount].lbl_name.text = name;
		askTabs[askTabCount].lbl_coin.text = coins + string.Empty;
		askTabs[askTabCount].lbl_ticket.text = tickets + string.Empty;
		askTabs[askTabCount].lbl_powerPlay.text = powerUps + string.Empty;

		// A positive timeLeft hides the buttons and starts a ScreenHandler coroutine that counts
		// the label down from timeLeft; zero or less shows the buttons.
		if(timeLeft > 0)
		{
			askTabs[askTabCount].lbl_time.text = ScreenHandler.TimeLeftString(timeLeft);
			askTabs[askTabCount].btns.SetActive(false);
			askTabs[askTabCount].time.SetActive(true);
			ScreenHandler.instance.StartCoroutine(ScreenHandler.instance.UpdateLabelTime(askTabs[askTabCount].lbl_time, timeLeft, true));
		}
		else
		{
			askTabs[askTabCount].btns.SetActive(true);
			askTabs[askTabCount].time.SetActive(false);
		}

		askTabCount++;
	}

	public static void DisableAskTab(int index)
	{
		if(!ObjManager.GiftMenuRefs.askTab.value)
		{
			return;
		}

		// Indices past the end of the list are ignored. 86399 seconds is one second short of 24 ×
		// 3600 = 86400, so the countdown starts just under a day.
		if(askTabs.Count > index)
		{
			askTabs[index].lbl_time.text = ScreenHandler.TimeLeftString(86399);
			askTabs[index].btns.SetActive(false);
			// Hides the loading object that the Ask handlers showed.
			askTabs[index].loading.SetActive(false);
			askTabs[index].time.SetActive(true);
			ScreenHandler.instance.StartCoroutine(ScreenHandler.instance.UpdateLabelTime(askTabs[index].lbl_time, 86399, true));
		}
	}

	public static void AddReceivedTab(UnityEngine.Texture img, string name, GIFTTYPE giftType, int value)
	{
		if(!ObjManager.GiftMenuRefs.receivedTab.value)
		{
			return;
		}

		ObjManager.SetReceivedTabInGame = receivedTabCount + 1;

		if(img != null)
		{
			receivedTabs[receivedTabCount].Image.mainTexture = img;
		}
		receivedTabs[receivedTabCount].lbl_name.text = name;
		
		string title = null;
		string spriteName = null;
		// Gift types other than coins, powerups and tickets leave title and spriteName null.
		switch(giftType)
		{
			case GIFTTYPE.coins:
			title = "Coins";
			spriteName = "MS_BTN_coin";
			break;

			case GIFTTYPE.powerups:
			title = "Powerups";
			spriteName = "MS_BTN_powerup";
			break;

			case GIFTTYPE.tickets:
			title = "Tickets";
			spriteName = "MS_BTN_ticket";
			break;
		}
		// Coins with value 5 give "has sent you 5 Coins".
		receivedTabs[receivedTabCount].lbl_received.text = "has sent you " + value + " " + title;
		receivedTabs[receivedTabCount].giftSprite.spriteName = spriteName;
		// Height and width are copied from the atlas sprite so the icon takes its atlas size.
		receivedTabs[receivedTabCount].giftSprite.height = receivedTabs[receivedTabCount].giftSprite.GetAtlasSprite().height;
		receivedTabs[receivedTabCount].giftSprite.width = receivedTabs[receivedTabCount].giftSprite.GetAtlasSprite().width;

		// The powerups icon is scaled to 0.8; the other types use scale 1.
		if(giftType == GIFTTYPE.powerups)
		receivedTabs[receivedTabCount].giftSprite.transform.localScale = UnityEngine.Vector3.one * 0.8f;
		else receivedTabs[receivedTabCount].giftSprite.transform.localScale = UnityEngine.Vector3.one;
		
		receivedTabCount++;
	}

	public static void AddRequestTab(UnityEngine.Texture img, string name, GIFTTYPE giftType, int value)
	{
		if(!ObjManager.GiftMenuRefs.requestTab.value)
		{
			return;
		}

		ObjManager.SetRequestTabInGame = requestTabCount + 1;

		if(img != null)
		{
			requestTabs[requestTabCount].Image.mainTexture = img;
		}
		requestTabs[requestTabCount].lbl_name.text = name;

		string title = null;
		string spriteName = null;
		switch(giftType)
		{
			case GIFTTYPE.coins:
			title = "Coins";
			spriteName = "MS_BTN_coin";
			break;

			case GIFTTYPE.powerups:
			title = "Powerups";
			spriteName = "MS_BTN_powerup";
			break;

			case GIFTTYPE.tickets:
			title = "Tickets";
			spriteName = "MS_BTN_ticket";
			break;
		}
		// SendGift parses this text: the amount must follow "has asked you for " and be followed
		// by a space and the title.
		requestTabs[requestTabCount].lbl_request.text = "has asked you for " + value + " " + title;
		requestTabs[requestTabCount].giftSprite.spriteName = spriteName;
        requestTabs[requestTabCount].giftSprite.height = requestTabs[requestTabCount].giftSprite.GetAtlasSprite().height;
		requestTabs[requestTabCount].giftSprite.width = requestTabs[requestTabCount].giftSprite.GetAtlasSprite().width;

		if(giftType == GIFTTYPE.powerups)
		requestTabs[requestTabCount].giftSprite.transform.localScale = UnityEngine.Vector3.one * 0.8f;
		else requestTabs[requestTabCount].giftSprite.transform.localScale = UnityEngine.Vector3.one;

		requestTabCount++;
	}

    public static void AddMsgToChat(string name, string message)
    {
        // Returns before the counter changes, so no chat row is used on small devices.
        if (ScreenHandler.instance._deviceType == DeviceType.Small)
            return;

        ObjManager.SetChatMessage = chatMsgCount + 1;

        // The sender label reads as the name followed by " says:".
        chatMessages[chatMsgCount].lbl_sender.text = name + " says:";
        chatMessages[chatMsgCount].lbl_message.text = message;

        chatMsgCount++;
    }

    public static void SetTournamentResult(int coinReward, int ticketReward, int score, int rank)
    {
		bool cupIsTrue;

		// Ranks 1 to 3 set the base and cup sprites; other ranks leave those sprites as they were.
		switch (rank)
		{
			case 1: 
			ObjManager.TournamentResultRefs.imageBase.spriteName = "01";
			ObjManager.TournamentResultRefs.spriteCup.spriteName = "Cup_Gold";
			break;

			case 2:
			ObjManager.TournamentResultRefs.imageBase.spriteName = "02";
			ObjManager.TournamentResultRefs.spriteCup.spriteName = "Cup_Silver";
			break;

			case 3:
			ObjManager.TournamentResultRefs.imageBase.spriteName = "03";
			ObjManager.TournamentResultRefs.spriteCup.spriteName = "Cup_Bronze";
			break;
		}

		// Ranks 3 or below show stars and the cup and hide the frame; higher ranks show the frame
		// only.
		cupIsTrue = rank <= 3 ? true : false;
		
		ObjManager.TournamentResultRefs.imageFrame.SetActive(!cupIsTrue);
		ObjManager.TournamentResultRefs.stars.SetActive(cupIsTrue);
		ObjManager.TournamentResultRefs.spriteCup.gameObject.SetActive(cupIsTrue);

		ObjManager.TournamentResultRefs.lbl_rank.text = rank + ObjManager.ordinal(rank);
		ObjManager.TournamentResultRefs.lbl_score.text = score + string.Empty;
		ObjManager.TournamentResultRefs.lbl_coins.text = coinReward + string.Empty;
		ObjManager.TournamentResultRefs.lbl_tickets.text = ticketReward + string.Empty;
        // The result screen reuses the main menu's profile picture texture.
        ObjManager.TournamentResultRefs.profileImage.mainTexture = ObjManager.MainMenuRefs.profilePicture.mainTexture;

        string roomName = null;
        // Only Daily_Free, Weekly and Monthly give a heading word; any other room leaves roomName
        // null, which concatenation treats as empty, giving " Tournament Results".
        switch (Defined.roomname)
        {
            case "Daily_Free": roomName = "Daily"; break;
            case "Weekly": roomName = "Weekly"; break;
            case "Monthly": roomName = "Monthly"; break;
        }
        ObjManager.TournamentResultRefs.lbl_heading.text = roomName + " Tournament Results";
    }

    public static void SetTournamentPrize()
    {
        // Fills the six first-to-third coin and ticket labels from the award section for the
        // current room; any other room name leaves the labels unchanged.
        switch (Defined.roomname)
        {
            case "Daily_Free":
                ObjManager.TournamentPrizesRefs.lbl_1stCoins.text = string.Empty + LoadFile.instance.levelawarddata._daily.first_coins;
                ObjManager.TournamentPrizesRefs.lbl_1stTickets.text = string.Empty + LoadFile.instance.levelawarddata._daily.first_tickets;
                ObjManager.TournamentPrizesRefs.lbl_2ndCoins.text = string.Empty + LoadFile.instance.levelawarddata._daily.second_coins;
                ObjManager.TournamentPrizesRefs.lbl_2ndTickets.text = string.Empty + LoadFile.instance.levelawarddata._daily.second_tickets;
                ObjManager.TournamentPrizesRefs.lbl_3rdCoins.text = string.Empty + LoadFile.instance.levelawarddata._daily.third_coins;
                ObjManager.TournamentPrizesRefs.lbl_3rdTickets.text = string.Empty + LoadFile.instance.levelawarddata._daily.third_tickets;
                break;

            case "Weekly":
                ObjManager.TournamentPrizesRefs.lbl_1stCoins.text = string.Empty + LoadFile.instance.levelawarddata._weekly.first_coins;
                ObjManager.TournamentPrizesRefs.lbl_1stTickets.text = string.Empty + LoadFile.instance.levelawarddata._weekly.first_tickets;
                ObjManager.TournamentPrizesRefs.lbl_2ndCoins.text = string.Empty + LoadFile.instance.levelawarddata._weekly.second_coins;
                ObjManager.TournamentPrizesRefs.lbl_2ndTickets.text = string.Empty + LoadFile.instance.levelawarddata._weekly.second_tickets;
                ObjManager.TournamentPrizesRefs.lbl_3rdCoins.text = string.Empty + LoadFile.instance.levelawarddata._weekly.third_coins;
                ObjManager.TournamentPrizesRefs.lbl_3rdTickets.text = string.Empty + LoadFile.instance.levelawarddata._weekly.third_tickets;
                break;

            case "Monthly":
                ObjManager.TournamentPrizesRefs.lbl_1stCoins.text = string.Empty + LoadFile.instance.levelawarddata._monthly.first_coins;
                ObjManager.TournamentPrizesRefs.lbl_1stTickets.text = string.Empty + LoadFile.instance.levelawarddata._monthly.first_tickets;
                ObjManager.TournamentPrizesRefs.lbl_2ndCoins.text = string.Empty + LoadFile.instance.levelawarddata._monthly.second_coins;
                ObjManager.TournamentPrizesRefs.lbl_2ndTickets.text = string.Empty + LoadFile.instance.levelawarddata._monthly.second_tickets;
                ObjManager.TournamentPrizesRefs.lbl_3rdCoins.text = string.Empty + LoadFile.instance.levelawarddata._monthly.third_coins;
                ObjManager.TournamentPrizesRefs.lbl_3rdTickets.text = string.Empty + LoadFile.instance.levelawarddata._monthly.third_tickets;
                break;
        }
    }
}
