/*
 * Polls static flags, mostly on Defined, that other code raises, and turns each one into UI,
 * profile or server work; DoUpdate is the entry point and is called from elsewhere. Most handlers
 * clear their flag as they act, so the work runs once per raise. It also runs a bingo round:
 * GenerateTicket waits two seconds and then calls BingosCardsActivate to build one Quad per card,
 * and WaitAndDisplay then starts automatic daubing. Presses reach CellMarked and
 * QuadButtonPressed; wins pass through BingoCompleted and CheckBingo, and GameOver starts once the
 * win count equals the card count. The fields is_win, punchTime, generateTicketTime and
 * _current_bingo_quad link these steps.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TordeRex;
using FenlaDex;

/// <summary>
/// Scene component that holds the per-round state shared by the daub, claim and auto-daub paths,
/// and that dispatches the flag handlers. Nearly every method dereferences _gamelogicscript and
/// ScreenHandler.instance, so Start must have run and those singletons must exist before DoUpdate
/// or any press handler is called.
/// </summary>
public class Messages : MonoBehaviour
{
	/// <summary>
	/// is_win is set true on every winning daub or claim and false on a failed claim. CheckBingo
	/// and CheckBingoMultiple show a completion overlay only while it is true, so it must be
	/// assigned before they are called. A failed claim sets it false first, which makes the
	/// following CheckBingo call do nothing visible.
	/// </summary>
	public bool is_win, is_clicked;
    /// <summary>
    /// Cached in Start from ObjManager.gameLogic. The daub, claim, card-building and room-join code
    /// all reach the current ThemePlay through it, so a press that arrives before Start would fail
    /// on a null reference.
    /// </summary>
    private GameLogic _gamelogicscript;
    /// <summary>
    /// Built in WaitAndLoad from the loaded pattern string. TournamentCoinChanges reads entry costs
    /// from it, and RoomJoinResponseAction calls ThemeRewardOperation on it. It stays unassigned if
    /// LoadFile.instance was null when WaitAndLoad ran.
    /// </summary>
    public LevelAwardData _LevelAwardData;
    /// <summary>
    /// Never assigned in this class; BingoIsUpdateUserProfileCalled calls DailyRewardOperation on
    /// it, so it has to be set before that flag is raised.
    /// </summary>
    public DailyBonusAward dailyAwardData;
    /// <summary>
    /// Set in Start to the live component. GenerateTicket calls InitializeThemePlay and
    /// BingosCardsActivate through this reference instead of through this.
    /// </summary>
    public static Messages instance;
    public string[] purchaseidarray;
    /// <summary>
    /// generateTicketTime is stamped in GenerateTicket after its two-second pause, and punchTime on
    /// each winning punch. SetQuickAchievementCompleted compares the two. button_lock_time is
    /// truncated to whole seconds and used as the countdown length in WaitAndActivateButton.
    /// </summary>
    public float generateTicketTime,punchTime, button_lock_time;
    /// <summary>
    /// The card that most recently won. CardPunchOperation marks it finished (is_quad_bingo) when
    /// Defined.is_current_card_punch is raised. The field itself keeps pointing at that card
    /// afterwards.
    /// </summary>
    public Quad _current_bingo_quad;
    /// <summary>
    /// Pause after each number that WaitAndDaub checks against a card while the game screen is on.
    /// Two unfinished cards and five numbers give ten pauses, so with 0.3 seconds the pass takes
    /// about three seconds beyond its fixed waits.
    /// </summary>
    public float _daubWaitTime = 0.3f;
    /// <summary>
    /// False while BingosCardsActivate is building cards and after PlayerLeaveRoomAction runs; set
    /// true once the cards, the mystery chest reward and the display coroutine are set up.
    /// </summary>
    private bool isCardGenerate;
    /// <summary>
    /// Latch for StartTimer: the first tick copies the tournament times into Defined, and later
    /// ticks only count them down. StopTimer clears it so a restarted timer copies fresh values.
    /// </summary>
    private bool CheckOnce;
    public float wait_timer;
    public int display_waitime;
    /// <summary>
    /// Screen captured from the CardSelection component on the object named "Camera" when a ticket
    /// flag is handled. WaitAndDisplay switches to it after the cards are built.
    /// </summary>
    private UIScreen uiscreen;
    /// <summary>
    /// Set true when friend data arrives with a friend list; the rest of this class only writes it.
    /// </summary>
    public bool isShowFriends;
    
    void Start()
    {
        // Assigned before anything else so that coroutines started below, and later calls through
        // Messages.instance, find this component.
        instance = this;
		_gamelogicscript = ObjManager.gameLogic;
        // Clears any wait banner left from a previous scene before room data arrives.
        ObjManager.ShowWaitMessage = WaitMessageType.None;
        // Started by name; this form of StartCoroutine is the only one that StopCoroutine(string)
        // can stop.
        StartCoroutine("WaitAndLoad");
        
    }
    
    /// <summary>
    /// Loads level reward data and the room card info once at start-up. If LoadFile.instance is
    /// missing it exits at once and leaves _LevelAwardData null, so later reward and
    /// tournament-cost code that reads it would fail.
    /// </summary>
    public IEnumerator WaitAndLoad()
    {
        if (LoadFile.instance == null) yield break;
        MyDebug.Log(LoadFile.instance);
        MyDebug.Log(LoadFile.instance.pattern_string);
        _LevelAwardData = new LevelAwardData(LoadFile.instance.pattern_string);
        _gamelogicscript.roomscardinfo = LoadFile.instance.roomcardinfo;
        // Waits one frame's duration; nothing follows, so this only delays the end of the
        // coroutine.
        yield return new WaitForSeconds(Time.deltaTime);
    }
    
    /// <summary>
    /// Runs one pass of all polling work. Unity does not call a method with this name by itself, so
    /// it runs only when other code calls it. Flag handlers run first, then a pending card punch is
    /// applied, then error reporting, then the four friend and gift list passes.
    /// </summary>
    public void DoUpdate()
    {
        // Runs first so that flags raised by server callbacks since the last pass are handled
        // before the card-punch check below.
        ThemePlayOperation();
        // Applies a pending punch to the last winning card; with no win yet the card is null and
        // nothing happens.
        CardPunchOperation(_current_bingo_quad);
        SendErrorMessage();
        FacebookFriendOperation();
        FacebookRequestOperation();
        FacebookReceivedOperation();
        FacebookAskFriendsOperation();
    }

    /// <summary>
    /// Sends a client error report when JSON keys were flagged or when Defined.ERRORSEND was raised
    /// elsewhere. It requires LoadFile.instance, and it requires ClientBugReport_Message to be
    /// non-null whenever ERRORSEND is true, because Contains is called on it before the empty
    /// check.
    /// </summary>
    public void SendErrorMessage()
    {
        // Reporting is skipped entirely until a UserLogin instance exists; raised flags stay set
        // and are handled on a later pass.
        if (UserLogin.instance != null)
        {
            // Check for JSON key found exception
            if (LoadFile.instance.jsonkeys.Count > 0)
            {
                // Turns pending JSON key findings into a report of type KeyFoundException carrying
                // the JSON monitor's log, then clears the keys so the same findings are not
                // reported twice.
                Defined.ERRORSEND = true;
                Defined.parserType = PARSERTYPE.KeyFoundException;
                Defined.ClientBugReport_Message = BingoMonitor.josnbingomonitor.LogReport;
                LoadFile.instance.jsonkeys.Clear();
            }
            if(Defined.ERRORSEND)
            {
                // Known socket messages are replaced with short readable text. None of the
                // replacement texts contains a later marker, so the first marker found decides the
                // final text; for example a message containing both the handshake marker and
                // "SocketClient error:" ends as the connection-issue text.
                if (Defined.ClientBugReport_Message.Contains("Error initializing handshake"))
                {
                    Defined.ClientBugReport_Message = "Internet Connection Issue or User Forcely Close App";
                }
                if (Defined.ClientBugReport_Message.Contains("SocketIO.Client.Connect"))
                {
                    Defined.ClientBugReport_Message = "Error getting handsake from Socket.IO host ";
                }
                if (Defined.ClientBugReport_Message.Contains("SocketClient error:"))
                {
                    Defined.ClientBugReport_Message = "Did not receive handshake string ";
                }

                // A null or empty message sends nothing, but ERRORSEND is still cleared below, so
                // that report is dropped rather than retried.
                if (!String.IsNullOrEmpty(Defined.ClientBugReport_Message))
                {
                    // The enum name of parserType is the event name; the body is the message
                    // followed by the bingo monitor's response log. Both log buffers are cleared
                    // after sending so the next report starts empty.
                    LoadFile.instance._msgevent.SendMessage(Defined.parserType.ToString(), "\n\n" + Defined.ClientBugReport_Message + "\n\n RESPONSE :- " + BingoMonitor.bingomonitor.LogReport);
                    LoadFile.instance.bingomonitoringstring.Clear();
                    LoadFile.instance.jsonkeys.Clear();
                }
                Defined.ERRORSEND = false;
            }
        }
    }
    
    
    
    public void InitializeThemePlay()
    {
        // Called from GenerateTicket right after a new BingoComputation is stored in Defined, so
        // the game logic sees the new token computation.
        _gamelogicscript.ActivateAgain();
    }
    
    /// <summary>
    /// Leaves the current room and returns to the lobby. Room selections are cleared before the
    /// server is told the player left. The game logic is reset and the profile reloaded before the
    /// theme's tokens are cleared, its profile saved and the level recomputed; finally the profile
    /// is pushed to the server. With no active theme, only the game-logic update and the server
    /// push run after the reload.
    /// </summary>
    public void LobbyOnClick()
	{
        FenlaDex.Defined.CurrentSpecialRoom = SPECIALROOM.none;
        FenlaDex.Defined.CurrentNormalRoom = NORMALROOM.none;
        FenlaDex.Defined.TournamentRoom = TOURNAMENTROOM.none;
        GameAPI_ResponseHandler.PlayerLeaveRoom();
        FenlaDex.Defined.IsCurrentGameActive = false;
        FenlaDex.Defined.CanPausedAfterTicketPurchase = false;
		_gamelogicscript.Reset();
        ReloadUserProfile();
        if (_gamelogicscript.theme != null)
        {
            _gamelogicscript.theme.bingo_tokens.Clear();
            _gamelogicscript.theme.SavePlayerProfile();
            Levels.getManualLevelCalculation(_gamelogicscript.theme);
            
        }
        _gamelogicscript.BingoUpdateUserProfile();
        LoadFile.instance.SendUserProfiledata();
        
    }
    
    public void CallGameOver()
    {
        // Logs, then runs the game-over sequence as a coroutine so its short pause does not block
        // the caller.
        MyDebug.Log("____________________________________Calling Game Over______All Ball passed away_________________________________________");
        StartCoroutine(GameOver());
    }
    
    /// <summary>
    /// Ends the player's match. The lobby button's collider is disabled first so the player cannot
    /// leave during the 0.25 second pause; PlayerLeaveRoomAction or RoomJoinResponseAction turns it
    /// back on. CellMarked, QuadButtonPressed and WaitAndDaub also start this directly when every
    /// card has won.
    /// </summary>
    IEnumerator GameOver()
    {
        ObjManager.GameScreenRefs.lobbyBtn.GetComponent<BoxCollider>().enabled = false;
        ScreenHandler.instance.IsGameOverByUser = true;
        yield return new WaitForSeconds(0.25f);
        ScreenHandler.instance.BingoCurrentMatchOver();
        _gamelogicscript.StopSpectatorModeSimulation();
        // Dropping the in-game leaderboard stops BingoGameProgressCalled and
        // RoomJoinResponseAction from refreshing it.
        Defined.inGameLeaderBoard = null;
    }

    /// <summary>
    /// Charges the tournament entry fee for the rotator's current tab: index 1 uses the daily cost,
    /// 2 weekly, 3 monthly. Any other index leaves the cost at 0, so entry is granted without
    /// charge.
    /// </summary>
    public void TournamentCoinChanges()
    {
        // Setting cost should minus from players coin - before writing IF CHECK, is user has enough coins
        int Cost = 0;
        if (ThemeRotator.instance.index == 1)
            Cost = _LevelAwardData._daily.EntryCost;
        if (ThemeRotator.instance.index == 2)
            Cost = _LevelAwardData._weekly.EntryCost;
        if (ThemeRotator.instance.index == 3)
            Cost = _LevelAwardData._monthly.EntryCost;
        // Example: 500 coins and a cost of 200 leave 300, which is saved locally, mirrored to
        // ProfileManager and sent to the server, and entry is allowed. With 100 coins the result
        // is -100, so coins are left untouched and entry is refused.
        int removeLost = PlayerSession.getCoins() - Cost;
        if (removeLost >= 0)
        {
            PlayerSession.setCoins(removeLost);
            ProfileManager.TotalCoins = removeLost; 
            LoadFile.instance.SendUserProfiledata();
            ThemeRotator.instance.isTournamentRoomEnterbyCost = true;
        }
        else
        {
            ThemeRotator.instance.isTournamentRoomEnterbyCost = false;
        }
    }

    /// <summary>
    /// Applies the opening power plays to every card in three separate passes, so the KEY trigger
    /// finishes on all cards before any mystery-chest trigger, and both finish before the centre
    /// cells are marked. With no cards nothing happens. ScreenHandler's shared _powerPlayType is
    /// set to FREECELL before each centre cell's sprite call.
    /// </summary>
    public void InitiallyPowerPlayOperation()
    {
        ThemePlay theme = _gamelogicscript.theme;
        if (theme.quad_bingo.Count > 0)
        {
            foreach (Quad qd in theme.quad_bingo)
                qd.TriggerPowerPlayOperation(POWERPLAYTYPES.KEY, qd);
            foreach (Quad qd in theme.quad_bingo)
                qd.TriggerPowerPlayOperation(POWERPLAYTYPES.INITIALMYSTERYCHEST, qd);
            foreach (Quad qd in theme.quad_bingo)
            {
				ScreenHandler.instance._powerPlayType = POWERPLAYTYPES.FREECELL;
                ScreenHandler.instance.SetSpriteOnCell(qd._center_cell, true);
            }
        }
    }

    /// <summary>
    /// Returns true as soon as any card reports IsPowerPlay; an empty card list gives false.
    /// </summary>
    public bool IsPowerPlayAvailable(ThemePlay theme)
    {
        foreach(Quad qd in theme.quad_bingo)
        {
            if (qd.IsPowerPlay)
                return true;
        }
        return false;
    }
    
    /// <summary>
    /// Fires the theme's current power play. The type is read once from theme.powertype. If no card
    /// has one available, Defined.IsPowerPlayActive is switched off instead and nothing is
    /// triggered.
    /// </summary>
    public void PowerPlayOperation()
    {
        ThemePlay theme = _gamelogicscript.theme;
        POWERPLAYTYPES type = theme.powertype;
        if (IsPowerPlayAvailable(theme))
        {
            foreach (Quad qd in theme.quad_bingo)
            {
                // Cards that already won are skipped, so a finished card gets no further
                // power-play effects.
                if (!qd.is_quad_bingo)
                    qd.TriggerPowerPlayOperation(type, qd);
            }
    		// The power-up animation runs only when at least one power-up was placed and
    		// ObjAnimator reports power-ups active.
    		if (Defined.powerupplacedlists.Count > 0 && ObjAnimator.isPowerUpActive)
                ObjAnimator.InitiatePowerPlay(type);
		
            // Tween Message
            switch (type)
            {
                case POWERPLAYTYPES.FREECELL:
                    ScreenHandler.instance.TweenMessage("Free Cell");
                    break;
                case POWERPLAYTYPES.FREECOINS:
                    ScreenHandler.instance.TweenMessage("Free Coins");
                    break;
                case POWERPLAYTYPES.DOUBLEPAYOUT:
                    ScreenHandler.instance.TweenMessage("Double Payout");
                    break;
                case POWERPLAYTYPES.INSTANTBINGO:
                    ScreenHandler.instance.TweenMessage("Instant Bingo");
                    break;
                case POWERPLAYTYPES.MYSTERYCHEST:
                    ScreenHandler.instance.TweenMessage("Mystery Chest");
                    break;
                // Reveal & Daub also draws Defined.RevealNumberOfTokens balls ahead through
                // NumberDisplay and raises isreveldaub on the game logic. Types without a case,
                // such as KEY, show no message.
                case POWERPLAYTYPES.REVEALDAUB:
                    NumberDisplay.instance._ballsToReveal = Defined.RevealNumberOfTokens;
                    NumberDisplay.instance.RevealBall();
                    ScreenHandler.instance.TweenMessage("Reveal & Daub");
                    _gamelogicscript.isreveldaub = true;
                    break;  
                default:
                    break;
            }
        }
        else
            Defined.IsPowerPlayActive = false;
    }
    
    /// <summary>
    /// Handles a press on a card cell, either as a daub or as a highlight toggle. Multiple_Bingo
    /// uses the first block only. Treasure Hunt presses on drawn numbers go to the path check;
    /// every other theme, including a Treasure Hunt press on an undrawn number, goes to the last
    /// block. Daubs need theme.is_token_generated, which BingosCardsActivate sets, and a card that
    /// is not finished, claim-locked or time-locked.
    /// </summary>
    public void CellMarked()
    {
        ThemePlay theme = _gamelogicscript.theme;
        Cell pressed_cell = theme.getCellPressed();
        Quad qd = theme.getQuadCellPressed();
        // Position of the pressed card in the card list; index + 1 is the one-based card number
        // the completion overlays expect.
        int index = _gamelogicscript.theme.quad_bingo.FindIndex(t => t == qd);
        if (ScreenHandler.instance.GetTheme() == BingoThemes.Multiple_Bingo && !qd.is_quad_bingo && !qd.is_LockByTime && !qd.is_LockQuadButton)
        {
            if (!pressed_cell.is_visited && theme.is_token_generated)
            {
                // Scans every drawn number. The is_visited checks make the first match daub the
                // cell and all later iterations do nothing, so a number drawn twice still daubs
                // once.
                foreach (int number in _gamelogicscript.theme.themeui.display_grid_datas)
                {
                    // Ordinary cell whose number was drawn: mark it, count the daub, advance the
                    // global power-play progress, remove it from the card's unfilled power-up
                    // cells, update the round profile, and add its id to the sorted marked list
                    // without duplicates.
                    if (number == pressed_cell.cell_value && !pressed_cell.ps.is_bingo_cell && !pressed_cell.is_visited)
                    {
                        pressed_cell.is_visited = true;
                        qd.total_daub_count++;
                        _gamelogicscript.theme.IncrementGlobalPowerPlay();
                        qd.powerups.RemoveUnfillCells(pressed_cell.id);
                        _gamelogicscript.theme.UserProfileOperation(pressed_cell.ps, qd);
                        if (!qd.markedcells.Contains(pressed_cell.id))
                            qd.markedcells.Add(pressed_cell.id);
                        qd.markedcells.Sort();
                        // Tournament themes (Daily_Free, Weekly, Monthly) do not add to the
                        // lifetime daub total or award Pro_Dauber; the profile is still saved.
                        if (ScreenHandler.instance.GetTheme() != BingoThemes.Daily_Free && ScreenHandler.instance.GetTheme() != BingoThemes.Weekly && ScreenHandler.instance.GetTheme() != BingoThemes.Monthly)
                        {
                            UserProfile.instance.userTotalDaubs += 1;
                            AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Pro_Dauber);
                        }
                        UserProfile.instance.SaveUserProfile();
                        ScreenHandler.instance.SetSpriteOnCell(pressed_cell.cell_collider.gameObject,true);
                    }
                    else if (pressed_cell.ps.is_bingo_cell && number == pressed_cell.cell_value && !pressed_cell.is_visited)
                    {
                        qd.total_daub_count++;
                        is_win = true;
                        pressed_cell.is_visited = true;
                        qd.is_LockQuadButton = true;
                        CheckBingo(index + 1);
                        _current_bingo_quad = qd;
                        GameAPI_ResponseHandler.OnBingoPunchAction();
                        BingoCompleted();
                        if (ScreenHandler.instance.GetTheme() != BingoThemes.Daily_Free && ScreenHandler.instance.GetTheme() != BingoThemes.Weekly && ScreenHandler.instance.GetTheme() != BingoThemes.Monthly)
                        {
                            UserProfile.instance.userTotalDaubs += 1;
                        }
                        UserProfile.instance.SaveUserProfile();
                        AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Like_A_Pro);
                        AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Lucky_Chap);
                        // Ends the match once the round's win count equals the number of cards
                        // bought; with three cards, the third win starts GameOver.
                        if (Defined.CURRENT_CARDS_COUNT == _gamelogicscript.theme._user_profile.current_number_of_bingos)
                        {
                            StartCoroutine(GameOver());
                        }
                        punchTime = Time.time;
                        SetQuickAchievementCompleted();
                    }

                }
            }
            // A press that did not daub flips the cell's highlight and sets its sprite to match.
            // First press on an undrawn number: highlight on. Second press: highlight off. This
            // also happens before cards are generated, because only the daub scan needs
            // is_token_generated.
            if (!pressed_cell.is_visited)
                pressed_cell.is_color_cell = !pressed_cell.is_color_cell;
            if(!pressed_cell.is_color_cell && !pressed_cell.is_visited)
                ScreenHandler.instance.SetSpriteOnCell(pressed_cell.cell_collider.gameObject, false);
            if (pressed_cell.is_color_cell && !pressed_cell.is_visited)
                ScreenHandler.instance.SetSpriteOnCell(pressed_cell.cell_collider.gameObject, true);
        }
        // Treasure Hunt marks any pressed drawn number at once, ignoring card lock flags, and
        // passes the cell to the path check. Because the next block is an else-if, such a press is
        // never also handled as a normal daub.
        if (_gamelogicscript.theme.themeui.display_grid_datas.Contains(pressed_cell.cell_value) && ScreenHandler.instance.GetTheme() == BingoThemes.TreasureHunt_Bingo)
        {
            pressed_cell.is_visited = true;
            pressed_cell.is_color_cell = true;
            // Operation on which Treasure treasurepath operation comes to play
            ScreenHandler.instance.CheckPathToTreasure(pressed_cell);
        }
        else if (!qd.is_quad_bingo && ScreenHandler.instance.GetTheme() != BingoThemes.Multiple_Bingo && !qd.is_LockByTime && !qd.is_LockQuadButton)
        {
            if (!pressed_cell.is_visited && theme.is_token_generated)
            {
                foreach(int number in _gamelogicscript.theme.themeui.display_grid_datas)
                {
                    if(number == pressed_cell.cell_value && !pressed_cell.ps.is_bingo_cell && !pressed_cell.is_visited)
                    {
                        pressed_cell.is_visited = true;
                        qd.total_daub_count++;
                        _gamelogicscript.theme.IncrementGlobalPowerPlay();
                        qd.powerups.RemoveUnfillCells(pressed_cell.id);
                        _gamelogicscript.theme.UserProfileOperation(pressed_cell.ps, qd);
                        if (!qd.markedcells.Contains(pressed_cell.id))
                            qd.markedcells.Add(pressed_cell.id);
                        qd.markedcells.Sort();
                        if (ScreenHandler.instance.GetTheme() != BingoThemes.Daily_Free && ScreenHandler.instance.GetTheme() != BingoThemes.Weekly && ScreenHandler.instance.GetTheme() != BingoThemes.Monthly)
                        {
                            UserProfile.instance.userTotalDaubs += 1;
                            AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Pro_Dauber);
                        }
                        UserProfile.instance.SaveUserProfile();
                        ScreenHandler.instance.SetSpriteOnCell(pressed_cell.cell_collider.gameObject,true);
                        // Server Daub Information
                        if (ScreenHandler.instance.GetTheme() == BingoThemes.Reverse_Bingo)
                        {
                            GameAPI_ResponseHandler.OnCorrectDaubServerInformation();
                        }

                    }
                    else if (pressed_cell.ps.is_bingo_cell && number == pressed_cell.cell_value && !pressed_cell.is_visited)
                    {
                        is_win = true;
                        pressed_cell.is_visited = true;
                        qd.is_LockQuadButton = true;
                        CheckBingo(index + 1);
                        qd.total_daub_count++;
                        _current_bingo_quad = qd;
                        GameAPI_ResponseHandler.OnBingoPunchAction();
                        BingoCompleted();
                        if (ScreenHandler.instance.GetTheme() != BingoThemes.Daily_Free && ScreenHandler.instance.GetTheme() != BingoThemes.Weekly && ScreenHandler.instance.GetTheme() != BingoThemes.Monthly)
                        {
                            UserProfile.instance.userTotalDaubs += 1;
                        }
                        UserProfile.instance.SaveUserProfile();
                        AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Like_A_Pro);
                        AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Lucky_Chap);
                        if (Defined.CURRENT_CARDS_COUNT == _gamelogicscript.theme._user_profile.current_number_of_bingos)
                        {
                            StartCoroutine(GameOver());
                        }
                        AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Pro_Dauber);
                        punchTime = Time.time;
                        SetQuickAchievementCompleted();
                    }

                }
            }
            // Highlight toggle for an undaubed press, as in the first block.
            if(!pressed_cell.is_visited)
                pressed_cell.is_color_cell = !pressed_cell.is_color_cell;
            if(!pressed_cell.is_color_cell && !pressed_cell.is_visited)
                ScreenHandler.instance.SetSpriteOnCell(pressed_cell.cell_collider.gameObject, false);
            if (pressed_cell.is_color_cell && !pressed_cell.is_visited)
                ScreenHandler.instance.SetSpriteOnCell(pressed_cell.cell_collider.gameObject, true);
        }
    }
    
    /// <summary>
    /// Adds one to the lifetime counter for the theme's current punch pattern and awards that
    /// pattern's achievement. Corner wins count but award nothing, and any other pattern changes
    /// nothing.
    /// </summary>
    public void PatternOperation()
    {
        switch (_gamelogicscript.theme.punchpatterns)
        {
            case PATTERNS.HORIZONTAL:
                PlayerSession.setHorizontalMatch(PlayerSession.getHorizontalMatch() + 1);
                AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Horizontal_Winner);
                break;
            case PATTERNS.VERTICAL:
                PlayerSession.setVerticalMatch(PlayerSession.getVerticalMatch() + 1);
                AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Vertical_Winner);
                break;
            case PATTERNS.CORNER:
                PlayerSession.setCornerMatch(PlayerSession.getCornerMatch() + 1);
                break;
            case PATTERNS.DIAGONAL:
                PlayerSession.setDiagonalMatch(PlayerSession.getDiagonalMatch() + 1);
                AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Diagonal_Winner);
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Handles a press on a card's claim button. A locked or time-frozen card ignores the press.
    /// For most themes a valid claim wins the card once. In Multiple_Bingo every valid claim counts
    /// as a bingo, and the card closes only at 24 daubs. A failed claim freezes the card for
    /// button_lock_time seconds.
    /// </summary>
    public void QuadButtonPressed()
    {
        ThemePlay theme = _gamelogicscript.theme;
        Quad qd = theme.getQuadButtonPressed();
        if (!qd.is_LockQuadButton && !qd.is_LockByTime)
        {
            bool is_bingo = theme.BingoMatch(theme.bingo_rule, qd);
            int index = _gamelogicscript.theme.quad_bingo.FindIndex(t => t == qd);
            if (ScreenHandler.instance.GetTheme() != BingoThemes.Multiple_Bingo)
            {
                
                // Whether the claim is valid is decided by isMatchNumberInDisplayChart on the
                // theme; cards that already won fall through to nothing here.
                if (theme.isMatchNumberInDisplayChart(qd) && !qd.is_quad_bingo)
                {
                    qd.is_LockQuadButton = true;
                    _current_bingo_quad = qd;
                    GameAPI_ResponseHandler.OnBingoPunchAction();
                    is_win = true;
                    BingoCompleted();
                    CheckBingo(index + 1);
                    PatternOperation();
                    // Is_bingo_on_all_card is reset on every win and set true only when the final
                    // win brings the round's count to exactly 4, so a player with fewer cards who
                    // wins them all leaves it false.
                    Profiling._serverstats.Is_bingo_on_all_card = false;
                    if (Defined.CURRENT_CARDS_COUNT == theme._user_profile.current_number_of_bingos)
                    {
                        StartCoroutine(GameOver());
                        if (theme._user_profile.current_number_of_bingos == 4)
                        {
                            Profiling._serverstats.Is_bingo_on_all_card = true;
                        }
                    }
                    AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Like_A_Pro);

                    punchTime = Time.time;
                    SetQuickAchievementCompleted();
                }
                else if(!qd.is_quad_bingo)
                {
                    is_win = false;
                    CheckBingo(index + 1);
                }
            }

            if (ScreenHandler.instance.GetTheme() == BingoThemes.Multiple_Bingo)
            {
                if (theme.isMatchNumberInDisplayChart(qd))
                {
                    GameAPI_ResponseHandler.OnBingoPunchAction();
                    is_win = true;
                    BingoCompleted();
                    PatternOperation();
                    Profiling._serverstats.Is_bingo_on_all_card = false;
                    // Each valid claim below 24 daubs counts a bingo, shows the overlay through
                    // CheckBingoMultiple and leaves the card open for more patterns. At exactly 24
                    // the card is locked, and the match ends when the number of locked cards
                    // equals the cards bought.
                    if (qd.total_daub_count == 24) // Max Daubs visited to declare bingo
                    {
                        qd.is_LockQuadButton = true;
                        int numOfLockCards = 0;
                        CheckBingo(index + 1);
                        MyDebug.Log("theme.quad_bingo.Count : " + theme.quad_bingo.Count);
                        foreach (Quad _qd in theme.quad_bingo)
                        {
                            if (_qd.is_LockQuadButton)
                                numOfLockCards++;
                        }
                        MyDebug.Log("numOfLockCards : " + numOfLockCards + " || Defined.CURRENT_CARDS_COUNT : " + Defined.CURRENT_CARDS_COUNT);
                        if (numOfLockCards == Defined.CURRENT_CARDS_COUNT)
                        {
                            StartCoroutine(GameOver());
                            Profiling._serverstats.Is_bingo_on_all_card = true;
                        }
                    }
                    else
                        CheckBingoMultiple(qd, index + 1);
                    AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Like_A_Pro);
                    punchTime = Time.time;
                    SetQuickAchievementCompleted();
                }
                else
                {
                    is_win = false;
                    CheckBingoMultiple(qd, index + 1);
                    qd.is_LockByTime = true;
                    StartCoroutine(WaitAndActivateButton(qd));
                }
            }
        }
        // Freeze for failed claims in other themes. A winning claim has already set
        // is_LockQuadButton, so it skips this.
        if (!qd.is_LockQuadButton && !qd.is_LockByTime && ScreenHandler.instance.GetTheme() != BingoThemes.Multiple_Bingo)
        {
            qd.is_LockByTime = true;
            StartCoroutine(WaitAndActivateButton(qd));
        }

    }

    /// <summary>
    /// True only for non-Multiple themes when exactly four cards exist and every one is
    /// claim-locked. For example, three cards all locked give false, and four cards with one
    /// unlocked give false.
    /// </summary>
    bool IsQuadCardBingoPunched()
    {
        if (ScreenHandler.instance.GetTheme() == BingoThemes.Multiple_Bingo)
            return false;
        if(_gamelogicscript.theme.quad_bingo.Count == 4)
        {
            for(int index = 0; index < _gamelogicscript.theme.quad_bingo.Count; index++)
            {
                if (!_gamelogicscript.theme.quad_bingo[index].is_LockQuadButton)
                    return false;
            }
        }
        else
            return false;
        return true;
    }

    /// <summary>
    /// Awards So_lucky when all four cards are punched, and Quicky when the punch came between 2
    /// and 69 whole seconds after the cards were generated.
    /// </summary>
    void SetQuickAchievementCompleted()
    {
        if (IsQuadCardBingoPunched())
            AchievementManager.instance.SetAchievementAsCompleted(AchievementType.So_lucky);

        // Both times are rounded up before subtracting. Example: generated at 10.2 s (11) and
        // punched at 75.9 s (76) gives 65, so Quicky is awarded; a punch within the same rounded
        // second gives 1 or less, so it is not.
        int punchexacttime = Mathf.CeilToInt(punchTime) - Mathf.CeilToInt(generateTicketTime);
        if (punchexacttime < 70 && punchexacttime > 1)
            AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Quicky);
    }
    
    /// <summary>
    /// Counts one win in the round profile, which is compared with Defined.CURRENT_CARDS_COUNT to
    /// end the match, and one in the lifetime total, whose new value is copied into the server
    /// stats.
    /// </summary>
    public void BingoCompleted()
    {
        _gamelogicscript.theme._user_profile.current_number_of_bingos++;
        PlayerSession.setBingoCount(PlayerSession.getTotalBingo() + 1);
        Profiling._serverstats.Total_Bingo = PlayerSession.getTotalBingo();
    }
    
    /// <summary>
    /// Freezes a card after a failed claim and then unfreezes it. Speed_Bingo uses the 3x3 freeze
    /// overlay and other themes use the 5x5 one. The countdown writes a per-card display value once
    /// a second from the truncated lock time down to 0; for example 5.9 gives 5, 4, 3, 2, 1, 0,
    /// which is about six seconds. Only the first four cards get a display value, but every card
    /// waits the same time.
    /// </summary>
    IEnumerator WaitAndActivateButton(Quad qd)
    {
        int index = _gamelogicscript.theme.quad_bingo.FindIndex(t => t == qd);
        if (ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
            ObjManager.SetFreezeCard3x3 = index + 1;
        else
            ObjManager.SetFreezeCard5x5 = index + 1;
        int temp = (int)button_lock_time;
        while (temp > -1)
        {
            switch(index)
            {
                case 0: ProfileManager.Card1FreezeTime = temp; break;
                case 1: ProfileManager.Card2FreezeTime = temp; break;
                case 2: ProfileManager.Card3FreezeTime = temp; break;
                case 3: ProfileManager.Card4FreezeTime = temp; break;
            }
            temp--;
            yield return new WaitForSeconds(1f);
        }
        yield return new WaitForSeconds(Time.deltaTime);
        // The lock is lifted after one more frame's wait, and the same card number is then written
        // to the freeze setter again.
        qd.is_LockByTime = false;
        if (ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
            ObjManager.SetFreezeCard3x3 = index + 1;
        else
            ObjManager.SetFreezeCard5x5 = index + 1;
    }
    
    /// <summary>
    /// Finishes the last winning card once another part of the game raises
    /// Defined.is_current_card_punch. Setting is_quad_bingo stops both manual and automatic daubs
    /// on it. The flag is flipped back to false, so one raise marks one card; nulling the parameter
    /// does not affect _current_bingo_quad.
    /// </summary>
    void CardPunchOperation(Quad _qd)
    {
        if (Defined.is_current_card_punch && _qd != null)
        {
            _qd.is_quad_bingo = true;
            Defined.is_current_card_punch = !Defined.is_current_card_punch;
            _qd = null;
        }
    }
    
    public void AutomaticDaub()
    {
        // Started by name, like the other coroutines here that may be stopped by name.
        StartCoroutine("WaitAndDaub");
    }
    
    /// <summary>
    /// Marks numbers drawn before the cards were shown. A player who joined before the fifth ball
    /// gets the chart numbers, with the join flag cleared; otherwise the revealed list is used. In
    /// normal rooms with fewer than six chart numbers, the chart numbers are added again, so they
    /// can appear twice, but is_visited keeps each cell to one daub. Example: early join, three
    /// chart numbers → six entries and three seconds of waits.
    /// </summary>
    IEnumerator WaitAndDaub()
    {
        List<int> CheckDaubList = new List<int>();
        if (Defined.IsPlayerJoinGameBeforeFiveBall)
        {
            Defined.IsPlayerJoinGameBeforeFiveBall = false;
            CheckDaubList.AddRange(ChartDisplay.instance._numbers);
            yield return new WaitForSeconds(1f);
        }
        else
        {
            CheckDaubList.AddRange(NumberDisplay.instance._revealList);
        }
        if (ChartDisplay.instance._numbers.Count < 6 && Defined.CurrentNormalRoom != NORMALROOM.none)
        {
            CheckDaubList.AddRange(ChartDisplay.instance._numbers);
            yield return new WaitForSeconds(1f);
            yield return new WaitForSeconds(1f);
        }
        MyDebug.Log("Check Daub List count :: " + _gamelogicscript.theme.quad_bingo.Count);
        for (int i = 0; i < _gamelogicscript.theme.quad_bingo.Count; i++)
        {
            Quad qd = _gamelogicscript.theme.quad_bingo[i];
            // Finished cards are skipped, but only checked here; a card that wins during this pass
            // is still scanned for its remaining numbers.
            if (!qd.is_quad_bingo)
            {
                foreach (int number in CheckDaubList)
                {
                    // While the game screen is off, the numbers are skipped with no pause, so they
                    // are not daubed by this pass.
                    if (ScreenHandler.instance._isGameScreenOn)
                    {
                        for (int j = 0; j < qd.bingocells.celllist.Count; j++)
                        {
                            Cell cell = (Cell)qd.bingocells.celllist[j];
                            // Same ordinary daub as CellMarked, plus RevealCell is set for the
                            // sprite call. Global power-play progress advances only for numbers
                            // not already on the chart, so numbers already drawn when the player
                            // joined do not add to it.
                            if (!cell.ps.is_bingo_cell && cell.cell_value == number && !cell.is_visited)
                            {
                                cell.is_visited = true;
                                qd.total_daub_count++;
                                if (!qd.markedcells.Contains(cell.id))
                                    qd.markedcells.Add(cell.id);
                                qd.markedcells.Sort();
                                if (ScreenHandler.instance.GetTheme() != BingoThemes.Daily_Free && ScreenHandler.instance.GetTheme() != BingoThemes.Weekly && ScreenHandler.instance.GetTheme() != BingoThemes.Monthly)
                                {
                                    UserProfile.instance.userTotalDaubs++;
                                    AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Pro_Dauber);
                                }
                                UserProfile.instance.SaveUserProfile();
                                ScreenHandler.instance.RevealCell = cell;
                                ScreenHandler.instance.SetSpriteOnCell(cell.cell_collider.gameObject, true);
                                if(!ChartDisplay.instance._numbers.Contains(number))
                                    _gamelogicscript.theme.IncrementGlobalPowerPlay();
                                qd.powerups.RemoveUnfillCells(cell.id);
                                _gamelogicscript.theme.UserProfileOperation(cell.ps, qd);
                                AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Astrologer);
                            }
                            else if (cell.ps.is_bingo_cell && number == cell.cell_value && !cell.is_visited)
                            {
                                _current_bingo_quad = qd;
                                qd.total_daub_count++;
                                is_win = true;
                                cell.is_visited = true;
                                qd.is_LockQuadButton = true;
                                _gamelogicscript.theme.UserProfileOperation(cell.ps, qd);
                                CheckBingo(_gamelogicscript.theme.quad_bingo.FindIndex(t => t == qd) + 1);
                                GameAPI_ResponseHandler.OnBingoPunchAction();
                                BingoCompleted();
                                if (ScreenHandler.instance.GetTheme() != BingoThemes.Daily_Free && ScreenHandler.instance.GetTheme() != BingoThemes.Weekly && ScreenHandler.instance.GetTheme() != BingoThemes.Monthly)
                                {
                                    UserProfile.instance.userTotalDaubs++;
                                }
                                UserProfile.instance.SaveUserProfile();
                                AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Astrologer);
                                AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Pro_Dauber);
                                if (Defined.CURRENT_CARDS_COUNT == _gamelogicscript.theme._user_profile.current_number_of_bingos)
                                {
                                    StartCoroutine(GameOver());
                                }
                            }
                        }
                        yield return new WaitForSeconds(_daubWaitTime);
                    }
                }
            }
        }
        yield return null;
    }
    
    /// <summary>
    /// Builds the round's cards from the loaded patterns. It relies on
    /// Defined._defined_bingo_computation and Defined.CURRENT_CARDS_COUNT having been set by
    /// GenerateTicket. Cards are appended to theme.quad_bingo without clearing it, so an earlier
    /// round's cards must already be gone. Once it finishes, daubs are enabled, power play is on
    /// and the screens switch.
    /// </summary>
    public void BingosCardsActivate()
    {
        isCardGenerate = false;
        AIMath._patterns = new BingoRules().LoadRuleFile(LoadFile.instance.pattern_string, ScreenHandler.instance.GetTheme());
        AIMath.storePatternIndex();
        ThemePlay theme = _gamelogicscript.theme;
        theme.number_of_bingo_tickets = Defined.CURRENT_CARDS_COUNT;
        theme._bingo_computation = Defined._defined_bingo_computation;
        for (int i = 0; i < Defined.CURRENT_CARDS_COUNT; i++)
        {
            // Each card takes the i-th parent and button from the first button-cell entry, so
            // there must be at least CURRENT_CARDS_COUNT of each. The two strings match the names
            // of this class's daub and claim handlers.
            Quad qd = new Quad(theme._buttoncells[0].quad_parent[i],theme._buttoncells[0].quad_button[i],"CellMarked", "QuadButtonPressed");
            qd._cells_color = theme.bingo_cell_color;
            qd.resetCellColor();
            theme.quad_bingo.Add(qd);
            if(ScreenHandler.instance.GetTheme() == BingoThemes.Multiple_Bingo)
            {
                // Multiple_Bingo cards each get their own freshly parsed rule set, so pattern
                // progress is tracked per card.
                qd._multiple_bingo_rules = new BingoRules().LoadRuleFile(LoadFile.instance.pattern_string, ScreenHandler.instance.GetTheme());
            }
            // Crazy and Solid themes store their special pattern cells on the card and tint those
            // cells a pale red so the player can see the shape.
            if(ScreenHandler.instance.GetTheme() == BingoThemes.Crazy_Bingo)
            {
                qd._special_bingo_list = AIMath.getPatternList();
                for (int j = 0; j < qd._special_bingo_list.Count; j++)
                {
                    qd.bingocells.getCellbyIndex(qd._special_bingo_list[j]).cell_collider.transform.transform.GetComponent<UISprite>().color = new Color(.8f, .5f, .5f, 1f);

                }
            }
            if (ScreenHandler.instance.GetTheme() == BingoThemes.Solid_Bingo)
            {
                qd._special_bingo_list = AIMath.getSolidPatternList();
                for (int j = 0; j < qd._special_bingo_list.Count; j++)
                {
                    qd.bingocells.getCellbyIndex(qd._special_bingo_list[j]).cell_collider.transform.transform.GetComponent<UISprite>().color = new Color(.8f, .5f, .5f, 1f);
                    
                }
            }
            // Adding the cells to the global total count
            theme.total_quad_cells.AddRange(qd.getCellGameObjects());
            AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Believer);
        }
        // Speed_Bingo uses the 3x3 cell layout; every other theme uses the default update.
        if (ScreenHandler.instance.GetTheme() != BingoThemes.Speed_Bingo)
            theme.UpdateCells();
        else
            theme.UpdateCells3by3();
        // Turning this on lets CellMarked accept daubs; before this point presses only toggle
        // highlights.
        theme.is_token_generated = true;
        theme.mysterychestreward = new MysteryChestReward(PuzzleManager.instance.GetUnfilledPieces(RoomMenuHandler.instance._roomname),_gamelogicscript.pt.cell_coin,_gamelogicscript.pt.purchase_ticket);
        Defined.IsPowerPlayActive = true;
        StartCoroutine(WaitAndDisplay());
        isCardGenerate = true;



    }
    
    /// <summary>
    /// Shows the completion overlay for a one-based card number, the 3x3 one for Speed_Bingo and
    /// the 5x5 one otherwise. Nothing happens when is_win is false or the number is the default -1.
    /// </summary>
    void CheckBingo(int value = -1)
    {
        if(is_win && value != -1)
        {
            if (ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
                ObjManager.SetBingoComplete3x3 = value;
            else
                ObjManager.SetBingoComplete5x5 = value;
        }
    }

    /// <summary>
    /// Multiple_Bingo version: shows the 5x5 overlay and hides it again after two seconds so the
    /// card can keep playing.
    /// </summary>
    void CheckBingoMultiple(Quad qd, int value = -1)
    {
        if (is_win && value != -1)
        {
            ObjManager.SetBingoComplete5x5 = value;
            StartCoroutine(WaitAndDeactivate(2f, qd, value));
            
        }
    }

    /// <summary>
    /// Hides the overlay at the zero-based slot for the card number and clears the card's time
    /// lock. A valid claim sets no time lock, so clearing it has no effect after a win.
    /// </summary>
    IEnumerator WaitAndDeactivate(float time, Quad qd, int unlockCardNumber)
    {
        yield return new WaitForSeconds(time);
        ObjectRefs.instance.gameScreenRefs.bingoComplete5x5[unlockCardNumber - 1].SetActive(false);
        qd.is_LockByTime = false;
    }
    
    /// <summary>
    /// Starts card generation for whichever ticket flag is raised, checking single, double, triple
    /// and quadruple in that order. Only one is handled per pass, and each flag is cleared after
    /// its coroutine starts. Each branch needs an object named "Camera" that has a CardSelection
    /// component.
    /// </summary>
    void ThemePlayGenerateTicket()
    {
        if (Defined.isSingleTicketActivate)
        {
            uiscreen = GameObject.Find("Camera").GetComponent<CardSelection>().uiScreen;
            StartCoroutine("GenerateTicket");
            Defined.isSingleTicketActivate = false;
        }
        else if (Defined.isDoubleTicketActivate)
        {
            uiscreen = GameObject.Find("Camera").GetComponent<CardSelection>().uiScreen;
            StartCoroutine("GenerateTicket");
            Defined.isDoubleTicketActivate = false;
        }
        else if (Defined.isTripleTicketActivate)
        {
            uiscreen = GameObject.Find("Camera").GetComponent<CardSelection>().uiScreen;
            StartCoroutine("GenerateTicket");
            Defined.isTripleTicketActivate = false;
        }
        else if (Defined.isQuadrupleTicketActivate)
        {
            uiscreen = GameObject.Find("Camera").GetComponent<CardSelection>().uiScreen;
            StartCoroutine("GenerateTicket");
            Defined.isQuadrupleTicketActivate = false;
        }
    }

    void BingoGIftSend()
    {
        if (Defined.IsGiftSentSuccessfull)
        {
            Defined.IsGiftSentSuccessfull = false;
            AchievementManager.instance.SetAchievementAsCompleted(AchievementType.A_Good_Person);
        }
    }
    
    /// <summary>
    /// After a game ends, clears the drawn tokens, stops the spectator simulation and resets both
    /// number displays. With no players and no bingos left it asks the player to buy a card;
    /// otherwise it shows a countdown set to 25.
    /// </summary>
    void ResetWaitMessageGameOver()
    {
        if (Defined.IsResetWaitMessageAtGameOver)
        {
            Defined.IsResetWaitMessageAtGameOver = false;
            Defined.game_play_tokens = new List<int>();
            _gamelogicscript.StopSpectatorModeSimulation();
            NumberDisplay.instance.Initialize();
            ChartDisplay.instance.ResetChart();
            if (Defined.NumberOfPlayers == 0 && Defined.BingosLeft == 0)
                ObjManager.ShowWaitMessage = WaitMessageType.BuyCardToStartGame;
            else
            {
                Defined.GameStartsAfter = 25;
                ObjManager.ShowWaitMessage = WaitMessageType.GameStartsIn;
            }
        }
    }
    
    /// <summary>
    /// Copies the room counters to ProfileManager and clears the number displays. It raises
    /// IsGameOverAtSpectate, which stops the in-game leaderboard refresh. The match-over screen
    /// opens only if the player was in the game; a spectator just sees the reset.
    /// </summary>
    void BingoGameOver()
    {
        if (Defined.IsCurrentGameOver)
        {
            Defined.IsCurrentGameOver = false;
			Defined.IsGameOverAtSpectate = true;
            ProfileManager.TotalPlayers = Defined.NumberOfPlayers;
            ProfileManager.TotalCardsLeft = Defined.TotalCards;
            ProfileManager.BingoLeft = Defined.BingosLeft;
            NumberDisplay.instance.Initialize();
            ChartDisplay.instance.ResetChart();
            if (Defined.IsCurrentGameActive)
            {
                ScreenHandler.instance.CurrentMatchOver();
            }
        }
    }
    
    /// <summary>
    /// Switches the friend UI to the side list: FacebookFriendOperation starts adding rows and
    /// FacebookAskFriendsOperation stops. An empty list shows the no-friends panel and hides the
    /// loading panel.
    /// </summary>
    void BingoFBPlayerDataReceiveed()
    {
        if (Defined.IsFBOnlinePlayerDataReceived)
        {
            Defined.IsFBOnlinePlayerDataReceived = false;
            Defined.isShowSideFriend = true;
            Defined.isFacebookAskDownLoadFriends = false;
            if (Defined.ProfileFriendList != null)
            {
                isShowFriends = true;
                ProfileManager.TotalOnlineFriends = Defined.ProfileFriendList._facebook_friends.Count;
 
                if (Defined.ProfileFriendList._facebook_friends.Count == 0)
                {
                    ObjManager.FriendsMenuRefs.noFriends.SetActive(true);
                    ObjManager.FriendsMenuRefs.loading.SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// Waits until both dynamic in-app replies, which BingoSetPlayerPrefsdata requests, have
    /// arrived. Whichever comes first stays raised until the other one comes, and then the tint is
    /// hidden and the in-app query runs once.
    /// </summary>
    void BingoInAppOperation()
    {
        if (Defined.IsNormalDynamicInAppCalled && Defined.IsSpecialDynamicInAppCalled)
        {
            Defined.IsNormalDynamicInAppCalled = false;
            Defined.IsSpecialDynamicInAppCalled = false;
            ObjManager.OtherRefs.tintPanel.SetActive(false);
            ScreenHandler.instance.CheckInAppQuery();
        }
    }

    void BingoIsOnlinePlayerDataReceived()
    {
        if (Defined.IsOnlinePlayerDataReceived)
        {
            Defined.IsOnlinePlayerDataReceived = false;
            ThemeRotator.instance.ShowOnlinePlayers();
        }
    }

    void BingoTournamentReceived()
    {
        if (Defined.TournamentRankRecieved)
        {
            Defined.TournamentRankRecieved = false;
            ThemeRotator.instance.ShowPlayerRank();
        }
    }

    /// <summary>
    /// Awards Participant and sends two fresh requests: the fee status and the reward for the
    /// current server room.
    /// </summary>
    void BingoCheckTournamentReward()
    {
        if (Defined.CheckTournamentReward)
        {
            Defined.CheckTournamentReward = false;
            AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Participant);
            new BingoServerProfile().CheckTournamentFeeStatus();
            new BingoServerProfile().CheckMyTournamentReward(Defined.SERVER_ROOM_ID);
        }
    }
    
    void BingoLoadAchievementData ()
    {
        if (Defined.isLoadAchievement)
        {
            Defined.isLoadAchievement = false;
            AchievementManager.instance.LoadAchievementData(true);
        }
    }

    /// <summary>
    /// Opens the tournament tab once its data arrives. If the last reward was collected, a valid
    /// tournament at its final round (3 for daily and weekly, 5 for monthly) has its round counter
    /// reset to 0, then the rounds screen opens with rank and score filled in. Otherwise the result
    /// dialog opens so the reward can be collected.
    /// </summary>
    void BingoOpenTournamentTab()
    {
        if (Defined.IsTournamentTabOpened)
        {
            Defined.IsTournamentTabOpened = false;
            ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
            if (Defined.tournamentRoomData.IsRewardCollected)
            {
                    if (ScreenHandler.instance.GetTheme() == BingoThemes.Daily_Free)
                    {
                        MyDebug.Log("Free Daily ---> " + Defined.CurrentTournamentRoundNumber + " ||| IsTournamentValid -->>" + Defined.tournamentRoomData.IsTournamentValid);
                        if (Defined.tournamentRoomData.IsTournamentValid && Defined.CurrentTournamentRoundNumber == 3)
                            Defined.CurrentTournamentRoundNumber = 0;
                    }
                    else if (ScreenHandler.instance.GetTheme() == BingoThemes.Weekly)
                    {
                        MyDebug.Log("Weekly Daily ---> " + Defined.CurrentTournamentRoundNumber + " ||| IsTournamentValid -->>" + Defined.tournamentRoomData.IsTournamentValid);
                        if (Defined.tournamentRoomData.IsTournamentValid && Defined.CurrentTournamentRoundNumber == 3)
                            Defined.CurrentTournamentRoundNumber = 0;
                    }
                    else if (ScreenHandler.instance.GetTheme() == BingoThemes.Monthly)
                    {
                        MyDebug.Log("Monthly Daily ---> " + Defined.CurrentTournamentRoundNumber + " ||| IsTournamentValid -->>" + Defined.tournamentRoomData.IsTournamentValid);
                        if (Defined.tournamentRoomData.IsTournamentValid && Defined.CurrentTournamentRoundNumber ==5)
                            Defined.CurrentTournamentRoundNumber = 0;
                    }
                    MyDebug.Log("Operation which needs to be perform after opening any tournament Tab");             
                    ObjManager.SetTournamentRoundToPlay = Defined.tournamentRoomData.getCurrentRound();
                    ScreenHandler.instance.SetCamera(true, false);
                    ScreenHandler.instance.SetScreen(UIScreen.TournamentRounds, false);
                    ProfileManager.TournamentRank = Defined.tournamentRoomData.getRank();
                    ProfileManager.TournamentTotalScore = Defined.tournamentRoomData.getTotalScore();
                    RoomMenuHandler.instance.SetRoomBackGround();
                    MyDebug.Log("Inside IsNewRoomJoined ---------- Opening Purchase screen from clicking on round Tabs..............");
            }
            else
            {
                MyDebug.Log("................Open Reward Screen from here...................");
                ScreenHandler.instance.OpenDialogOnClick(ObjManager.TournamentResultRefs.tournamentResultMenu);
            }

        }
    }
    
    /// <summary>
    /// Lets a seated player who is not yet playing join a game in progress while it is still early:
    /// up to 5 balls, or 3 in the room named "Speed_Bingo". The chained assignment raises
    /// PLAYERISPLAYING together with the ticket flag for 1 to 4 cards. That stops a second
    /// generation, and ThemePlayGenerateTicket, which runs earlier in the same dispatch, picks the
    /// flag up on the next pass.
    /// </summary>
    void BingoPlayerUpdateCalled()
    {
        if (Defined.IsPlayerUpdateCalled)
        {
            if (Defined.roomname != "Speed_Bingo")
            {
                if (Defined.NewUpdatedBallCount <= 5
                    && Defined.CurrentGameStatus == "PROGRESS"
                    && !Defined.PLAYERISPLAYING && Defined.IsPlayerSit)
                {
                    // Raised before the ticket checks, so BingoGameStartedCalled, which runs later
                    // in the same pass, marks the game active even when no ticket flag was set (no
                    // tokens, or a card count outside 1 to 4).
                    Defined.IsGameStartedCalled = true;
                    //NOTE :: Modified for double check to avoid card generation more than intended...
                    if (Defined.game_play_tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 1)
                        Defined.PLAYERISPLAYING = Defined.isSingleTicketActivate = true;
                    else if (Defined.game_play_tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 2)
                        Defined.PLAYERISPLAYING = Defined.isDoubleTicketActivate = true;
                    else if (Defined.game_play_tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 3)
                        Defined.PLAYERISPLAYING = Defined.isTripleTicketActivate = true;
                    else if (Defined.game_play_tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 4)
                        Defined.PLAYERISPLAYING = Defined.isQuadrupleTicketActivate = true;
                }
            }
            else
            {
                if (Defined.NewUpdatedBallCount <= 3
                    && Defined.CurrentGameStatus == "PROGRESS"
                    && !Defined.PLAYERISPLAYING && Defined.IsPlayerSit)
                {
                    Defined.IsGameStartedCalled = true;
                    //NOTE :: Modified for double check to avoid card generation more than intended...
                    if (Defined.game_play_tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 1)
                        Defined.PLAYERISPLAYING = Defined.isSingleTicketActivate = true;
                    else if (Defined.game_play_tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 2)
                        Defined.PLAYERISPLAYING = Defined.isDoubleTicketActivate = true;
                    else if (Defined.game_play_tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 3)
                        Defined.PLAYERISPLAYING = Defined.isTripleTicketActivate = true;
                    else if (Defined.game_play_tokens.Count > 0 && Defined.CURRENT_CARDS_COUNT == 4)
                        Defined.PLAYERISPLAYING = Defined.isQuadrupleTicketActivate = true;
                }

            }
            // Shows the start countdown when players are waiting, nobody is playing and no game is
            // in progress. The counters are then copied and the flag cleared.
            if (Defined.NumberOfPlayers > 0 && !Defined.IsCurrentGameActive
                                && Defined.GameActivePlayers <= 0
                                && Defined.CurrentGameStatus != "PROGRESS")
            {
                ObjManager.ShowWaitMessage = WaitMessageType.GameStartsIn;
            }
            Defined.isStopGameTimer = true;
            ProfileManager.TotalPlayers = Defined.NumberOfPlayers;
            ProfileManager.TotalCardsLeft = Defined.TotalCards;
            ProfileManager.BingoLeft = Defined.BingosLeft;
            Defined.IsPlayerUpdateCalled = false;
        }
    }

    /// <summary>
    /// Updates bingos left, turns off the bingo event when none remain, and refreshes the spectator
    /// leaderboard unless the spectated game is over. A non-zero finishing position is added once
    /// to a sorted list; its count is later passed to PointSaveOperation when the player leaves.
    /// </summary>
    public void BingoGameProgressCalled()
    {
        if (Defined.IsGameProgressCalled)
        {
            
            Defined.IsGameProgressCalled = false;
            ProfileManager.BingoLeft = Defined.BingosLeft;
            if (Defined.BingosLeft == 0)
                BingoEvent.is_Event = false;
            if (!Defined.IsGameOverAtSpectate && Defined.inGameLeaderBoard != null)
                Defined.inGameLeaderBoard.LeaderBoardInspectatorModePlayers();
            if (Defined.PLAYER_POSITION != 0 && !_gamelogicscript.theme.playerpositions.Contains(Defined.PLAYER_POSITION))
            {
                MyDebug.Log("<b>Defined.PLAYER_POSITION = </b>" + Defined.PLAYER_POSITION);
                _gamelogicscript.theme.playerpositions.Add(Defined.PLAYER_POSITION);
                _gamelogicscript.theme.playerpositions.Sort();
            }
        }
    }
    
    void BingoChatCalled()
    {
        if (Defined.IsChatUpdateCalled)
        {
            // The flag is cleared after the message is added, so a single chat message is queued
            // per raise.
            DynamicObjs.AddMsgToChat(Defined.ChatUserName, Defined.ChatMessage);
            Defined.IsChatUpdateCalled = false;
        }
    }
    
    void BingoTicketPurchaseCalled()
    {
        if (Defined.IsBingoTicketPurchased)
        {
            Defined.IsBingoTicketPurchased = false;
            Defined.CanPausedAfterTicketPurchase = true;
            // After a purchase, shows the wait screen sized to the bought card count and hides
            // both loading indicators; CanPausedAfterTicketPurchase is cleared again in
            // LobbyOnClick.
            CardSelection.instance.ActivateWaitScreen(Defined.CURRENT_CARDS_COUNT);
            ScreenHandler.instance.ActivateLoadingIndicator(false, null, null);
            ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
        }
    }
    
    void BingoSpectateGameOpened()
    {
        if (Defined.IsSpectateGameStartedCalled)
        {
            Defined.IsSpectateGameStartedCalled = false;
            ObjManager.ShowWaitMessage = WaitMessageType.JoinGameIn;
            // The simulation runs as a coroutine of the game logic component, so it belongs to
            // that component rather than this one and is ended through
            // StopSpectatorModeSimulation.
            if (Defined.game_play_tokens != null)
                _gamelogicscript.StartCoroutine(_gamelogicscript.SpectatorModeBallSimulation());
		}
		
	}
	
	/// <summary>
	/// Marks the player's game as live: stops the spectator simulation, copies the counters, clears
	/// the spectate game-over state and the user game-over flag so later game-over handling treats
	/// this as a fresh match.
	/// </summary>
	void BingoGameStartedCalled()
	{
        if (Defined.IsGameStartedCalled)
        {
            ProfileManager.BingoLeft = Defined.BingosLeft;
            ProfileManager.TotalCardsLeft = Defined.TotalCards;
            _gamelogicscript.StopSpectatorModeSimulation();
            Defined.IsCurrentGameActive = true;
            Defined.IsGameOverAtSpectate = false;
            Defined.IsGameStartedCalled = false;
            ScreenHandler.instance.IsGameOverByUser = false;
        }
	}

    


    /// <summary>
    /// Refreshes everything after a profile update: tournament timers, the special-deal button and
    /// its two countdowns, points, level, daily bonus values and bingo-point progress. The flag is
    /// cleared partway through, so an exception in the earlier steps leaves it raised for the next
    /// pass.
    /// </summary>
    void BingoIsUpdateUserProfileCalled()
    {
        if (Defined.IsUpdateUserProfile)
        {
            new BingoServerProfile().TournamentRemainingTime();
            new BingoServerProfile().CheckTournamentFeeStatus();
            ObjManager.MainMenuRefs.promoBtn.SetActive(Defined.IsSpecialDealActive);
            if (Defined.IsSpecialDealActive)
            {
                // When the deal countdown ends, the callback hides the promo button and closes the
                // offer dialog if it is open; the second countdown drives only the main-menu
                // label.
                StartCoroutine(ScreenHandler.instance.UpdateLabelTime(ObjManager.SpecialOfferMenuRefs.lbl_TimeLeft, Defined.SpecialDealTimeRemaining, false, new EventDelegate(() =>
                {
                    ObjManager.MainMenuRefs.promoBtn.SetActive(false);
                    if (ScreenHandler.instance.openDialogs.Contains(ObjManager.SpecialOfferMenuRefs.specialOfferMenu))
                        ScreenHandler.instance.CloseBtnOnClick(ObjManager.SpecialOfferMenuRefs.specialOfferMenu);
                })));
                StartCoroutine(ScreenHandler.instance.UpdateLabelTime(ObjManager.MainMenuRefs.lbl_SpecialOfferTimeLeft, Defined.SpecialDealTimeRemaining, false));
            }
            else
                ObjectRefs.instance.mainMenuRefs.lbl_SpecialOfferTimeLeft.text = "00d : 00h : 00m : 00s";
            GameAPI.instance.GetBingoPointAndScratch();
            UserLogin.instance.WaitAndLoadLevel();
            if (ScreenHandler.instance.openDialogs.Contains(ObjManager.SettingsMenuRefs.settingsMenu))
                ScreenHandler.instance.CloseBtnOnClick(ObjManager.SettingsMenuRefs.settingsMenu);
            Defined.IsUpdateUserProfile = false;

            CheckDailyBonus.instance.StartDailyBonusChecker();
            ProfileManager.PlayerId = Defined.UserUniqueID;
            dailyAwardData.DailyRewardOperation(LoadFile.instance.pattern_string, ProfileManager.Level);
            CheckDailyBonus.instance.DailyTicketRewardValue = dailyAwardData.LevelTicketsReward.ToString();
            CheckDailyBonus.instance.DailyCoinRewardValue = dailyAwardData.LevelCoinsReward.ToString();
            MyDebug.instance.bingopoints = new BingoPointProgressShow();
            MyDebug.instance.bingopoints.GetData();

        }
    }

    void BingoMultipleBroadcast()
    {
        if (Defined.IsMultipleBroadcast)
        {
            Defined.IsMultipleBroadcast = false;
            // Another login for the same account: IsMultipleLoginOccured is recorded and the login
            // notice is shown.
            Defined.IsMultipleLoginOccured = true;
            ScreenHandler.instance.OpenDialogOnClick(ObjectRefs.instance.noticeRefs.loginFacebook);
        }
    }
    
    /// <summary>
    /// Maintenance and a server kick both end in the same connection-lost dialog.
    /// </summary>
    void BingoUpdateMaintainance()
    {
        if (Defined.IsServerUnderMaintenece)
        {
            Defined.IsServerUnderMaintenece = false;
            ScreenHandler.instance.OpenDialogOnClick(ObjectRefs.instance.noticeRefs.ConnectionLost);
        }
    }
    
    void BingoServerKickPlayer()
    {
        if (Defined.IsServerKickPlayer)
        {
            Defined.IsServerKickPlayer = false;
            ScreenHandler.instance.OpenDialogOnClick(ObjectRefs.instance.noticeRefs.ConnectionLost);
        }
    }
    
    void BingoPlayerNotJoined()
    {
        if (Defined.IsPlayerNotJoinedGame)
        {
            ProfileManager.BingoLeft = Defined.BingosLeft;
            ProfileManager.TotalPlayers = Defined.NumberOfPlayers;
            ProfileManager.TotalCardsLeft = Defined.TotalCards;
            Defined.IsPlayerNotJoinedGame = false;
        }
    }
    
    void BingoClearLeaderBoard()
    {
        if (Defined.IsClearLeaderboard)
        {
            Defined.IsClearLeaderboard = false;
            ObjManager.SetLeaderBoardTabsInGame = 0;
        }
    }

    void BingoElapsedCalled()
	{
        if (Defined.IsBingoBallElapsed)
        {
            Defined.IsBingoBallElapsed = false;
            ObjManager.ShowWaitMessage = WaitMessageType.BingosLeftInGame;
        }
	}
	
	void BingoNewRoomJoinedCalled()
	{
        if (Defined.IsNewRoomJoined)
        {
            // RoomJoinResponseAction clears IsNewRoomJoined itself at its end, so this handler
            // does not.
            RoomJoinResponseAction();
            ScreenHandler.instance.ActivateLoadingIndicator(false, null, null);
            ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
        }
	}
	
	/// <summary>
	/// Adds the tournament reward to the displayed totals, stores them in PlayerSession, sends the
	/// profile and closes the result dialog. Example: 1000 coins plus a 250 coin reward leaves 1250
	/// everywhere.
	/// </summary>
	void BingoTournamentRewardCollected()
	{
        if (Defined.IsTournamentRewardCollected)
        {
            Defined.IsTournamentRewardCollected = false;
            ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
            ProfileManager.TotalCoins += Defined.tournamentRewardParser.coins;
            ProfileManager.TotalTickets += Defined.tournamentRewardParser.tickets;
            PlayerSession.setCoins(ProfileManager.TotalCoins);
            PlayerSession.setBingoTickets(ProfileManager.TotalTickets);

            LoadFile.instance.SendUserProfiledata();
            ScreenHandler.instance.CloseBtnOnClick(ObjManager.TournamentResultRefs.tournamentResultMenu);
        }
	}
	
    /// <summary>
    /// Finishes leaving a room. On a lost connection it only disconnects. After a lobby press,
    /// PlayerLeaveRoomAction is handed to the loading indicator as a delegate by name, together
    /// with the carousel level-up callback; otherwise it runs at once and the plain indicator is
    /// hidden.
    /// </summary>
    void BingoPlayerLeavedRoomCalled()
	{
        if (Defined.IsPlayerLeavedRoom)
        {
            MyDebug.Log("IsLoadingScreenActive : " + Defined.IsLoadingScreenActive);
            Defined.IsPlayerLeavedRoom = false;
            Defined.inGameLeaderBoard = null;

            MyDebug.Log("isLobbyPressed(::)"+ScreenHandler.instance.isLobbyPressed);
            if (!Defined.IsConnectionLost)
            {
                if (ScreenHandler.instance.isLobbyPressed)
                {
                    EventDelegate del = new EventDelegate();
                    del.target = this;
                    // This string must match the name of the leave handler in this class.
                    del.methodName = "PlayerLeaveRoomAction";
                    ScreenHandler.instance.ActivateLoadingIndicator(false, del, new EventDelegate(RewardAnimator.instance, "ShowLevelUpOnCarousel"));

                }
                else
                {
                    PlayerLeaveRoomAction();
                    ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
                }
            }
            else
            {
                GameAPI.instance.Disconnect();
            }
        }
	}
	
	void BingoRetryPurchaseSuccessful()
	{
        if (Defined.IsRetryPurchaseSuccessfull)
        {
            Defined.IsRetryPurchaseSuccessfull = false;
            // A successful retried purchase reloads the room only in tournament rooms.
            if (Defined._gameroom == GAMEROOM.TOURNAMENT_ROOM)
                RoomMenuHandler.instance.ReloadRoom();
        }
	}
	
	void BingoTournamentLeaderboardGenerated()
	{
        if (Defined.IsTournamentLeaderboardGenerated)
        {
            Defined.IsTournamentLeaderboardGenerated = false;
            // A missing leaderboard, a missing player list or an empty list all show the
            // no-leaderboard state.
            if (Defined.tournamentleaderboard == null || Defined.tournamentleaderboard.leaderboardplayers == null || Defined.tournamentleaderboard.leaderboardplayers.Count == 0)
                ObjManager.ShowNoLeaderboard = true;
            else
                ObjManager.ShowLeaderboardLoading = false;
        }
    }

	/// <summary>
	/// Runs once after login data is stored. It requests both dynamic in-app lists that
	/// BingoInAppOperation waits for, saves prefs, marks the user as not fresh, stores the device
	/// token and sends the profile when LoadFile exists.
	/// </summary>
	void BingoSetPlayerPrefsdata()
	{
        if(Defined.SetPlayerPrefsData)
        {
            Defined.SetPlayerPrefsData = false;
            new BingoServerProfile().DynamicInApp(InappType.normal);
            new BingoServerProfile().DynamicInApp(InappType.special);
            ObjManager.TournamentLeaderboardRefs.PlayerName.text = Defined.PlayerNameDisplayAtTournamentLeaderboard;
            Defined.bingoprofilegamedata.SavePlayerPrefsData();
            if (!UserLogin.instance.IsCurrentUserIsGuest && SceneLoader.instance.IsShowBanner)
                SceneLoader.instance.ShowBanner = 1-SceneLoader.instance.ShowBanner;
            MyPrefs.SetString("IsFreshUser", "No");
            UserLogin.FreshUser = MyPrefs.GetString("IsFreshUser");
            // Setting Mobile Device ID...
            MyPrefs.SetString("Device_ID", GameAPI.UserDeviceToken);
            UserLogin.Device_ID = MyPrefs.GetString("Device_ID");
            if (LoadFile.instance != null)
            {
                LoadFile.instance.SendUserProfiledata();
            }
            else
            {
                MyDebug.Log("Load file data is NULL");
            }
            
        }
    }
	
	// Start of all operation at every FRAME UPDATE in Messages
	public void ThemePlayOperation()
    {
        // Handlers run in a fixed order on each pass. A flag raised by a later handler is seen by
        // an earlier one only on the next pass; for example, ticket flags raised in
        // BingoPlayerUpdateCalled start GenerateTicket one pass later.
        ThemePlayGenerateTicket();
        BingoGIftSend();
        ResetWaitMessageGameOver();
        BingoGameOver();
        BingoFBPlayerDataReceiveed();
        BingoInAppOperation();
        BingoIsOnlinePlayerDataReceived();
        BingoTournamentReceived();
        BingoCheckTournamentReward();
        BingoLoadAchievementData();
        BingoOpenTournamentTab();
        BingoPlayerUpdateCalled();
        BingoGameProgressCalled();
        BingoChatCalled();
        BingoTicketPurchaseCalled();
        BingoSpectateGameOpened();
        BingoGameStartedCalled();
        BingoMultipleBroadcast();
        BingoUpdateMaintainance();
        BingoServerKickPlayer();
        BingoPlayerNotJoined();
        BingoIsUpdateUserProfileCalled();
        BingoClearLeaderBoard();
        BingoElapsedCalled();
        BingoNewRoomJoinedCalled();
        BingoTournamentRewardCollected();
        BingoPlayerLeavedRoomCalled();
        BingoRetryPurchaseSuccessful();
        BingoTournamentLeaderboardGenerated();
        BingoSetPlayerPrefsdata();

        if (ObjectRefs.instance.tournamentMenuRefs != null)
        {
            // Opening the tournament screen restarts the countdown. StopTimer runs first so only
            // one StartTimer runs and its latch is reset.
            if (ObjectRefs.instance.tournamentMenuRefs.IsTournamentScreenOpened)
            {
                ObjectRefs.instance.tournamentMenuRefs.IsTournamentScreenOpened = false;
                StopTimer();
                StartCoroutine("StartTimer");
            }
        }
    }
    
    /// <summary>
    /// Clears in-game state after leaving a room. If the match had ended, it shows the reward
    /// screen, re-enables the lobby button, saves points with the number of recorded finishing
    /// positions, applies the round profile's totals and reloads the profile. PLAYERISPLAYING is
    /// cleared last so the next game can generate cards.
    /// </summary>
    void PlayerLeaveRoomAction()
    {
        isCardGenerate = false;
        Defined.inGameLeaderBoard = null;
		ObjManager.SetLeaderBoardTabsInGame = 0;
        ObjManager.ShowWaitMessage = WaitMessageType.None;
        if (ScreenHandler.instance.IsCurrentMatchOver)
        {
            MyDebug.Log("Assign powerup operation ");
            ScreenHandler.instance.IsCurrentMatchOver = false;
            Profile profile_object = _gamelogicscript.theme._user_profile;
            
            ScreenHandler.instance.GameRewardScreen(true);
            
            ObjManager.GameScreenRefs.lobbyBtn.GetComponent<BoxCollider>().enabled = true;
            MyDebug.Log("<b>Before PointSave #playerposition### = </b>" + _gamelogicscript.theme.playerpositions.Count);
            _gamelogicscript.PointSaveOperation(_gamelogicscript.theme.playerpositions.Count);
            _gamelogicscript.AssignProfileScore(
                profile_object.current_xp,
                profile_object.current_coin,
                profile_object.current_number_of_bingos,
                profile_object.current_bingo_tickets,
                profile_object.powerUps,
                profile_object.current_mystery_chest,
                profile_object.current_keys, profile_object._keys, true);
            ReloadUserProfile();

        }
        // A pending leave operation is handed to ScreenHandler and clears is_win; otherwise the
        // camera is reset and the loading indicators are hidden.
        if (ScreenHandler.instance.IsLeavingOperation)
        {
            ObjManager.SetChatMessage = 0;
            ScreenHandler.instance.IsLeavingOperation = false;
            ScreenHandler.instance.LeavingOperation();
            is_win = false;
        }
        else
        {
            MyDebug.Log("Leaving with loading indicator false case here..");
            ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(true);
            ObjManager.SetChatMessage = 0;
            ScreenHandler.instance.SetCamera(false, false);
            ScreenHandler.instance.ActivateLoadingIndicator(false, null, null);
            ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
        }
        if (ObjManager.GameScreenRefs.lbl_chatMsg.label != null)
            ObjManager.GameScreenRefs.lbl_chatMsg.label.text = string.Empty;
		Defined.PLAYERISPLAYING = false;
    }
    
    /// <summary>
    /// Sets up a freshly joined room. With bingos left, the player count comes from Players in a
    /// game in progress and from playersToBeAdded otherwise. Past ball 5 the bingos-left banner
    /// shows, with a start delay above 1 the countdown, else the join prompt. With no bingos left,
    /// waiting players mean a countdown; none means the buy-card prompt.
    /// </summary>
    void RoomJoinResponseAction()
    {
        _gamelogicscript.game_current_ball = 1;
        if (Defined.currentRoomData.bingosLeft > 0)
        {
            if(Defined.currentRoomData.gameStatus == "PROGRESS")
                Defined.NumberOfPlayers = Defined.currentRoomData.Players;
            else
                Defined.NumberOfPlayers = Defined.currentRoomData.playersToBeAdded;
            if (Defined.currentRoomData.currentBallIndex > 5)
                ObjManager.ShowWaitMessage = WaitMessageType.BingosLeftInGame;
            else if (Defined.GameStartsAfter > 1)
                ObjManager.ShowWaitMessage = WaitMessageType.GameStartsIn;
            else
                ObjManager.ShowWaitMessage = WaitMessageType.JoinGameIn;
        }
        else
        {
            Defined.NumberOfPlayers = Defined.currentRoomData.playersToBeAdded;
            if (Defined.NumberOfPlayers > 0)
                ObjManager.ShowWaitMessage = WaitMessageType.GameStartsIn;
            else
                ObjManager.ShowWaitMessage = WaitMessageType.BuyCardToStartGame;
        }
        _gamelogicscript.pt = new BingoPoints();
        _gamelogicscript.pt = Defined.getThemeXP(_gamelogicscript._gametheme, _gamelogicscript.pt);
        // The profile is initialised before reward data is read, because the level passed to
        // ThemeRewardOperation comes from _profile_object.
        _gamelogicscript.InitializeProfile();
        string pattern = LoadFile.instance.pattern_string;
        _LevelAwardData.ThemeRewardOperation(pattern, _gamelogicscript._profile_object.level);
        Defined.CardAvailable = _LevelAwardData._card_available;
        // Card prices scale with the card count; a ticket price of 10 gives 10, 20, 30 and 40.
        ProfileManager.Card1Cost = _gamelogicscript.pt.purchase_ticket * 1;
        ProfileManager.Card2Cost = _gamelogicscript.pt.purchase_ticket * 2;
        ProfileManager.Card3Cost = _gamelogicscript.pt.purchase_ticket * 3;
        ProfileManager.Card4Cost = _gamelogicscript.pt.purchase_ticket * 4;
		// Tournament rooms skip EnterRoom; both kinds start the spectator ball simulation when
		// tokens exist and refresh any in-game leaderboard.
		if (Defined._gameroom == GAMEROOM.TOURNAMENT_ROOM)
        {
			if (Defined.game_play_tokens != null)
				_gamelogicscript.StartCoroutine(_gamelogicscript.SpectatorModeBallSimulation());
			else
				Debug.LogWarning("Game Play Token List is NULL");
			Defined.IsGameOverAtSpectate = false;
			MyDebug.Log("New Room Joined ....from messages ------------------------------------------>>>>>>>>>>>>>>>>> ");
			if (Defined.inGameLeaderBoard != null)
				Defined.inGameLeaderBoard.LeaderBoardInspectatorModePlayers();

        }
        else
        {
            RoomMenuHandler.instance.EnterRoom();

            MyDebug.Log("SpectatorModeBallSimulation starts ------------------->>> " + Defined.currentRoomData.currentBallIndex);
            if (Defined.game_play_tokens != null)
                _gamelogicscript.StartCoroutine(_gamelogicscript.SpectatorModeBallSimulation());
            else
                Debug.LogWarning("Game Play Token List is NULL");
            Defined.IsGameOverAtSpectate = false;
            MyDebug.Log("New Room Joined ....from messages ------------------------------------------>>>>>>>>>>>>>>>>> ");
            if (Defined.inGameLeaderBoard != null)
                Defined.inGameLeaderBoard.LeaderBoardInspectatorModePlayers();

        }
        ProfileManager.BingoLeft = Defined.BingosLeft;
        ProfileManager.TotalPlayers = Defined.NumberOfPlayers;
        ProfileManager.TotalCardsLeft = Defined.TotalCards;
		ScreenHandler.instance.IsRoomJoin = true;
        ObjManager.GameScreenRefs.lobbyBtn.GetComponent<BoxCollider>().enabled = true;
        Defined.IsNewRoomJoined = false;
    }
    
    /// <summary>
    /// Runs until stopped, ticking once a second. The first tick copies the remaining and
    /// next-round times, and every tick counts both down. When the remaining time becomes a
    /// multiple of 5, the time-left and next-round panels swap visibility. Example: from 12 it
    /// counts 11, 10 (swap) … 5 (swap) … 0 (swap), and the next tick stops the timer.
    /// </summary>
    public IEnumerator StartTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (!CheckOnce)
            {
                CheckOnce = true;
                Defined.TournamentTimeLeft = ObjManager.TimeRemaining;
                Defined.NextTournamentRoundTime = Defined.tournamentRoomData.nextRoundBeginsIn;
            }
            if (Defined.TournamentTimeLeft <= 0)
                StopTimer();
            else
            {
                Defined.TournamentTimeLeft--;
                Defined.NextTournamentRoundTime--;
                if (Defined.TournamentTimeLeft % 5 == 0)
                {
                    bool toggle = ObjectRefs.instance.tournamentMenuRefs.timeLeft.activeSelf;
                    ObjManager.TournamentMenuRefs.nextround.SetActive(toggle);
                    ObjectRefs.instance.tournamentMenuRefs.timeLeft.SetActive(!toggle);
                }
                ObjManager.TournamentMenuRefs.lbl_nextRoundTime.text = ScreenHandler.TimeLeftString(Defined.NextTournamentRoundTime);
                ProfileManager.TournamentRemainingTime = Defined.TournamentTimeLeft;
                
            }
        }
    }
    
    public void StopTimer()
    {
        // Stops only runs started by name, which is how ThemePlayOperation starts StartTimer;
        // clearing CheckOnce makes the next start copy fresh times.
        StopCoroutine("StartTimer");
        CheckOnce = false;
    }
    
    /// <summary>
    /// Formats seconds as hours : minutes : seconds using the absolute value, so -65 and 65 both
    /// give "00 : 01 : 05". Whole days are dropped: 3725 gives "01 : 02 : 05", and 90000 gives "01
    /// : 00 : 00".
    /// </summary>
    public string TimeRemainingCountdown(int remainTime)
    {
        TimeSpan t = TimeSpan.FromSeconds(Mathf.Abs(remainTime));
        return string.Format("{0:D2} : {1:D2} : {2:D2}", t.Hours, t.Minutes, t.Seconds);
    }
    
    public void ReloadUserProfile()
    {
        _gamelogicscript.InitializeProfile();
    }
    

    
    /// <summary>
    /// Builds the round's cards shortly after a ticket flag is handled. The computation is created
    /// before the pause so the game logic is reactivated at once. After two seconds it stops if the
    /// player left the room, stamps generateTicketTime, and builds cards only while the early-join
    /// window (5 balls, or 3 in "Speed_Bingo") is open or the game is active; in that second case
    /// the current ball resets to 1.
    /// </summary>
    public IEnumerator GenerateTicket()
    {
        ScreenHandler.instance.GetQuadObjs();
        ThemePlay._queue = new BingoQueue();
       
        if (Defined.game_play_tokens.Count > 0)
        {
            Defined._defined_bingo_computation = new BingoComputation(Defined.CURRENT_CARDS_COUNT, Defined.game_play_tokens);
            instance.InitializeThemePlay();
        }
        yield return new WaitForSeconds(2f);
        if (!Defined.IsPlayerInRoom)
            yield break;
        generateTicketTime = Time.time;
        if (Defined.game_play_tokens.Count > 0)
        {
            if (Defined.roomname != "Speed_Bingo")
            {
                if (Defined.NewUpdatedBallCount <= 5
					&& Defined.CurrentGameStatus == "PROGRESS")
				{
                    instance.BingosCardsActivate();
                }
				else if(Defined.IsCurrentGameActive)
				{
                    _gamelogicscript.game_current_ball = 1;
                    instance.BingosCardsActivate();
                }
            }
            else
            {
                if (Defined.NewUpdatedBallCount <= 3 && Defined.CurrentGameStatus == "PROGRESS")
                {
                    instance.BingosCardsActivate();
                }
                else if (Defined.IsCurrentGameActive)
                {
                    _gamelogicscript.game_current_ball = 1;
                    instance.BingosCardsActivate();
                }
            }
                
        }
    }
    
    
    public IEnumerator WaitAndDisplay()
    {
        // Switches to the game screen, then to the screen captured in ThemePlayGenerateTicket,
        // before starting the catch-up daub.
        ScreenHandler.instance.SetScreen(UIScreen.Game, false);
        ScreenHandler.instance.SetScreen(uiscreen, false);
        AutomaticDaub();
        yield return null;
    }
	
    /// <summary>
    /// While the side friend list is shown, each friend not yet processed starts an image download
    /// on GameAPI and gets a row, which holds whatever texture exists at that moment. Once a
    /// download sets isTextureApply, the texture is copied to the row with the same index, so rows
    /// must be added in list order. The index check skips friends without a row.
    /// </summary>
    void FacebookFriendOperation()
    {
        if (Defined.isShowSideFriend && Defined.ProfileFriendList != null)
        {
            for (int i = 0; i < Defined.ProfileFriendList._facebook_friends.Count; i++)
            {
                if (!Defined.ProfileFriendList._facebook_friends[i].isTextureOperate)
                {
                    GameAPI.instance.StartCoroutine(Defined.ProfileFriendList._facebook_friends[i].DownLoadImage());
                    DynamicObjs.AddFriend(Defined.ProfileFriendList._facebook_friends[i].profiletexture,
                        Defined.ProfileFriendList._facebook_friends[i].full_name,
                        Defined.ProfileFriendList._facebook_friends[i].roomName,
                        Defined.ProfileFriendList._facebook_friends[i].isOnline);
                    Defined.ProfileFriendList._facebook_friends[i].isTextureOperate = true;
                }
                if (Defined.ProfileFriendList._facebook_friends[i] != null)
                    if (Defined.ProfileFriendList._facebook_friends[i].isTextureApply)
                    {
                        if(i < DynamicObjs.friends.Count)
                            DynamicObjs.friends[i].Image.mainTexture = Defined.ProfileFriendList._facebook_friends[i].profiletexture;
                        Defined.ProfileFriendList._facebook_friends[i].isTextureApply = false;
                    }
            }

        }
    }
    
    /// <summary>
    /// Same add-then-apply pattern for incoming gift requests, adding request tabs with the gift
    /// type and value.
    /// </summary>
    void FacebookRequestOperation()
    {
        if (Defined.isFacebookRequestDownLoad && Defined.RequestGiftList != null)
        {
            for (int i = 0; i < Defined.RequestGiftList._facebook_friends.Count; i++)
            {
                if (!Defined.RequestGiftList._facebook_friends[i].isTextureOperate)
                {
                    GameAPI.instance.StartCoroutine(Defined.RequestGiftList._facebook_friends[i].DownLoadImage());
                    DynamicObjs.AddRequestTab(Defined.RequestGiftList._facebook_friends[i].profiletexture,
                        Defined.RequestGiftList._facebook_friends[i].full_name,
                        Defined.RequestGiftList._facebook_friends[i].gifttype,
                        Defined.RequestGiftList._facebook_friends[i].gift_value);
                    Defined.RequestGiftList._facebook_friends[i].isTextureOperate = true;
                }
                if (Defined.RequestGiftList._facebook_friends[i].isTextureApply)
                {
                    if(i < DynamicObjs.requestTabs.Count)
                        DynamicObjs.requestTabs[i].Image.mainTexture = Defined.RequestGiftList._facebook_friends[i].profiletexture;
                    Defined.RequestGiftList._facebook_friends[i].isTextureApply = false;
                }
            }
        }
    }
    
    /// <summary>
    /// Same pattern for received gifts, matched by index against the received tabs.
    /// </summary>
    void FacebookReceivedOperation()
    {
        if (Defined.isFacebookReceivedDownLoad && Defined.ReceivedGiftList != null)
        {
            for (int i = 0; i < Defined.ReceivedGiftList._facebook_friends.Count; i++)
            {
                if (!Defined.ReceivedGiftList._facebook_friends[i].isTextureOperate)
                {
                    GameAPI.instance.StartCoroutine(Defined.ReceivedGiftList._facebook_friends[i].DownLoadImage());
                    DynamicObjs.AddReceivedTab(Defined.ReceivedGiftList._facebook_friends[i].profiletexture,
                        Defined.ReceivedGiftList._facebook_friends[i].full_name,
                        Defined.ReceivedGiftList._facebook_friends[i].gifttype,
                        Defined.ReceivedGiftList._facebook_friends[i].gift_value);
                    Defined.ReceivedGiftList._facebook_friends[i].isTextureOperate = true;
                }
                if (Defined.ReceivedGiftList._facebook_friends[i].isTextureApply)
                {
                    if (i < DynamicObjs.receivedTabs.Count)
                        DynamicObjs.receivedTabs[i].Image.mainTexture = Defined.ReceivedGiftList._facebook_friends[i].profiletexture;
                    Defined.ReceivedGiftList._facebook_friends[i].isTextureApply = false;
                }
            }
        }
    }
    
    /// <summary>
    /// Builds ask-for-help tabs from the friend list only while the side list is not shown, passing
    /// fixed values 200, 5 and 2 with each friend's remaining time. Textures are applied by index
    /// into askTabs without a bounds check. isFacebookAskFriends is raised on every pass while both
    /// conditions hold.
    /// </summary>
    void FacebookAskFriendsOperation()
    {
        if (!Defined.isShowSideFriend && Defined.isFacebookAskDownLoadFriends)
        {
            if (Defined.ProfileFriendList != null)
            {
                for (int i = 0; i < Defined.ProfileFriendList._facebook_friends.Count; i++)
                {
                    if (!Defined.ProfileFriendList._facebook_friends[i].isTextureOperate)
                    {
                        GameAPI.instance.StartCoroutine(Defined.ProfileFriendList._facebook_friends[i].DownLoadImage());
                        DynamicObjs.AddAskTab(Defined.ProfileFriendList._facebook_friends[i].profiletexture,
                            Defined.ProfileFriendList._facebook_friends[i].full_name,
                            200, 5, 2,
                            Defined.ProfileFriendList._facebook_friends[i].time_remaining);
                        Defined.ProfileFriendList._facebook_friends[i].isTextureOperate = true;
                    }
                    if (Defined.ProfileFriendList._facebook_friends[i].isTextureApply)
                    {
                        DynamicObjs.askTabs[i].Image.mainTexture = Defined.ProfileFriendList._facebook_friends[i].profiletexture;
                        Defined.ProfileFriendList._facebook_friends[i].isTextureApply = false;
                    }
                }
            }
           Defined.isFacebookAskFriends = true;
        }
    }
}
