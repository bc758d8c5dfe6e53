/*
 * Plain holders for UI widget and GameObject references, one class per kind of list row, card or
 * panel. The [Serializable] classes can be filled in the Unity inspector when used as fields of a
 * component. DynamicObjs keeps static lists of several of these classes and writes into their
 * labels and sprites. DynamicEvents finds the row it belongs to by comparing a row's tab field
 * with its own GameObject.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// DynamicObjs.SetUserInLeaderBoardTab fills one of these per leaderboard entry, in rank order.
/// </summary>
[Serializable]
public class LeaderBoardTabInGame
{
	public GameObject tab;	
	public UITexture Image;
	public UILabel lbl_name;
	public UILabel lbl_rank;

	public LeaderBoardTabInGame()
	{
	
	}
}

/// <summary>
/// DynamicEvents.CollectAchievement uses the position of this row's tab in DynamicObjs.achievements
/// as the achievement index.
/// </summary>
[Serializable]
public class AchievementTab
{
	public GameObject tab;	
	public UISprite Image1;
	public UISprite Image2;
	public UILabel lbl_name;
	public UILabel lbl_desc;
	public UILabel lbl_coins;
	public UILabel lbl_progress;
	public GameObject completedTab;
	public GameObject inProgressTab;
	public GameObject collectBtn;
	public UISlider slider;

	public AchievementTab()
	{
	
	}
}

[Serializable]
public class ChatMessage
{
	public GameObject parent;
	public UILabel lbl_sender;
	public UILabel lbl_message;

	public ChatMessage()
	{
	
	}
}

[Serializable]
public class BuyCard
{
	public GameObject card;
	public GameObject info;
	public GameObject tick;
	public GameObject lockObj;
	public GameObject costObj;
	public GameObject chanceTab;
	public GameObject chanceMobile;
	public UILabel lbl_cost;
	public UILabel lbl_UnlockLevel;
	public GameObject lockSpriteTab;
	public GameObject lockSpriteMobile;

	/// <summary>
	/// Runtime lock state, kept public but hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public bool isCardLocked;
}

[Serializable]
public class FriendsTab
{
	public GameObject tab;	
	public UITexture Image;
	public UILabel lbl_name;
	public UILabel lbl_status;
	public UISprite status_dot;
	public GameObject joinBtn;
	public GameObject joinBtnDisabled;
}

/// <summary>
/// Either btns, time or loading is shown: AddAskTab picks btns or time, the Ask handlers switch to
/// loading, and DisableAskTab switches to time.
/// </summary>
[Serializable]
public class AskTab
{
	public GameObject tab;
	public GameObject btns;
	public GameObject time;
	public GameObject loading;
	public UITexture Image;
	public UILabel lbl_name;
	public UILabel lbl_time;
	public UILabel lbl_coin;
	public UILabel lbl_ticket;
	public UILabel lbl_powerPlay;
}

[Serializable]
public class ReceivedTab
{
	public GameObject tab;	
	public UITexture Image;
	public UILabel lbl_name;
	public UILabel lbl_received;
	public UISprite giftSprite;
}

/// <summary>
/// Filled by DynamicObjs.AddRequestTab; DynamicEvents.SendGift later parses lbl_request's wording
/// to recover the amount.
/// </summary>
public class RequestTab
{
	public GameObject tab;	
	public UITexture Image;
	public UILabel lbl_name;
	public UILabel lbl_request;
	public UISprite giftSprite;
}

[Serializable]
public class RankCard
{
	public GameObject parent;
	public List<UISprite> cards;
	public List<UILabel> ranks;
}

[Serializable]
public class ThemeData
{
	public GameObject theme;
	public GameObject back;
	public GameObject info;
	public List<UILabel> rules;
}
