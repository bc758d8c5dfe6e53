/*
 * Runs a single scene-wide MonoBehaviour, published through the static instance set in Awake, that
 * handles screen switching, the stacked dialog system, the bingo card daub visuals, the power-up
 * bar, the tournament leaderboard list, and menu, shop, social and cheat handlers. SetScreen
 * records _currentScreen and then calls Show* methods that mostly raise ObjManager flags. Many
 * other methods branch on _currentScreen, so it has to be set before they run. Dialogs go through
 * OpenDialogOnClick and CloseBtnOnClick, whose OnDialogOpen and OnDialogClose hooks validate the
 * request and disable child colliders; the animator callbacks ExecuteOnDialogOpened and
 * ExecuteOnDialogClosed restore the colliders and clear IsDialogInTransition, and dialogsToOpen
 * queues any request made mid-transition. Card daubs use SetSpriteOnCell with parallel fade queues
 * that onTweenAlphaFinished drains, and the power-up bar is animated by TweenSlider and
 * ResetSlider coroutines that SetPowerSlider starts.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using TordeRex;
using FenlaDex;
using WelteNix;

/// <summary>
/// Many methods here are reached by name through NGUI EventDelegate or Unity StartCoroutine and
/// Invoke strings (ShowMainMenu, AnimateMainMenu, ExecuteOnDialogOpened, ExecuteOnDialogClosed,
/// ResetDialog, ResetAlpha, CloseTournamentMenu, DisableAllMenus and the coroutines). Renaming any
/// of them breaks those links without a compile error.
/// </summary>
public class ScreenHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it exists before any Start method runs; several methods in this class
    /// also call back through instance rather than this.
    /// </summary>
    public static ScreenHandler instance;

    public GameObject lbl_message;

    [NonSerialized]
    public GameObject[] tickets;

    [NonSerialized]
    private GameLogic GameLogicObject;

    [NonSerialized]
    private UIScreen _defaultScreen = UIScreen.Main;

    /// <summary>
    /// Written by SetScreen before its switch runs, and directly by BuyCardsOnClick to mark Wait
    /// without calling SetScreen; dialog, camera, theme-rotator and leaving logic all read it.
    /// </summary>
    public UIScreen _currentScreen;

    [NonSerialized]
    public bool _isGameScreenOn;

    [HideInInspector]
    public bool IsRoomJoin;

    /// <summary>
    /// True after the game menu is shown or after ResetSlider finishes draining the bar.
    /// SetPowerSlider animates the bar forward only while it is true, and value 0 clears it until
    /// the reset ends.
    /// </summary>
    public bool _isSliderReset;

    /// <summary>
    /// Set by MorekeysOnClick so the shop can open during the reward animation; OnDialogOpen clears
    /// it once the shop passes validation.
    /// </summary>
    public bool isMoreKeys;

    /// <summary>
    /// Which leaderboard the loaded data belongs to. CreateRecievedLeaderboard enables the row grid
    /// only when the matching tab toggle is still on.
    /// </summary>
    public bool isGlobalLeaderBoard;

    public bool _isPowerUpBarFilled;

    [NonSerialized]
    public bool isChatOn;

    [NonSerialized]
    public bool isNotificationOn;

    /// <summary>
    /// In-memory copy of the launch counter, written by the PlayedTimes setter; RateUs tests it
    /// modulo 10 and modulo 4.
    /// </summary>
    public int playedTimes;

    /// <summary>
    /// Rating-prompt flags. The PlayedTimes setter reloads all three from prefs, and the IsNever,
    /// IsLater and IsRate properties write them back.
    /// </summary>
    public bool isLater;

    public bool isNever;

    public bool isRate;

    /// <summary>
    /// Set by EnterRoundFromLeaderBoard so that closing the Leaderboard dialog joins the tournament
    /// round afterwards.
    /// </summary>
    public bool isEnterRound;

    public bool isMultipleBingos;

    public GameObject _userInputObj;

    [NonSerialized]
    public WaitMessageType waitMessageType;

    [NonSerialized]
    public DeviceType _deviceType;

    [NonSerialized]
    public POWERPLAYTYPES _powerPlayType;
    public int profileIndex;

    public float cardScaleFactor5x5 = 1f;

    public float cardScaleFactor3x3 = 1f;

    public float cardOffset = 160f;

    [NonSerialized]
    public Vector3 cardOriginalScale5x5 = Vector3.zero;

    [NonSerialized]
    public Vector3 cardOriginalScale3x3 = Vector3.zero;

    public Vector3 ticket1Pos5x5 = Vector3.zero;
    public Vector3 ticket2Pos5x5 = Vector3.zero;

    public Vector3 ticket1Pos3x3 = Vector3.zero;

    public Vector3 ticket2Pos3x3 = Vector3.zero;

    /// <summary>
    /// True from the start of a dialog's appear or disappear animation until ExecuteOnDialogOpened
    /// or ExecuteOnDialogClosed runs. While it is true, OpenDialogOnClick queues new dialogs
    /// instead of opening them.
    /// </summary>
    public bool IsDialogInTransition;

    /// <summary>
    /// Labels that already have an UpdateLabelTime countdown running, so a second countdown on the
    /// same label is refused.
    /// </summary>
    public List<UILabel> updateLabelList = new List<UILabel>();

    /// <summary>
    /// Marks that the player asked to return to the lobby. LeavingOperation and CloseTournamentMenu
    /// act on it and clear it, and GameReset clears it as well.
    /// </summary>
    public bool isLobbyPressed = false;

    /// <summary>
    /// Stack of dialogs whose last entry is the visible top one. Escape closes that entry,
    /// OpenDialogOnClick hides it under a new dialog, and ExecuteOnDialogClosed reactivates
    /// whatever entry becomes the top.
    /// </summary>
    public List<GameObject> openDialogs = new List<GameObject>();

    /// <summary>
    /// First-in, first-out queue of dialogs requested while another dialog was animating, drained
    /// by WaitAndOpenDialog; the same dialog is never queued twice.
    /// </summary>
    public List<GameObject> dialogsToOpen = new List<GameObject>();

    /// <summary>
    /// Saved enabled state of each BoxCollider under a dialog, keyed by dialog name, captured when
    /// an open or close starts and restored when its animation ends. Entries still present for a
    /// name mean that dialog is mid-transition, and OnDialogClose uses this to reject a second
    /// close.
    /// </summary>
    public List<ColliderInfo> colliderInfo = new List<ColliderInfo>();

    public bool isReload;

    /// <summary>
    /// Once true, opening ShopMenu or SpecialOfferMenu skips filling the shop items again.
    /// </summary>
    public bool isSetShopMenu;

    public PFXRefObjs pfxRefObjs = new PFXRefObjs();

    [HideInInspector]
    public bool IsCurrentMatchOver;

    [HideInInspector]
    public bool IsCurrentMatchOverAsPlayerIdeal;

    [HideInInspector]
    public bool IsGameOverByUser;

    /// <summary>
    /// Cell models waiting for a daub fade, kept index-aligned with cellsToFade: entry n of each
    /// list belongs to the same fade, and onTweenAlphaFinished always removes index 0 from both.
    /// </summary>
    [NonSerialized]
    private List<Cell> _cell_list = new List<Cell>();

    /// <summary>
    /// One CellInfo per card cell, appended by FillCells; SetSpriteOnCell looks up a cell's sprites
    /// and label here by its GameObject.
    /// </summary>
    [NonSerialized]
    public List<CellInfo> cells = new List<CellInfo>();

    /// <summary>
    /// Cells whose daub or power-up sprite is currently shown, so that ResetSpriteOnCell can
    /// restore them.
    /// </summary>
    [NonSerialized]
    private List<CellInfo> cellsToReset = new List<CellInfo>();

    [NonSerialized]
    private List<CellInfo> cellsToFade = new List<CellInfo>();

    /// <summary>
    /// A daub on a number that hasn't been drawn stays fully visible for fadeDelay seconds and then
    /// fades over fadeDuration; with 1 and 0.3 it is gone 1.3 s after the tap.
    /// </summary>
    [NonSerialized]
    public float fadeDelay = 1f;

    [NonSerialized]
    public float fadeDuration = 0.3f;

    /// <summary>
    /// Direction of the next TweenScroll: 1 plays the grid tween forward and -1 plays it in
    /// reverse. The sign flips after every call.
    /// </summary>
    [NonSerialized]
    private int dir = 1;

    /// <summary>
    /// Card index found by CheckPathToTreasure and copied by PlayTreasureAnim when it starts.
    /// </summary>
    private int quadIndex = -1;

    /// <summary>
    /// Seconds per step of the treasure marker. PlayTreasureAnim lowers it to fastForwardDuration
    /// while an earlier walk is still running, so that walk finishes sooner.
    /// </summary>
    private float treasureAnimDuration = 0.3f;

    private float fastForwardDuration = 0.1f;

    /// <summary>
    /// Power-up picked when the bar fills in TweenSlider; PlayPwSound reads it when the bar is
    /// drained.
    /// </summary>
    private POWERPLAYTYPES pwType;

    /// <summary>
    /// Guards Update so the tournament leaderboard rows are built only once for a given data set.
    /// </summary>
    public bool isleaderop = false;

    [NonSerialized]
    public GameObject[] ReciverListGO;

    public GameObject recievePrefab;

    public UIGrid recievedGrid;

    [NonSerialized]
    public UILabel[] PlayerNamesList;

    [NonSerialized]
    public UISprite[] PlayerRankPhotosList;

    [NonSerialized]
    public UILabel[] PlayerRanksList;

    [NonSerialized]
    public UILabel[] PlayerScoresList;

    public bool isLeaveRoom = false;

    public bool IsLeavingOperation = false;

    /// <summary>
    /// Vertical offsets applied when WaitAndScrollLeaderBoard and WaitAndScrollChat move an entry
    /// into view.
    /// </summary>
    public float leaderBoardScrollOffset = 0.25f;

    public float chatScrollOffset = 0.65f;


    /// <summary>
    /// OnFBLoginEnd waits for this to become true before it updates the gift or friends menu after
    /// a successful login.
    /// </summary>
    public bool IsAnimPaused = true;

    /// <summary>
    /// _sliderDuration is the number of seconds TweenSlider takes to ease the bar up to its target;
    /// _resetSliderDuration is the number of seconds ResetSlider takes to drain it from full.
    /// </summary>
    [RangeAttribute(0f, 10f)]
    public float _sliderDuration = 1f;
    public float _resetSliderDuration = 6f;



    [NonSerialized]
    public GameObject cardSelected;

    /// <summary>
    /// Target fill set by SetPowerSlider: values 1, 2 and 3 map to 0.33, 0.66 and 1.
    /// </summary>
    public float curSliderValue;

    [HideInInspector]
    public Cell RevealCell;

    [NonSerialized]
    public GameObject[] treasureAnim;

    [NonSerialized]
    public TreasureHunt[] _treasureHunts;

    /// <summary>
    /// Cheat-menu cursor into POWERPLAYTYPES, set back to 0 when the options menu opens in cheat
    /// mode.
    /// </summary>
    private int pwIndex;

    #region Accessor Methods

    /// <summary>
    /// Each rating property stores its own value and stores the opposite value under the other two
    /// keys. Only the backing field of the property being set changes in memory; the PlayedTimes
    /// setter rereads the other two from prefs.
    /// </summary>
    public bool IsNever
    {
        get
        {
            return isNever;
        }

        set
        {
            isNever = value;
            // A bool concatenated with string.Empty gives "True" or "False", which bool.Parse in
            // the PlayedTimes setter reads back.
            MyPrefs.SetString("IsNever", value + string.Empty);
            MyPrefs.SetString("IsLater", !value + string.Empty);
            MyPrefs.SetString("IsRate", !value + string.Empty);
        }
    }

    public bool IsLater
    {
        get
        {
            return isLater;
        }

        set
        {
            isLater = value;
            MyPrefs.SetString("IsLater", value + string.Empty);
            MyPrefs.SetString("IsNever", !value + string.Empty);
            MyPrefs.SetString("IsRate", !value + string.Empty);
        }
    }

    public bool IsRate
    {
        get
        {
            return isRate;
        }

        set
        {
            isRate = value;
            MyPrefs.SetString("IsRate", value + string.Empty);
            MyPrefs.SetString("IsLater", !value + string.Empty);
            MyPrefs.SetString("IsNever", !value + string.Empty);
        }
    }

    #endregion

    #region StandardMethods

    private void Awake()
    {
        ScreenHandler.instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        // To set App Version
        ObjManager.SettingsMenuRefs.lbl_version.text = "v " + 1.6f;

        // Every active object tagged Menu is switched off first, so no menu shows before a screen
        // is chosen.
        DisableAllMenus();

        GameLogicObject = ObjManager.gameLogic;    // Initialise GameLogic

        // To detect device type
        if (LayoutManager.instance.IsTablet())  // Check if device is iPad
            _deviceType = DeviceType.Tablet;
        else
            _deviceType = DeviceType.Mobile;

        // Which grid is used depends on Defined.roomname: the Speed_Bingo room uses the 3x3 ticket
        // grid and every other room uses the 5x5 grid.
        tickets = this.SetTicket(); // Initialise tickets from GameBoard Scene

        // Start chooses the first screen itself only when no UserLogin instance exists.
        if (UserLogin.instance == null)
            SetScreen(_defaultScreen);

        // Assigning these properties to themselves runs their setters, which push the stored prefs
        // into the UI: the on and off buttons, and the chat panel on tablets.
        Chat = Chat;
        Notifications = Notifications;
        // The PlayedTimes setter adds one, so every Start counts a launch: a stored 4 is written
        // back as 5, and the three rating flags are reloaded.
        PlayedTimes = PlayedTimes;
        Defined.version = 1.6f;
    }

    // Update is called once per frame
    private void Update()
    {
        // Builds the tournament leaderboard rows once when data arrives, then each frame copies
        // any newly downloaded player photos into their rows.
        if (Defined.tournamentleaderboard != null)
        {       // Create Recieved Leaderboard
            if (Defined.tournamentleaderboard.leaderboardplayers != null && Defined.tournamentleaderboard.leaderboardplayers.Count > 0)
            {
                if (!isleaderop)
                {
                    instance.CreateRecievedLeaderboard();
                    // Setting isleaderop stops later frames from rebuilding rows for the same
                    // data.
                    isleaderop = true;
                    Defined.IsTournamentLeaderboardGenerated = false;
                }

                //Apply Image..!!
                for (int i = 0; i < Defined.tournamentleaderboard.leaderboardplayers.Count; i++)
                {
                    if (Defined.tournamentleaderboard != null)
                    {
                        if (Defined.tournamentleaderboard.leaderboardplayers[i] != null)
                        {
                            // The flag is cleared before the texture is applied, so each photo is
                            // written once per raised flag.
                            if (Defined.tournamentleaderboard.leaderboardplayers[i].isTextureApply == true)
                            {
                                MyDebug.Log("Name : " + i + " : " + Defined.tournamentleaderboard.leaderboardplayers[i].name);
                                Defined.tournamentleaderboard.leaderboardplayers[i].isTextureApply = false;
                                // The photo goes to child 1, then 0, then 0 of the row. If the row
                                // object no longer exists, the player entry is set to null so the
                                // checks above skip it afterwards.
                                if (ReciverListGO[i] != null)
                                    ReciverListGO[i].transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).GetComponent<UITexture>().mainTexture = Defined.tournamentleaderboard.leaderboardplayers[i].profiletexture;
                                else
                                    Defined.tournamentleaderboard.leaderboardplayers[i] = null;
                            }
                        }
                    }
                }
            }
        }

        // Escape, which is the Android back button in Unity, steps back once: it closes the top
        // dialog, otherwise opens options in game, otherwise goes from Regular to Main, otherwise
        // toggles the quit menu. Nothing happens while the tutorial or the tint panel is active.
        if (Input.GetKeyUp(KeyCode.Escape))
        {       // Back button clicked
            if (!TutorialManager.IsActive && !ObjManager.OtherRefs.tintPanel.activeSelf)
            {
                if (openDialogs.Count > 0)
                {
                    // A MiniGame dialog on top can't be closed while its animator is in TabLock,
                    // and GameReward_Panel is never closed with back.
                    if (openDialogs[openDialogs.Count - 1].name != "MiniGame" || ObjAnimator.instance.miniGameAnimator.miniGameAnimstate != MiniGameAnimstate.TabLock)
                    {
                        if (openDialogs[openDialogs.Count - 1].name != "GameReward_Panel")
                        {
                            // Backing out of the Main dialog counts as leaving the room;
                            // SetIsLeaveRoom raises the flags that ExecuteOnDialogClosed acts on.
                            if (openDialogs[openDialogs.Count - 1].name == "Main")
                                SetIsLeaveRoom();
                            CloseBtnOnClick(openDialogs[openDialogs.Count - 1]);
                        }
                    }
                }
                else if (_isGameScreenOn)
                {
                    // During the reward animation, back does nothing while in game.
                    if (ObjAnimator.animType != AnimType.Reward)
                        OpenDialogOnClick(ObjectRefs.instance.optionsMenuRefs.optionsMenu);
                }
                else if (_currentScreen == UIScreen.Regular)
                    SetScreen(UIScreen.Main);
                else if (_currentScreen == UIScreen.Main)
                    ObjManager.QuitMenuRefs.quitMenu.SetActive(!ObjManager.QuitMenuRefs.quitMenu.activeSelf);

                // Whatever branch ran above, a missing server connection also shows the exit
                // dialog.
                if (!UserLogin.instance.IsConnectedToServer)
                    SceneLoader.instance.ShowExitDialog();
            }
            else if (!UserLogin.instance.IsConnectedToServer)
                SceneLoader.instance.ShowExitDialog();
        }
    }

    #endregion


    #region Utility

    /// <summary>
    /// Records the screen first and resets BingoEvent.is_Event to false, then sets it true only for
    /// the in-game screens (Game, CardSelection and Ticket1 to Ticket4). Regular, Wait and
    /// TournamentRounds only raise ObjManager flags.
    /// </summary>
    public void SetScreen(UIScreen _screen, bool doTransition = false)
    {
        MyDebug.Log("SetScreen name ---------------->>>" + _screen);
        EventDelegate screenDel = new EventDelegate();
        screenDel.target = this;

        BingoEvent.is_Event = false;

        _currentScreen = _screen;

        switch (_screen)
        {
            case UIScreen.Main:
                MyDebug.Log("doTransition ===>  "+doTransition);
                // With a transition, ShowMainMenu is handed to ObjAnimator.StartTransition as a
                // delegate by name; without one it runs at once.
                if (doTransition)
                {
                    screenDel.methodName = "ShowMainMenu";
                    ObjAnimator.StartTransition(screenDel);
                }
                else
                    ShowMainMenu();
                break;
            case UIScreen.Regular:
                ShowRegularMenu();
                break;
            case UIScreen.Game:
                BingoEvent.is_Event = true;
                ShowGameMenu();
                break;
            case UIScreen.TournamentRounds:
                ObjManager.ShowTournamentMenu = true;
                break;
            case UIScreen.CardSelection:
                BingoEvent.is_Event = true;
                ShowGameMenu();
                ShowBuyCardsMenu();
                break;
            case UIScreen.Wait:
                ShowWaitMenu();
                break;
            case UIScreen.Ticket1:
                BingoEvent.is_Event = true;
                DisplayTicket(Cards.One);
                break;
            case UIScreen.Ticket2:
                BingoEvent.is_Event = true;
                DisplayTicket(Cards.Two);
                break;
            case UIScreen.Ticket3:
                BingoEvent.is_Event = true;
                DisplayTicket(Cards.Three);
                // With three or four cards the scroll button is shown on mobile and hidden on
                // tablets; TweenScroll drives it.
                if (_deviceType == DeviceType.Tablet)
                    ObjManager.ShowScrollBtn = false;
                else
                    ObjManager.ShowScrollBtn = true;
                break;
            case UIScreen.Ticket4:
                BingoEvent.is_Event = true;
                DisplayTicket(Cards.Four);
                if (_deviceType == DeviceType.Tablet)
                    ObjManager.ShowScrollBtn = false;
                else
                    ObjManager.ShowScrollBtn = true;
                break;
        }
    }

    /// <summary>
    /// Ends the transition with AnimateMainMenu as its callback, stops the theme carousel's
    /// movement coroutine, resets its wallpaper, raises the main menu flag and disables
    /// CardSelection.
    /// </summary>
    public void ShowMainMenu()
    {
        ObjAnimator.EndTransition(new EventDelegate(this, "AnimateMainMenu"));

        // Reset selected theme
        if (ThemeRotator.instance != null)
        {
            ThemeRotator.instance.StopCoroutine("DetectMovement");
            ThemeRotator.instance.ResetWallpaper();
        }

        ObjManager.ShowMainMenu = true;

        GetComponent<CardSelection>().enabled = false;
    }

    public void AnimateMainMenu()
    {
        MyDebug.Log("TestDebug=============================================>>>>>>>");
        ObjAnimator.instance.mainMenuAnimator.ShowMainMenu();
    }

    /// <summary>
    /// Picks the 3x3 bingo panel for the Speed_Bingo room and the 5x5 panel for any other room.
    /// Outside play mode the room isn't checked and the 5x5 panel is used.
    /// </summary>
    public void ShowGameMenu()
    {
        UIPanel bingoPanel = null;

        ObjManager.ShowGameMenu = true;

        if (Application.isPlaying)
            if (RoomMenuHandler.instance._roomname == "Speed_Bingo")
            {
                ObjManager.ShowBingoPanel3x3 = true;
                ObjManager.ShowBingoPanel5x5 = false;
                bingoPanel = ObjManager.BingoPanel3x3.GetComponent<UIPanel>();
            }
            else
            {
                ObjManager.ShowBingoPanel3x3 = false;
                ObjManager.ShowBingoPanel5x5 = true;
                bingoPanel = ObjManager.BingoPanel5x5.GetComponent<UIPanel>();
            }

        // Phones get soft clipping on the panel and never show the chat panel; tablets use no
        // clipping and show chat only when the Chat setting is on.
        if (this._deviceType == DeviceType.Mobile)
        {
            ObjManager.ShowChatPanel = false;
            if (bingoPanel == null)
                bingoPanel = ObjManager.BingoPanel5x5.GetComponent<UIPanel>();
            bingoPanel.clipping = UIDrawCall.Clipping.SoftClip;
        }
        else
        {
            if (instance.isChatOn)
                ObjManager.ShowChatPanel = true;
            if (bingoPanel == null)
                bingoPanel = ObjManager.BingoPanel5x5.GetComponent<UIPanel>();
            bingoPanel.clipping = UIDrawCall.Clipping.None;
        }

        // Marks the power bar as reset so SetPowerSlider can animate it in the new game.
        _isSliderReset = true;

        _isGameScreenOn = true;
    }

    public void ShowRegularMenu()
    {
        ObjAnimator.EndTransition();

        ObjManager.ShowRegularMenu = true;
    }

    /// <summary>
    /// Prepares the card purchase screen: it resets the number display and chart, re-enables every
    /// card collider, rebuilds tickets, shows no ticket, and then loads the winning pattern for the
    /// current theme.
    /// </summary>
    public void ShowBuyCardsMenu()
    {
        ThemeRotator.instance.StopCoroutine("DetectMovement");
        NumberDisplay.instance.Initialize();
        ChartDisplay.instance.ResetChart();
        foreach (GameObject card in ObjManager.CardList)
            card.GetComponent<BoxCollider>().enabled = true;
        ObjManager.ShowBuyCardsMenu = true;
        ObjManager.SetFreezeCard5x5 = 0;
        ObjManager.SetFreezeCard3x3 = 0;
        tickets = SetTicket();
        DisplayTicket(Cards.None);

        switch (GetTheme())
        {
            case BingoThemes.Speed_Bingo:
                PatternAnim.instance.SetSpeedBingoPattern();
                break;
            case BingoThemes.Crazy_Bingo:
                // Crazy Bingo reads its pattern from the loaded rule file and converts the nested
                // lists into a jagged array.
                PatternAnim.instance.SetPattern(new BingoRules().LoadRuleFile(LoadFile.instance.pattern_string, instance.GetTheme())
                    .Select(t => t.ToArray()).ToArray());
                break;
            case BingoThemes.BlackOut_Bingo:
                PatternAnim.instance.SetBlackOutPattern();
                break;
            default:
                PatternAnim.instance.SetDefaultPattern();
                break;
        }
        PatternAnim.instance.Initialize();
    }

    public void ShowWaitMenu()
    {
        ObjManager.ShowWaitMenu = true;
    }

    /// <summary>
    /// Removes each card from the pressed-button list and sets its collider to toggle; cards in
    /// LockedCards keep their collider state.
    /// </summary>
    public void ToggleBuyCardsCollider(bool toggle)
    {
        foreach (GameObject card in ObjManager.CardList)
        {
            if (ObjAnimator.instance.pressedBtns.Contains(card))
                ObjAnimator.instance.pressedBtns.Remove(card);

            if (!ObjManager.LockedCards.Contains(card))
                card.GetComponent<BoxCollider>().enabled = toggle;
        }
    }

    /// <summary>
    /// Stores the card count, the enum's integer value, in ObjManager.SetTickets. For a real count
    /// it sets up treasure hunts when that theme is active, registers the card cells and prepares
    /// power plays.
    /// </summary>
    public void DisplayTicket(Cards _cards)
    {
        ObjManager.SetTickets = (int)_cards;

        if (_cards != Cards.None)
        {
            if (GetTheme() == BingoThemes.TreasureHunt_Bingo)
            {
                // Creates one TreasureHunt per card; each card's marker in treasureAnim is shown
                // and placed on its source cell, so treasureAnim needs at least as many entries as
                // there are cards.
                _treasureHunts = new TreasureHunt[(int)_cards];
                for (int i = 0; i < _treasureHunts.Length; i++)
                {
                    _treasureHunts[i] = new TreasureHunt();
                    _treasureHunts[i].Initialize(GameLogicObject);
                    treasureAnim[i].SetActive(true);
                    treasureAnim[i].transform.position = GameLogicObject.theme.quad_bingo[i].bingocells.getCellbyIndex(_treasureHunts[i]._source_index).cell_position;
                }
            }

            GameLogic gameLogic = ObjManager.gameLogic;

            FillCells(gameLogic.theme.total_quad_cells);

            Messages.instance.InitiallyPowerPlayOperation();
        }
    }

    /// <summary>
    /// Replaces the logic's quad button list with a single entry that holds the CellGrid and bingo
    /// button transforms of every ticket, in ticket order.
    /// </summary>
    public void GetQuadObjs()
    {
        GameLogicObject.quadbuttons = new List<QuadCellButton>();
        QuadCellButton mButton = new QuadCellButton();
        mButton.quad_parent = instance.getCellsGrid();
        mButton.quad_button = instance.getBingoButtons();

        GameLogicObject.quadbuttons.Clear();
        GameLogicObject.quadbuttons.Add(mButton);
    }

    /// <summary>
    /// Maps the tournament room name to its theme number: Daily_Free 26, Weekly 27, Monthly 28; any
    /// other name keeps the previous number. In the editor the retry goes straight to the server,
    /// and on devices it goes through the matching in-app purchase with RewardType.RetryTournament.
    /// </summary>
    public void RetryTournament()
    {
        switch (Defined.roomname)
        {
            case "Daily_Free":
                Defined.currentThemeNumber = 26;
                break;
            case "Weekly":
                Defined.currentThemeNumber = 27;
                break;
            case "Monthly":
                Defined.currentThemeNumber = 28;
                break;
        }
        NGUIDebug.Log(Defined.currentThemeNumber);

        if (Application.isEditor)
            new BingoServerProfile().RetryTournamentRounds(Defined.currentThemeNumber);
        else
        {
            switch (Defined.currentThemeNumber)
            {
                case 26:
                    InAppScript.instance.PurchaseOtherInApp(GameConstants.RetryDailyTournamentPurchase_Id, 0, RewardType.RetryTournament);
                    break;
                case 27:
                    InAppScript.instance.PurchaseOtherInApp(GameConstants.RetryWeeklyTournamentPurchase_Id, 0, RewardType.RetryTournament);
                    break;
                case 28:
                    InAppScript.instance.PurchaseOtherInApp(GameConstants.RetryMonthlyTournamentPurchase_Id, 0, RewardType.RetryTournament);
                    break;
            }
        }
    }

    /// <summary>
    /// Waits one frame so newly added rows exist before the grid lays them out.
    /// </summary>
    private IEnumerator ResetPos()
    {
        yield return null;
        recievedGrid.Reposition();
    }

    /// <summary>
    /// Creates one row per tournament player under recievedGrid, named by its index, fills in name,
    /// rank and score, and starts each photo download; Update applies the photos later.
    /// </summary>
    public void CreateRecievedLeaderboard()
    {
        MyDebug.Log("Create Recieved Leaderboard called");
        // The grid is enabled only when the tab the data was requested for is still selected, for
        // example global data with the global tab on; only then is the no-leaderboard label
        // hidden.
        if (isGlobalLeaderBoard && ObjManager.TournamentLeaderboardRefs.globalTab.value || !isGlobalLeaderBoard && ObjManager.TournamentLeaderboardRefs.friendTab.value)
            recievedGrid.enabled = true;
        else
            recievedGrid.enabled = false;
        if (recievedGrid.enabled)
            ObjManager.TournamentLeaderboardRefs.lbl_noLeaderboard.gameObject.SetActive(false);
        if (Defined.tournamentleaderboard != null && Defined.tournamentleaderboard.leaderboardplayers != null && Defined.tournamentleaderboard.leaderboardplayers.Count > 0)
        {
            ReciverListGO = new GameObject[Defined.tournamentleaderboard.leaderboardplayers.Count];
            for (int i = 0; i < Defined.tournamentleaderboard.leaderboardplayers.Count; i++)
            {
                this.ReciverListGO[i] = NGUITools.AddChild(this.recievedGrid.gameObject, this.recievePrefab);
                this.ReciverListGO[i].name = i.ToString();
                // A ResetPos is started for every row, and each one repositions the whole grid
                // after a frame.
                StartCoroutine("ResetPos");
            }

            PlayerNamesList = new UILabel[Defined.tournamentleaderboard.leaderboardplayers.Count];
            PlayerRankPhotosList = new UISprite[Defined.tournamentleaderboard.leaderboardplayers.Count];
            PlayerRanksList = new UILabel[Defined.tournamentleaderboard.leaderboardplayers.Count];
            PlayerScoresList = new UILabel[Defined.tournamentleaderboard.leaderboardplayers.Count];
            for (int i = 0; i < Defined.tournamentleaderboard.leaderboardplayers.Count; i++)
            {
                PlayerNamesList[i] = this.ReciverListGO[i].transform.Find("lbl_PlayerName").GetComponent<UILabel>();
                PlayerNamesList[i].text = Defined.tournamentleaderboard.leaderboardplayers[i].name;

                // Rank and score labels are found by fixed child indices in the row prefab, so
                // reordering that prefab's hierarchy breaks these lookups.
                PlayerRanksList[i] = this.ReciverListGO[i].transform.GetChild(3).transform.GetChild(0).transform.GetChild(0).transform.GetComponent<UILabel>();
                PlayerRanksList[i].text = Defined.tournamentleaderboard.leaderboardplayers[i].rank.ToString();

                PlayerRankPhotosList[i] = this.ReciverListGO[i].transform.GetChild(3).transform.GetChild(0).transform.GetComponent<UISprite>();
                // Ranks 1 to 3 show a gold, silver or bronze cup with the number blanked; for
                // example rank 2 gives Cup_Silver and empty text, while rank 7 keeps "7" on the
                // rank badge. The rank is parsed back from the label text just written.
                if (int.Parse(PlayerRanksList[i].text) == 1)
                {
                    PlayerRankPhotosList[i].spriteName = "Cup_Gold";
                    PlayerRanksList[i].text = string.Empty;
                }
                else if (int.Parse(PlayerRanksList[i].text) == 2)
                {
                    PlayerRankPhotosList[i].spriteName = "Cup_Silver";
                    PlayerRanksList[i].text = string.Empty;
                }
                else if (int.Parse(PlayerRanksList[i].text) == 3)
                {
                    PlayerRankPhotosList[i].spriteName = "Cup_Bronze";
                    PlayerRanksList[i].text = string.Empty;
                }
                else
                {
                    PlayerRankPhotosList[i].spriteName = "MS_BTN_rank";
                }

                PlayerScoresList[i] = this.ReciverListGO[i].transform.GetChild(4).transform.Find("lbl_Score").GetComponent<UILabel>();
                PlayerScoresList[i].text = Defined.tournamentleaderboard.leaderboardplayers[i].score.ToString();

                // Downloads run as coroutines on this component, so StopAllCoroutines in GameReset
                // stops them as well.
                StartCoroutine(Defined.tournamentleaderboard.leaderboardplayers[i].DownLoadImage());
            }
        }
        else
            Debug.LogWarning("leaderboardplayers is Empty..!!");
    }

    /// <summary>
    /// Runs only when rows were built: it destroys every child of the grid, re-enables the grid,
    /// drops the player photos and sets the shared leaderboard to null so Update stops touching it.
    /// isleaderop is left unchanged.
    /// </summary>
    public void DestroyLeaderBoardOnHide()
    {
        if (ReciverListGO != null && ReciverListGO.Length > 0)
        {
            foreach (Transform child in recievedGrid.gameObject.transform)
                UnityEngine.Object.Destroy(child.gameObject);
            if (!recievedGrid.enabled)
                recievedGrid.enabled = true;

            if (Defined.tournamentleaderboard != null)
            {
                if (Defined.tournamentleaderboard.leaderboardplayers != null)
                {
                    for (int i = 0; i < Defined.tournamentleaderboard.leaderboardplayers.Count; i++)
                    {
                        Defined.tournamentleaderboard.leaderboardplayers[i].profiletexture = null;
                    }
                }
                else
                    Debug.LogWarning("tournamentleaderboard ---> leaderboardplayers NULL");
            }
            else
                Debug.LogWarning("tournamentleaderboard is NULL");

            Defined.tournamentleaderboard = null;
        }
    }




    /// <summary>
    /// true raises Defined.IsLoadingScreenActive and starts the ObjAnimator transition, and false
    /// ends it; the flag is not lowered here. Both delegates are passed through unchanged.
    /// </summary>
    public void ActivateLoadingIndicator(bool _activate, EventDelegate delInTransition = null, EventDelegate delOnCompleted = null)
    {
        MyDebug.Log("LoadingIndicator : " + _activate);

        if (_activate == true) // Start Transition..!!
            Defined.IsLoadingScreenActive = true;

        if (_activate == true)
            ObjAnimator.StartTransition(delInTransition, delOnCompleted);

        if (_activate == false)
            ObjAnimator.EndTransition(delInTransition, delOnCompleted);
    }

    /// <summary>
    /// Only toggles the tint panel, which also blocks the Escape handler while it is active.
    /// </summary>
    public void ActivateLoadingIndicator_WithoutAnim(bool _activate)
    {
        MyDebug.Log("ActivateLoadingWithoutAnim : " + _activate);
        ObjManager.OtherRefs.tintPanel.SetActive(_activate);
    }

    public void TransitionCompleted()
    {
    }


    #region Game Timer

    // This method isd called whenever server sends json string
    public void Call_StartGameTimer()
    {
        // Restarting by name means a second call replaces the running countdown instead of adding
        // another.
        StopCoroutine("StartGameTimer");
        StartCoroutine("StartGameTimer");
    }

    // Starts countdown(when starttime is available)
    public IEnumerator StartGameTimer()
    {
        // Counts Defined.GameStartsAfter down once per second while no game is active, copying it
        // to ProfileManager.WaitTimeLeft. For example, starting at 5 it shows 5, 4, 3, 2, 1 with
        // voice-overs on the last three and ends at 0.
        while (Defined.GameStartsAfter > 0 && !Defined.IsCurrentGameActive)
        {
            // With no players the countdown stops and asks the player to buy cards.
            if (Defined.GameAllPlayers == 0)
            {
                ObjManager.ShowWaitMessage = WaitMessageType.BuyCardToStartGame;
                yield break;
            }

            ProfileManager.WaitTimeLeft = Defined.GameStartsAfter;

            switch (Defined.GameStartsAfter)
            {
                case 1:
                    AudioManager.instance.PlayVoiceOvers(VoiceOverType.CountDown1);
                    break;
                case 2:
                    AudioManager.instance.PlayVoiceOvers(VoiceOverType.CountDown2);
                    break;
                case 3:
                    AudioManager.instance.PlayVoiceOvers(VoiceOverType.CountDown3);
                    break;
            }

            Defined.GameStartsAfter--;
            yield return new WaitForSeconds(1f);
        }
        // After the countdown the coroutine stays alive until the game becomes active.
        while (!Defined.IsCurrentGameActive)
            yield return null;
    }

    #endregion

    /// <summary>
    /// Charges Defined.buyPowerUpCost coins and refills power-ups to
    /// Defined.profile_user_powerups_count, writing the totals to session, profile and
    /// ProfileManager before syncing; for example, 500 coins at cost 100 leave 400. If coins are
    /// short, the NotEnoughCoins notice opens instead.
    /// </summary>
    public void BuyMorePowerUps()
    {
        MyDebug.Log("BuyMorePowerUps...!!!\nCurrent Coins :: " + GameLogicObject.theme._user_profile.cell_coin);
        int coins = PlayerSession.getCoins();
        if (coins >= Defined.buyPowerUpCost)
        {
            coins -= Defined.buyPowerUpCost;
            PlayerSession.setCoins(coins);
            GameLogicObject.theme._user_profile.powerUps = Defined.profile_user_powerups_count;
            GameLogicObject.theme._user_profile.cell_coin = coins;
            ProfileManager.TotalPowerPlaysLeft = GameLogicObject.theme._user_profile.powerUps;
            ProfileManager.TotalCoins = coins;
            PlayerSession.setProfileBingoPowerUps(GameLogicObject.theme._user_profile.powerUps);
            ObjManager.FreezePowerplay = false;
            LoadFile.instance.SendUserProfiledata();
        }
        else
        {
            MyDebug.Log("No enough Coins");
            instance.OpenDialogOnClick(ObjManager.NoticeList.NotEnoughCoins);
        }
    }

    #region Game Reset

    /// <summary>
    /// Counts the game, leaves the room on the server, clears the theme's bingo tokens and logic
    /// state, and marks the game inactive. BingoCurrentMatchOver does the same in another order and
    /// also clears IsCurrentMatchOverAsPlayerIdeal.
    /// </summary>
    public void CurrentMatchOver()
    {
        MyDebug.Log("Current Match Over..!!");
        IsCurrentMatchOver = true;
        PlayerSession.setTotalGamesPlayed(PlayerSession.getTotalGamesPlayed() + 1);
        GameAPI_ResponseHandler.PlayerLeaveRoom();
        GameLogicObject.theme.bingo_tokens.Clear();
        GameLogicObject.Reset();
        Defined.IsCurrentGameActive = false;
        Defined.CanPausedAfterTicketPurchase = false;
    }

    /// <summary>
    /// Saves the profile and resets the mystery chest state before MysteryOperation runs on the
    /// global profile data; in the tutorial only tutorial rewards are set.
    /// </summary>
    public void MysteryOpenBtnOnClick()
    {
        if (!TutorialManager.IsActive)
        {
            Profile userprofile = this.GameLogicObject.theme._user_profile;
            UserProfile.instance.SaveUserProfile();
            GameLogicObject.theme.mysterychestreward.AgainMysteryOperation();
            PlayerSession.SetProfileDataByGlobal();
            GameLogicObject.theme.mysterychestreward.MysteryOperation(GameLogicObject.theme._user_profile, GameLogicObject.theme._user_profile._keys, GameLogicObject.theme._user_profile._mystery_chest);
        }
        else
        {
            TutorialManager.instance.SetRewards();
        }
    }

    /// <summary>
    /// Removes the skip button from the pressed list so it can react again, reloads the room
    /// outside the tutorial, and may then prompt for a rating.
    /// </summary>
    public void MysterySkipBtnOnClick()
    {
        if(ObjAnimator.instance.pressedBtns.Contains(ObjAnimator.objRefs.gameRewardMenuRefs.skipBtn))
            ObjAnimator.instance.pressedBtns.Remove(ObjAnimator.objRefs.gameRewardMenuRefs.skipBtn);
        if (!TutorialManager.IsActive)
            RoomMenuHandler.instance.ReloadRoom();
        instance.RateUs();
    }

    /// <summary>
    /// Bingo events are suspended while the reward menu is shown.
    /// </summary>
    public void GameRewardScreen(bool _toggle)
    {
        ObjManager.ShowGameRewardMenu = _toggle;
        BingoEvent.is_Event = !_toggle;
    }

    #endregion



    #endregion

    #region Events

    /// <summary>
    /// Only stores the room type, opens the Regular screen and logs a RoomEnter analytics event
    /// with that type; the two methods below do the same for special and tournament rooms.
    /// </summary>
    public void NormalGameOnClick()
    {
        Defined._gameroom = GAMEROOM.NORMAL_ROOM;

        instance.SetScreen(UIScreen.Regular);

        // Analytics.....................
        var evt = "RoomEnter";
        var evtParam = new Dictionary<string, object>();
        evtParam.Add("Type", GAMEROOM.NORMAL_ROOM.ToString());
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(evt, evtParam);
        //.................End........... 
    }

    public void SpecialGameOnClick()
    {
        Defined._gameroom = GAMEROOM.SPECIAL_ROOM;

        instance.SetScreen(UIScreen.Regular);

        // Analytics.....................
        var evt = "RoomEnter";
        var evtParam = new Dictionary<string, object>();
        evtParam.Add("Type", GAMEROOM.SPECIAL_ROOM.ToString());
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(evt, evtParam);
        //.................End........... 
    }

    public void TournamentGameOnClick()
    {
        MyDebug.Log("TournamentGameOnClick>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
        Defined._gameroom = GAMEROOM.TOURNAMENT_ROOM;

        instance.SetScreen(UIScreen.Regular);

        // Analytics.....................
        var evt = "RoomEnter";
        var evtParam = new Dictionary<string, object>();
        evtParam.Add("Type", GAMEROOM.TOURNAMENT_ROOM.ToString());
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(evt, evtParam);
        //.................End........... 
    }

    /// <summary>
    /// Defaults to 1, meaning on, and any other value counts as off. Setting it stores the value,
    /// shows the matching on or off button, and shows the chat panel only on tablets with chat on.
    /// </summary>
    public int Chat
    {
        get
        {
            return MyPrefs.GetInt("Chat", 1);
        }

        set
        {
            MyPrefs.SetInt("Chat", value);
            isChatOn = (value == 1) ? true : false;
            ObjectRefs.instance.otherRefs.positiveBtns.chat.SetActive(isChatOn);
            ObjectRefs.instance.otherRefs.negativeBtns.chat.SetActive(!isChatOn);

            if (isChatOn)
            {
                if (this._deviceType == DeviceType.Tablet)
                    ObjManager.GameScreenRefs.chatPanel.SetActive(true);
                else
                    ObjManager.GameScreenRefs.chatPanel.SetActive(false);
            }
            else
                ObjManager.GameScreenRefs.chatPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Defaults to 1; value 1 is on and anything else is off, shown through the positive and
    /// negative button pair.
    /// </summary>
    public int Notifications
    {
        get
        {
            return MyPrefs.GetInt("Notifications", 1);
        }

        set
        {
            MyPrefs.SetInt("Notifications", value);
            isNotificationOn = (value == 1) ? true : false;
            ObjectRefs.instance.otherRefs.positiveBtns.notifications.SetActive(isNotificationOn);
            ObjectRefs.instance.otherRefs.negativeBtns.notifications.SetActive(!isNotificationOn);
        }
    }

    /// <summary>
    /// The setter stores value + 1 rather than value and also reloads the three rating flags, which
    /// default to never false, later true and rate false.
    /// </summary>
    public int PlayedTimes
    {
        get
        {
            return MyPrefs.GetInt("PlayedTimes", 0);
        }

        set
        {
            value++;
            isNever = bool.Parse(MyPrefs.GetString("IsNever", "false"));
            isLater = bool.Parse(MyPrefs.GetString("IsLater", "true"));
            isRate = bool.Parse(MyPrefs.GetString("IsRate", "false"));

            MyPrefs.SetInt("PlayedTimes", value);
            playedTimes = value;
        }
    }

    public void PlacePowerUp(ParamInfo pi)
    {
        ObjAnimator.instance.inGameAnimator.PlacePowerUp(pi);
    }

    public void ResetPowerUp(ParamInfo pi)
    {
        ObjAnimator.instance.inGameAnimator.ResetPowerUp(pi);
    }

    #endregion

    #region Dialog

    /// <summary>
    /// Opens queued dialogs one at a time: it waits until no dialog is animating, opens the head of
    /// the queue and removes it. Because OpenDialogOnClick raises IsDialogInTransition again, the
    /// next dialog waits for that animation to finish.
    /// </summary>
    IEnumerator WaitAndOpenDialog()
    {
        while (dialogsToOpen.Count > 0)
        {
            while (IsDialogInTransition)
                yield return null;

            OpenDialogOnClick(dialogsToOpen[0]);
            dialogsToOpen.RemoveAt(0);
        }
    }

    public void OpenDialogOnClick(GameObject go)
    {
        // While another dialog is animating, a dialog that isn't already open is queued instead,
        // and the drain coroutine is restarted by name so only one loop runs.
        if (IsDialogInTransition && !openDialogs.Contains(go))
        {
            if (!dialogsToOpen.Contains(go))
                dialogsToOpen.Add(go);
            StopCoroutine("WaitAndOpenDialog");
            StartCoroutine("WaitAndOpenDialog");
            return;
        }

        MyDebug.Log("Open__Dialog__On__Click__==================>>>>>>>>>>>>>>    " + go.name);

        EventDelegate animFinishDel;

        // OnDialogOpen can reject the open (already open, wrong screen, shop data still loading)
        // and supplies the delegate that runs when the appear animation ends.
        bool isValid = true;
        OnDialogOpen(go, out isValid, out animFinishDel);

        if (isValid)
        {
            IsDialogInTransition = true;

            // The previous top dialog is deactivated so only the newest dialog is visible.
            if (openDialogs.Count > 0)
                openDialogs[openDialogs.Count - 1].SetActive(false);

            ObjAnimator.instance.commonAnim.DialogAppear(go, animFinishDel);
        }
    }

    /// <summary>
    /// Only dialogs in openDialogs can be closed. OnDialogClose may reject the close; otherwise the
    /// disappear animation starts and ExecuteOnDialogClosed finishes the job.
    /// </summary>
    public void CloseBtnOnClick(GameObject go)
    {
        MyDebug.Log("CloseBtnOnClick==================>>>>>>>>>>>>>>    " + go.name);

        if (openDialogs.Contains(go))
        {
            EventDelegate animFinishDel;

            bool isValid = true;
            OnDialogClose(go, out isValid, out animFinishDel);

            if (isValid)
            {
                IsDialogInTransition = true;

                ObjAnimator.instance.commonAnim.DialogDisappear(go, animFinishDel);
            }
        }
    }

    /// <summary>
    /// Validates and prepares a dialog before it appears. It sets isValid and the
    /// ExecuteOnDialogOpened delegate, with the dialog as its Gameobject parameter, and runs setup
    /// specific to each dialog name. For a valid dialog it then saves and disables the dialog's
    /// colliders and puts the back tint at its panel depth.
    /// </summary>
    public void OnDialogOpen(GameObject go, out bool isValid, out EventDelegate del)
    {
        MyDebug.Log("OnDialogOpen=====================>" + go.name);
        del = new EventDelegate(this, "ExecuteOnDialogOpened");
        EventDelegate.Parameter para = new EventDelegate.Parameter(go, "Gameobject");
        del.parameters.SetValue(para, 0);
        isValid = true;
        // The duplicate check compares names, not object references.
        if (openDialogs.Where(t=>t.name == go.name).Count() > 0)
        {
            isValid = false;
            return;
        }
        switch (go.name)
        {
            case "GiftMenu":
                ObjManager.GiftMenuRefs.notLoggedIn.SetActive(UserLogin.instance.IsCurrentUserIsGuest);
                ObjManager.GiftMenuRefs.loggedIn.SetActive(!UserLogin.instance.IsCurrentUserIsGuest);
                break;
            case "GameReward_Panel":
                if (ObjManager.GameScreenRefs.gameScreen.activeSelf == false && _currentScreen != UIScreen.Regular)
                    isValid = false;
                break;
            // The shop is refused during the reward animation unless it is opened through More
            // Keys, and while the tournament menu is open.
            case "ShopMenu":
                if ((!isMoreKeys && ObjAnimator.animType == AnimType.Reward) || openDialogs.Contains(ObjManager.TournamentMenuRefs.tournamentMenu))
                {
                    isValid = false;
                }
                else
                {
                    isMoreKeys = false;
                    ObjManager.ShowPuzzleShopMenu = false;
                    PuzzleManager.instance.Initialize();
                    ObjAnimator.animType = AnimType.Shop;
                    // On the first shop open, if dynamic in-app data is loaded the items are
                    // filled. Otherwise both lists are requested, the tint panel is raised and the
                    // open is refused now, then retried through WaitAndOpenDialog once the tint
                    // panel is hidden.
                    if (!isSetShopMenu)
                    {
                        if (!Defined.IsDynamicInAppNull)
                        {
                            ShopManager.SetItems();
                            ShopManager.SetSpecialOfferItems();
                            Defined.IsDynamicInAppNull = true;
                            isSetShopMenu = true;
                        }
                        else
                        {
                            new BingoServerProfile().DynamicInApp(InappType.normal);
                            new BingoServerProfile().DynamicInApp(InappType.special);
                            ObjManager.OtherRefs.tintPanel.SetActive(true);
                            isSetShopMenu = true;
                            isValid = false;
                            StartCoroutine(WaitAndOpenDialog(ObjManager.ShopMenu));
                        }
                    }
                }
                break;
            case "ProfileMenu":
                if (ObjAnimator.animType == AnimType.Reward || openDialogs.Contains(ObjManager.TournamentMenuRefs.tournamentMenu))
                {
                    isValid = false;
                }
                else
                {
                    if (!ObjectRefs.instance.friendsMenuRefs.tint.activeSelf)
                        SetMyProfile();
                    PuzzleManager.instance.InitializeProfilePuzzle();
                }
                break;
            case "SomethingWrong":
                SomethingWentWrong();
                break;
            // BuyKeysMenu never opens itself; it opens the shop on the key tab instead.
            case "BuyKeysMenu":
                isValid = false;
                OpenShopBtn(ObjManager.ShopMenuRefs.keyTab);
                break;
            // Opening ConnectionLost while still connected and inside a room leaves the room with
            // the connection-lost flag set.
            case "ConnectionLost":
                if (UserLogin.instance.IsConnectedToServer)
                {
                    if (Defined.IsPlayerInRoom)
                    {
                        Defined.IsConnectionLost = true;
                        LeaveRoomBtnOnClick();
                    }
                }
                else
                    Debug.LogWarning("Not Connected To Server");
                break;
            case "RoomUnlockMenu":
                // Shows the first background texture whose name equals Defined.lastRoomUnlocked,
                // together with that room's title.
                ObjManager.RoomUnlockMenuRefs.roomImage.mainTexture = ObjManager.BackGroundTex.Where(t => t.name == Defined.lastRoomUnlocked).ToArray()[0];
                ObjManager.RoomUnlockMenuRefs.roomTitle.text = Defined.lastRoomUnlocked;
                break;
            case "CheatMenu":
                SetCheatMenu();
                break;
            case "Prizes":
                DynamicObjs.SetTournamentPrize();
                break;
            case "Results":
                // Ranks 1 to 3 complete the Player achievement before the result values are shown.
                if (Defined.tournamentRewardParser.rank > 0 && Defined.tournamentRewardParser.rank <= 3)
                    AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Player);
                DynamicObjs.SetTournamentResult(Defined.tournamentRewardParser.coins, Defined.tournamentRewardParser.tickets, Defined.tournamentRoomData.totalScore, Defined.tournamentRewardParser.rank);
                break;
            // MiniGame opens only on the Main screen and hides the friends menu while it is shown.
            case "MiniGame":
                if (_currentScreen != UIScreen.Main)
                {
                    isValid = false;
                }
                else
                {
                    ObjManager.FriendsMenuRefs.friendsMenu.SetActive(false);
                }
                break;
            case "OptionsMenu":
                if (ObjAnimator.animType == AnimType.Reward || TutorialManager.IsActive)
                    isValid = false;

                if (isValid)
                {
                    // In cheat mode the options menu shows the cheat panel and sets the power-up
                    // cursor back to the first type.
                    if (MyDebug.IsCheat)
                    {
                        pwIndex = 0;
                        if (ObjManager.gameLogic.theme != null)
                            ObjManager.gameLogic.theme._powerPlayType = (POWERPLAYTYPES)pwIndex;
                        ObjManager.CheatRefs.lbl_CurrentPowerUp.text = (POWERPLAYTYPES)pwIndex + string.Empty;
                    }

                    ObjManager.CheatRefs.inGameCheat.SetActive(MyDebug.IsCheat);
                    ObjManager.CheatRefs.inGameOptionsContent.SetActive(!MyDebug.IsCheat);
                }
                break;
            case "SpecialOfferMenu":
                if (!isSetShopMenu)
                {
                    if (!Defined.IsDynamicInAppNull)
                    {
                        ShopManager.SetItems();
                        ShopManager.SetSpecialOfferItems();
                        Defined.IsDynamicInAppNull = true;
                        isSetShopMenu = true;
                    }
                    else
                    {
                        new BingoServerProfile().DynamicInApp(InappType.normal);
                        new BingoServerProfile().DynamicInApp(InappType.special);
                        ObjManager.OtherRefs.tintPanel.SetActive(true);
                        isSetShopMenu = true;
                        isValid = false;
                        StartCoroutine(WaitAndOpenDialog(ObjManager.SpecialOfferMenuRefs.specialOfferMenu));
                    }
                }
                break;

            case "AchievementMenu":
                break;
        }
        MyDebug.Log("OnDialogOpen=====================>" + isValid);
        if (isValid)
        {
            // From the carousel screens, the theme rotator pauses and the UI camera draws over it.
            if (_currentScreen == UIScreen.Regular || _currentScreen == UIScreen.TournamentRounds)
            {
                DisableThemeRotator(true);
                SetCamera(true);
            }

            AudioManager.instance.PlaySFX(SFXType.PopupOpen);
            // Inactive children are included. Older entries for this name are dropped, then each
            // collider's enabled state is recorded under the dialog name and the collider is
            // disabled, so the dialog can't be tapped mid-animation.
            BoxCollider[] colliders = go.GetComponentsInChildren<BoxCollider>(true);
            colliderInfo.RemoveAll(t => t.objName == go.name);
            for (int i = 0; i < colliders.Length; i++)
            {
                colliderInfo.Add(new ColliderInfo { collider = colliders[i], isEnabled = colliders[i].enabled, objName = go.name });
                colliders[i].enabled = false;
            }

            // The panel comes from the dialog or from its parent, and the back tint gets that
            // panel's depth.
            UIPanel panel = go.GetComponent<UIPanel>();
            if(panel == null)
                panel = go.transform.parent.GetComponent<UIPanel>();
            if (panel != null)
            {
                NGUITools.AddMissingComponent<UIPanel>(ObjManager.OtherRefs.backTint).depth = panel.depth;
                ObjManager.OtherRefs.backTint.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Rejects a close while colliderInfo still holds entries for the dialog, which means its open
    /// or close animation hasn't finished, then saves and disables its colliders in the same way as
    /// OnDialogOpen.
    /// </summary>
    public void OnDialogClose(GameObject go, out bool isValid, out EventDelegate del)
    {
        MyDebug.Log("OnDialogClose====>" + go.name);
        isValid = true;
        del = new EventDelegate(this, "ExecuteOnDialogClosed");
        EventDelegate.Parameter para = new EventDelegate.Parameter(go, "Gameobject");
        del.parameters.SetValue(para, 0);

        if (colliderInfo.Where(t=>t.objName == go.name).Count() > 0)
        {
            isValid = false;
            return;
        }

        switch (go.name)
        {
            // A dialog named CloseBtn refreshes Facebook friends data when the user is logged in.
            case "CloseBtn":
                if (FB.IsLoggedIn)
                {
                    Defined.IsFBFriendTabOpen = false;
                    GameAPI_ResponseHandler.GetMyFriendsData();
                }
                break;
        }

        AudioManager.instance.PlaySFX(SFXType.PopUpClose);

        BoxCollider[] colliders = go.GetComponentsInChildren<BoxCollider>(true);
        colliderInfo.RemoveAll(t => t.objName == go.name);
        for (int i = 0; i < colliders.Length; i++)
        {
            colliderInfo.Add(new ColliderInfo { collider = colliders[i], isEnabled = colliders[i].enabled, objName = go.name });
            colliders[i].enabled = false;
        }
    }

    /// <summary>
    /// Removes the dialog from the stack, resets it through ResetObjs, hides it, and detaches the
    /// named callbacks from its tween's mTemp list.
    /// </summary>
    public void ResetDialog(GameObject go, ParamInfo paramInfo)
    {
        if (openDialogs.Contains(go))
            openDialogs.Remove(go);
        ResetObjs.Reset(go);
        go.SetActive(false);
        TweenPosition tween = go.GetComponent<TweenPosition>();

        if (tween != null && tween.mTemp != null)
        {
            // paramInfo.methodName names an extra callback to detach; an empty name means none.
            if (paramInfo.methodName != string.Empty)
            {
                EventDelegate executeOpenDel = new EventDelegate(this, paramInfo.methodName);
                EventDelegate.Remove(tween.mTemp, executeOpenDel);
            }
            EventDelegate executeCloseDel = new EventDelegate(this, "ResetDialog");
            EventDelegate.Remove(tween.mTemp, executeCloseDel);
        }
    }

    // This Method is called when a Dialog is fully open.
    public void ExecuteOnDialogOpened(GameObject go)
    {
        // Clears the transition flag, restores the saved collider states, then detaches itself
        // from the tween so a replay of that tween doesn't call it again.
        IsDialogInTransition = false;
        ColliderInfo[] infos = colliderInfo.Where(t => t.objName == go.name).ToArray();
        for (int i = 0; i < infos.Length; i++)
        {
            infos[i].collider.enabled = infos[i].isEnabled;
        }
        colliderInfo.RemoveAll(t => t.objName == go.name);

        MyDebug.Log("ExecuteOnDialogOpened====>" + go.name);
        TweenPosition tween = go.GetComponent<TweenPosition>();

        EventDelegate executeOpenDel = new EventDelegate(this, "ExecuteOnDialogOpened");
        if (tween != null && tween.mTemp != null)
            tween.mTemp.Remove(executeOpenDel);
        else if (tween != null && tween.onFinished.Count > 0)
            tween.RemoveOnFinished(executeOpenDel);

        switch (go.name)
        {
            // Leaderboard opens on the global tab and requests that tab's data.
            case "Leaderboard":
                OpenGlobalLeaderboardTab();
                ObjManager.TournamentLeaderboardRefs.friendTab.value = false;
			    ObjManager.TournamentLeaderboardRefs.globalTab.value = true;
                break;
            case "GiftMenu":
                ObjectRefs.instance.giftMenuRefs.receivedTab.value = true;
                ObjectRefs.instance.giftMenuRefs.requestTab.value = false;
                ObjectRefs.instance.giftMenuRefs.askTab.value = false;
                ReceivedTabOnClick();
                break;
            case "MiniGame":
                AutoScratcher.instance.Initialize();
                break;
            case "RoomUnlockMenu":
                AudioManager.instance.PlaySFX(SFXType.LevelUnlock);
                break;
            case "AchievementMenu":
                break;
            // The reward panel shows the rank outside the Regular screen and the level-up on it.
            case "GameReward_Panel":
                if (_currentScreen != UIScreen.Regular)
                    RewardAnimator.instance.ShowRank();
                else
                    RewardAnimator.instance.ShowLevelUp();
                break;
        }
    }

    // This Method is called when a Dialog is fully closed.
    public void ExecuteOnDialogClosed(GameObject go)
    {
        // Clears the transition flag, restores colliders while skipping destroyed ones, detaches
        // itself from the tween, removes the dialog from the stack, and runs the follow-ups for
        // that dialog name.
        IsDialogInTransition = false;
        MyDebug.Log("ExecuteOnDialogClosed=====================>" + go.name);
        ColliderInfo[] infos = colliderInfo.Where(t => t.objName == go.name).ToArray();
        for (int i = 0; i < infos.Length; i++)
        {
            if (infos[i].collider != null)
                infos[i].collider.enabled = infos[i].isEnabled;
        }
        colliderInfo.RemoveAll(t => t.objName == go.name);

        TweenPosition tween = go.GetComponent<TweenPosition>();
        EventDelegate executeClosedDel = new EventDelegate(this, "ExecuteOnDialogClosed");
        if (tween != null && tween.mTemp != null)
            tween.mTemp.Remove(executeClosedDel);
        else if (tween != null && tween.onFinished.Count > 0)
            tween.RemoveOnFinished(executeClosedDel);

        if (openDialogs.Contains(go))
            openDialogs.Remove(go);
        switch (go.name)
        {
            // Closing the leaderboard destroys its rows; if EnterRoundFromLeaderBoard started the
            // close, the round is joined now.
            case "Leaderboard":
                DestroyLeaderBoardOnHide();
                if (isEnterRound)
                {
                    isEnterRound = false;
                    RoundOnClick();
                }
                break;
            case "OptionsMenu":
                // Leaving from the options menu switches the tutorial off when it is active;
                // otherwise the room is left and Home runs, with tournament rooms pausing the
                // theme rotator first.
                if (isLeaveRoom)
                {
                    if (TutorialManager.IsActive)
                    {
                        TutorialManager.DisableTutorial(false);
                    }
                    else
                    {
                        if (Defined._gameroom == GAMEROOM.TOURNAMENT_ROOM)
                        {
                            MyDebug.Log("GAMEROOM :: " + Defined._gameroom);
                            DisableThemeRotator(true);
                        }
                        LeaveRoomBtnOnClick();
                        HomeBtnOnClick();
                    }
                    isLeaveRoom = false;
                }
                break;
            // Each of these connection-related dialogs clears the lost flag and reloads the game
            // when it is closed.
            case "SomethingWrong":
            case "NoInternet":
            case "LoginFacebook":
            case "ConnectionLost":
				Defined.IsConnectionLost = false;
                GameAPI.instance.ReloadGame();
                break;
            case "Main":
                // Closing Main acts as leaving to the lobby: Home, lobby flag, leave the room,
                // restart the theme rotator, force the camera back when no dialog remains, and
                // close the tournament menu.
                if (isLeaveRoom)
                {
                    MyDebug.Log("GAMEROOM from MAIN :: " + Defined._gameroom);
                    HomeBtnOnClick();
                    isLobbyPressed = true;
					LeaveRoomBtnOnClick();
                    isLeaveRoom = false;
                    DisableThemeRotator(false);
                    if(openDialogs.Count == 0)
                    SetCamera(false,true);
                    TournamentCloseBtnOnClick();
                    MyDebug.Log("isLobbyPressed(::)" + isLobbyPressed);
                }
                break;
            case "GiftMenu":
                Defined.ReceivedGiftList = null;
                Defined.RequestGiftList = null;
                Defined.ProfileFriendList = null;
                break;
            // The animation type goes back to Reward if the reward menu is still open underneath,
            // and to None otherwise.
            case "ShopMenu":
                if (openDialogs.Contains(ObjManager.GameRewardMenu))
                    ObjAnimator.animType = AnimType.Reward;
                else
                    ObjAnimator.animType = AnimType.None;
                break;
            // Closing ChestLostForever while a reward close is pending skips ahead: mystery
            // rewards are collected if a chest was opening, otherwise the level-up check runs.
            case "ChestLostForever":
                if (ObjAnimator.isCloseGameReward)
                {
                    ObjAnimator.isCloseGameReward = false;
                    ObjAnimator.instance.isSkip = true;
                    if (RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.OpenChest || RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.ChestAppearAgain)
                        RewardAnimator.instance.CollectMysteryRewards();
                    else
                        RewardAnimator.instance.CheckLevelUp();
                }
                break;
            case "MiniGame":
                AutoScratcher.instance.Reset();
                ObjManager.FriendsMenuRefs.friendsMenu.SetActive(true);
                break;
            case "RoomUnlockMenu":
                RewardAnimator.Reset();
                break;
        }

        // Reveals the new top dialog and moves the back tint to its panel depth; if no panel is
        // found the tint is hidden.
        if (openDialogs.Count > 0)
        {
            openDialogs[openDialogs.Count - 1].SetActive(true);
            UIPanel panel = openDialogs[openDialogs.Count - 1].GetComponent<UIPanel>();
            if (panel == null)
                panel = openDialogs[openDialogs.Count - 1].transform.parent.GetComponent<UIPanel>();
            if (panel != null)
            { NGUITools.AddMissingComponent<UIPanel>(ObjManager.OtherRefs.backTint).depth = panel.depth; }
            else
                ObjManager.OtherRefs.backTint.SetActive(false);
        }
        else
        {
            ObjManager.OtherRefs.backTint.SetActive(false);
            // When the stack is empty on the Regular screen, the carousel camera and theme rotator
            // come back, except after Main or RoomUnlockMenu, whose own handling covers that.
            if (_currentScreen == UIScreen.Regular && go.name != "Main" && go.name != "RoomUnlockMenu")
            {
                SetCamera(false);
                DisableThemeRotator(false);
            }
        }
    }

    #endregion

    #region Handler Methods

    public void InviteFacebookFriends()
    {
        // Does nothing unless Facebook is logged in.
        if (FB.IsLoggedIn)
        {
            MyDebug.Log("InviteFacebookFriends");
            FacebookBinding.instance.CallAppRequestAsFriendSelector();
        }
    }

    /// <summary>
    /// Acts only on the Regular screen: true stops DetectMovement and false restarts it, and
    /// isPlaying receives the same flag.
    /// </summary>
    public void DisableThemeRotator(bool toggle)
    {
        if (_currentScreen == UIScreen.Regular)
        {
            if (toggle)
            {
                ThemeRotator.instance.StopCoroutine("DetectMovement");
            }
            else
            {
                ThemeRotator.instance.StartCoroutine("DetectMovement");
            }
            ThemeRotator.instance.isPlaying = toggle;
        }
    }

    public void SetIsLeaveRoom()
    {
        // These flags are read when a dialog closes and in LeavingOperation.
        isLeaveRoom = true;
        isLobbyPressed = true;
        MyDebug.Log("isLobbyPressed(::)" + isLobbyPressed);
    }

    /// <summary>
    /// If the shop isn't open, it is opened on the coin tab. Otherwise the coin tab is selected
    /// with ShowShopMenu raised only while the toggle is set.
    /// </summary>
    public void OpenCoinTab()
    {
        if (!openDialogs.Contains(ObjManager.ShopMenu))
            OpenShopBtn(ObjManager.ShopMenuRefs.coinTab);
        else
        {
            ObjManager.ShowShopMenu = true;
            ObjManager.ShopMenuRefs.coinTab.value = true;
            ObjManager.ShowShopMenu = false;
        }
    }

    #endregion

    #region OtherMethod

    /// <summary>
    /// Returns the UI to a clean state: turns off the tutorial, restarts audio, hides all menus 0.1
    /// s later through Invoke, forces the camera back, stops every coroutine on this component and
    /// empties the dialog stack. Invoke is not a coroutine, so StopAllCoroutines doesn't cancel the
    /// delayed DisableAllMenus.
    /// </summary>
    public void GameReset()
    {
        if (TutorialManager.IsActive)
        {
            TutorialManager.DisableTutorial(true);
            foreach (var scene in ObjManager.TutorialRefs.scenes)
                scene.scene.SetActive(false);
        }
        ObjAnimator.isEndTransitionCalled = false;
        ObjectRefs.instance.friendsMenuRefs.friendsMenu.SetActive(false);
        AudioManager.OnGameRestart();

        Invoke("DisableAllMenus", 0.1f);

        SetCamera(false, true);

        ObjManager.CarouselRefs.themesParent.SetActive(false);

        StopAllCoroutines();
        isLobbyPressed = false;
        ObjManager.OtherRefs.tintPanel.SetActive(false);

        ObjManager.OtherRefs.backTint.SetActive(false);

        if (openDialogs.Count > 0)
        {
            // A dialog caught mid-animation has its colliders restored, snaps back to its tween
            // start position and loses the tween; that dialog must carry a TweenPosition.
            if (IsDialogInTransition)
            {
                GameObject go = openDialogs[openDialogs.Count - 1];

                IsDialogInTransition = false;

                ColliderInfo[] infos = colliderInfo.Where(t => t.objName == go.name).ToArray();
                for (int i = 0; i < infos.Length; i++)
                {
                    if (infos[i].collider != null)
                        infos[i].collider.enabled = infos[i].isEnabled;
                }

                colliderInfo.RemoveAll(t => t.objName == go.name);

                TweenPosition tween = go.GetComponent<TweenPosition>();
                go.transform.localPosition = tween.from;

                Destroy(tween);
            }
            // The stack is cleared whether or not a dialog was animating.
            instance.openDialogs.Clear();
        }
		ObjAnimator.animType = AnimType.None;
    }

    /// <summary>
    /// Restarts audio and hides the reward chest.
    /// </summary>
    public void SomethingWentWrong()
    {
        AudioManager.OnGameRestart();

        ObjectRefs.instance.gameRewardMenuRefs.chest_Go.SetActive(false);
    }

    public void DisableAllMenus()
    {
        // FindGameObjectsWithTag returns only active objects, so menus that are already inactive
        // are left alone.
        GameObject[] menus = GameObject.FindGameObjectsWithTag("Menu");
        foreach (GameObject menu in menus)
            menu.SetActive(false);
    }

    /// <summary>
    /// With both dynamic lists filled, builds 18 product ids: the first ten normal entries, the
    /// first three special entries, then the five fixed retry, scratcher and free-spin ids. It
    /// marks dynamic data present and queries GoogleIAB with them; otherwise it queries and keeps
    /// the default ids. The chosen array is also handed to Messages.
    /// </summary>
    public void CheckInAppQuery()
    {
        MyDebug.Log("In App Ids Calling .......................... ");
        if (Defined.normaldynamicInappParser.inappdatas.Count > 0 && Defined.specialdynamicInappParser.inappdatas.Count > 0)
        {
            GameConstants.Purchase_Id = new string[] {
            Defined.normaldynamicInappParser.inappdatas[0].iap_id,
            Defined.normaldynamicInappParser.inappdatas[1].iap_id,
            Defined.normaldynamicInappParser.inappdatas[2].iap_id,
            Defined.normaldynamicInappParser.inappdatas[3].iap_id,
            Defined.normaldynamicInappParser.inappdatas[4].iap_id,
            Defined.normaldynamicInappParser.inappdatas[5].iap_id,
            Defined.normaldynamicInappParser.inappdatas[6].iap_id,
            Defined.normaldynamicInappParser.inappdatas[7].iap_id,
            Defined.normaldynamicInappParser.inappdatas[8].iap_id,
            Defined.normaldynamicInappParser.inappdatas[9].iap_id,
            Defined.specialdynamicInappParser.inappdatas[0].iap_id,
            Defined.specialdynamicInappParser.inappdatas[1].iap_id,
            Defined.specialdynamicInappParser.inappdatas[2].iap_id,
            GameConstants.RetryDailyTournamentPurchase_Id,
            GameConstants.RetryWeeklyTournamentPurchase_Id,
            GameConstants.RetryMonthlyTournamentPurchase_Id,
            GameConstants.ScratcherPurchase_Id,
            GameConstants.FreeSpinPurchase_Id
        };
            Defined.IsDynamicInAppNull = false;
            GoogleIAB.queryInventory(GameConstants.Purchase_Id);
        }
        else
        {
            GoogleIAB.queryInventory(GameConstants.DefaultPurchase_Id);
            GameConstants.Purchase_Id = GameConstants.DefaultPurchase_Id;
        }
        Messages.instance.purchaseidarray = GameConstants.Purchase_Id;
    }

    /// <summary>
    /// Tab toggle callback: closes the puzzle shop, makes the jigsaw content visible again if it
    /// had faded out, and colours the label bright when its toggle is on and dark when it is off.
    /// </summary>
    public void ToggleLabelColor(UILabel mlabel, UIToggle mtoggle)
    {
        ObjManager.ShowPuzzleShopMenu = false;
        ResetObjs.Reset("PuzzleOpen");
        UIWidget uiWidget = ObjManager.JigsawContent.GetComponent<UIWidget>();
        if (uiWidget != null && uiWidget.alpha == 0f)
        { uiWidget.alpha = 1f; }
        if (mtoggle.value)
        {
            mlabel.color = new Color(0.145f, 0.886f, 0.957f);
        }
        else
        {
            mlabel.color = new Color(0f, 0.278f, 0.329f);
        }
    }

    public void OpenShopBtn(UIToggle mtoggle)
    {
        // Uses the same guard as OnDialogOpen's shop case; the tab toggle is set with ShowShopMenu
        // raised briefly, then the dialog opens.
        if(isMoreKeys || ObjAnimator.animType != AnimType.Reward)
        {
            if (!openDialogs.Contains(ObjManager.ShopMenu))
            {
                ObjManager.ShowShopMenu = true;
                mtoggle.value = true;
                ObjManager.ShowShopMenu = false;
                OpenDialogOnClick(ObjManager.ShopMenu);
            }
        }
    }

    /// <summary>
    /// Hides all three reward displays.
    /// </summary>
    public void ResetRewards()
    {
        ObjManager.ShowCoinReward = false;
        ObjManager.ShowTicketReward = false;
        ObjManager.ShowPowerplayReward = false;
    }

    /// <summary>
    /// Acts only on the Regular screen unless forced. true hides the theme carousel and draws the
    /// UI camera at depth 3, clearing only depth so it renders on top. false uses depth 1 with a
    /// solid-colour clear, and the carousel returns only when neither the game screen nor any
    /// dialog is showing.
    /// </summary>
    public void SetCamera(bool value, bool isForced = false)
    {
        MyDebug.Log("setCamera" + _currentScreen + " " + value);
        if (_currentScreen == UIScreen.Regular || isForced)
        {
            if (value)
            {
                ObjManager.CarouselRefs.themesParent.SetActive(false);
                ObjManager.Cam.depth = 3;
                ObjManager.Cam.clearFlags = CameraClearFlags.Depth;
            }
            else
            {
                if (ObjManager.GameScreenRefs.gameScreen.activeSelf == false && openDialogs.Count == 0)
                    ObjManager.CarouselRefs.themesParent.SetActive(true);
                ObjManager.Cam.depth = 1;
                ObjManager.Cam.clearFlags = CameraClearFlags.SolidColor;
            }
        }
    }

    // This function is call whenever a match is over.
    public void BingoCurrentMatchOver()
    {
        // Marks the game over and inactive before the games-played count, the server leave and the
        // logic reset run.
        IsCurrentMatchOver = true;
        IsCurrentMatchOverAsPlayerIdeal = false;
        GameLogic gl = ObjManager.gameLogic;

        Defined.IsCurrentGameActive = false;
        Defined.CanPausedAfterTicketPurchase = false;
        PlayerSession.setTotalGamesPlayed(PlayerSession.getTotalGamesPlayed() + 1);
        GameAPI_ResponseHandler.PlayerLeaveRoom();
        GameLogicObject.theme.bingo_tokens.Clear();
        GameLogicObject.Reset();
    }

    /// <summary>
    /// Provide Current Screen
    /// </summary>
    /// <returns></returns>
    public UIScreen GetScreen()
    {
        return _currentScreen;
    }

    /// <summary>
    /// Show Initial screen
    /// </summary>
    public void ShowMenu()
    {
        SetScreen(_defaultScreen);
    }

    /// <summary>
    /// To Get the Chat or Leave Textbox
    /// </summary>
    /// <returns></returns>
    public GameObject GetUserInpuObj()
    {
        return _userInputObj;
    }

    /// <summary>
    /// Get Collection of Bingo Cells
    /// </summary>
    /// <returns></returns>
    public List<Transform> getCellsGrid()
    {
        // Returns one CellGrid transform per ticket; a ticket without that child adds null.
        List<Transform> quad_cells = new List<Transform>();
        foreach (GameObject go in tickets)
            quad_cells.Add(go.transform.Find("CellGrid"));
        return quad_cells;
    }

    /// <summary>
    /// Get Collection of Bingo Button
    /// </summary>
    /// <returns></returns>
    public List<Transform> getBingoButtons()
    {
        // The button is named BingoBtn in Speed Bingo and BingoBtn_Tab otherwise, and sits under
        // each ticket's BingoBtnPanel.
        List<Transform> quad_buttons = new List<Transform>();
        string _tabString = "_Tab";
        if (GetTheme() == BingoThemes.Speed_Bingo)
            _tabString = string.Empty;
        foreach (GameObject go in tickets)
            quad_buttons.Add(go.transform.Find("BingoBtnPanel").Find("BingoBtn" + _tabString));
        return quad_buttons;
    }

    // Set Ticket hierarchy
    public GameObject[] SetTicket()
    {
        // Returns the direct children of the grid tagged Ticket, in hierarchy order.
        if (Defined.roomname == "Speed_Bingo")
            return ObjManager.TicketGrid3x3.transform.Cast<Transform>().Where(go => go.gameObject.tag == "Ticket").Select(go => go.gameObject).ToArray();
        else
            return ObjManager.TicketGrid5x5.transform.Cast<Transform>().Where(go => go.gameObject.tag == "Ticket").Select(go => go.gameObject).ToArray();
    }

    public GameObject GetChartCellPrefab()
    {
        return ObjManager.ChartCell;
    }

    // Return all Cells from ChartPanel
    public GameObject[] GetChartCells()
    {
        // The chart panel is activated briefly so activeInHierarchy shows which chart grid is in
        // use, then restored. Cells tagged ChartCell are sorted by name as strings, so "Cell10"
        // sorts before "Cell2".
        bool isActive = ObjManager.GameScreenRefs.chartPanel.activeSelf;
        if (!isActive)
            ObjManager.GameScreenRefs.chartPanel.SetActive(true);
        GameObject[] charts;
        if (ObjManager.ChartGrid5x15.activeInHierarchy)
            charts = ObjManager.ChartGrid5x15.transform.Cast<Transform>().Where(go => go.gameObject.tag == "ChartCell").Select(go => go.gameObject).OrderBy(go => go.name).ToArray();
        else
            charts = ObjManager.ChartGrid3x10.transform.Cast<Transform>().Where(go => go.gameObject.tag == "ChartCell").Select(go => go.gameObject).OrderBy(go => go.name).ToArray();
        ObjManager.GameScreenRefs.chartPanel.SetActive(isActive);
        return charts;
    }

    /// <summary>
    /// To fetch Pattern objects
    /// </summary>
    /// <param name="index">0 => Pattern1, 1 => Pattern2</param>
    /// <returns></returns>
    public GameObject[] GetPatternObjs(int index)
    {
        // Collects the active pattern grids, in ObjManager.PatternGrid order, into two slots, then
        // returns the Pattern-tagged children of the requested slot sorted by name. If that slot
        // is empty it returns null; for example, with one active grid, index 1 gives null.
        GameObject[] patterns = new GameObject[2];
        int ptCount = 0;
        foreach (GameObject go in ObjManager.PatternGrid)
        {
            if (go.activeInHierarchy)
                patterns[ptCount++] = go;
        }
        if (patterns[index] == null)
            return null;
        return patterns[index].transform.Cast<Transform>().Where(go => go.gameObject.tag == "Pattern").OrderBy(t => t.transform.name).Select(go => go.gameObject).ToArray();
    }

    // Returns all Daub cells
    public GameObject[] GetTokens()
    {
        // Merges the Token-tagged children of the number grid and the number display and sorts
        // them by name.
        List<Transform> list = new List<Transform>();
        list.AddRange(ObjManager.NumberGrid.transform.Cast<Transform>().Where(go => go.gameObject.tag == "Token"));
        list.AddRange(ObjManager.NumberDisplayPanel.transform.Cast<Transform>().Where(go => go.gameObject.tag == "Token"));
        return list.OrderBy(go => go.name).Select(go => go.gameObject).ToArray();
    }

    // Causes screen to switch to the main menu screen.
    public void HomeBtnOnClick()
    {
        MyDebug.Log("HOME BUTTON ON CLICK CALLED >>>  Defined.IsCurrentGameActive --> " + Defined.IsCurrentGameActive + " , IsRoomJoin --> " + IsRoomJoin);

		// Particle effects are reset first. Only from the Regular screen does it refresh Facebook
		// friends and switch to Main, and the scroll button is hidden in every case.
		PFXManager.instance.ResetPFX();     
        if (_currentScreen == UIScreen.Regular)
        {
			 MyDebug.Log("Going From Crausal Screen to Main Screen.");

			  if (FB.IsLoggedIn)
               {
                    Defined.IsFBFriendTabOpen = false;
                    GameAPI_ResponseHandler.GetMyFriendsData();
                }

            SetScreen(UIScreen.Main);
        }
        ObjManager.ShowScrollBtn = false;
    }

	

    /// <summary>
    /// Runs a coroutine on this component, so it lives and stops with this object and with
    /// GameReset's StopAllCoroutines.
    /// </summary>
    public void StartMyCoroutine(IEnumerator coroutineMethod)
    {
        StartCoroutine(coroutineMethod);
    }

    // Leaveing operations
    public void LeaveRoomBtnOnClick()
    {
        // The loading transition is skipped when the connection is lost and from TournamentRounds.
        // IsLeavingOperation is raised before Messages leaves the lobby and stops its timer, and
        // the camera is restored only when connected and no dialog is open.
        if (!Defined.IsConnectionLost && _currentScreen != UIScreen.TournamentRounds)
            ActivateLoadingIndicator(true);

        PFXManager.instance.ResetPFX();
        IsLeavingOperation = true;
        Messages.instance.LobbyOnClick();
        Messages.instance.StopTimer();

		if (!Defined.IsConnectionLost && openDialogs.Count == 0)
            SetCamera(false);
    }

    #region Coroutines Methods

    /// <summary>
    /// After waitTime, sets obj to isActive if its state differs, never touching the buy-cards
    /// menu; any exception is swallowed.
    /// </summary>
    public IEnumerator WaitandToggleObj(GameObject obj, bool isActive, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        try
        {
            if (obj != null && obj.activeInHierarchy != isActive && obj != ObjectRefs.instance.buyCardsMenuRefs.buyCardsMenu)
                obj.SetActive(isActive);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Scrolls the device's leaderboard view, picked by _deviceType's integer value, by minus the
    /// entry's world y plus leaderBoardScrollOffset; a destroyed entry is ignored.
    /// </summary>
    public IEnumerator WaitAndScrollLeaderBoard(GameObject go)
    {
        yield return new WaitForSeconds(0.3f);// For waiting cell to grid reposition order

        if (go != null)
            ObjManager.GameScreenRefs.leaderBoardScroll[(int)instance._deviceType].MoveAbsolute(-1f * Vector3.up * (go.transform.position.y) + Vector3.up * leaderBoardScrollOffset);
    }

    /// <summary>
    /// Works like the leaderboard scroll but for chat, using the entry's pivot child and
    /// subtracting chatScrollOffset.
    /// </summary>
    public IEnumerator WaitAndScrollChat(GameObject go)
    {
        yield return new WaitForSeconds(0.3f);// For waiting cell to grid reposition order

        if (go != null)
            ObjManager.GameScreenRefs.chatScroll.MoveAbsolute(-1f * Vector3.up * (go.transform.Find("pivot").position.y) - Vector3.up * chatScrollOffset);
    }

    /// <summary>
    /// Opens go once the tint panel is hidden; OnDialogOpen raises that panel while shop data is
    /// being requested.
    /// </summary>
    public IEnumerator WaitAndOpenDialog(GameObject go)
    {
        while (ObjManager.OtherRefs.tintPanel.activeSelf)
            yield return null;

        OpenDialogOnClick(go);
    }

    #endregion

    /// <summary>
    /// Reset Widget Alpha value after tween completes.
    /// </summary>
    /// <param name="obj"></param>
    public void ResetAlpha(GameObject obj)
    {
        // Restores full alpha. If the tween faded to 0, the object is also hidden (except the
        // jigsaw content), and this callback is then detached from mTemp.
        UIWidget uiWidget = obj.GetComponent<UIWidget>();
        uiWidget.alpha = 1f;

		TweenAlpha tween = obj.GetComponent<TweenAlpha>();
        if (tween != null && tween.mTemp != null)
        {
            if (tween.to == 0f && obj != ObjManager.JigsawContent)
                obj.SetActive(false);
            EventDelegate executeCallbackDel = new EventDelegate(this, "ResetAlpha");
            EventDelegate.Remove(tween.mTemp, executeCallbackDel);
        }
    }

    public void LeavingOperation()
    {
        MyDebug.Log("LeavingOperation called--------------------------------------------------->>>>>>");

        // When leaving through the lobby with a live connection: Regular goes to Main,
        // TournamentRounds goes to Regular, and any other screen goes to Regular and reloads the
        // room for tournaments. The game-screen flag, room-join flag and particle effects are
        // cleared every time.
        if (!Defined.IsConnectionLost && isLobbyPressed)
        {
            if (_currentScreen == UIScreen.Regular)
                SetScreen(UIScreen.Main);
            else 
            if(_currentScreen == UIScreen.TournamentRounds) 
               SetScreen(UIScreen.Regular);
            else
            {
                SetScreen(UIScreen.Regular);
                if (Defined._gameroom == GAMEROOM.TOURNAMENT_ROOM)
                    RoomMenuHandler.instance.ReloadRoom();
            }
            isLobbyPressed = false;
            MyDebug.Log("isLobbyPressed(::)" + isLobbyPressed);
        }

        _isGameScreenOn = false;

        PFXManager.instance.ResetPFX();

        IsRoomJoin = false;
        ObjManager.ShowScrollBtn = false;
    }

    public void BuyCardsOnClick()
    {
        MyDebug.Log("User Buying Cards..!!\nTotal Tickets :: " + ProfileManager.TotalTickets + " || Current Card Cost :: " + (Defined.CURRENT_CARDS_COUNT * GameLogicObject.pt.purchase_ticket));
        // Cost is the card count times the ticket price; for example, 4 cards at 2 tickets each
        // cost 8. Outside the Wait screen with enough tickets, the purchase is sent and the screen
        // is marked Wait directly, without SetScreen.
        int current_cost = Defined.CURRENT_CARDS_COUNT * GameLogicObject.pt.purchase_ticket;
        // Captured before _currentScreen changes, so the local deduction below still runs on the
        // same click.
        bool isWaiting = _currentScreen == UIScreen.Wait;
        if (_currentScreen != UIScreen.Wait && ProfileManager.TotalTickets >= (current_cost))
        {
            instance.ActivateLoadingIndicator_WithoutAnim(true);
            GameAPI_ResponseHandler.OnTicketPurchase(Defined.CURRENT_CARDS_COUNT);
            _currentScreen = UIScreen.Wait;
        }

        // Deducts the tickets locally, updates usage statistics and syncs the profile; a repeated
        // click while waiting charges nothing.
        if (!isWaiting && ProfileManager.TotalTickets >= (current_cost))
        {
            PlayerSession.setBingoTickets(ProfileManager.TotalTickets - current_cost);
            ProfileManager.TotalTickets = PlayerSession.getBingoTickets();

            Profiling._serverstats.TicketPurchased = Defined.CURRENT_CARDS_COUNT;
            UserProfile.instance.userTotalCardUsed += Defined.CURRENT_CARDS_COUNT;
            UserProfile.instance.SaveUserProfile();
            LoadFile.instance.SendUserProfiledata();
        }
        PlayerSession.SetProfileDataByGlobal();
    }

    public void SubmitChatMessage()
    {
        // Reads the UIInput that raised the event, sends non-empty text and clears the field.
        MyDebug.Log("Chat Message : " + UIInput.current.value);
        if (!string.IsNullOrEmpty(UIInput.current.value))
        {
            GameAPI_ResponseHandler.SendChatMessage(UIInput.current.value);
            UIInput.current.value = null;
        }
    }

    public void AddSmiley(GameObject go)
    {
        // The smiley text is the second comma-separated part of the button name; a name like
        // "smile,:)" appends ":)".
        string text = go.name.Split(',')[1];
        ObjManager.GameScreenRefs.lbl_chatMsg.value += text;
        ObjManager.GameScreenRefs.chatArea.SetActive(true);
        ObjManager.GameScreenRefs.SmileyArea.SetActive(false);
    }

    public void ToggleChatAndSmiley()
    {
        // Swaps the visibility of the chat input and the smiley picker.
        bool chat_show = ObjManager.GameScreenRefs.chatArea.activeInHierarchy;
        ObjManager.GameScreenRefs.chatArea.SetActive(!chat_show);
        ObjManager.GameScreenRefs.SmileyArea.SetActive(chat_show);
    }

    public void OnFBLoginStart()
    {
        // Blocks input with the tint panel during Facebook login; OnFBLoginEnd lowers it when the
        // gift or friends menu is open.
        ObjManager.OtherRefs.tintPanel.SetActive(true);
    }

    public void MorekeysOnClick()
    {
        // Opens the shop on the key tab even during the reward animation, then refreshes the
        // reward profile; it is ignored in the tutorial.
        if (!TutorialManager.IsActive)
        {
            isMoreKeys = true;
            OpenShopBtn(ObjManager.ShopMenuRefs.keyTab);
            RewardAnimator.UpdateProfile();
        }
    }

    public void OpenFriendLeaderboardTab()
    {
        // Switching tabs clears the old rows before requesting the friends or global leaderboard
        // for the current room.
        isGlobalLeaderBoard = false;
        ObjManager.ShowLeaderboardLoading = true;
        DestroyLeaderBoardOnHide();
        new BingoServerProfile().GetFriendsTournamentLeaderboard(Defined._room_data.getRoomIDbyName(Defined.roomname));
    }

    public void OpenGlobalLeaderboardTab()
    {
        isGlobalLeaderBoard = true;
        ObjManager.ShowLeaderboardLoading = true;
        DestroyLeaderBoardOnHide();
        new BingoServerProfile().GetGlobalTournamentLeaderboard(Defined._room_data.getRoomIDbyName(Defined.roomname));
    }

    public IEnumerator OnFBLoginEnd(bool success)
    {
        // Reacts only while the gift or friends menu is showing. On success it waits for
        // IsAnimPaused, hides the tint, reloads the selected gift tab and reloads friends data for
        // the friends menu; on failure it only hides the tint.
        if (ObjManager.GiftMenuRefs.giftMenu.activeSelf || ObjManager.FriendsMenuRefs.friendsMenu.activeSelf)
        {
            if (success)
            {
                while (!IsAnimPaused)
                    yield return null;
            }
            ObjManager.OtherRefs.tintPanel.SetActive(false);

            if (success)
            {
                if (ObjManager.GiftMenuRefs.giftMenu.activeSelf)
                {
                    ObjManager.GiftMenuRefs.notLoggedIn.SetActive(false);
                    ObjManager.GiftMenuRefs.loggedIn.SetActive(true);
                    if (ObjManager.GiftMenuRefs.askTab.value)
                        AskTabOnClick();
                    else if (ObjManager.GiftMenuRefs.requestTab.value)
                        RequestTabOnClick();
                    else
                        ReceivedTabOnClick();
                }
                if (ObjManager.FriendsMenuRefs.friendsMenu.activeSelf)
                {
                    ObjManager.FriendsMenuRefs.fBLoggedIn.SetActive(true);
                    ObjManager.FriendsMenuRefs.fBNotLoggedIn.SetActive(false);
                    Defined.isFacebookAskDownLoadFriends = false;
                    Defined.isShowSideFriend = false;
                    Defined.IsFBFriendTabOpen = true;
                    Defined.ProfileFriendList = null;
                    Defined.ProfileFriendList = new FriendList();
                    GameAPI_ResponseHandler.GetMyFriendsData();
                }
            }
        }
    }

    public void TournamentCloseBtnOnClick()
    {
		// Hides the carousel, raises the tint and runs CloseTournamentMenu as the transition's
		// delegate.
		ObjManager.CarouselRefs.themesParent.SetActive(false);
        ActivateLoadingIndicator_WithoutAnim(true);
        EventDelegate del = new EventDelegate(this, "CloseTournamentMenu");
        ObjAnimator.StartTransition(del);
    }

    public void CloseTournamentMenu()
    {
        // Lowers the tint and returns to Regular only if the lobby was requested.
        ActivateLoadingIndicator_WithoutAnim(false);
        if (isLobbyPressed)
        {
            SetScreen(UIScreen.Regular);
            isLobbyPressed = false;
            MyDebug.Log("isLobbyPressed ######################################## " + isLobbyPressed);
        }
    }

    public void QuitGame()
    {
        // Kills the app process everywhere except the editor.
        if (!Application.isEditor)
        {
            System.Diagnostics.Process currentProccess = System.Diagnostics.Process.GetCurrentProcess();
            currentProccess.Kill();
        }
    }

    public void CloseQuitMenu()
    {
        ObjManager.QuitMenuRefs.quitMenu.SetActive(false);
    }

    public void RateUs()
    {
        // Nothing happens once the player has rated. Otherwise "never" asks only on every 10th
        // play and "later" on every 4th; for example, later with playedTimes 8 asks and with 9
        // returns. It never asks during the tutorial.
        if (!isRate)
        {
            if (isNever && (playedTimes % 10 != 0) || isLater && (playedTimes % 4 != 0) || TutorialManager.IsActive)
                return;

            EtceteraAndroid.askForReviewNow("Bingo Live", "Would you like to rate us.", false);
        }
    }

    public IEnumerator UpdateLabelTime(UILabel label, int time, bool stopIfObjdisable = true, EventDelegate del = null)
    {
        // Writes a once-per-second countdown into label, turning a time of 0 or less into 86400
        // seconds. It stops at 0, or once the label goes inactive when stopIfObjdisable is set,
        // and then runs del. A label that is already counting is refused.
        if (updateLabelList.Contains(label))
            yield break;
        updateLabelList.Add(label);
        if (time <= 0)
            time = 24 * 60 * 60;
        
		while ((label.gameObject.activeInHierarchy || !stopIfObjdisable) && time > 0)
        {
            yield return new WaitForSeconds(1);
            time--;
            label.text = TimeLeftString(time);
        }
        updateLabelList.Remove(label);
        if (del != null)
            del.Execute();
    }

    /// <summary>
    /// Splits seconds into days, hours, minutes and seconds and prints from the largest non-zero
    /// unit down, zero-padded. For example, 90061 gives "01d : 01h : 01m : 01s", 3725 gives "01h :
    /// 02m : 05s", 125 gives "02min : 05sec", 7 gives "07 Seconds" and 0 gives "00d : 00h : 00m :
    /// 00s".
    /// </summary>
    public static string TimeLeftString(int value)
    {
        string text = string.Empty;

        int d = (int)(value / 86400f);
        int a = value % (24 * 60 * 60);
        int h = (int)(a / 3600f);
        a = a % 3600;
        int m = (int)(a / 60f);
        int s = a % 60;
        if (d > 0)
        {
            text = (d < 10 ? "0" : string.Empty) + d + "d : " + (h < 10 ? "0" : string.Empty) + h + "h : " + (m < 10 ? "0" : string.Empty) + m + "m : " + (s < 10 ? "0" : string.Empty) + s+"s";
        }
        else if (h > 0)
        {
            text = (h < 10 ? "0" : string.Empty) + h + "h : " + (m < 10 ? "0" : string.Empty) + m + "m : " + (s < 10 ? "0" : string.Empty) + s + "s";
        }
        else if (m > 0)
        {
            text = (m < 10 ? "0" : string.Empty) + m + "min : " + (s < 10 ? "0" : string.Empty) + s + "sec";
        }
        else if (s > 0)
        {
            text = (s < 10 ? "0" : string.Empty) + s + " Seconds";
        }
        else
        {
            text = "0" + d + "d : " + (h < 10 ? "0" : string.Empty) + h + "h : " + (m < 10 ? "0" : string.Empty) + m + "m : " + (s < 10 ? "0" : string.Empty) + s+"s";
        }
        return text;
    }

    public void AskTabOnClick()
    {
        // For logged-in users, clears the three shared friend and gift lists, creates an empty
        // friend list, asks the server for all friends and sets the Facebook flags for the ask
        // tab; guests get nothing. The two tab handlers below follow the same pattern for received
        // gifts and gift requests.
        if (!UserLogin.instance.IsCurrentUserIsGuest)
        {
            ObjManager.SetAskTabInGame = 0;
            Messages.instance.isShowFriends = false;

            Defined.ProfileFriendList = null;
            Defined.RequestGiftList = null;
            Defined.ReceivedGiftList = null;

            Defined.ProfileFriendList = new FriendList();
            Defined.bingoServerProfile.GetAllFriendList();
            Defined.isFacebookAskFriends = false;
            Defined.isFacebookAskDownLoadFriends = true;
            Defined.isShowSideFriend = false;
        }
    }

    public void ReceivedTabOnClick()
    {
        if (!UserLogin.instance.IsCurrentUserIsGuest)
        {
            Messages.instance.isShowFriends = false;
            ObjManager.SetReceivedTabInGame = 0;
            Defined.ProfileFriendList = null;
            Defined.RequestGiftList = null;
            Defined.ReceivedGiftList = null;
            Defined.ReceivedGiftList = null;

            Defined.ReceivedGiftList = new FriendList();
            Defined.bingoServerProfile.getProfileGiftAcceptedList();
            Defined.isFeacebookReceived = false;
            Defined.isFacebookReceivedDownLoad = true;
            Defined.isShowSideFriend = false;
        }
    }

    public void RequestTabOnClick()
    {
        if (!UserLogin.instance.IsCurrentUserIsGuest)
        {
            Messages.instance.isShowFriends = false;
            ObjManager.SetRequestTabInGame = 0;
            Defined.ProfileFriendList = null;
            Defined.RequestGiftList = null;
            Defined.ReceivedGiftList = null;
            Defined.RequestGiftList = null;

            Defined.RequestGiftList = new FriendList();
            Defined.isFacebookRequest = false;
            Defined.bingoServerProfile.seeWhomAskGiftList();
            Defined.isFacebookRequestDownLoad = true;
            Defined.isShowSideFriend = false;
        }
    }

    /// <summary>
    /// Builds the player's own stats card from session, profile and prefs values and hands it to
    /// ProfileManager.
    /// </summary>
    public void SetMyProfile()
    {
        ProfileStats stats = new ProfileStats();
        stats.name = "My";
        stats.currentXp = PlayerSession.getXps();
		stats.maxXp = LoadFile.instance.getXpsByLevel(PlayerSession.getLevels());
        stats.image = (Texture2D)ObjectRefs.instance.mainMenuRefs.profilePicture.mainTexture;
        stats.level = ProfileManager.Level;
        stats.jigsawCompleted = ProfileManager.PuzzleCollected;
        stats.bingoMade = PlayerSession.getTotalBingo();
        stats.daubsMade = MyPrefs.GetInt("UserTotalDaubs", 0);
        stats.cardsUsed = MyPrefs.GetInt("UserTotalCardUsed", 0);
        stats.powerUpsUsed = MyPrefs.GetInt("UserTotalPowerupsUsed", 0);
        stats.coins = ProfileManager.TotalCoins;
        stats.tickets = ProfileManager.TotalTickets;
        stats.isFriend = false;
        stats.powerUpsLeft = ProfileManager.TotalPowerPlaysLeft;

        // If no PieceID pref exists yet, the puzzle's piece ids are saved first, so the jigsaw
        // data read back below comes from them.
        if (string.IsNullOrEmpty(MyPrefs.GetString("PieceID", null)))
            MyPrefs.Save(PuzzleManager.instance.pieceIDs, "PieceID");
        
		stats.jigsawData = PlayerPrefs.GetString("PieceID");

        ProfileManager.SetProfileMenu = stats;
    }

    public void OpenPurchaseScreen()
    {
        // Leaves the game screen for card selection after resetting particle effects.
        _isGameScreenOn = false;
        PFXManager.instance.ResetPFX(); 
        SetScreen(UIScreen.CardSelection);
		ObjManager.ShowScrollBtn = false;
    }

    public BingoThemes GetTheme()
    {
        return GameLogicObject._gametheme;
    }

    public void SetPowerSlider(int _value)
    {
        // Value 0 drains the bar through ResetSlider and blocks forward animation until the drain
        // ends. Values 1 to 3 set the target to a third, two thirds or full, and any other value
        // keeps the previous target. The forward tween runs only when the bar isn't mid-reset.
        MyDebug.Log("SetPowerSlider+++++++++++>>" + _value);
        switch (_value)
        {
            case 0:
                _isSliderReset = false;
                _isPowerUpBarFilled = false;
                StartCoroutine("ResetSlider");
                return;
            case 1:
                curSliderValue = 0.33f;
                break;
            case 2:
                curSliderValue = 0.66f;
                break;
            case 3:
                curSliderValue = 1f;
                break;
        }

        if (_isSliderReset)
        {
            StopCoroutine("TweenSlider");
            StartCoroutine("TweenSlider");
        }
    }


    /// <summary>
    /// Eases the slider from its current value to the target with SmoothStep over _sliderDuration;
    /// with a duration of 1 s it is halfway after 0.5 s. A target of 0 snaps to 0, a hidden slider
    /// is left alone, and a target below the current value skips the loop and snaps.
    /// </summary>
    IEnumerator TweenSlider()
    {
        float _maxValue = curSliderValue;
        UISlider _slider = ObjManager.PowerPlayPanel.GetComponentsInChildren<UISlider>(true)[0];

        float startTime = Time.time;
        float minValue = _slider.value;
        if (_maxValue == 0)
        {
            _slider.value = 0;
        }
        else if (_slider.gameObject.activeSelf)
        {
            PFXManager.instance.StopAllPFX(PFXType.PowerupBar);
            PFXManager.instance.SetPFX(pfxRefObjs._sliderThumb, PFXType.PowerupBar);

            AudioManager.instance.PlaySFX(SFXType.PowerUpBarFill);
            // Moves the Power Slider.
            while (_slider.value < _maxValue)
            {
                float t = (Time.time - startTime) / _sliderDuration;
                _slider.value = Mathf.SmoothStep(minValue, _maxValue, t);
                yield return null;
            }
            _slider.value = _maxValue;
            PFXManager.instance.StopAllPFX(PFXType.PowerupBar);
            // Reaching full picks the power-up (from the tutorial or from the theme), swaps the
            // bar icon and sizes it to its atlas sprite.
            if (_maxValue == 1f)
            {
                _isPowerUpBarFilled = true;
                pwType = TutorialManager.IsActive ? TutorialManager.instance.GetPlayType() : ObjManager.gameLogic.theme.getPlayType();
                pfxRefObjs._pwSprite.SetActive(false);
                ObjManager.GameScreenRefs.pwActive.SetActive(false); // Turn off and on to play animation
                ObjManager.GameScreenRefs.pwActive.SetActive(true);
                ObjManager.GameScreenRefs.pwSpritePowerPlay.spriteName = PowerUpBarSpriteName(pwType);
                ObjManager.GameScreenRefs.pwSpritePowerPlay.height = ObjManager.GameScreenRefs.pwSpritePowerPlay.GetAtlasSprite().height;
                ObjManager.GameScreenRefs.pwSpritePowerPlay.width = ObjManager.GameScreenRefs.pwSpritePowerPlay.GetAtlasSprite().width;
                AudioManager.instance.PlaySFX(SFXType.PowerUpReady);
            }
            else
                pfxRefObjs._pwSprite.SetActive(true);
        }
        yield return null;
    }

    /// <summary>
    /// Icon names for the full bar; types not listed give null.
    /// </summary>
    private string PowerUpBarSpriteName(POWERPLAYTYPES pwType)
    { 
        switch (pwType)
        {
            case POWERPLAYTYPES.FREECELL:
                return "SS_PU_free cell";
            case POWERPLAYTYPES.INSTANTBINGO:
                return "HUD_BTN_Instant-Bingo-sign";
            case POWERPLAYTYPES.MYSTERYCHEST:
                return "MS_BTN_treasure_box"; 
            case POWERPLAYTYPES.REVEALDAUB:
                return "SS_PU_Magic ball";
            case POWERPLAYTYPES.DOUBLEPAYOUT:
                return "SS_PU_double_payout";
            case POWERPLAYTYPES.FREECOINS:
                return "MS_BTN_coin";
            default:
                return null;
        }
    }

    private void PlayPwSound()
    {
        // Plays the generic use sound plus one sound per power-up kind, based on the pwType picked
        // when the bar filled.
        AudioManager.instance.PlaySFX(SFXType.PowerUpUsed);
        switch (pwType)
        {
            case POWERPLAYTYPES.DOUBLEPAYOUT:
                AudioManager.instance.PlaySFX(SFXType.DoublePayout);
                break;
            case POWERPLAYTYPES.FREECELL:
                AudioManager.instance.PlaySFX(SFXType.FreeCell);
                break;
            case POWERPLAYTYPES.INSTANTBINGO:
                AudioManager.instance.PlaySFX(SFXType.InstantBingo);
                break;
            case POWERPLAYTYPES.REVEALDAUB:
                AudioManager.instance.PlaySFX(SFXType.Reveal);
                break;
            case POWERPLAYTYPES.FREECOINS:
                AudioManager.instance.PlaySFX(SFXType.Coins);
                break;
            case POWERPLAYTYPES.MYSTERYCHEST:
                AudioManager.instance.PlaySFX(SFXType.MysteryChest);
                break;
        }
    }

    /// <summary>
    /// Freezes power plays, plays the power-up sound and drains the slider from 1 to 0 with
    /// SmoothStep over _resetSliderDuration, then unfreezes and allows forward animation again.
    /// Afterwards it hides the tutorial cooldown scene, or raises the buy prompt when no power-ups
    /// are left.
    /// </summary>
    IEnumerator ResetSlider()
    {
        if (!pfxRefObjs._pwSprite.activeSelf)
            pfxRefObjs._pwSprite.SetActive(true);
        ObjManager.GameScreenRefs.pwActive.SetActive(false);
        ObjManager.FreezePowerplay = true;
        UISlider _slider = ObjManager.PowerPlayPanel.GetComponentsInChildren<UISlider>(true)[0];

        float startTime = Time.time;

        if (_slider.gameObject.activeSelf)
        {
            PlayPwSound();
            while (_slider.value > 0)
            {
                float t = (Time.time - startTime) / _resetSliderDuration;
                _slider.value = 1f - Mathf.SmoothStep(0, 1, t);
                yield return null;
            }
        }
        _slider.value = 0;
        ObjManager.FreezePowerplay = false;
        _isSliderReset = true;
        if (TutorialManager.IsActive && TutorialManager.CurrentState == TutorialStates.PowerupBarCooldown)
            TutorialManager.HideCurrentScene();
        else if (ProfileManager.TotalPowerPlaysLeft == 0)
            ObjManager.SetBuyPowerUps = true;
    }

    public void ResetSpriteOnCell()
    {
        // Restores label colour, sprite alpha and sprite visibility for every cell in
        // cellsToReset, then empties all three tracking lists.
        foreach (CellInfo child in cellsToReset)
        {
            child.content.color = Color.black;
            child.daubSprite.alpha = 1f;
            child.daubSprite.enabled = false;
            child.powerplaySprite.alpha = 1f;
            child.powerplaySprite.enabled = false;
        }
        _cell_list.Clear();
        cellsToReset.Clear();
        cellsToFade.Clear();
    }

    public void FillCells(List<GameObject> cellObjs)
    {
        // Wraps each cell object as a CellInfo holding Sprite_CellDaub, Sprite_PowerPlay and the
        // first label found, including inactive ones. The power sprite's scale tween is disabled
        // and its scale reset to 1; entries already in cells are kept.
        foreach (GameObject cellObj in cellObjs)
        {
            CellInfo cell = new CellInfo();
            cell.Obj = cellObj;
            cell.daubSprite = cellObj.transform.Find("Sprite_CellDaub").GetComponent<UISprite>();
            cell.powerplaySprite = cellObj.transform.Find("Sprite_PowerPlay").GetComponent<UISprite>();
            UITweener tween = cell.powerplaySprite.GetComponent<TweenScale>();
            if (tween != null) tween.enabled = false;
            cell.powerplaySprite.transform.localScale = Vector3.one;
            cell.content = cellObj.GetComponentsInChildren<UILabel>(true)[0];
            cells.Add(cell);
        }
    }

    public void SetSpriteOnCell(GameObject cellObj, bool fill)
    {
        // Shows, fades or clears the daub or power-up sprite of one cell, where fill asks to mark
        // the cell and _powerPlayType picks which sprite. Inactive cells are ignored.
        if (cellObj.activeInHierarchy)
        {
            // if Powerup is active and not reveal
            if (_powerPlayType == POWERPLAYTYPES.NONE)
                AudioManager.instance.PlaySFX(SFXType.NumbersDaub);

            UISprite setSprite = null;
            TweenAlpha tween = null;
            // cellObj must already be in cells, having been added by FillCells.
            int index = cells.FindIndex(t => t.Obj == cellObj);
            UISprite daubSprite = cells[index].daubSprite;
            UISprite powerSprite = cells[index].powerplaySprite;
            UILabel content = cells[index].content;
            bool isMatch = false;

            if (_powerPlayType == POWERPLAYTYPES.FREECELL)
            {
                setSprite = powerSprite;
                setSprite.alpha = 1f;
            }
            else if (_powerPlayType == POWERPLAYTYPES.NONE)
            {
                // A plain daub counts as a match when the cell's number has already been drawn;
                // null label text is treated as 0.
                if (NumberDisplay.instance._generatedList.Contains((content.text == null) ? 0 : int.Parse(content.text)))
                    isMatch = true;
                setSprite = daubSprite;
            }
            else
            {
                // DOUBLEPAYOUT returns here without marking anything and without resetting
                // _powerPlayType.
                if (_powerPlayType == POWERPLAYTYPES.DOUBLEPAYOUT)
                    return;

                setSprite = powerSprite;
                // Other power-ups show a partly transparent icon at alpha 0.58.
                setSprite.alpha = 0.58f;
            }

            if (setSprite == daubSprite)
            {
                tween = setSprite.gameObject.GetComponent<TweenAlpha>();

                Cell detectedCell;
                // Cell model for the tap: a pending RevealCell first (used once), otherwise the
                // theme's pressed cell, or in the tutorial a cell built from the collider.
                if (RevealCell != null)
                {
                    detectedCell = RevealCell;
                    RevealCell = null;
                }
                else if (!TutorialManager.IsActive)
                    detectedCell = GameLogicObject.theme.getCellPressed();
                else
                    detectedCell = new Cell(cellObj.GetComponent<Collider>());
                    
                // A matched daub stays: any pending fade is cancelled by destroying its tween and
                // dropping the cell from both fade queues, the number turns white, and a recheck
                // keeps the sprite visible.
                if (isMatch)
                {
                    if (powerSprite.enabled)
                    {
                        PFXManager.instance.SetPFX(cellObj, PFXType.DaubWIthItem, powerSprite.spriteName);
                        powerSprite.enabled = false;
                    }
                    else					
                        PFXManager.instance.SetPFX(cellObj, PFXType.Daub);

                    if (tween != null)
                    {
                        cellsToFade.Remove(cells[index]);
                        _cell_list.Remove(detectedCell);
                        Destroy(tween);
                    }
                    content.color = Color.white;

                    StartCoroutine(RecheckSpriteOnCell(cells[index].daubSprite, detectedCell));
                }
                else if (fill)
                {
                    if (tween == null)
                    {
                        tween = TweenAlpha.Begin(setSprite.gameObject, fadeDuration, 0f);
                        tween.delay = fadeDelay;
                        EventDelegate.Add(tween.onFinished, new EventDelegate.Callback(onTweenAlphaFinished));
                        cellsToFade.Add(cells[index]);
                        _cell_list.Add(detectedCell);
                    }
                    else
                    {
                        // A running fade is restarted and the cell moves to the end of both
                        // queues, so queue order stays the order in which fades finish.
                        tween.enabled = true;
                        tween.ResetToBeginning();
                        if (cellsToFade.Contains(cells[index]))
                        {
                            cellsToFade.Remove(cells[index]);
                            _cell_list.Remove(detectedCell);
                        }
                        cellsToFade.Add(cells[index]);
                        _cell_list.Add(detectedCell);
                    }
                    content.color = Color.white;
                }
                else if (tween != null)
                {
                    if (tween.value < 0.75f)
                    {
                        fill = true;
                        tween.enabled = true;
                        tween.ResetToBeginning();
                        if (cellsToFade.Contains(cells[index]))
                        {
                            cellsToFade.Remove(cells[index]);
                            _cell_list.Remove(detectedCell);
                        }
                        cellsToFade.Add(cells[index]);
                        _cell_list.Add(detectedCell);
                    }
                    else
                    {
                        content.color = Color.black;
                        cellsToFade.Remove(cells[index]);
                        _cell_list.Remove(detectedCell);
                    }
                }
            }

            // Marked cells get the sprite for the power-up type, sized to its atlas, and are
            // tracked for reset.
            if (fill)
            {
                setSprite.spriteName = GetSpriteName(_powerPlayType);
                setSprite.width = setSprite.GetAtlasSprite().width;
                setSprite.height = setSprite.GetAtlasSprite().height;
                cellsToReset.Add(cells[index]);
            }
            else
                cellsToReset.Remove(cells[index]);

            // While a power-up animation is active, the power icon stays hidden.
            if (powerSprite == setSprite && ObjAnimator.isPowerUpActive)
                powerSprite.enabled = false;
            else
                setSprite.enabled = fill;
            _powerPlayType = POWERPLAYTYPES.NONE;
        }
    }

    /// <summary>
    /// Runs each time a fade ends. It takes the oldest queued cell, hides its daub, restores alpha
    /// and black text, unmarks the cell model, and keeps the cell in cellsToReset only if a
    /// power-up icon still shows. This relies on fades finishing in queue order, which holds
    /// because they all share the same delay and duration.
    /// </summary>
    public void onTweenAlphaFinished()
    {
        if (cellsToFade.Count() > 0)
        {
            cellsToFade[0].daubSprite.alpha = 1f;
            cellsToFade[0].daubSprite.enabled = false;
            cellsToFade[0].content.color = Color.black;
            _cell_list[0].is_color_cell = false;
            if (!cellsToFade[0].powerplaySprite.enabled)
                cellsToReset.Remove(cellsToFade[0]);
            cellsToFade.RemoveAt(0);
            _cell_list.RemoveAt(0);
        }
    }

    public void ToggleLeaderboardInMobile()
    {
        // Toggles the mobile leaderboard and shows the chart panel only while the leaderboard is
        // hidden.
        ObjManager.ShowLeaderboardInMobile = !ObjManager.ShowLeaderboardInMobile;
        ObjManager.GameScreenRefs.chartPanel.SetActive(!ObjManager.ShowLeaderboardInMobile);
    }

    private IEnumerator RecheckSpriteOnCell(UISprite mSprite, Cell mCell)
    {
        // After fadeDuration plus 0.1 s (0.4 s by default), the daub is forced visible again if
        // the cell is still active and visited.
        yield return new WaitForSeconds(fadeDuration + 0.1f);
        if (mSprite.gameObject.activeInHierarchy && mCell.is_visited)
        {
            mSprite.enabled = true;
            mSprite.alpha = 1f;
        }
    }

    /// <summary>
    /// Daub sprite name for each power-up type; DOUBLEPAYOUT uses the plain daub, and unlisted
    /// types give null.
    /// </summary>
    public string GetSpriteName(POWERPLAYTYPES pwType)
    {
        switch (pwType)
        {
            case POWERPLAYTYPES.NONE:
                return "HUD_BTN_card_daub";
            case POWERPLAYTYPES.FREECELL:
                return "HUD_BTN_card_free_cell";
            case POWERPLAYTYPES.FREECOINS:
                return "HUD_BTN_card_coin";
            case POWERPLAYTYPES.MYSTERYCHEST:
                return "HUD_BTN_card_Treasure_box";
            case POWERPLAYTYPES.INSTANTBINGO:
                return "HUD_BTN_Instant-Bingo-sign";
            case POWERPLAYTYPES.DOUBLEPAYOUT:
                return "HUD_BTN_card_daub";
            case POWERPLAYTYPES.INITIALMYSTERYCHEST:
                return "HUD_BTN_card_Treasure_box";
            case POWERPLAYTYPES.KEY:
                return "HUD_BTN_card_key";
            default:
                return null;
        }
    }

    public void TweenScroll()
    {
        // Slides the visible ticket grid one way or back, alternating on each call, and flips the
        // scroll button vertically to match.
        TweenPosition tween = null;
        if (ObjManager.ShowBingoPanel5x5)
            tween = ObjManager.TicketGrid5x5.GetComponent<TweenPosition>();
        else if (ObjManager.ShowBingoPanel3x3)
            tween = ObjManager.TicketGrid3x3.GetComponent<TweenPosition>();
        if (dir == 1)
            tween.PlayForward();
        else
            tween.PlayReverse();
        ObjManager.ScrollBtn.transform.localScale = new Vector3(ObjManager.ScrollBtn.transform.localScale.x, -ObjManager.ScrollBtn.transform.localScale.y, ObjManager.ScrollBtn.transform.localScale.z);
        dir = -dir;
    }

    public void TweenMessage(string message)
    {
        // Shows message and plays its 3.5 s alpha tween from the start; it also clears a pending
        // DOUBLEPAYOUT, which SetSpriteOnCell leaves set.
        TweenAlpha tween = lbl_message.GetComponent<TweenAlpha>();
        UILabel label = lbl_message.GetComponent<UILabel>();
        label.text = message;
        tween.duration = 3.5f;
        tween.ResetToBeginning();
        tween.PlayForward();
        if (_powerPlayType == POWERPLAYTYPES.DOUBLEPAYOUT)
            _powerPlayType = POWERPLAYTYPES.NONE;
    }

    public void onTweenScaleFinished(TweenScale ts)
    {
        // After the scale tween's duration, an inactive object is reset to its start scale and its
        // tween disabled.
        StartCoroutine(ResetScale(ts));
    }

    IEnumerator ResetScale(TweenScale ts)
    {
        yield return new WaitForSeconds(ts.duration);
        if (ts != null && !ts.gameObject.activeInHierarchy)
        {
            ts.transform.localScale = ts.from;
            ts.enabled = false;
        }
    }

    /// <summary>
    /// Greys the tapped cell, records it on the pressed card's TreasureHunt, and asks that hunt for
    /// a path from the last start (or the source cell on the first tap) to this cell; a found path
    /// starts PlayTreasureAnim.
    /// </summary>
    public void CheckPathToTreasure(Cell mCell)
    {
        bool gotTreasure = false;
        quadIndex = GameLogicObject.theme.quad_bingo.FindIndex(t => t == GameLogicObject.theme.getQuadCellPressed());

        mCell.cell_collider.gameObject.GetComponent<UISprite>().color = Color.gray;

        int startIndex;
        if (_treasureHunts[quadIndex]._startIndex == -1)
            startIndex = _treasureHunts[quadIndex]._source_index;
        else
            startIndex = _treasureHunts[quadIndex]._startIndex;
        int endIndex = GameLogicObject.theme.getCellPressed().getCellID();
        _treasureHunts[quadIndex]._filledCells.Add(endIndex);

        gotTreasure = _treasureHunts[quadIndex].FindTreasureFunc(startIndex, endIndex);

        if (gotTreasure)
        {
            StartCoroutine("PlayTreasureAnim");
        }
    }

    private bool isTreasureAnimPlaying;

    /// <summary>
    /// Moves the marker along the found path one cell per step. The hunt's path list is reversed in
    /// place and its new first entry removed. While another walk is running it is sped up to
    /// fastForwardDuration until it ends. The first step waits 0.01 s and later steps wait
    /// treasureAnimDuration (0.3 s); leaving the game screen stops the walk.
    /// </summary>
    IEnumerator PlayTreasureAnim()
    {
        // Copies quadIndex so a later tap doesn't change which card this walk uses.
        int index = quadIndex;
        float duration = 0.01f;
        float tempDuration = treasureAnimDuration;
        List<int> path = _treasureHunts[index]._path;
        path.Reverse();
        path.RemoveAt(0);

        while (isTreasureAnimPlaying)
        {
            treasureAnimDuration = fastForwardDuration;
            yield return new WaitForSeconds(fastForwardDuration);
        }
        treasureAnimDuration = tempDuration;

        isTreasureAnimPlaying = true;
        while (path.Count > 0)
        {
            if (!_isGameScreenOn)
                break;
            yield return new WaitForSeconds(duration);
            duration = treasureAnimDuration;
            var pos = GameLogicObject.theme.quad_bingo[index].bingocells.getCellbyIndex(path[0]).cell_position;
            TweenPosition tween = TweenPosition.Begin(treasureAnim[index], duration, pos);
            path.RemoveAt(0);
        }
        isTreasureAnimPlaying = false;
    }

    public void RoundOnClick()
    {
        RoomMenuHandler.instance.JoinTournamentRound();
    }

    public void EnterRoundFromLeaderBoard()
    {
        // Removes the tournament menu from the stack so it isn't reactivated, then closes the
        // leaderboard; ExecuteOnDialogClosed joins the round because isEnterRound is set.
        isEnterRound = true;
        openDialogs.Remove(ObjManager.TournamentMenuRefs.tournamentMenu);
        instance.CloseBtnOnClick(ObjManager.TournamentLeaderboardRefs.tournamentLeaderboard);
    }

    /// <summary>
    /// Invoke method to login with facebook
    /// </summary>
    public void FBLogin_FromSettings()
    {
        // Checking if player want to login
        if (ObjManager.FBSettingMessage == "Connect")
        {
            // The settings button's label picks the action: Connect starts a Facebook login behind
            // the tint, Logout restarts through RestartGame, and anything else is only logged.
            MyDebug.Log("Logging On With Facebook from Setting..!!");
            instance.ActivateLoadingIndicator_WithoutAnim(true);
            UserLogin.instance.FacebookLogin();
            instance.OnFBLoginStart();
        }
        else if (ObjManager.FBSettingMessage == "Logout") // Player wants to logout
        {
            MyDebug.Log("Logging Out With Facebook from Setting..!!");
            StartCoroutine("RestartGame");
        }
        else
            MyDebug.Log("Invalid operation");
    }

    /// <summary>
    /// Restart the game client
    /// </summary>
    /// <returns>The game.</returns>
    private IEnumerator RestartGame()
    {
        // if player is logged in
        if (FB.IsLoggedIn)
        {
            // The InitAfterLogout flag is raised before logout; the 0.15 s wait comes before
            // Facebook is initialised again.
            Defined.InitAfterLogout = true;
            FB.Logout();                            // Facebook method to log user out from facebook
            MyPrefs.SetInt("IsFBLoggedIn", 0);                  // Make sure to delete login state from PlayerPref
            GameAPI.IsFBLoggedIn = MyPrefs.GetInt("IsFBLoggedIn", 0);  // Again reseting it globally to avoid conflict
        }

        yield return new WaitForSeconds(0.15f);
        FacebookBinding.instance.fb_init();     // Facebook method to reinitialse facebook checker 
    }

    public void InitAfterLogout()
    {
        MyDebug.Log("____________InitAfterLogout___________________");
        GameAPI.instance.ReloadGame();
    }

    public void CheatBtnOnClick()
    {
        // Applies the cheat menu. The tutorial sprite's colour picks the tutorial state (red turns
        // it off; otherwise it turns on and advances). Every puzzle room, and every tournament
        // room name except the first, is added to LockedRoomsList. Level, XP, coins, tickets, keys
        // and power-ups are parsed from the cheat labels into ProfileManager and prefs, and
        // int.Parse throws on non-numeric text.
        Color color = ObjectRefs.instance.cheatRefs.tutSprite.color;
        if (color == Color.red)
            TutorialManager.IsActive = false;
        else
        {
            TutorialManager.IsActive = true;
            TutorialManager.ShowNextScene();
        }
        foreach (string roomNeme in PuzzleManager.instance.texNames)
        {
            if (!ObjManager.LockedRoomsList.Contains(roomNeme))
                ObjManager.LockedRoomsList.Add(roomNeme);
        }
        int i = 0;
        foreach (string tournamentRoomNeme in Enum.GetNames(typeof(TOURNAMENTROOM)))
        {
            if (!ObjManager.LockedRoomsList.Contains(tournamentRoomNeme) && i != 0)
                ObjManager.LockedRoomsList.Add(tournamentRoomNeme);
            i++;
        }
        MyPrefs.SetInt("Levels", int.Parse(ObjectRefs.instance.cheatRefs.lbl_level.text));
        ProfileManager.Level = int.Parse(ObjectRefs.instance.cheatRefs.lbl_level.text);

        MyPrefs.SetInt("XPs", int.Parse(ObjectRefs.instance.cheatRefs.lbl_xps.text));

        // Level data is recomputed only when a UserLogin instance exists.
        if (UserLogin.instance != null)
            LevelComputation.ManualLevelCompute(LoadFile.instance.pattern_string, ObjManager.gameLogic.theme);

        ProfileManager.TotalCoins = int.Parse(ObjectRefs.instance.cheatRefs.lbl_coins.text);
        ProfileManager.TotalTickets = int.Parse(ObjectRefs.instance.cheatRefs.lbl_tickets.text);
        ProfileManager.TotalKeys = int.Parse(ObjectRefs.instance.cheatRefs.lbl_keys.text);
        ProfileManager.TotalPowerPlaysLeft = int.Parse(ObjectRefs.instance.cheatRefs.lbl_powerups.text);
        
        MyPrefs.SetInt("TotalCoins", int.Parse(ObjectRefs.instance.cheatRefs.lbl_coins.text));
        MyPrefs.SetInt("BingoTickets", int.Parse(ObjectRefs.instance.cheatRefs.lbl_tickets.text));
        MyPrefs.SetInt("Keys", int.Parse(ObjectRefs.instance.cheatRefs.lbl_keys.text));
        MyPrefs.SetInt("BingoPowerUps", int.Parse(ObjectRefs.instance.cheatRefs.lbl_powerups.text));
    }

    public void ChangePowerUpOnClick()
    {
        // Advances to the next power-up type and shows it. Value 5 is skipped and the cursor wraps
        // after 8: from 3 a click shows 4 and moves the cursor to 5, so the next click shows 6;
        // after showing 8 the cursor becomes -1, so the next click shows 0.
        ObjManager.gameLogic.theme._powerPlayType = (POWERPLAYTYPES)(++pwIndex);
        ObjManager.CheatRefs.lbl_CurrentPowerUp.text = "PowerUp : " + (POWERPLAYTYPES)pwIndex;
        if (pwIndex == 8)
            pwIndex = -1;
        else if(pwIndex == 4)
            pwIndex++;
    }

    public void ToggleNumberMatch()
    {
        int num;
        List<int> nums = new List<int>();
        // Cheat toggle that swaps the on and off buttons on each call. Switching on adds every
        // card number to the drawn list, so every tap matches. Switching off removes every
        // occurrence of each token-list number from the drawn list.
        bool toggle = ObjManager.CheatRefs.numberMatchOffBtn.activeSelf;
        ObjManager.CheatRefs.numberMatchOnBtn.SetActive(toggle);
        ObjManager.CheatRefs.numberMatchOffBtn.SetActive(!toggle);

        if (toggle)
        {
            foreach(CellInfo cellInfo in this.cells)
            {
                if(int.TryParse(cellInfo.content.text, out num))
                    nums.Add(num);
            }
            NumberDisplay.instance._generatedList.AddRange(nums);
        }
        else
        {
            foreach (int num2 in NumberDisplay.instance._tokenList)
            {
                while (NumberDisplay.instance._generatedList.Contains(num2))
                    NumberDisplay.instance._generatedList.Remove(num2);
            }
        }
    }

    public void SetCheatMenu()
    {
        // Fills the cheat labels from prefs and colours the tutorial sprite green when the
        // tutorial is active and red otherwise.
        ObjectRefs.instance.cheatRefs.lbl_xps.text = MyPrefs.GetInt("XPs", 0) + "";
        ObjectRefs.instance.cheatRefs.lbl_level.text = MyPrefs.GetInt("Levels", 0) + "";
        ObjectRefs.instance.cheatRefs.lbl_coins.text = MyPrefs.GetInt("TotalCoins", 0) + "";

        ObjectRefs.instance.cheatRefs.lbl_powerups.text = MyPrefs.GetInt("BingoPowerUps", 0) + "";

        ObjectRefs.instance.cheatRefs.lbl_tickets.text = MyPrefs.GetInt("BingoTickets", 0) + "";
        ObjectRefs.instance.cheatRefs.lbl_keys.text = MyPrefs.GetInt("Keys", 0) + "";

        ObjectRefs.instance.cheatRefs.tutSprite.color = TutorialManager.IsActive ? Color.green : Color.red;
    }

    public void ExceptionReload()
    {
        // Reloads the game and hides the exception menu.
        GameAPI.instance.ReloadGame();
        ObjManager.ExceptionRefs.exceptionMenu.SetActive(false);
    }

    public void ExceptionToMain()
    {
        // GameReset's StopAllCoroutines runs before WaitAndSetMain starts, so the new coroutine
        // survives. Its 0.3 s wait also lets the 0.1 s DisableAllMenus invoke run before Main is
        // shown.
        GameReset();

        StartCoroutine("WaitAndSetMain");
        ObjManager.ExceptionRefs.exceptionMenu.SetActive(false);
    }

    public void ExceptionClose()
    {
        ObjManager.ExceptionRefs.exceptionMenu.SetActive(false);
    }

    private IEnumerator WaitAndSetMain()
    {
        yield return new WaitForSeconds(0.3f);
        SetScreen(UIScreen.Main);
    }

    public void OpenURL(GameObject GoName)
    {
        // Passes the clicked object's name as the link key.
        LoadFile.instance.urllink.URLLinkSet(GoName.name);
    }

    public void HelpSupportOnClick()
    {
        // The support contact opens only when the SDK manager exists and the network is reachable.
        if (AdandSDKManager.manager && Application.internetReachability != NetworkReachability.NotReachable)
            AdandSDKManager.manager.onClickHelpShiftContactUs();

        MyDebug.Log("HelpSupportOnClick");
    }

    #endregion
}
