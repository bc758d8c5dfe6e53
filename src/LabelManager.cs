/*
 * Groups references to the text labels of each game screen into nested serializable classes, so
 * they appear as foldouts in the Unity Inspector and are assigned there by hand. Nothing here
 * reads or writes the labels, and any field left unassigned stays null at run time. A component
 * deriving from LabelManager carries one myLabels instance, which is the entry point to every
 * group.
 */
using System;
using UnityEngine;

/// <summary>
/// Unity saves and shows a plain class field only when its class is marked Serializable, which is
/// why every group carries the attribute. Unity also stores assignments by field name, so renaming
/// a field or group loses the references already set in scenes and prefabs.
/// </summary>
[Serializable]
public class myLabels
{
    #region AchievementPanel
    [Serializable]
    public class AchievementLabels
    {
        /// <summary>
        /// The length is set in the Inspector, so code indexing this array must stay below that
        /// length; an empty array is valid.
        /// </summary>
        public UILabel[] lbl_progress;
    }
    public AchievementLabels achievementLabels;
    #endregion

    #region Daily Bonus
    [Serializable]
    public class DailyBonusLabels
    {
        public UILabel lbl_bonus;
        public UILabel lbl_bonusTime;
    }
    public DailyBonusLabels dailyBonusLabels;
    #endregion

    #region Carousel Panel
    [Serializable]
    public class CarouselLabels
    {
        public UILabel lbl_title;
        public UILabel lbl_collection;
    }
    public CarouselLabels carouselLabels;
    #endregion

    #region ChatPanel
    [Serializable]
    public class ChatLabels
    {
        public UILabel lbl_text;
    }
    public ChatLabels chatLabels;
    #endregion

    #region ElementalLabels
    [Serializable]
    public class ElementalLabels
    {
        public UILabel lbl_BingosLeft;
        public UILabel lbl_players;
        public UILabel lbl_Tickets;
        public UILabel lbl_TimeLeft;
    }
    /// <summary>
    /// An array of groups: each element holds its own four labels, and any of them may be left
    /// unassigned independently.
    /// </summary>
    public ElementalLabels[] elementalLabels;
    #endregion

    #region Game Reward
    [Serializable]
    public class GameRewardLabels
    {
        public UILabel lbl_BingosMade;
        public UILabel lbl_Xp;
        public UILabel lbl_Coins;
        public UILabel lbl_Keys;
        public UILabel lbl_Tickets;
        public UILabel lbl_chests;
        public UILabel lbl_CoinAmount;
        public UILabel lbl_TicketAmount;
        public UILabel lbl_PowerPlayAmount;
        public UILabel lbl_JigasawAmount;
    }
    public GameRewardLabels gameRewardLabels;
    #endregion

    #region Game Screen
    [Serializable]
    public class GameScreenLabels
    {
        /// <summary>
        /// Two separate arrays whose lengths are set independently in the Inspector and need not
        /// match.
        /// </summary>
        public UILabel[] lbl_FreezeTime3x3;
        public UILabel[] lbl_FreezeTime5x5;
    }
    public GameScreenLabels gameScreenLabels;
    #endregion

    #region Power Play
    [Serializable]
    public class PowerPlayLabels
    {
        public UILabel lbl_totalPowerUp;
        public UILabel lbl_powerupFromChest;
    }
    public PowerPlayLabels powerPlayLabels;
    #endregion

    #region Level Up
    [Serializable]
    public class LevelUpLabels
    {
        public UILabel lbl_Previous;
        public UILabel lbl_Next;
        public UILabel lbl_Tickets;
        public UILabel lbl_Powerplays;
    }
    public LevelUpLabels levelUpLabels;
    #endregion

    #region Main Menu
    [Serializable]
    public class MainMenuLabels
    {
        public UILabel lbl_Xp;
        public UILabel lbl_Level;
        public UILabel lbl_Coins;
        public UILabel lbl_Keys;
        public UILabel lbl_PowerPlays;
        public UILabel lbl_Tickets;
    }
    public MainMenuLabels mainMenuLabels;
    #endregion

    #region Wait Menu
    [Serializable]
    public class WaitMenuLabels
    {
        public UILabel lbl_Tips;
        public UILabel lbl_Card1Cost;
        public UILabel lbl_Card2Cost;
        public UILabel lbl_Card3Cost;
        public UILabel lbl_Card4Cost;
        public UILabel lbl_Card2UnlockLevel;
        public UILabel lbl_Card3UnlockLevel;
        public UILabel lbl_Card4UnlockLevel;
        public UILabel lbl_BingosLeft;
        public UILabel lbl_TimeLeft;
    }
    public WaitMenuLabels waitMenuLabels;
    #endregion

    #region Profile Menu
    [Serializable]
    public class ProfileMenuLabels
    {
        public UILabel lbl_PlayerName;
        public UILabel lbl_puzzleCollected;
        public UILabel lbl_Xp;
        public UILabel lbl_puzzle;
        public UILabel lbl_Level;
        public UILabel lbl_Coins;
        public UILabel lbl_PowerplayLeft;
        public UILabel lbl_tickets;
        public UILabel lbl_BingosMade;
        public UILabel lbl_Daubs;
        public UILabel lbl_CardsUsed;
        public UILabel lbl_PowerPlayUsed;
    }
    public ProfileMenuLabels profileMenuLabels;
    #endregion

    #region RoomUnlock
    [Serializable]
    public class RoomUnlockLabels
    {
        public UILabel lbl_roomName;
    }
    public RoomUnlockLabels roomUnlockLabels;
    #endregion

    #region TournamentLeaderboard
    [Serializable]
    public class TournamentLeaderboardLabels
    {
        public UILabel lbl_PlayerName;
        public UILabel lbl_rank;
        public UILabel lbl_Score;
    }
    /// <summary>
    /// Each element is a group of three labels; the number of groups is whatever was set in the
    /// Inspector.
    /// </summary>
    public TournamentLeaderboardLabels[] tournamentLeaderboardLabels;
    #endregion

    #region Tournament Menu
    [Serializable]
    public class TournamentMenuLabels
    {
        public UILabel lbl_rank;
        public UILabel lbl_TotalScore;
    }
    public TournamentMenuLabels tournamentMenuLabels;
    #endregion

    #region TournamentPrizes
    [Serializable]
    public class TournamentPrizesLabels
    {
        public UILabel lbl_1stCoins;
        public UILabel lbl_1stPowerplays;
        public UILabel lbl_2ndCoins;
        public UILabel lbl_2ndPowerplays;
        public UILabel lbl_3rdCoins;
        public UILabel lbl_3rdPowerplays;
    }
    public TournamentPrizesLabels tournamentPrizesLabels;
    #endregion
}

/// <summary>
/// Because the class is abstract, Unity cannot attach it directly; a concrete subclass is added to
/// a scene object and inherits LabelRefs.
/// </summary>
[Serializable]
public abstract class LabelManager : MonoBehaviour
{
    /// <summary>
    /// Being public, this field is serialized, and Unity creates its instance, so subclasses reach
    /// every label group through it.
    /// </summary>
    public myLabels LabelRefs;
}
