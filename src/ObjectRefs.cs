/*
 * Gathers the scene's UI, audio and asset references into one component and exposes that component
 * through a static field. Each nested [Serializable] class groups the references for one screen or
 * panel. Unity fills every public field from values saved with the scene or prefab, so nothing
 * here searches the hierarchy at runtime. Awake publishes the component as instance. Other code
 * reaches a reference as instance.group.field, which only works after that Awake has run and only
 * finds what was assigned in the editor.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

/// <summary>
/// The only behaviour is Awake, so the component must sit on an active GameObject for instance to
/// be set. Unity matches saved values to fields by name. Renaming or retyping a field here drops
/// its saved assignment, and the field comes back unassigned.
/// </summary>
public class ObjectRefs : MonoBehaviour
{
    #region Structs

    /// <summary>
    /// [Serializable] on a nested class lets Unity save its public fields inside this component and
    /// show them as a foldout in the inspector. Without it, the matching group field is not saved
    /// and stays null at runtime.
    /// </summary>
    [Serializable]
    public class AchievementMenuRefs
    {
        public GameObject achievementMenu;
        public UILabel lbl_totalProgress;
        public GameObject achievementTab;
        public UIGrid achievementGrid;
    }

    [Serializable]
    public class BuyCardsMenuRefs
    {
        public GameObject buyCardsMenu;
        public GameObject bottom;
        public UILabel lbl_Tips;
        public GameObject cardParent;
        /// <summary>
        /// Unity restores a serialized List as a non-null list whose length is whatever was set in
        /// the editor, so it can be iterated without a null check.
        /// </summary>
        public List<BuyCard> cardList;
        public UITexture image;
        public GameObject BingosLeftInGame;
        public GameObject GameStartsIn;
        public GameObject JoinGameIn;
        public GameObject BuyCardToStartGame;
        public UILabel lbl_bingosLeft;
        public UILabel lbl_timeLeft;
        public UILabel lbl_BingoBalls;
        public GameObject patternParent;
        /// <summary>
        /// Pattern grids exist in two layouts side by side, 3x3 and 5x5. Both are held here, and
        /// each one is assigned separately in the editor.
        /// </summary>
        public GameObject patternGrid3x3;
        public GameObject patternGrid5x5;
        public Transform tempPos;
    }

    [Serializable]
    public class FriendsMenuRefs
    {
        public GameObject friendsMenu;
        public GameObject notify;
        public GameObject loading;
        public GameObject friendsTabPrefab;
        public GameObject tint;
        public GameObject noFriends;
        public UILabel lbl_notify;
        public UIGrid friendsGrid;
        public GameObject friendsList;
        public GameObject fBLoggedIn;
        public GameObject fBNotLoggedIn;
        public GameObject freeCoins;
    }

    /// <summary>
    /// Largest group. Many entries pair a container GameObject with a UILabel by name only, such as
    /// coinBar with lbl_coins and keyBar with lbl_keys. Nothing in this class checks that a pair
    /// was assigned consistently.
    /// </summary>
    [Serializable]
    public class GameRewardMenuRefs
    {
        public GameObject gameRewardMenu;
        public GameObject bingoCard;
        /// <summary>
        /// Serialized arrays are restored non-null with the length saved in the editor. Any index
        /// used elsewhere is bounded by that saved length, not by a constant in this code.
        /// </summary>
        public UIWidget[] bingoCardLight;
        public UIWidget chestLight;
        public UILabel lbl_mysteryBox;
        /// <summary>
        /// Element type RankCard is serialized according to its own type. The list itself is
        /// non-null after load.
        /// </summary>
        public List<RankCard> rankCards;
        public GameObject chestClosed;
        public GameObject chestOpen;
        public GameObject chest_Go;
        public GameObject circleWithGlow;
        public GameObject[] rays;
        public ParticleSystem[] starpfx;
        public GameObject bottomBar;
        public GameObject[] sprite_flash;
        public GameObject chestBar;
        public GameObject coinBar;
        public GameObject keyBar;
        public GameObject powerPlayBar;
        public GameObject ticketBar;
        public GameObject jigsawBar;
        public GameObject xpBar;
        public UILabel lbl_chest;
        public UILabel lbl_coins;
        public UILabel lbl_keys;
        public UILabel lbl_keys_atbuyKeys;
        public UILabel lbl_jigsaw;
        public UILabel lbl_powerplays;
        public UILabel lbl_tickets;
        public UILabel lbl_xp;
        public GameObject jigsaw;
        public UISprite[] jigsawLight;
        public GameObject puzzleName;
        public UILabel lbl_puzzleName;
        /// <summary>
        /// texList and jigsawRewardPieces both hold UITexture entries but are independent
        /// collections, one an array and one a List.
        /// </summary>
        public UITexture[] texList;
        public GameObject moreKeys;
        public UILabel lbl_moreKeys;
        public UILabel lbl_openKeys;
        public GameObject collectBtn;
        public GameObject mysteryBtns;
        public GameObject openBtn;
        public GameObject skipBtn;
        public GameObject levelUp;
        public UISlider levelUpSlider;
        public GameObject levelUpRewards;
        public GameObject miniGameBtn;
        public GameObject levelUpCoins;
        public GameObject levelUpScratches;
        public GameObject sprite_ScratchCard;
        public GameObject levelUpTickets;
        public GameObject messages;
        public UIWidget foreGround;
        public UILabel lbl_levelUpCoins;
        public UILabel lbl_previousLevel;
        public UILabel lbl_nextLevel;
        public UILabel lbl_levelUpScratches;
        public UILabel lbl_levelUpTickets;
        public GameObject rewardCamera;
        public GameObject RewardPanel;
        public GameObject coinReward;
        public GameObject jigsawReward;
        public GameObject powerplayReward;
        public GameObject ticketReward;
        public List<UITexture> jigsawRewardPieces;
        public UILabel lbl_coinReward;
        public UILabel lbl_powerplayReward;
        public UILabel lbl_ticketReward;
    }

    /// <summary>
    /// Keeps separate 3x3 and 5x5 sets for completion marks, freeze overlays, panels, grids, cells
    /// and patterns. The arrays of one set are independent of the other and need not have equal
    /// lengths.
    /// </summary>
    [Serializable]
    public class GameScreenRefs
    {
        public GameObject gameScreen;
        public GameObject[] bingoComplete3x3;
        public GameObject[] bingoComplete5x5; 
        public GameObject[] bingoFreeze3x3;
        public GameObject[] bingoFreeze5x5;
        public GameObject bingoPanel3x3;
        public GameObject bingoPanel5x5;
        public GameObject bingoGrid3x3;
        public GameObject bingoGrid5x5;
        /// <summary>
        /// bingoBtns and bingoLeft are parallel arrays only if the editor gives them matching
        /// lengths; this class does not enforce it.
        /// </summary>
        public GameObject[] bingoBtns;
        public GameObject[] bingoLeft;
        public GameObject[] cellGrid3x3;
        public GameObject[] cellGrid5x5;
        public GameObject centerLeft;
        public GameObject centerRight;
        public GameObject chartPanel;
        public GameObject chartGrid_3x10;
        public GameObject chartGrid_5x15;
        public GameObject chartCell;
        public GameObject chatPanel;
        public GameObject chatArea;
        public GameObject SmileyArea;
        /// <summary>
        /// Typed UIInput despite the lbl_ prefix, so it is an input component, not a UILabel, and
        /// must be used through the UIInput type.
        /// </summary>
        public UIInput lbl_chatMsg;
        public GameObject chatMsg;
        public UITable msgGrid;
        public GameObject[] elementalPanel;
        public GameObject[] gamePlayPfx;
        public GameObject lobbyBtn;
        public GameObject[] leaderBoardPanel;
        /// <summary>
        /// Two arrays of LeaderBoardTabInGame components, kept separately from the GameObject array
        /// leaderBoardTabInGame below.
        /// </summary>
        public LeaderBoardTabInGame[] leaderBoardTabTop3;
        public LeaderBoardTabInGame[] leaderBoardTabTop3InMobile;
        public GameObject[] leaderBoardTabInGame;
        public GameObject leaderBoardInMobile;
        public UIGrid[] userGrid;
        public UIScrollView[] leaderBoardScroll;
        public UIScrollView chatScroll;
        public GameObject numberDisplayPanel;
        public GameObject numberGrid;
        public GameObject[] patternGrid3x3;
        public GameObject[] patternGrid5x5;
        public GameObject powerPlayPanel;
        /// <summary>
        /// Filled and unfilled power-up bar sprites are separate widgets. PowerUpBar further down
        /// is a UISlider, a different component type.
        /// </summary>
        public UISprite pwPowerupBarFilled;
        public UISprite pwPowerupBarUnfilled;
        public UISprite pwBtnBase;
        public UISprite pwIcon;
        public UISprite pwType;
        public GameObject pwTypeContainer;
        public UISprite pwIconBase;
        public GameObject pwNotify;
        public GameObject pwActive;
        public UISprite pwSpritePowerPlay;
        public GameObject BuyPowerUpsObj;
        public UISlider PowerUpBar;
        public GameObject scrollBtn;
        public GameObject[] timeLeft;
        public UISprite[] ticketBase;
        public Transform ticket1Pivot3x3;
        public Transform ticket1Pivot5x5;
        public GameObject topPanels;
        public GameObject leftPanels;
        public GameObject rightPanels;
        public GameObject backGround;
        public UILabel lbl_powerplayLeft;
        /// <summary>
        /// Several labels are arrays rather than single labels, so each display can have more than
        /// one copy whose count is set in the editor.
        /// </summary>
        public UILabel[] lbl_bingosLeft;
        public UILabel[] lbl_players;
        public UILabel[] lbl_Tickets;
        public UILabel[] lbl_timeLeft;
        public UILabel[] lbl_FreezeTime3x3;
        public UILabel[] lbl_FreezeTime5x5Tab;
    }

    /// <summary>
    /// Ask, received and request each get their own prefab, list container, UIGrid, empty-state
    /// object and UIToggle tab. Only received and request also have a notification badge with a
    /// label.
    /// </summary>
    [Serializable]
    public class GiftMenuRefs
    {
        public GameObject giftMenu;
        public GameObject receivedNotify;
        public UILabel lbl_receivedNotify;
        public GameObject requestNotify;
        public UILabel lbl_requestNotify;
        public GameObject receivedTabPrefab;
        public GameObject requestTabPrefab;
        public GameObject askTabPrefab;
        public GameObject loading;
        public GameObject askList;
        public GameObject receivedList;
        public GameObject requestList;
        public GameObject noReceived;
        public GameObject noRequest;
        public GameObject noAsk;
        public GameObject notLoggedIn;
        public GameObject loggedIn;
        public UIGrid askGrid;
        public UIGrid receivedGrid;
        public UIGrid requestGrid;
        public UIToggle requestTab;
        public UIToggle receivedTab;
        public UIToggle askTab;
    }

    /// <summary>
    /// Holds the loading indicator object, a UISlider and a tips label. lbl_Tips here is a
    /// different field from BuyCardsMenuRefs.lbl_Tips.
    /// </summary>
    [Serializable]
    public class LoadingScreenRefs
    {
        public GameObject loadingIndicator;
        public UISlider loading;
        public UILabel lbl_Tips;
    }

    /// <summary>
    /// Besides scene references, it holds plain data. themes is a List of ThemeData and lockedRooms
    /// is a List of strings. Both are restored non-null with the contents entered in the editor.
    /// </summary>
    [Serializable]
    public class CarouselRefs
    {
        /// <summary>
        /// A UICamera component, a different type from OtherRefs.cam, which is a plain Camera.
        /// </summary>
        public UICamera cam;
        public GameObject arrows;
        public GameObject themesParent;
        public GameObject banner;
        public GameObject feeBanner;
        public GameObject feeCost;
        public GameObject feeFree;
        public GameObject lockBanner;
        public UILabel lbl_fee;
        public UILabel lbl_unlockLevel;
        public GameObject bottom;
        public GameObject loading;
        public GameObject jigsaw;
        public GameObject player;
        public GameObject rank;
        public UILabel lbl_jigsaw;
        public UILabel lbl_player;
        public UILabel lbl_rank;
        public List<ThemeData> themes;
        public GameObject title;
        public GameObject roomTitle;
        public GameObject ruleTitle;
        public UILabel lbl_roomTitle;
        public List<string> lockedRooms;
    }

    /// <summary>
    /// Main menu bars follow the same pairing as the reward menu, a bar GameObject with a UILabel,
    /// plus a UISlider for XP. These are separate fields from the reward menu's bars even where the
    /// names match.
    /// </summary>
    [Serializable]
    public class MainMenuRefs
    {
        public GameObject mainMenu;
        public GameObject mainMenuBG;
        public GameObject roomsMenu;
        public GameObject titleBar;
        public GameObject bottomBar;
        public UILabel lbl_level;
        public UILabel lbl_xp;
        public GameObject xpBar;
        public UILabel lbl_coins;
        public GameObject coinBar;
        public UILabel lbl_tickets;
        public GameObject ticketsBar;
        public UILabel lbl_keys;
        public GameObject keyBar;
        public UILabel lbl_powerplays;
        public UILabel lbl_SpecialOfferTimeLeft;
        public GameObject powerplayBar;
        public UISlider xpSlider;
        public GameObject homeBtn;
        public GameObject miniGameBtn;
        public GameObject achievementBtn;
        public GameObject promoBtn;
        public GameObject giftBtn;
        public GameObject settingsBtn;
        public GameObject achievementsNotify;
        public UILabel lbl_achievementsNotify;
        public GameObject giftsNotify;
        public UILabel lbl_giftsNotify;
        public GameObject[] sprite_copy; 
        public GameObject[] sprite_flash;
        public GameObject[] roomSelectionBtns;
        public UITexture profilePicture;
        public UITexture backGround;
    }

    /// <summary>
    /// mainMenuBG appears both here and in MainMenuRefs as two independent fields. They point at
    /// the same object only if both were assigned to it in the editor.
    /// </summary>
    [Serializable]
    public class MainMenuBGRefs
    {
        public GameObject mainMenuBG;
        public GameObject cloud1Pivot;
        public GameObject cloud2Pivot;
        public GameObject cloud3Pivot;
        public Transform emptyObject;
        public GameObject[] clouds;
        public GameObject[] Ripples;
        public GameObject ray;
    }

    /// <summary>
    /// Profile statistics are display labels only. No values are stored here; the numbers shown
    /// come from whatever code writes to these labels.
    /// </summary>
    [Serializable]
    public class ProfileMenuRefs
    {
        public GameObject profileMenu;
        public UILabel ProfileUsername;
        public UITexture profilePicture;
        public UISlider levelSlider;
        public UILabel lbl_Level;
        public UILabel lbl_xp;
        public UILabel lbl_totalpuzzles;
        public UISlider puzzleSlider;
        public UILabel lbl_puzzleName;
        public UISlider piecesCollected;
        public UILabel lbl_piecesCollected;
        public GameObject completed;
        public GameObject LeftArrow;
        public GameObject RightArrow;
        public UITexture[] texList;
        public UILabel lbl_bingoMade;
        public UILabel lbl_DaubsMade;
        public UILabel lbl_cardsUsed;
        public UILabel lbl_powerupsUsed;
        public UILabel lbl_totalCoins;
        public UILabel lbl_totalTickets;
        public UILabel lbl_powerupsLeft;
        public UILabel lbl_uniqueId;
    }

    /// <summary>
    /// roomTitle is a UILabel even though it has no lbl_ prefix.
    /// </summary>
    [Serializable]
    public class RoomUnlockMenuRefs
    {
        public GameObject roomUnlockMenu;
        public UITexture roomImage;
        public UILabel roomTitle;
        public GameObject[] rays;
    }

    [Serializable]
    public class JigsawCompleteRefs
    {
        public GameObject jigsawCompleteMenu;
        public GameObject jigsawCompleteBase;
        public GameObject coinsBar;
        public GameObject ticketBar;
        public GameObject powerplayBar;
        public UILabel lbl_coins;
        public UILabel lbl_ticket;
        public UILabel lbl_powerplay;
    }

    /// <summary>
    /// A group with a single reference, reached through the same instance.optionsMenuRefs path as
    /// the larger groups.
    /// </summary>
    [Serializable]
    public class OptionsMenuRefs
    {
        public GameObject optionsMenu;
    }

    [Serializable]
    public class SpecialOfferMenuRefs
    {
        public GameObject specialOfferMenu;
        public UILabel lbl_TimeLeft;
    }

    [Serializable]
    public class SettingsMenuRefs
    {
        public GameObject settingsMenu;
        public UILabel lbl_FBButtonMessage;
        public UILabel lbl_FBMessageDisplay;
        public UILabel lbl_version;
    }

    /// <summary>
    /// Tabs, bars and total labels are listed in the same order for coins, tickets, power-ups and
    /// keys. Each tab, bar and label is still a separate field with no link between them in code.
    /// </summary>
    [Serializable]
    public class ShopMenuRefs
    {
        public GameObject shopMenu;
        public GameObject jigsawContainer;
        public GameObject jigsawContent;
        public GameObject jigsawGrid;
        public UIScrollView jigsawScroll;
        public GameObject puzzleContainer;
        public GameObject puzzleContent;

        public UIToggle coinTab;
        public UIToggle ticketTab;
        public UIToggle powerupTab;
        public UIToggle keyTab;

        public GameObject totalCoinsBar;
        public GameObject totalTicketsBar;
        public GameObject powerupsLeftBar;
        public GameObject totalKeysBar;

        public UILabel lbl_totalCoins;
        public UILabel lbl_totalTickets;
        public UILabel lbl_powerupsLeft;
        public UILabel lbl_totalKeys;

    }

    /// <summary>
    /// DefaultProfilePhoto is a Texture2D asset, while profilePicture is the UITexture widget that
    /// displays an image. They are separate fields.
    /// </summary>
    [Serializable]
    public class TournamentLeaderboardRefs
    {
        public GameObject tournamentLeaderboard;
        public GameObject loading;
        public GameObject profileTab;
        public GameObject playTab;
        public UIToggle friendTab;
        public UIToggle globalTab;
        public UIScrollView leaderBoardScroll;
        public UILabel TotalScore;
        public UILabel UserRank;
        public UILabel PlayerName;
        public UILabel lbl_noLeaderboard;
        public UISprite UserRankSprite;
        public Texture2D DefaultProfilePhoto;
        public UITexture profilePicture;
    }

    /// <summary>
    /// Mixes scene references with plain state values, and the state is shared with any code that
    /// reaches it through instance.
    /// </summary>
    [Serializable]
    public class TournamentMenuRefs
    {
        /// <summary>
        /// IsTournamentScreenOpened, TimeRemaining and IsUpdateTournamentTime are plain values that
        /// Unity serializes like the references. Each time the scene loads they start from the
        /// editor-saved values, and values set during play are not kept across a reload.
        /// </summary>
        public bool IsTournamentScreenOpened;
        public UITexture profilePicture;
        public GameObject RetryButton;
        public GameObject timeLeft;
        public GameObject nextround;
        public UILabel lbl_nextRoundTime;
        public UILabel lbl_Retry;
        public GameObject tournamentMenu;
        public UILabel TotalScore;
        public UILabel UserRank;
        public UILabel heading;
        public UILabel[] lbl_TimeLeft;
        public int TimeRemaining;
        public bool IsUpdateTournamentTime;
        /// <summary>
        /// Each element is a TournamentRound group declared further down. Unity serializes these
        /// inline in the array, so every element is its own copy.
        /// </summary>
        public TournamentRound[] rounds;
        public UIGrid grid;
        public UIScrollView roundScroll;


    }

    /// <summary>
    /// Coins and tickets labels for first, second and third place, two per place.
    /// </summary>
    [Serializable]
    public class TournamentPrizesRefs
    {
        public GameObject tournamentPrizes;
        public UILabel lbl_1stCoins;
        public UILabel lbl_1stTickets;
        public UILabel lbl_2ndCoins;
        public UILabel lbl_2ndTickets;
        public UILabel lbl_3rdCoins;
        public UILabel lbl_3rdTickets;
    }

    /// <summary>
    /// Display references for a tournament result, including a cup sprite, a profile image and its
    /// frame and base.
    /// </summary>
    [Serializable]
    public class TournamentResultRefs
    {
        public GameObject tournamentResultMenu;
        public GameObject stars;
        public UILabel lbl_heading;
        public UILabel lbl_coins;
        public UILabel lbl_tickets;
        public UILabel lbl_score;
        public UILabel lbl_rank;
        public UISprite spriteCup;
        public UITexture profileImage;
        public GameObject imageFrame;
        public UISprite imageBase;
    }

    [Serializable]
    public class MessageMenuRefs
    {
        public GameObject messageMenu;
    }

    /// <summary>
    /// One GameObject per notice variant, plus shared labels lbl_error, lbl_msg1, lbl_msg2,
    /// lbl_time and lbl_roomLockedMsg. Nothing here ties a label to a particular variant.
    /// </summary>
    [Serializable]
    public class NoticeRefs
    {
        public GameObject noticemenu;
        public GameObject noInternet;
        public GameObject facebookNotConnected;
        public GameObject loginFacebook;
        public GameObject ChestLostForever;
        public GameObject NotEnoughCoins;
        public GameObject GiftNotAvailable;
        public GameObject RoomLocked;
        public GameObject ConnectionLost;
        public GameObject UnderMaintenance;
        public GameObject ServerDown;
        public GameObject Message;
        public UILabel lbl_error;
        public UILabel lbl_msg1;
        public UILabel lbl_msg2;
        public UILabel lbl_time;
        public UILabel lbl_roomLockedMsg;
    }

    /// <summary>
    /// Element type for TournamentMenuRefs.rounds. Unity stores it by value, so two rounds never
    /// share one instance even if their fields point at the same objects.
    /// </summary>
    [Serializable]
    public class TournamentRound
    {
        public GameObject round;
        public UILabel title;
        public UILabel lbl_Score;
        public GameObject statusImage;
        public GameObject disabledMessage;
        public GameObject stars;
        public UISprite baseImage;
    }

    /// <summary>
    /// Used twice in OtherRefs, as positiveBtns and negativeBtns, so each set has the same six
    /// slots, filled independently in the editor.
    /// </summary>
    [Serializable]
    public class ToggleBtns
    {
        public GameObject sound;
        public GameObject soundInGame;
        public GameObject music;
        public GameObject musicInGame;
        public GameObject chat;
        public GameObject notifications;
    }

    /// <summary>
    /// Mixes scene objects, components (GameLogic, AudioSource), assets (UIFont, Texture2D array)
    /// and the two ToggleBtns sets.
    /// </summary>
    [Serializable]
    public class OtherRefs
    {
        public Camera cam;
        public GameObject pfxContainer;
        public GameObject userLoginObj;
        public GameLogic gameLogic;
        public GameObject splash;
        public GameObject tintPanel;
        public GameObject backTint;
        public GameObject transitionMenu;
        public UIFont gamePlayFont;
        public Texture2D[] backGroundTex;
        public AudioSource mainAudio;
        public AudioSource voiceOvers;
        /// <summary>
        /// sfxAudio is an array of AudioSource components, separate from mainAudio and voiceOvers.
        /// Its length is set in the editor.
        /// </summary>
        public AudioSource[] sfxAudio;
        public ToggleBtns positiveBtns;
        public ToggleBtns negativeBtns;
    }

    /// <summary>
    /// Labels and objects for the mini-game panel and the daily bonus, including separate
    /// daily-bonus time labels for the panel and the main menu.
    /// </summary>
    [Serializable]
    public class MiniGamesRefs
    {
        public UILabel freeSpinCount_lbl;
        public UILabel freeScratchCount_lbl;
        public GameObject MiniGamePanel_obj;
        public GameObject freeSpinCount_obj;
        public GameObject freeScratchCount_obj;
        public GameObject dailyBonusPanel_obj;
        public GameObject DailyBonusAvailable_obj;
        public GameObject DailyBonusBeBackIn_obj;
        public UILabel Label_TicketsDailyReward;
        public UILabel Label_CoinsDailyReward;
        public UILabel Label_DailyBonusTime;
        public UILabel Label_DailyBonusTimeAtMainMenu;
        public GameObject closeBtn;
        public GameObject spinBtnEnabled;
        public GameObject spinBtnDisabled;
        public GameObject scratchFoilDisabled;
        public GameObject scratchFoil;
        public GameObject[] tabs;
        public GameObject[] scratchRays;
        public GameObject[] wheelRays;
        public UISprite [] spriteBase;
        public UISprite [] scratchPieces;
        public UILabel lbl_miniGameBtn;
        public UISprite miniGameBtnSprite;
        public GameObject winRewards;
        public GameObject rewards;
        public UISprite rewardsSprite;
        public UILabel rewardsValue;
        public GameObject winUpto;
        public UILabel winUptoValue;
        public GameObject tryAgain;
        /// <summary>
        /// texScratches is a List of UITexture, separate from the scratchPieces UISprite array
        /// above.
        /// </summary>
        public List<UITexture> texScratches;
    }

    /// <summary>
    /// Holds both an Animator and an Animation component plus two AnimationClip assets. The
    /// Animator and Animation components are separate animation systems in Unity, and any clip
    /// played through the Animation component must be a legacy clip.
    /// </summary>
    [Serializable]
    public class LoginRefs
    {
        public GameObject LoginTab;
        public GameObject LoadingTab;
        public Animator AnimatorController;
        public Animation anim;
        public AnimationClip PullUpBagdeAnim;
        public AnimationClip ShakeBadgeAnim;
    }

    [Serializable]
    public class QuitMenuRefs
    {
        public GameObject quitMenu;
        public GameObject mascot;
        public GameObject bubble;
    }

    [Serializable]
    public class ExceptionRefs
    {
        public GameObject exceptionMenu;
        public UILabel lbl_exception;
        public UILabel lbl_log;
    }

    /// <summary>
    /// scenes is a List of the TutorialScene groups declared below, restored non-null with the
    /// editor-set count.
    /// </summary>
    [Serializable]
    public class TutorialRefs
    {
        public GameObject tutorialMenu;
        public List<TutorialScene> scenes;
    }

    /// <summary>
    /// References for the cheat menu and its in-game panel, including on and off buttons for number
    /// matching and labels for the current values.
    /// </summary>
    [Serializable]
    public class CheatRefs
    {
        public GameObject cheatMenu;
        public GameObject inGameCheat;
		public GameObject inGameOptionsContent;
        public GameObject cheatBtn;
        public GameObject numberMatchOnBtn;
        public GameObject numberMatchOffBtn;
        public UISprite tutSprite;
        public UILabel lbl_coins;
        public UILabel lbl_tickets;
        public UILabel lbl_powerups;
        public UILabel lbl_xps;
        public UILabel lbl_level;
        public UILabel lbl_keys;
        public UILabel lbl_CurrentPowerUp;
    }

    /// <summary>
    /// Element type for TutorialRefs.scenes. Each scene keeps its own objsToBringFront list, stored
    /// by value per element.
    /// </summary>
    [Serializable]
    public class TutorialScene
    {
        public GameObject scene;
        public UISprite eyes;
        public List<GameObject> objsToBringFront; 
    }

    #endregion

    #region Singleton

    /// <summary>
    /// Static, so every caller shares it. It stays null until some ObjectRefs runs Awake, and no
    /// code in this class clears it afterwards.
    /// </summary>
    public static ObjectRefs instance;

    #endregion

    #region Variables

    /// <summary>
    /// One field per group. Unity creates each group object when it deserializes the component, so
    /// these are non-null after load even if no reference inside was assigned.
    /// </summary>
    public AchievementMenuRefs achievementMenuRefs;
    public BuyCardsMenuRefs buyCardsMenuRefs;
    public CarouselRefs carouselRefs;
    public CheatRefs cheatRefs;
    public FriendsMenuRefs friendsMenuRefs;
    public GameRewardMenuRefs gameRewardMenuRefs;
    public GameScreenRefs gameScreenRefs;
    public GiftMenuRefs giftMenuRefs;
    public JigsawCompleteRefs jigsawCompleteRefs;
    public LoadingScreenRefs loadingScreenRefs;
    public LoginRefs loginRefs;
    public MainMenuRefs mainMenuRefs;
    public MainMenuBGRefs mainMenuBGRefs;
    public MessageMenuRefs messageMenuRefs;
    public MiniGamesRefs miniGamesRefs;
    public NoticeRefs noticeRefs;
    public OtherRefs otherRefs;
    public OptionsMenuRefs optionsMenuRefs;
    public ProfileMenuRefs profileMenuRefs;
    public QuitMenuRefs quitMenuRefs;
    public RoomUnlockMenuRefs roomUnlockMenuRefs;
    public SettingsMenuRefs settingsMenuRefs;
    public ShopMenuRefs shopMenuRefs;
    /// <summary>
    /// Kept at the top level rather than inside ShopMenuRefs, so it is reached as
    /// instance.shopBtns. specialOfferBtns follows the same pattern.
    /// </summary>
    public List<InAppBtn> shopBtns;
    public SpecialOfferMenuRefs specialOfferMenuRefs;
    public List<InAppBtn> specialOfferBtns;
    public TournamentLeaderboardRefs tournamentLeaderboardRefs;
    public TournamentMenuRefs tournamentMenuRefs;
    public TournamentPrizesRefs tournamentPrizesRefs;
    public TournamentResultRefs tournamentResultRefs;
    public TutorialRefs tutorialRefs;
    public ExceptionRefs exceptionRefs;

    #endregion

    #region Methods

    /// <summary>
    /// Unity calls Awake once when the object loads, before any Start, so scripts that read
    /// instance in Start see it set. Another script's Awake can run before this one unless script
    /// execution order is configured.
    /// </summary>
    void Awake()
    {
        // Assigns without checking for an existing value. If several ObjectRefs components wake,
        // the last one to run Awake is what instance points to.
        instance = this;
    }

    #endregion
}
