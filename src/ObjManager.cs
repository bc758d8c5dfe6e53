/*
 * Most members are static properties that look up scene objects through the ObjectRefs.instance
 * singleton on every call, so that instance must exist before nearly any member is used. Boolean
 * and int setters act as commands: setting one switches a screen or panel group on and its
 * opposing group off, and many also drive ScreenHandler, ObjAnimator, RewardAnimator, AudioManager
 * and ProfileManager. Some UI state is kept only in the scene objects, such as sprite-name
 * suffixes for frozen power-ups and button-less tickets or which rank card or jigsaw piece is
 * active, and the getters read it back from there. The list-style setters pool rows in
 * DynamicObjs, instantiating prefabs only when the requested count is larger than the pool and
 * hiding every row on zero. Order matters in places: ShowWaitMenu saves the selected card's
 * transform that ShowBuyCardsMenu later restores, and SetTickets caches the ticket layout on its
 * first call and restores it on later ones.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using FenlaDex;
using TordeRex;
using System;

public static class ObjManager {

    public static Camera Cam
    {
        get { return ObjectRefs.instance.otherRefs.cam; }
    }

    public static UICamera CarouselCam {
        get { return ObjectRefs.instance.carouselRefs.cam; }
    }

    public static GameObject InGameTopPanels {
        get { return ObjectRefs.instance.gameScreenRefs.topPanels; }
    }

    public static GameObject InGameLeftPanels {
        get { return ObjectRefs.instance.gameScreenRefs.leftPanels; }
    }

    public static GameObject InGameRightPanels {
        get { return ObjectRefs.instance.gameScreenRefs.rightPanels; }
    }

    #region REFERENCES

    #region LABELS

    #region MAIN MENU LABEL REFERENCES
    /// <summary>
    /// Builds a new list on every read, so adding or removing entries never touches the scene
    /// references. The order is fixed as xp, coins, powerplays, keys, tickets, and position is the
    /// only way to tell the five labels apart in the result.
    /// </summary>
    public static List<UILabel> MainMenuTopBarLabels
    {
        get {
            List<UILabel> mainMenuTopBarTexts = new List<UILabel>();
            mainMenuTopBarTexts.AddRange(new[] 
            {
                ObjectRefs.instance.mainMenuRefs.lbl_xp,
                ObjectRefs.instance.mainMenuRefs.lbl_coins,
                ObjectRefs.instance.mainMenuRefs.lbl_powerplays,
                ObjectRefs.instance.mainMenuRefs.lbl_keys, 
                ObjectRefs.instance.mainMenuRefs.lbl_tickets
            });
            return mainMenuTopBarTexts;
        }
    }
    #endregion

    #region GAME REWARD BOTTOM BAR
    /// <summary>
    /// Same five-label order as MainMenuTopBarLabels (xp, coins, powerplays, keys, tickets), so
    /// index n in either list refers to the same currency. A new list is built on each read.
    /// </summary>
    public static List<UILabel> GameRewardBottomBarLabels
    {
        get {
            List<UILabel> GameRewardBottomBarTexts = new List<UILabel>();
            GameRewardBottomBarTexts.AddRange(new[] 
            {
                ObjectRefs.instance.gameRewardMenuRefs.lbl_xp,
                ObjectRefs.instance.gameRewardMenuRefs.lbl_coins,
                ObjectRefs.instance.gameRewardMenuRefs.lbl_powerplays,
                ObjectRefs.instance.gameRewardMenuRefs.lbl_keys, 
                ObjectRefs.instance.gameRewardMenuRefs.lbl_tickets
            });
            return GameRewardBottomBarTexts;
        }
    }

    /// <summary>
    /// Returns six bar objects where the label list has five: the first five line up index by index
    /// with GameRewardBottomBarLabels, and the chest bar comes last with no label at that position.
    /// </summary>
    public static List<GameObject> GameRewardBottomBars {
        get {
            List<GameObject> GameRewardBottomBarTexts = new List<GameObject>();
            GameRewardBottomBarTexts.AddRange(new[]
            {
                ObjectRefs.instance.gameRewardMenuRefs.xpBar,
                ObjectRefs.instance.gameRewardMenuRefs.coinBar,
                ObjectRefs.instance.gameRewardMenuRefs.powerPlayBar,
                ObjectRefs.instance.gameRewardMenuRefs.keyBar, 
                ObjectRefs.instance.gameRewardMenuRefs.ticketBar,
                ObjectRefs.instance.gameRewardMenuRefs.chestBar
            });
            return GameRewardBottomBarTexts;
        }
    }

    #endregion

    #endregion

    #region MENU REFERENCES

    public static ObjectRefs.MainMenuBGRefs MainMenuBGRefs {
        get { return ObjectRefs.instance.mainMenuBGRefs; }
    }
    
    public static ObjectRefs.MainMenuRefs MainMenuRefs {
        get { return ObjectRefs.instance.mainMenuRefs; }
    }

    public static ObjectRefs.TournamentPrizesRefs TournamentPrizesRefs 
    {
        get { return ObjectRefs.instance.tournamentPrizesRefs; }
    }

    public static ObjectRefs.MiniGamesRefs MiniGamesRefs 
    {
        get { return ObjectRefs.instance.miniGamesRefs; }
    }

    public static ObjectRefs.GameScreenRefs GameScreenRefs
    {
        get { return ObjectRefs.instance.gameScreenRefs; }
    }

    public static ObjectRefs.SpecialOfferMenuRefs SpecialOfferMenuRefs
    {
        get { return ObjectRefs.instance.specialOfferMenuRefs; }
    }

    public static ObjectRefs.CheatRefs CheatRefs
    {
        get { return ObjectRefs.instance.cheatRefs; }
    }

    public static ObjectRefs.TutorialRefs TutorialRefs {
        get { return ObjectRefs.instance.tutorialRefs; }
    }

    public static ObjectRefs.TournamentLeaderboardRefs TournamentLeaderboardRefs {
    	get { return ObjectRefs.instance.tournamentLeaderboardRefs; }
    }
    
    /// <summary>
    /// The only list accessor here with a setter; assigning replaces the list stored on ObjectRefs,
    /// so every later read of ShopBtns returns the new list.
    /// </summary>
    public static List<InAppBtn> ShopBtns
    {
        get { return ObjectRefs.instance.shopBtns; }
        set { ObjectRefs.instance.shopBtns = value; }
    }

    /// <summary>
    /// Read-only counterpart of ShopBtns for the special-offer screen; it returns the stored list
    /// itself, so changes made through it are visible to later reads.
    /// </summary>
    public static List<InAppBtn> SpecialOfferBtns
    {
        get { return ObjectRefs.instance.specialOfferBtns; }
    }

    #region EXCEPTION
    public static ObjectRefs.ExceptionRefs ExceptionRefs
    {
        get { return ObjectRefs.instance.exceptionRefs; }
    }
    #endregion

    #region FRIENDS MENU

    public static ObjectRefs.FriendsMenuRefs FriendsMenuRefs
    {
        get { return ObjectRefs.instance.friendsMenuRefs; }
    }

    #endregion

    #region GAME REWARD
    public static ObjectRefs.GameRewardMenuRefs GameRewardMenuRefs {
        get { return ObjectRefs.instance.gameRewardMenuRefs; }
    }

    #endregion

    #region PROFILE MENU

    public static ObjectRefs.ProfileMenuRefs ProfileMenuRefs
    {
        get { return ObjectRefs.instance.profileMenuRefs; }
    }

    #region JIGSAW COMPLETE
    /// <summary>
    /// Reads activeSelf, which reflects only the menu's own flag, so it can return true while a
    /// parent is inactive and the menu is not on screen.
    /// </summary>
    public static bool ShowJigsawCompleteRewards {
        get { return ObjectRefs.instance.jigsawCompleteRefs.jigsawCompleteMenu.activeSelf; }
        set { ObjectRefs.instance.jigsawCompleteRefs.jigsawCompleteMenu.SetActive(value); }
    }
    #endregion

    #region ROOM UNLOCK
    public static ObjectRefs.RoomUnlockMenuRefs RoomUnlockMenuRefs {
        get {
            return ObjectRefs.instance.roomUnlockMenuRefs;
        }
    }
    #endregion
    #endregion

    #region QUIT MENU

    public static ObjectRefs.QuitMenuRefs QuitMenuRefs
    {
        get { return ObjectRefs.instance.quitMenuRefs; }
    }

    #endregion

    #region RESULT MENU

    public static ObjectRefs.TournamentResultRefs TournamentResultRefs
    {
        get { return ObjectRefs.instance.tournamentResultRefs; }
    }

    #endregion

    #region OTHER REFS

    public static ObjectRefs.OtherRefs OtherRefs
    {
        get { return ObjectRefs.instance.otherRefs; }
    }

    #endregion

    #region SHOP MENU

    public static ObjectRefs.ShopMenuRefs ShopMenuRefs
    {
        get { return ObjectRefs.instance.shopMenuRefs; }
    }

    #endregion

    #region SETTINGS MENU

    public static ObjectRefs.SettingsMenuRefs SettingsMenuRefs
    {
        get { return ObjectRefs.instance.settingsMenuRefs; }
    }

    #endregion

    #region CAROUSEL

    public static ObjectRefs.CarouselRefs CarouselRefs {
        get { return ObjectRefs.instance.carouselRefs; }
    }

    /// <summary>
    /// Returns the carousel's themes list itself; SetThemeRules and ShowMainMenu both search this
    /// same list for the theme sitting at the carousel's center slot.
    /// </summary>
    public static List<ThemeData> GetThemeData
    {
        get { return ObjectRefs.instance.carouselRefs.themes; }
    }

    /// <summary>
    /// Write-only property used as a command: the assigned string is matched against element 0 of
    /// each rule list in ThemeRules, and the matched entry's following elements are copied into the
    /// rule labels of the theme currently at the carousel center.
    /// </summary>
    public static string SetThemeRules
    {
        set {
            // The rule lists are filled lazily on first use, with an empty specialList taken as
            // the sign that none of them has been filled yet.
            if (ThemeRules.specialList.Count == 0) {
                ThemeRules.FillList();
            }
            // Finds the ThemeData whose theme object is the one ThemeRotator holds at index
            // MCenter, so the rules always land on the theme the player is looking at.
            int themeIndex = ObjectRefs.instance.carouselRefs.themes.FindIndex(t => t.theme == ThemeRotator.instance.tweenObj[ThemeRotator.instance.MCenter]);
            List<string> rules = new List<string>();
            // Each room type reads from its own list. For any other room value the list stays
            // empty, and the rules[1] read below then has nothing to index.
            switch (Defined._gameroom) {
            case GAMEROOM.NORMAL_ROOM:
                // Normal rooms ignore the assigned value and always use the first normal rule
                // list.
                rules = ThemeRules.normalList[0];
                break;
            case GAMEROOM.SPECIAL_ROOM:
                // Takes the first special list whose key (element 0) equals the value; a matching
                // entry must exist, because ToList()[0] on an empty result throws.
                rules = ThemeRules.specialList.Where(t => t[0] == value).ToList()[0];
                break;
            case GAMEROOM.TOURNAMENT_ROOM:
                rules = ThemeRules.tournamentList.Where(t => t[0] == value).ToList()[0];
                break;
            }
            // Element 0 of the rule list is its key, so elements 1 to 4 fill rule labels 0 to 3.
            // For example, a list of five strings fills four labels and hides the fifth row.
            ThemeData theme = ObjectRefs.instance.carouselRefs.themes[themeIndex];
            theme.rules[0].text = rules[1];
            theme.rules[1].text = rules[2];
            theme.rules[2].text = rules[3];
            theme.rules[3].text = rules[4];
            // A sixth element is an optional fifth rule. Its row is shown by activating the
            // label's parent object, and that parent is hidden when the list has only five
            // entries, so no stale text from a previous theme stays visible.
            if (rules.Count > 5) {
                theme.rules[4].transform.parent.gameObject.SetActive(true);
                theme.rules[4].text = rules[5];
            }
            else {
                theme.rules[4].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    #endregion

    #region NOTICE
    public static ObjectRefs.NoticeRefs NoticeList {
        get { return ObjectRefs.instance.noticeRefs; }
    }

    /// <summary>
    /// The getter reads the notice menu's own active flag, while the setter opens or closes the
    /// ConnectionLost dialog through ScreenHandler, so the two sides work on different objects.
    /// </summary>
    public static bool IsNoticeMenuEnable
    {
        get { return ObjectRefs.instance.noticeRefs.noticemenu.activeSelf; }
        set {
            if (value) {
                // Showing the notice also calls PFXManager.ResetPFX so particle effects are
                // cleared while the connection-lost dialog is up.
                ScreenHandler.instance.OpenDialogOnClick(ObjectRefs.instance.noticeRefs.ConnectionLost);
                PFXManager.instance.ResetPFX();
            }
            else {
                ScreenHandler.instance.CloseBtnOnClick(ObjectRefs.instance.noticeRefs.ConnectionLost);
            }
            // The same flag goes to both SetCamera arguments, unlike ShowTournamentMenu, which
            // always passes false as the second one.
            ScreenHandler.instance.SetCamera(value, value);
            MyDebug.Log("IsNoticeMenuEnable" + value);
        }
    }
    #endregion

    #region GIFTMENU

    public static ObjectRefs.GiftMenuRefs GiftMenuRefs {
        get { return ObjectRefs.instance.giftMenuRefs; }
    }

    #endregion

    #region TOURNAMENT

    public static ObjectRefs.TournamentMenuRefs TournamentMenuRefs {
        get { return ObjectRefs.instance.tournamentMenuRefs; }
    }

    /// <summary>
    /// The round slots in display order; round N is element N-1, and SetTournamentRoundToPlay
    /// addresses rounds 4 and 5 as elements 3 and 4.
    /// </summary>
    public static ObjectRefs.TournamentRound[] TournamentRounds
    {
        get { return ObjectRefs.instance.tournamentMenuRefs.rounds; }
    }

    /// <summary>
    /// The getter uses activeInHierarchy, so it reports false whenever a parent is inactive. The
    /// setter runs RewardAnimator.Reset and restarts room music in both directions before opening
    /// or closing the dialog.
    /// </summary>
    public static bool ShowTournamentMenu
    {
        get { return ObjectRefs.instance.tournamentMenuRefs.tournamentMenu.activeInHierarchy; }
        set
        {
            RewardAnimator.Reset();
            AudioManager.instance.PlayRoomMusic();
            if (value)
            {
                // IsTournamentScreenOpened is set only when opening; closing leaves the flag as it
                // was.
                ObjectRefs.instance.tournamentMenuRefs.IsTournamentScreenOpened = true;
                ScreenHandler.instance.OpenDialogOnClick(ObjectRefs.instance.tournamentMenuRefs.tournamentMenu);
                // Only the three tournament themes set a heading; any other theme keeps whatever
                // heading text was there before.
                if (ScreenHandler.instance.GetTheme() == BingoThemes.Daily_Free)
                {
                    ObjectRefs.instance.tournamentMenuRefs.heading.text = "Free Daily Tournament";
                }
                else if (ScreenHandler.instance.GetTheme() == BingoThemes.Weekly)
                {
                    ObjectRefs.instance.tournamentMenuRefs.heading.text = "Weekly Tournament";
                }
                else if (ScreenHandler.instance.GetTheme() == BingoThemes.Monthly)
                {
                    ObjectRefs.instance.tournamentMenuRefs.heading.text = "Monthly Tournament";
                }
            }
            else
            {
                ScreenHandler.instance.CloseBtnOnClick(ObjectRefs.instance.tournamentMenuRefs.tournamentMenu);
            }
            // The game screen is touched only if it is already active: opening the menu hides it,
            // but closing the menu does not bring back a game screen that was inactive when the
            // menu opened.
            if (ObjectRefs.instance.gameScreenRefs.gameScreen.activeInHierarchy) {
                ObjectRefs.instance.gameScreenRefs.gameScreen.SetActive(!value);
            }
            ScreenHandler.instance.SetCamera(value, false);
        }
    }

    public static int TimeRemaining
    {
        get { return ObjectRefs.instance.tournamentMenuRefs.TimeRemaining; }
        set { ObjectRefs.instance.tournamentMenuRefs.TimeRemaining = value; }
    }

    /// <summary>
    /// Write-only command taking a 1-based round number. Rounds before it are drawn as complete,
    /// the round itself as playable with its collider enabled, and later rounds as locked. For
    /// example, value 2 with five rounds gives round 1 complete, round 2 playable and rounds 3 to 5
    /// locked.
    /// </summary>
    public static int SetTournamentRoundToPlay
    {
        set {
            // Zero or a number past the last round is treated as a finished tournament: every
            // round is drawn complete and none is clickable.
            if (value == 0 || value > TournamentRounds.Length) {
                Debug.LogWarning("Invalid Round Number --- value -- " + value + " || TournamentRounds.Length:: " + TournamentRounds.Length);
                for (int i = 0; i < TournamentRounds.Length; i++) {
                    ObjectRefs.TournamentRound round = TournamentRounds[i];
                    round.title.text = "Round " + (i + 1);
                    round.title.color = new Color(0.4f, 0.09f, 0f);
                    round.baseImage.spriteName = "TS_IMG_round complete base";
                    round.baseImage.GetComponent<BoxCollider>().enabled = false;
                    round.disabledMessage.SetActive(false);
                    round.stars.SetActive(true);
                    round.lbl_Score.enabled = true;
                    round.statusImage.SetActive(true);
                    round.statusImage.GetComponent<UISprite>().spriteName = "TS_IMG_round complete ball";
                }
                // In both branches the retry button follows IsTournamentValid, showing it only
                // when the tournament data reports itself invalid.
                if (!Defined.tournamentRoomData.IsTournamentValid) {
                    MyDebug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<IsTournamentValid>>>>>>>>>>>>>>>>>>>>>>>>> false \n Opening Inapp button");
                    ShowTournamentRetryButton = true;
                }
                else {
                    ShowTournamentRetryButton = false;
                }
            }
            else {
                // Writes one score label per entry in tournamentScores, asking for scores by
                // 1-based round ID; the list can be no longer than TournamentRounds, because each
                // entry indexes a round slot.
                for (int i = 0; i < Defined.tournamentRoomData.tournamentScores.Count; i++) {
                    TournamentRounds[i].lbl_Score.text = "Score : " + Defined.tournamentRoomData.getScoreByRoundID(i + 1).ToString();
                }
                // Copies remaining time, total score and rank into ProfileManager so that other
                // screens reading those values see the current tournament.
                ProfileManager.TournamentRemainingTime = Defined.tournamentRoomData.TimeRemaining;
                ProfileManager.TournamentTotalScore = Defined.tournamentRoomData.totalScore;
                ProfileManager.TournamentRank = Defined.tournamentRoomData.playerRank;

                // value-1 turns the 1-based round number into the array index; this is the only
                // round whose base image keeps its BoxCollider enabled, so it is the one the
                // player can tap.
                ObjectRefs.TournamentRound current = TournamentRounds[value - 1];
                current.title.text = "Round " + value;
                current.title.color = new Color(0.4f, 0.09f, 0f);
                current.baseImage.spriteName = "TS_IMG_round play base";
                current.baseImage.GetComponent<BoxCollider>().enabled = true;
                current.disabledMessage.SetActive(false);
                current.stars.SetActive(false);
                current.lbl_Score.enabled = true;
                current.statusImage.SetActive(true);
                current.statusImage.GetComponent<UISprite>().spriteName = "TS_IMG_round play ball";

                // Rounds before the current one get the complete sprites, stars and score; their
                // colliders stay disabled.
                for (int i = 0; i < value - 1; i++) {
                    ObjectRefs.TournamentRound round = TournamentRounds[i];
                    round.title.text = "Round " + (i + 1);
                    round.title.color = new Color(0.4f, 0.09f, 0f);
                    round.baseImage.spriteName = "TS_IMG_round complete base";
                    round.baseImage.GetComponent<BoxCollider>().enabled = false;
                    round.disabledMessage.SetActive(false);
                    round.stars.SetActive(true);
                    round.lbl_Score.enabled = true;
                    round.statusImage.SetActive(true);
                    round.statusImage.GetComponent<UISprite>().spriteName = "TS_IMG_round complete ball";
                }
                // Rounds after the current one are greyed out, show their disabled message and
                // hide score, stars and status image.
                for (int i = value; i < TournamentRounds.Length; i++) {
                    ObjectRefs.TournamentRound round = TournamentRounds[i];
                    round.title.text = "Round " + (i + 1);
                    round.title.color = new Color(0.2f, 0.2f, 0.2f);
                    round.baseImage.spriteName = "TS_IMG_round locked";
                    round.baseImage.GetComponent<BoxCollider>().enabled = false;
                    round.disabledMessage.SetActive(true);
                    round.stars.SetActive(false);
                    round.lbl_Score.enabled = false;
                    round.statusImage.SetActive(false);
                }
                if (!Defined.tournamentRoomData.IsTournamentValid) {
                    MyDebug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<IsTournamentValid>>>>>>>>>>>>>>>>>>>>>>>>> false \n Opening Inapp button");
                    ShowTournamentRetryButton = true;
                }
                else {
                    ShowTournamentRetryButton = false;
                }
                // Rounds 4 and 5 (elements 3 and 4) are active only for the Monthly theme, so this
                // branch needs at least five round slots.
                bool isMonthly = ScreenHandler.instance.GetTheme() == BingoThemes.Monthly;
                TournamentRounds[3].round.SetActive(isMonthly);
                TournamentRounds[4].round.SetActive(isMonthly);
                // Resets the round scroll view after the round objects were activated or hidden.
                ObjectRefs.instance.tournamentMenuRefs.roundScroll.ResetPosition();
            }
        }
    }

    /// <summary>
    /// The getter reads the retry button's own active flag. The setter shows or hides it and, when
    /// showing it, writes a fixed price text chosen by Defined.roomname.
    /// </summary>
    public static bool ShowTournamentRetryButton
    {
        get { return ObjectRefs.instance.tournamentMenuRefs.RetryButton.activeSelf; }
        set {
            ObjectRefs.instance.tournamentMenuRefs.RetryButton.SetActive(value);
            if (value) {
                string currencySymbol;
                ShopManager.GetCurrencySymbol(out currencySymbol);
                // Only the three tournament room names have a price; any other room name leaves
                // the retry label unchanged.
                switch (Defined.roomname) {
                case "Daily_Free":
                    ObjectRefs.instance.tournamentMenuRefs.lbl_Retry.text = "$0.99";
                    break;
                case "Weekly":
                    ObjectRefs.instance.tournamentMenuRefs.lbl_Retry.text = "$2.99";
                    break;
                case "Monthly":
                    ObjectRefs.instance.tournamentMenuRefs.lbl_Retry.text = "$5.99";
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Write-only. The loading spinner and the leaderboard scroll are mutually exclusive. The
    /// no-leaderboard label is hidden when loading starts but is not shown again when loading ends;
    /// ShowNoLeaderboard handles that.
    /// </summary>
    public static bool ShowLeaderboardLoading
    {
        set {
            TournamentLeaderboardRefs.loading.SetActive(value);
            TournamentLeaderboardRefs.leaderBoardScroll.gameObject.SetActive(!value);
            if (value) {
                TournamentLeaderboardRefs.lbl_noLeaderboard.gameObject.SetActive(!value);
            }
        }
    }

    /// <summary>
    /// Write-only. Shows or hides the empty-state label and sets the spinner to the opposite state.
    /// When shown, the text depends on friendTab's value, so the friends tab gets its own empty
    /// message.
    /// </summary>
    public static bool ShowNoLeaderboard
    {
        set {
            TournamentLeaderboardRefs.lbl_noLeaderboard.gameObject.SetActive(value);
            TournamentLeaderboardRefs.loading.SetActive(!value);
            if (value) {
                if (TournamentLeaderboardRefs.friendTab.value) {
                    TournamentLeaderboardRefs.lbl_noLeaderboard.text = "No Friends Yet";
                }
                else {
                    TournamentLeaderboardRefs.lbl_noLeaderboard.text = "No Leaderboard";
                }
            }
        }
    }

    #endregion

    #endregion

    #endregion

    #region PANEL REFERENCES

    #region GAME SCREEN PANEL

    public static GameObject PowerPlayPanel {
        get { return ObjectRefs.instance.gameScreenRefs.powerPlayPanel; }
    }

    public static GameObject BingoPanel3x3
    {
        get { return ObjectRefs.instance.gameScreenRefs.bingoPanel3x3; }
    }

    /// <summary>
    /// Returns the first effects object when it is active in the hierarchy and the second one
    /// otherwise, so the caller always gets the effects object for whichever of the pair is in use.
    /// </summary>
    public static GameObject GamePlayPfx
    {
        get {
            GameObject pfx;
            if (ObjectRefs.instance.gameScreenRefs.gamePlayPfx[0].activeInHierarchy) {
                pfx = ObjectRefs.instance.gameScreenRefs.gamePlayPfx[0];
            }
            else {
                pfx = ObjectRefs.instance.gameScreenRefs.gamePlayPfx[1];
            }
            return pfx;
        }
    }

    #endregion

    #region PATTERNGRID

    /// <summary>
    /// Always returns three grids: two game-screen pattern grids (elements 0 and 1) and the
    /// buy-cards menu grid. Speed_Bingo uses the 3x3 set and every other theme the 5x5 set.
    /// </summary>
    public static GameObject[] PatternGrid
    {
        get {
            GameObject[] g;
            if(ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo) {
                g = new[] { 
                    ObjectRefs.instance.gameScreenRefs.patternGrid3x3[0], 
                    ObjectRefs.instance.gameScreenRefs.patternGrid3x3[1], 
                    ObjectRefs.instance.buyCardsMenuRefs.patternGrid3x3
                };
            }
            else {
                g = new[] { 
                    ObjectRefs.instance.gameScreenRefs.patternGrid5x5[0],
                    ObjectRefs.instance.gameScreenRefs.patternGrid5x5[1],
                    ObjectRefs.instance.buyCardsMenuRefs.patternGrid5x5
                };
            }
            return g;
        }
    }
    #endregion

    #region MAIN MENU SELECTION BTNS
    /// <summary>
    /// Returns the room selection button array itself; ShowMainMenu registers these buttons with
    /// ResetObjs.
    /// </summary>
    public static GameObject[] GetRoomBtns
    {
        get { return ObjectRefs.instance.mainMenuRefs.roomSelectionBtns; }
    }
    #endregion

    #region GRID
    public static GameObject TicketGrid3x3
    {
        get { return ObjectRefs.instance.gameScreenRefs.bingoGrid3x3; }
    }

    public static GameObject ChartGrid5x15
    {
        get { return ObjectRefs.instance.gameScreenRefs.chartGrid_5x15; }
    }

    #region BUY CARD MENU
    /// <summary>
    /// ToList builds a new list from the background texture array on every read, so searching it
    /// repeatedly, as ShowBuyCardsMenu and JigsawRewardID do, allocates each time, and edits to the
    /// result never reach the array.
    /// </summary>
    public static List<Texture2D> BackGroundTex
    {
        get { return ObjectRefs.instance.otherRefs.backGroundTex.ToList<Texture2D>(); }
    }

    public static GameObject ChartGrid3x10
    {
        get { return ObjectRefs.instance.gameScreenRefs.chartGrid_3x10; }
    }
    #endregion

    public static GameObject NumberGrid
    {
        get { return ObjectRefs.instance.gameScreenRefs.numberGrid; }
    }
    
    public static GameObject NumberDisplayPanel
    {
        get { return ObjectRefs.instance.gameScreenRefs.numberDisplayPanel; }
    }

    public static GameObject ChartCell
    {
        get { return ObjectRefs.instance.gameScreenRefs.chartCell; }
    }
    
    public static GameObject ThemeParent
    {
        get { return ObjectRefs.instance.carouselRefs.themesParent; }
    }

    public static GameObject TicketGrid5x5
    {
        get { return ObjectRefs.instance.gameScreenRefs.bingoGrid5x5; }
    }

    public static GameObject[] CellGrid3x3
    {
        get { return ObjectRefs.instance.gameScreenRefs.cellGrid3x3; }
    }

    public static GameObject[] CellGrid5x5
    {
        get { return ObjectRefs.instance.gameScreenRefs.cellGrid5x5; }
    }
    #endregion

    #region POWERPLAY BAR

    /// <summary>
    /// A new five-element array on every read, always in this order. Element 0, the button base, is
    /// the sprite FreezePowerplay inspects to decide the bar's current state.
    /// </summary>
    public static UISprite[] PowerPlayBarUI
    {
        get {
            return new []{
                ObjectRefs.instance.gameScreenRefs.pwBtnBase,
                ObjectRefs.instance.gameScreenRefs.pwIcon,
                ObjectRefs.instance.gameScreenRefs.pwIconBase,
                ObjectRefs.instance.gameScreenRefs.pwPowerupBarFilled,
                ObjectRefs.instance.gameScreenRefs.pwPowerupBarUnfilled
            };
        }
    }

    /// <summary>
    /// The buy prompt and the power-up bar are mutually exclusive, and the power-play panel's
    /// collider is disabled while the buy prompt is shown so taps go to the prompt.
    /// </summary>
    public static bool SetBuyPowerUps
    {
        get { return ObjectRefs.instance.gameScreenRefs.BuyPowerUpsObj.activeSelf; }
        set { 
            ObjectRefs.instance.gameScreenRefs.BuyPowerUpsObj.SetActive(value);
            ObjectRefs.instance.gameScreenRefs.PowerUpBar.gameObject.SetActive(!value);
            ObjectRefs.instance.gameScreenRefs.powerPlayPanel.GetComponent<BoxCollider>().enabled = !value;
        }
    }

    /// <summary>
    /// Frozen state lives only in sprite names: a frozen bar has "_Disabled" appended to each of
    /// its five sprites, and the getter checks that suffix on element 0.
    /// </summary>
    public static bool FreezePowerplay
    {
        get {
            string spriteName = PowerPlayBarUI[0].spriteName;
            // Keeps the last nine characters (the length of "_Disabled"), or the whole name if it
            // is shorter, so short names do not make Substring throw. For example,
            // "pw_base_Disabled" yields "_Disabled" and reads as frozen.
            spriteName = spriteName.Substring(spriteName.Length - Mathf.Min(9, spriteName.Length));
            return spriteName == "_Disabled";
        }
        set {
            // In the Pure_Bingo room, requests to unfreeze are ignored, so the bar stays frozen
            // there once frozen.
            if (!value && Defined.roomname == "Pure_Bingo") {
                return;
            }
            string spriteName = null;
            // The suffix is removed or appended only when the state actually changes, so repeated
            // calls with the same value never strip too much or append "_Disabled" twice.
            if (FreezePowerplay && !value) {
                foreach (UISprite sprite in PowerPlayBarUI) {
                    spriteName = sprite.spriteName;
                    // Removes exactly the nine suffix characters from each sprite and re-enables
                    // the panel collider, restoring the original sprite names.
                    spriteName = spriteName.Remove(spriteName.Length - 9, 9);
                    sprite.spriteName = spriteName;
                }
                GameScreenRefs.powerPlayPanel.GetComponent<BoxCollider>().enabled = true;
            }
            else if (!FreezePowerplay && value) {
                foreach (UISprite sprite in PowerPlayBarUI) {
                    spriteName = sprite.spriteName;
                    spriteName += "_Disabled";
                    sprite.spriteName = spriteName;
                }
                GameScreenRefs.powerPlayPanel.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    #endregion

    #region TICKET PLATE
    /// <summary>
    /// The ticket base sprites; SetTicketBaseWithOutBtn keeps its state in the names of these
    /// sprites.
    /// </summary>
    public static UISprite[] TicketBase
    {
        get { return ObjectRefs.instance.gameScreenRefs.ticketBase; }
    }

    /// <summary>
    /// Same suffix technique as FreezePowerplay, using "_NoBtn" (six characters). The getter checks
    /// only element 0, and the setter changes names only when the state really changes.
    /// </summary>
    public static bool SetTicketBaseWithOutBtn
    {
        get {
            string spriteName = TicketBase[0].spriteName;
            // For example, "ticket_NoBtn" keeps its last six characters "_NoBtn" and reads as
            // true; a name shorter than six characters is compared whole.
            spriteName = spriteName.Substring(spriteName.Length - Mathf.Min(6, spriteName.Length));
            return spriteName == "_NoBtn";
        }
        set {
            string spriteName = null;
            // Going back to the buttoned look strips the six-character suffix from every base
            // sprite and shows each bingo button again.
            if (SetTicketBaseWithOutBtn && !value) {
                foreach (UISprite sprite in TicketBase) {
                    spriteName = sprite.spriteName;
                    spriteName = spriteName.Remove(spriteName.Length - 6, 6);
                    sprite.spriteName = spriteName;
                }
                foreach (GameObject btn in BingoBtns) {
                    btn.SetActive(true);
                }
            }
            else if (!SetTicketBaseWithOutBtn && value) {
                foreach (UISprite sprite in TicketBase) {
                    spriteName = sprite.spriteName;
                    spriteName += "_NoBtn";
                    sprite.spriteName = spriteName;
                }
                foreach (GameObject btn in BingoBtns) {
                    btn.SetActive(false);
                }
            }
        }
    }
    #endregion

    #region BINGO INFO BTN
    public static GameObject[] BingoBtns
    {
        get {
            return ObjectRefs.instance.gameScreenRefs.bingoBtns;
        }
    }
    #endregion

    #region GAME REWARD MENU REFS
    public static GameObject RewardCollectBtn {
        get { return ObjectRefs.instance.gameRewardMenuRefs.collectBtn; }
    }
    #endregion

    #region SCROLL BTN
    public static GameObject ScrollBtn {
        get { return ObjectRefs.instance.gameScreenRefs.scrollBtn; }
    }

    /// <summary>
    /// Toggles only the scroll button's own active flag; the getter reads activeSelf, so it can be
    /// true while a parent is hidden.
    /// </summary>
    public static bool ShowScrollBtn {
        get { return ObjectRefs.instance.gameScreenRefs.scrollBtn.activeSelf; }
        set { ObjectRefs.instance.gameScreenRefs.scrollBtn.SetActive(value); }
    }
    #endregion

    #endregion

    #region PARENT REFERENCES

    /// <summary>
    /// Returns the transform of the effects container, not the GameObject, so callers can parent
    /// new effects to it directly.
    /// </summary>
    public static Transform pfxContainer {
        get { return ObjectRefs.instance.otherRefs.pfxContainer.transform; }
    }

    public static GameLogic gameLogic {
        get { return ObjectRefs.instance.otherRefs.gameLogic; }
    }


    public static bool ShowShopMenu
    {
        get { return ObjectRefs.instance.shopMenuRefs.shopMenu.activeSelf; }
        set {
            ObjectRefs.instance.shopMenuRefs.shopMenu.SetActive(value);
        }
    }

    public static GameObject ShopMenu {
        get { return ObjectRefs.instance.shopMenuRefs.shopMenu; }
    }

    public static GameObject LoadingIndicator
    {
        get { return ObjectRefs.instance.loadingScreenRefs.loadingIndicator; }
    }

    /// <summary>
    /// The jigsaw reward pieces in slot order; JigsawRewardID uses a piece's position in this list
    /// as the reward ID.
    /// </summary>
    public static List<UITexture> JigsawRewardPieces
    {
        get { return ObjectRefs.instance.gameRewardMenuRefs.jigsawRewardPieces; }
    }

    public static UITexture[] RewardPuzzleTexArr
    {
        get { return ObjectRefs.instance.gameRewardMenuRefs.texList; }
    }

    public static GameObject ProfileLeftArrow
    {
        get { return ObjectRefs.instance.profileMenuRefs.LeftArrow; }
    }

    public static GameObject ProfileRightArrow
    {
        get { return ObjectRefs.instance.profileMenuRefs.RightArrow; }
    }

    public static GameObject GameRewardMenu {
        get { return ObjectRefs.instance.gameRewardMenuRefs.gameRewardMenu; }
    }

    public static UISlider LevelUpSlider {
        get { return ObjectRefs.instance.gameRewardMenuRefs.levelUpSlider;}
    }

    #endregion

    #region OTHER REFERENCES

    public static GameObject BingoPanel5x5
    {
        get { return ObjectRefs.instance.gameScreenRefs.bingoPanel5x5; }
    }

    public static UITexture PinnedImage
    {
        get { return ObjectRefs.instance.buyCardsMenuRefs.image; }
    }

    #endregion

    #region TOGGLE

    #region GAME SCREEN
    public static bool ShowBingoPanel5x5
    {
        get { return ObjectRefs.instance.gameScreenRefs.bingoPanel5x5.activeSelf; }
        set { ObjectRefs.instance.gameScreenRefs.bingoPanel5x5.SetActive(value); }
    }

    public static bool ShowBingoPanel3x3
    {
        get { return ObjectRefs.instance.gameScreenRefs.bingoPanel3x3.activeSelf; }
        set { ObjectRefs.instance.gameScreenRefs.bingoPanel3x3.SetActive(value); }
    }

    public static bool ShowChartGridl5x15
    {
        get { return ObjectRefs.instance.gameScreenRefs.chartGrid_5x15.activeSelf; }
        set { ObjectRefs.instance.gameScreenRefs.chartGrid_5x15.SetActive(value); }
    }

    /// <summary>
    /// The 3x10 and 5x15 chart grids are kept mutually exclusive: showing one hides the other.
    /// ShowGameMenu sets this by theme.
    /// </summary>
    public static bool ShowChartGridl3x10
    {
        get { return ObjectRefs.instance.gameScreenRefs.chartGrid_3x10.activeSelf; }
        set {
            ObjectRefs.instance.gameScreenRefs.chartGrid_3x10.SetActive(value);
            ObjectRefs.instance.gameScreenRefs.chartGrid_5x15.SetActive(!value);
        }
    }

    /// <summary>
    /// The getter uses activeInHierarchy while the setter sets only the object's own flag, so
    /// reading right after setting true can still return false under an inactive parent.
    /// </summary>
    public static bool ShowLeaderboardInMobile
    {
        get { return ObjectRefs.instance.gameScreenRefs.leaderBoardInMobile.activeInHierarchy; }
        set { ObjectRefs.instance.gameScreenRefs.leaderBoardInMobile.SetActive(value); }
    }

    /// <summary>
    /// Both arrays are indexed by the device type cast to int, so each device has its own pair. The
    /// time-left and bingo-left displays are mutually exclusive.
    /// </summary>
    public static bool ShowTimeInInventory
    {
        get { return ObjectRefs.instance.gameScreenRefs.timeLeft[(int)ScreenHandler.instance._deviceType].activeSelf; }
        set {
            ObjectRefs.instance.gameScreenRefs.timeLeft[(int)ScreenHandler.instance._deviceType].SetActive(value);
            ObjectRefs.instance.gameScreenRefs.bingoLeft[(int)ScreenHandler.instance._deviceType].SetActive(!value);
        }
    }
    #endregion

    #region MAIN MENU
    /// <summary>
    /// The getter casts the main menu picture's mainTexture to Texture2D. The setter writes the
    /// same texture to the main menu, tournament menu and tournament leaderboard pictures so all
    /// three stay in sync.
    /// </summary>
    public static Texture2D ProfileTexture
    {
        get { return (Texture2D)ObjectRefs.instance.mainMenuRefs.profilePicture.mainTexture; }
        set {
            ObjectRefs.instance.mainMenuRefs.profilePicture.mainTexture = value;
            ObjectRefs.instance.tournamentMenuRefs.profilePicture.mainTexture = value;
            ObjectRefs.instance.tournamentLeaderboardRefs.profilePicture.mainTexture = value;

        }
    }
    #endregion

    #region CHAT
    public static bool ShowChatPanel {
        get { return ObjectRefs.instance.gameScreenRefs.chatPanel.activeSelf; }
        set { ObjectRefs.instance.gameScreenRefs.chatPanel.SetActive(value); }
    }
    #endregion

    #region GAME REWARD
    /// <summary>
    /// The getter reads the reward menu's active flag. The setter works only for true: it shows the
    /// bottom bar and reward panel, hides the reward sub-objects and the rooms menu, and resets
    /// in-game counters and reward animation state.
    /// </summary>
    public static bool ShowGameRewardMenu {
        get { return ObjectRefs.instance.gameRewardMenuRefs.gameRewardMenu.activeSelf; }
        set {
            // Assigning false does nothing at all; nothing is hidden and no counters are touched.
            if(!value) return;
            ObjectRefs.instance.gameRewardMenuRefs.bottomBar.SetActive(value);
            ObjectRefs.instance.gameRewardMenuRefs.RewardPanel.SetActive(value);
            ObjectRefs.instance.gameRewardMenuRefs.bingoCard.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.mysteryBtns.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.coinReward.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.ticketReward.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.powerplayReward.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.jigsawReward.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.jigsawBar.SetActive(!value);
            
            ObjectRefs.instance.gameRewardMenuRefs.chestClosed.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.chestOpen.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.chest_Go.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.roomsMenu.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.lbl_mysteryBox.gameObject.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.moreKeys.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.jigsaw.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.powerPlayBar.SetActive(!value);
            ObjectRefs.instance.gameScreenRefs.pwActive.SetActive(!value);
            // Puts ObjAnimator into Reward mode before the reward bars and counters below are set.
            ObjAnimator.animType = AnimType.Reward;
            if(ObjAnimator.animType != AnimType.Reward) {
                ObjectRefs.instance.gameRewardMenuRefs.collectBtn.SetActive(value);
                ObjectRefs.instance.gameRewardMenuRefs.coinBar.SetActive(value);
                ObjectRefs.instance.gameRewardMenuRefs.keyBar.SetActive(value);
                ObjectRefs.instance.gameRewardMenuRefs.ticketBar.SetActive(value);
                ObjectRefs.instance.gameRewardMenuRefs.chestBar.SetActive(value);
                ObjectRefs.instance.gameRewardMenuRefs.xpBar.SetActive(value);
            }
            else {
                // This block hides the collect button and the five bars, zeroes the six per-game
                // reward counters in ProfileManager, and clears queued reward routines so the
                // reward animation starts again from its Start state.
                ObjectRefs.instance.gameRewardMenuRefs.collectBtn.SetActive(!value);
                ObjectRefs.instance.gameRewardMenuRefs.coinBar.SetActive(!value);
                ObjectRefs.instance.gameRewardMenuRefs.keyBar.SetActive(!value);
                ObjectRefs.instance.gameRewardMenuRefs.ticketBar.SetActive(!value);
                ObjectRefs.instance.gameRewardMenuRefs.chestBar.SetActive(!value);
                ObjectRefs.instance.gameRewardMenuRefs.xpBar.SetActive(!value);
                ProfileManager.XpInGame = 0;
                ProfileManager.CoinInGame = 0;
                ProfileManager.KeysInGame = 0;
                ProfileManager.TicketInGame = 0;
                ProfileManager.ChestsInGame = 0;
                ProfileManager.PowerUpsInGame = 0;
                RewardAnimator.instance.routinesToStart.Clear();
                RewardAnimator.instance.animState = RewardAnimator.RewardAnimState.Start;
            }
            // StopCoroutine with a string stops only coroutines that were started with that same
            // string name.
            ScreenHandler.instance.StopCoroutine("ResetSlider");
            // The tutorial power-up slider is set back to zero and particle effects are reset, so
            // nothing from the last round stays visible on the reward screen.
            TutorialManager.instance.pwSlider.value = 0;
            PFXManager.instance.ResetPFX();
           
            // AddMissingComponent adds a UIPanel to the title bar only if it has none, then puts
            // it at depth 13 so it draws in a fixed layer over the reward menu.
            MainMenuRefs.titleBar.AddMissingComponent<UIPanel>().depth = 13;
        }
    }
    #endregion

    #region RANKS
    /// <summary>
    /// Rank count is stored as which rank card is active: the getter returns the index of the first
    /// card whose parent is active, or the card count if none is.
    /// </summary>
    public static int RankCountInGame
    {
        get {
            int rank = 0;
            foreach (RankCard obj in ObjectRefs.instance.gameRewardMenuRefs.rankCards) {
                if (obj.parent.activeSelf) {
                    break;
                }
                rank++;
            }
            return rank;
        }
        set {
            // Clamped to the last card index; for example, with four rank cards, a value of 6
            // activates card 3.
            int rank = Mathf.Min(value, GameRewardMenuRefs.rankCards.Count-1);
            int x = 0;
            foreach(RankCard obj in ObjectRefs.instance.gameRewardMenuRefs.rankCards) {
                // Exactly one rank card and its matching bingoCardLight entry end up active; the
                // two lists are walked with the same index, so bingoCardLight needs at least as
                // many entries as rankCards.
                if(x == rank) {
                    ObjectRefs.instance.gameRewardMenuRefs.bingoCardLight[x].gameObject.SetActive(true);
                    obj.parent.SetActive(true);
                }
                else {
                    ObjectRefs.instance.gameRewardMenuRefs.bingoCardLight[x].gameObject.SetActive(false);
                    obj.parent.SetActive(false);
                }
                x++;
            }
            // When the reward animation is still at Start, changing the rank also triggers
            // RewardAnimator.ShowGameOver.
            if(RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.Start) {
                RewardAnimator.instance.ShowGameOver();
            }
        }
    }

    /// <summary>
    /// Write-only. Takes the player's card ranks, picks the rank card with that many slots, and
    /// fills each slot's sprite and ordinal label. The slot count always matches the card
    /// RankCountInGame activates.
    /// </summary>
    public static List<int> SetCardRank
    {
        set {
            // Assigned before trimming, so RankCountInGame clamps it. Any ShowGameOver it triggers
            // runs before the labels below are written.
            RankCountInGame = value.Count;
            int maxRank = ObjectRefs.instance.gameRewardMenuRefs.rankCards.Count;
            // When there are more ranks than slots, the first maxRank-1 are kept and sorted
            // ascending, and isMultipleBingos is set. For example, with four rank cards, [5,2,7,1]
            // becomes [2,5,7] and fills card 3. An untrimmed list keeps the order it was given.
            if(value.Count > maxRank-1) {
                value = value.Take(maxRank-1).OrderBy(t => t).ToList();
                ScreenHandler.instance.isMultipleBingos = true;
            }
            else {
                ScreenHandler.instance.isMultipleBingos = false;
            }
            // Equal to the slot count of the chosen card, which is also the clamped index
            // RankCountInGame just activated. An empty list selects card 0 and writes no slots.
            int arrIndex = value.Count;
            for(int i = 0; i < value.Count; i++) {
                if(i == maxRank-1){
                    break;
                }
                // Ranks 1 to 3 get the special card sprite and any higher rank the regular one.
                if(value[i] <= 3) {
                    ObjectRefs.instance.gameRewardMenuRefs.rankCards[arrIndex].cards[i].spriteName = "Reawrds_BingoCardSpecial_img";
                }
                else {
                    ObjectRefs.instance.gameRewardMenuRefs.rankCards[arrIndex].cards[i].spriteName = "Reawrds_BingoCardRegular_img";
                }
                // For example, rank 2 shows "2nd" and rank 11 shows "11th".
                ObjectRefs.instance.gameRewardMenuRefs.rankCards[arrIndex].ranks[i].text = value[i].ToString() + ordinal(value[i]);
            }
        }
    }

    /// <summary>
    /// Returns the English ordinal suffix from the last two digits. For example, 1 gives "st", 22
    /// gives "nd", 13 gives "th" and 111 gives "th", because its tens digit is 1.
    /// </summary>
    public static string ordinal(int num)
    {
        int lastDigit = num % 10;
        // num/10 is already integer division, so the tens digit of 113 is 11 % 10 = 1.
        int tensDigit = Mathf.FloorToInt(num / 10) % 10;
        // Tens digit 1 covers 11, 12 and 13, which take "th" despite ending in 1, 2 or 3.
        if (tensDigit == 1) {
            return "th";
        }
        switch (lastDigit) {
        case 1:
            return "st";
        case 2:
            return "nd";
        case 3:
            return "rd";
        default:
            return "th";
        }
    }
    #endregion
    
    #region LEADERBOARD
    /// <summary>
    /// Write-only count of in-game leaderboard rows. Zero hides all pooled rows and resets the
    /// count. A positive value activates or creates rows up to that count, repositions the grid,
    /// and for long lists scrolls to the row just before the last one handled.
    /// </summary>
    public static int SetLeaderBoardTabsInGame
    {
        set {
            GameObject gameObject = null;
            if (value == 0) {
                // The pool is seeded lazily with the three fixed top-three tabs for the current
                // device (phone or tablet), so those tabs are always the first pool entries.
                if (DynamicObjs.leaderBoardTabsInGame.Count == 0) {
                    if(ScreenHandler.instance._deviceType == DeviceType.Phone) {
                        DynamicObjs.leaderBoardTabsInGame.AddRange(ObjectRefs.instance.gameScreenRefs.leaderBoardTabTop3InMobile);
                    }
                    else {
                        DynamicObjs.leaderBoardTabsInGame.AddRange(ObjectRefs.instance.gameScreenRefs.leaderBoardTabTop3);
                    }
                }
                foreach (LeaderBoardTabInGame tab in DynamicObjs.leaderBoardTabsInGame) {
                    tab.tab.SetActive(false);
                }
                // Only the zero case resets leaderBoardTabsCount; other values leave it unchanged.
                DynamicObjs.leaderBoardTabsCount = 0;
            }
            else {
                // With enough pooled rows, the first value rows are activated and the last one is
                // remembered for scrolling. Rows beyond value are not hidden here.
                if (value <= DynamicObjs.leaderBoardTabsInGame.Count) {
                    for (int i = 0; i < value; i++) {
                        if(i < DynamicObjs.leaderBoardTabsInGame.Count) {
                            DynamicObjs.leaderBoardTabsInGame[i].tab.SetActive(true);
                            gameObject = DynamicObjs.leaderBoardTabsInGame[i].tab;
                        }
                        else {
                            break;
                        }
                    }
                }
                else {
                    // Rows from the current pool size up to value-1 are added. For example, value
                    // 7 with six pooled rows instantiates one row named "user6".
                    for (int i = DynamicObjs.leaderBoardTabsInGame.Count; i < value; i++) {
                        // Counts up to three switch the fixed top-three tabs on directly without
                        // adding them to the pool.
                        if(value <= 3) {
                            if(ScreenHandler.instance._deviceType == DeviceType.Phone) {
                                ObjectRefs.instance.gameScreenRefs.leaderBoardTabTop3InMobile[i].tab.SetActive(true);
                            }
                            else {
                                ObjectRefs.instance.gameScreenRefs.leaderBoardTabTop3[i].tab.SetActive(true);
                            }
                        }
                        else {
                            // The prefab and parent grid are both chosen by device index. Each new
                            // row is named "user" plus its index, given unit scale, and wrapped
                            // with its Image, lbl_name and lbl_rank children, which the prefab
                            // must have under those exact names.
                            gameObject = (GameObject)GameObject.Instantiate(ObjectRefs.instance.gameScreenRefs.leaderBoardTabInGame[(int)ScreenHandler.instance._deviceType]);
                            gameObject.name = "user" + i;
                            gameObject.transform.parent = ObjectRefs.instance.gameScreenRefs.userGrid[(int)ScreenHandler.instance._deviceType].transform;
                            gameObject.transform.localScale = Vector3.one;
                            DynamicObjs.leaderBoardTabsInGame.Add(new LeaderBoardTabInGame()
                            {
                                tab = gameObject,
                                Image = gameObject.transform.Find("Image").GetComponent<UITexture>(),
                                lbl_name = gameObject.transform.Find("lbl_name").GetComponent<UILabel>(),
                                lbl_rank = gameObject.transform.Find("lbl_rank").GetComponent<UILabel>()
                            });
                        }
                    }
                }
                // repositionNow asks the grid to lay out its children on its next update, so the
                // new rows are placed once they are all parented.
                ObjectRefs.instance.gameScreenRefs.userGrid[(int)ScreenHandler.instance._deviceType].repositionNow = true;
                // Scrolling happens only for more than five rows and only when a row was
                // remembered above.
                if(gameObject != null && value > 5) {
                    // Parses the digits after the four-character "user" prefix, so the remembered
                    // row must be named "user" plus a number. The target is the row before it: for
                    // "user6" the scroll goes to "user5".
                    int id = int.Parse(gameObject.name.Substring(4));
                    GameObject target = ObjectRefs.instance.gameScreenRefs.userGrid[(int)ScreenHandler.instance._deviceType].transform.Find("user" + (id - 1)).gameObject;
                    ScreenHandler.instance.StartMyCoroutine(ScreenHandler.instance.WaitAndScrollLeaderBoard(target));
                }
            }
        }
    }
    #endregion
    
    #region CHAT

    /// <summary>
    /// Write-only chat message count, using the same pooling scheme as the leaderboard rows but
    /// with a "msg" prefix, an immediate grid Reposition, and a scroll to the last message handled.
    /// </summary>
    public static int SetChatMessage
    {
        set {
            GameObject gameObject = null;
            // Zero hides every pooled message and resets chatMsgCount; the pooled objects are kept
            // for reuse.
            if (value == 0) {
                foreach (ChatMessage tab in DynamicObjs.chatMessages) {
                    tab.parent.SetActive(false);
                }
                DynamicObjs.chatMsgCount = 0;
            }
            else {
                if (value <= DynamicObjs.chatMessages.Count) {
                    for (int i = 0; i < value; i++) {
                        if(i < DynamicObjs.chatMessages.Count) {
                            DynamicObjs.chatMessages[i].parent.SetActive(true);
                            gameObject = DynamicObjs.chatMessages[i].parent; 
                        }
                        else {
                            break;
                        }
                    }
                }
                else {
                    // New messages are instantiated from the chatMsg prefab as "msg" plus index
                    // under msgGrid, and each needs lbl_Sender and lbl_Message children.
                    for (int i = DynamicObjs.chatMessages.Count; i < value; i++) {
                        gameObject = (GameObject)GameObject.Instantiate(ObjectRefs.instance.gameScreenRefs.chatMsg);
                        gameObject.name = "msg" + i;
                        gameObject.transform.parent = ObjectRefs.instance.gameScreenRefs.msgGrid.transform;
                        gameObject.transform.localScale = Vector3.one;
                        DynamicObjs.chatMessages.Add(new ChatMessage()
                        {
                            parent = gameObject,
                            lbl_sender = gameObject.transform.Find("lbl_Sender").GetComponent<UILabel>(),
                            lbl_message = gameObject.transform.Find("lbl_Message").GetComponent<UILabel>()
                        });
                    }
                }
                // Reposition lays the grid out straight away, unlike repositionNow, so the target
                // found below already has its final place when the scroll coroutine starts.
                ObjectRefs.instance.gameScreenRefs.msgGrid.Reposition();
                
                if(gameObject != null) {
                    // Strips the three-character "msg" prefix; the lookup then finds the same
                    // message by name, so the view scrolls to the last message handled rather than
                    // the one before it.
                    int id = int.Parse(gameObject.name.Substring(3));
                    GameObject target = ObjectRefs.instance.gameScreenRefs.msgGrid.transform.Find("msg" + id).gameObject;
                    ScreenHandler.instance.StartMyCoroutine(ScreenHandler.instance.WaitAndScrollChat(target));
                }
            }
        }
    }
    #endregion
    #endregion

    #region ACHIEVEMENT

    /// <summary>
    /// Write-only. Rebuilds the achievement list from scratch: existing tabs are destroyed, one tab
    /// is instantiated per data entry, and completed and uncollected counts are tallied into
    /// ProfileManager.
    /// </summary>
    public static List<TordeRex.AchievementManager.AchievementData> SetAchievementInfo
    {
        set {
            GameObject gameObject = null;
            // The pool is cleared before anything is built, so DynamicObjs.achievements index j
            // always matches the j-th data entry below.
            DynamicObjs.achievements.Clear();
            // Destroy takes effect at the end of the frame, so children remain in place while this
            // loop runs and GetChild(i) walks them with stable indices.
            int childCount = ObjectRefs.instance.achievementMenuRefs.achievementGrid.transform.childCount;
            if (childCount > 0) {
                for (int i = 0; i < childCount; i++) {
                    GameObject.Destroy(ObjectRefs.instance.achievementMenuRefs.achievementGrid.transform.GetChild(i).gameObject);
                }
            }
            // j indexes the new tabs, k counts completed achievements, and l counts those
            // completed but not yet collected.
            int j = 0; int k=0; int l=0;
            foreach(TordeRex.AchievementManager.AchievementData data in value) {
                
                gameObject = (GameObject)GameObject.Instantiate(ObjectRefs.instance.achievementMenuRefs.achievementTab);
                gameObject.name = "achievement" + j;
                gameObject.transform.parent = ObjectRefs.instance.achievementMenuRefs.achievementGrid.transform;
                gameObject.transform.localScale = Vector3.one;
                string parentName = data.IsAchievementCompleted ? "Completed" : "InProgress";
                // Wraps each tab's parts, found by fixed child paths under "Completed" and
                // "InProgress", so the prefab must keep those names and nesting.
                DynamicObjs.achievements.Add(new AchievementTab()
                {
                    tab = gameObject,
                    Image1 = gameObject.transform.Find("Completed").Find("Image").Find("Sprite").GetComponent<UISprite>(),
                    Image2 = gameObject.transform.Find("InProgress").Find("Image").Find("Sprite").GetComponent<UISprite>(),
                    lbl_name = gameObject.transform.Find("lbl_Achievement").GetComponent<UILabel>(),
                    lbl_desc = gameObject.transform.Find("lbl_Requirement").GetComponent<UILabel>(),
                    lbl_coins = gameObject.transform.Find("InProgress").Find("Coins").Find("lbl_Coins").GetComponent<UILabel>(),
                    lbl_progress = gameObject.transform.Find("InProgress").Find("Slider").Find("lbl_progress").GetComponent<UILabel>(),
                    completedTab = gameObject.transform.Find("Completed").gameObject,
                    inProgressTab = gameObject.transform.Find("InProgress").gameObject,
                    collectBtn = gameObject.transform.Find("InProgress").Find("CollectBtn").gameObject,
                    slider = gameObject.transform.Find("InProgress").Find("Slider").GetComponent<UISlider>(),
                });
                UISprite sprite = DynamicObjs.achievements[j].Image1;
                // AchieveID is 1-based: ID 1 reads element 0 of the sprite-name array and of the
                // max-count array below. The same sprite goes on both the completed and
                // in-progress images.
                string spriteName = TordeRex.AchievementManager.AchievementSpriteNameArray[data.AchieveID - 1];
                DynamicObjs.achievements[j].Image2.spriteName = spriteName;
                sprite.spriteName = spriteName;
                DynamicObjs.achievements[j].lbl_name.text = data.AchievementName;
                DynamicObjs.achievements[j].lbl_desc.text = data.AchievementDescription;
                if (data.IsAchievementCompleted) {
                    k++;
                    // Completed and collected shows only the completed tab, with no collect
                    // button.
                    if (data.IsAchievementCollected) {
                        DynamicObjs.achievements[j].inProgressTab.SetActive(false);
                        DynamicObjs.achievements[j].completedTab.SetActive(true);
                        DynamicObjs.achievements[j].collectBtn.SetActive(false);
                    }
                    else {
                        // Completed but not collected stays on the in-progress tab with the slider
                        // hidden and the collect button and coin reward shown; l counts these for
                        // UnCollectedAchievements.
                        l++;
                        DynamicObjs.achievements[j].inProgressTab.SetActive(true);
                        DynamicObjs.achievements[j].completedTab.SetActive(false);
                        DynamicObjs.achievements[j].slider.gameObject.SetActive(false);
                        DynamicObjs.achievements[j].collectBtn.SetActive(true);
                        DynamicObjs.achievements[j].lbl_coins.text = data.AchievementReward + "";
                    }
                }
                else {
                    // Not yet completed shows progress: for example, 3 done of a maximum of 10
                    // reads "3/10" and sets the slider to 0.3. The float casts keep integer
                    // division from giving 0.
                    DynamicObjs.achievements[j].inProgressTab.SetActive(true);
                    DynamicObjs.achievements[j].completedTab.SetActive(false);
                    DynamicObjs.achievements[j].collectBtn.SetActive(false);
                    DynamicObjs.achievements[j].lbl_coins.text = data.AchievementReward + "";
                    DynamicObjs.achievements[j].lbl_progress.text = data.AchiementCompletedCount + "/" + TordeRex.AchievementManager.AchiementMaxCountArray[data.AchieveID - 1];
                    DynamicObjs.achievements[j].slider.value = (float)data.AchiementCompletedCount / (float)TordeRex.AchievementManager.AchiementMaxCountArray[data.AchieveID - 1];
                }
                j++;
            }
            ProfileManager.TotalAchievementsCompleted = k;
            ProfileManager.UnCollectedAchievements = l;
            // Flags the grid to lay out its children on its next update.
            ObjectRefs.instance.achievementMenuRefs.achievementGrid.repositionNow = true;
        }
    }
    #endregion

    #region FRIENDS
    /// <summary>
    /// Write-only friend row count. Zero shows the loading spinner, hides the list and the
    /// no-friends message, and hides every pooled row. A positive count hides the spinner, shows
    /// the list, and activates or creates rows.
    /// </summary>
    public static int SetFriendsTabInGame
    {
        set {
            GameObject gameObject = null;
            if (value == 0) {
                ObjectRefs.instance.friendsMenuRefs.loading.SetActive(true);
                ObjectRefs.instance.friendsMenuRefs.friendsList.SetActive(false);
                ObjectRefs.instance.friendsMenuRefs.noFriends.SetActive(false);
                foreach (FriendsTab tab in DynamicObjs.friends) {
                    tab.tab.SetActive(false);
                }
                DynamicObjs.friendsTabCount = 0;
            }
            else {
                ObjectRefs.instance.friendsMenuRefs.loading.SetActive(false);
                ObjectRefs.instance.friendsMenuRefs.friendsList.SetActive(true);
                // When the pool is big enough, the first value rows are activated and the rest are
                // left as they are.
                if (value <= DynamicObjs.friends.Count) {
                    for (int i = 0; i < value; i++) {
                        if(i < DynamicObjs.friends.Count) {
                            DynamicObjs.friends[i].tab.SetActive(true);
                        }
                        else {
                            break;
                        }
                    }
                }
                else {
                    // Rows are appended from the current pool size up to value-1 as "friend" plus
                    // index, and the prefab must provide the named children used for the
                    // FriendsTab fields.
                    for (int i = DynamicObjs.friends.Count; i < value; i++) {
                        gameObject = (GameObject)GameObject.Instantiate(ObjectRefs.instance.friendsMenuRefs.friendsTabPrefab);
                        gameObject.name = "friend" + i;
                        gameObject.transform.parent = ObjectRefs.instance.friendsMenuRefs.friendsGrid.transform;
                        gameObject.transform.localScale = Vector3.one;
                        DynamicObjs.friends.Add(new FriendsTab()
                        {
                            tab = gameObject,
                            Image = gameObject.transform.Find("Image").GetComponent<UITexture>(),
                            lbl_name = gameObject.transform.Find("lbl_name").GetComponent<UILabel>(),
                            lbl_status = gameObject.transform.Find("lbl_status").GetComponent<UILabel>(),
                            status_dot = gameObject.transform.Find("StatusDot").GetComponent<UISprite>(),
                            joinBtn = gameObject.transform.Find("JoinBtn").gameObject,
                            joinBtnDisabled = gameObject.transform.Find("JoinBtnDisabled").gameObject,
                        });
                    }
                }
            }
            // Runs for every value, including zero, so the grid is laid out again after rows are
            // hidden or shown.
            ObjectRefs.instance.friendsMenuRefs.friendsGrid.Reposition();
        }
    }
    #endregion
    
    #region GIFT

    #region ASK
    /// <summary>
    /// Write-only ask-row count for the gift menu, using the same loading, pooling and reposition
    /// scheme as SetFriendsTabInGame. Zero also hides the three gift empty-state messages.
    /// </summary>
    public static int SetAskTabInGame
    {
        set {
            GameObject gameObject = null;
            if (value == 0) {
                ObjectRefs.instance.giftMenuRefs.loading.SetActive(true);
                ObjectRefs.instance.giftMenuRefs.askList.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.noAsk.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.noReceived.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.noRequest.SetActive(false);
                foreach (AskTab tab in DynamicObjs.askTabs) {
                    tab.tab.SetActive(false);
                }
                DynamicObjs.askTabCount = 0;
            }
            else {
                ObjectRefs.instance.giftMenuRefs.loading.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.askList.SetActive(true);
                if (value <= DynamicObjs.askTabs.Count) {
                    for (int i = 0; i < value; i++) {
                        if(i < DynamicObjs.askTabs.Count) {
                            DynamicObjs.askTabs[i].tab.SetActive(true);
                        }
                        else {
                            break;
                        }
                    }
                }
                else {
                    // New ask rows are named "ask" plus index and need Image/Pic, Btns, loading,
                    // Time and the Btns/Coins, Tickets and PowerPlays label paths.
                    for (int i = DynamicObjs.askTabs.Count; i < value; i++) {
                        gameObject = (GameObject)GameObject.Instantiate(ObjectRefs.instance.giftMenuRefs.askTabPrefab);
                        gameObject.name = "ask" + i;
                        gameObject.transform.parent = ObjectRefs.instance.giftMenuRefs.askGrid.transform;
                        gameObject.transform.localScale = Vector3.one;
                        DynamicObjs.askTabs.Add(new AskTab()
                        {
                            tab = gameObject,
                            Image = gameObject.transform.Find("Image").Find("Pic").GetComponent<UITexture>(),
                            btns = gameObject.transform.Find("Btns").gameObject,
                            loading = gameObject.transform.Find("loading").gameObject,
                            time = gameObject.transform.Find("Time").gameObject,
                            lbl_time = gameObject.transform.Find("Time").Find("lbl_Time").GetComponent<UILabel>(),
                            lbl_name = gameObject.transform.Find("lbl_PlayerName").GetComponent<UILabel>(),
                            lbl_coin = gameObject.transform.Find("Btns").Find("Coins").Find("lbl_Coin").GetComponent<UILabel>(),
                            lbl_ticket = gameObject.transform.Find("Btns").Find("Tickets").Find("lbl_tickets").GetComponent<UILabel>(),
                            lbl_powerPlay = gameObject.transform.Find("Btns").Find("PowerPlays").Find("lbl_powerplay").GetComponent<UILabel>()
                        });
                        // Each newly added row has its loading indicator hidden and its buttons
                        // shown, so it starts ready for input.
                        DynamicObjs.askTabs.Last().loading.SetActive(false);
                        DynamicObjs.askTabs.Last().btns.SetActive(true);
                    }
                }
            }
            ObjectRefs.instance.giftMenuRefs.askGrid.Reposition();
        }
    }
    #endregion

    #region RECEIVED
    /// <summary>
    /// Write-only received-gift row count, with the same scheme as the ask rows but using the
    /// received list, the "received" name prefix and ReceivedTab fields.
    /// </summary>
    public static int SetReceivedTabInGame
    {
        set {
            GameObject gameObject = null;
            if (value == 0) {
                ObjectRefs.instance.giftMenuRefs.loading.SetActive(true);
                ObjectRefs.instance.giftMenuRefs.receivedList.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.noAsk.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.noReceived.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.noRequest.SetActive(false);
                foreach (ReceivedTab tab in DynamicObjs.receivedTabs) {
                    tab.tab.SetActive(false);
                }
                DynamicObjs.receivedTabCount = 0;
            }
            else {
                ObjectRefs.instance.giftMenuRefs.loading.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.receivedList.SetActive(true);
                if (value <= DynamicObjs.receivedTabs.Count) {
                    for (int i = 0; i < value; i++) {
                        if(i < DynamicObjs.receivedTabs.Count) {
                            DynamicObjs.receivedTabs[i].tab.SetActive(true);
                        }
                        else {
                            break;
                        }
                    }
                }
                else {
                    for (int i = DynamicObjs.receivedTabs.Count; i < value; i++) {
                        gameObject = (GameObject)GameObject.Instantiate(ObjectRefs.instance.giftMenuRefs.receivedTabPrefab);
                        gameObject.name = "received" + i;
                        gameObject.transform.parent = ObjectRefs.instance.giftMenuRefs.receivedGrid.transform;
                        gameObject.transform.localScale = Vector3.one;
                        DynamicObjs.receivedTabs.Add(new ReceivedTab()
                        {
                            tab = gameObject,
                            Image = gameObject.transform.Find("Image").Find("Pic").GetComponent<UITexture>(),
                            lbl_name = gameObject.transform.Find("lbl_PlayerName").GetComponent<UILabel>(),
                            lbl_received = gameObject.transform.Find("lbl_Sent_Receive").GetComponent<UILabel>(),
                            giftSprite = gameObject.transform.Find("Btns").Find("Accept").Find("GiftSprite").GetComponent<UISprite>()
                        });
                    }
                }
            }
            ObjectRefs.instance.giftMenuRefs.receivedGrid.Reposition();
        }
    }
    #endregion

    #region REQUEST
    /// <summary>
    /// Write-only request row count, with the same scheme again using the request list, the
    /// "request" name prefix and RequestTab fields.
    /// </summary>
    public static int SetRequestTabInGame
    {
        set {
            GameObject gameObject = null;
            if (value == 0) {
                ObjectRefs.instance.giftMenuRefs.loading.SetActive(true);
                ObjectRefs.instance.giftMenuRefs.requestList.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.noAsk.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.noReceived.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.noRequest.SetActive(false);
                foreach (RequestTab tab in DynamicObjs.requestTabs) {
                    tab.tab.SetActive(false);
                }
                DynamicObjs.requestTabCount = 0;
            }
            else {
                ObjectRefs.instance.giftMenuRefs.loading.SetActive(false);
                ObjectRefs.instance.giftMenuRefs.requestList.SetActive(true);
                if (value <= DynamicObjs.requestTabs.Count) {
                    for (int i = 0; i < value; i++) {
                        if(i < DynamicObjs.requestTabs.Count) {
                            DynamicObjs.requestTabs[i].tab.SetActive(true);
                        }
                        else {
                            break;
                        }
                    }
                }
                else {
                    for (int i = DynamicObjs.requestTabs.Count; i < value; i++) {
                        gameObject = (GameObject)GameObject.Instantiate(ObjectRefs.instance.giftMenuRefs.requestTabPrefab);
                        gameObject.name = "request" + i;
                        gameObject.transform.parent = ObjectRefs.instance.giftMenuRefs.requestGrid.transform;
                        gameObject.transform.localScale = Vector3.one;
                        DynamicObjs.requestTabs.Add(new RequestTab()
                        {
                            tab = gameObject,
                            Image = gameObject.transform.Find("Image").Find("Pic").GetComponent<UITexture>(),
                            lbl_name = gameObject.transform.Find("lbl_PlayerName").GetComponent<UILabel>(),
                            lbl_request = gameObject.transform.Find("lbl_Sent_Receive").GetComponent<UILabel>(),
                            giftSprite = gameObject.transform.Find("Btns").Find("Accept").Find("GiftSprite").GetComponent<UISprite>()
                        });
                    }
                }
            }
            ObjectRefs.instance.giftMenuRefs.requestGrid.Reposition();
        }
    }
    #endregion

    #endregion
    
    #region CAROUSEL
    /// <summary>
    /// The setter clears the existing list and copies the new entries into it, so the same list
    /// object stays on carouselRefs and any reference obtained from the getter earlier sees the new
    /// contents.
    /// </summary>
    public static List<string> LockedRoomsList
    {
        get { return ObjectRefs.instance.carouselRefs.lockedRooms; }
        set { ObjectRefs.instance.carouselRefs.lockedRooms.Clear(); ObjectRefs.instance.carouselRefs.lockedRooms.AddRange(value); }
    }
    #endregion
    
    #region SETTINGS

    #region FACEBOOK
    /// <summary>
    /// The button text decides the message under it: "Connect" and "Logout" each set their own
    /// color and message, and any other text sets black and an empty message. The comparison reads
    /// the label after it was set, so it matches the assigned value exactly.
    /// </summary>
    public static string FBSettingMessage
    {
        get {
            return ObjectRefs.instance.settingsMenuRefs.lbl_FBButtonMessage.text;
        }
        set {
            ObjectRefs.instance.settingsMenuRefs.lbl_FBButtonMessage.text = value;
            if(ObjectRefs.instance.settingsMenuRefs.lbl_FBButtonMessage.text == "Connect") {
                ObjectRefs.instance.settingsMenuRefs.lbl_FBMessageDisplay.color = new Color(0.83137256f, 0.8f, 0.05490196f, 1f);
                ObjectRefs.instance.settingsMenuRefs.lbl_FBMessageDisplay.text = "You won't be able Sync progress & play with friends";
            }
            else if(ObjectRefs.instance.settingsMenuRefs.lbl_FBButtonMessage.text == "Logout") {
                ObjectRefs.instance.settingsMenuRefs.lbl_FBMessageDisplay.color = new Color(0.047058824f, 0.72156864f, 0.1764706f, 1f);
                ObjectRefs.instance.settingsMenuRefs.lbl_FBMessageDisplay.text = "Your Progress Synced Successfully";
            }
            else {
                ObjectRefs.instance.settingsMenuRefs.lbl_FBMessageDisplay.color = Color.black;
                ObjectRefs.instance.settingsMenuRefs.lbl_FBMessageDisplay.text = string.Empty;
            }
        }
    }
    #endregion

    #endregion

    /// <summary>
    /// The getter reports lockBanner's activeInHierarchy. The setter dims the center carousel
    /// texture to 0.4 grey when locking and restores white when unlocking, then shows or hides both
    /// banners.
    /// </summary>
    public static bool LockRoom {
        get { return ObjectRefs.instance.carouselRefs.lockBanner.activeInHierarchy;}
        set {
            if(value) {
                ThemeRotator.instance.tweenObj[ThemeRotator.instance.MCenter].GetComponent<UITexture>().color = new Color(0.4f, 0.4f, 0.4f);
            }
            else {
                ThemeRotator.instance.tweenObj[ThemeRotator.instance.MCenter].GetComponent<UITexture>().color = Color.white;
            }
            ObjectRefs.instance.carouselRefs.banner.SetActive(value); 
            ObjectRefs.instance.carouselRefs.lockBanner.SetActive(value);
        }
    }
    
    #region BUY CARD MENU

    #region LOCK CARDS
    /// <summary>
    /// Write-only count of usable buy cards. Cards 1 to 3 are unlocked when their index is below
    /// value, and card 0 is never locked here. For example, value 2 unlocks card 1 and locks cards
    /// 2 and 3.
    /// </summary>
    public static int LockBuyCard
    {
        set {
            for (int i = 1; i < 4; i++) {
                if (i < value) {
                    // Unlocking hides the lock, shows the cost, enables the card's collider and
                    // clears isCardLocked; locking does the reverse, so LockedCards can read the
                    // flag back.
                    ObjectRefs.instance.buyCardsMenuRefs.cardList[i].lockObj.SetActive(false);
                    ObjectRefs.instance.buyCardsMenuRefs.cardList[i].costObj.SetActive(true);
                    ObjectRefs.instance.buyCardsMenuRefs.cardList[i].card.collider.enabled = true;
                    ObjectRefs.instance.buyCardsMenuRefs.cardList[i].isCardLocked = false;
                }
                else {
                    ObjectRefs.instance.buyCardsMenuRefs.cardList[i].lockObj.SetActive(true);
                    ObjectRefs.instance.buyCardsMenuRefs.cardList[i].costObj.SetActive(false);
                    ObjectRefs.instance.buyCardsMenuRefs.cardList[i].card.collider.enabled = false;
                    ObjectRefs.instance.buyCardsMenuRefs.cardList[i].isCardLocked = true;
                }
            }
            // After locking, the unlock levels are written onto the locked cards.
            SetCardUnlockLevel = value;
        }
    }
    
    /// <summary>
    /// Builds a new list of card objects whose isCardLocked flag is set, in cardList order.
    /// </summary>
    public static List<GameObject> LockedCards
    {
        get {
            List<GameObject> cards = new List<GameObject>();
            foreach(BuyCard ticket in ObjectRefs.instance.buyCardsMenuRefs.cardList) {
                if(ticket.isCardLocked) {
                    cards.Add(ticket.card);
                }
            }
            return cards;
        }
    }

    /// <summary>
    /// Write-only. Walks card numbers from 4 down to value+1 and writes each card's unlock level
    /// from gameLogic.roomscardinfo into that card's label. For example, value 2 fills the labels
    /// of cards 4 and 3 (elements 3 and 2).
    /// </summary>
    public static int SetCardUnlockLevel
    {
        set {
            int i = 4;
            while (i > value) {
                // First throws when no entry has this card number, so roomscardinfo needs an entry
                // for every locked card number.
                int level = gameLogic.roomscardinfo.First(t => t.cardnumber == i).level;
                ObjectRefs.instance.buyCardsMenuRefs.cardList[i - 1].lbl_UnlockLevel.text = level.ToString();
                i--;
            }
        }
    }

    /// <summary>
    /// Write-only. Looks up the room by name in roomscardinfo and shows its unlock level on the
    /// carousel; the room must have an entry, since First throws otherwise.
    /// </summary>
    public static string SetThemeUnlockLevel
    {
        set {
            int level = gameLogic.roomscardinfo.First(t => t.roomname == value).level;
            ObjectRefs.instance.carouselRefs.lbl_unlockLevel.text = level.ToString();
        }
    }
    #endregion
    
    #region BUY MENU CONTENT

    /// <summary>
    /// Builds a new list of the buy-card objects in cardList order; ShowWaitMenu uses elements 0
    /// and 3 for the center point.
    /// </summary>
    public static List<GameObject> CardList
    {
        get { 
            List<GameObject> cards = new List<GameObject>();
            foreach(BuyCard ticket in ObjectRefs.instance.buyCardsMenuRefs.cardList) {
                cards.Add(ticket.card);
            }
            return cards;
        }
    }


    /// <summary>
    /// Write-only command that shows the buy-cards screen: it resets the animators, applies card
    /// locks by player level, swaps main-menu and game panels, pins the room background, restores
    /// any card moved by ShowWaitMenu, resets each card's tweens, and picks a new tip.
    /// </summary>
    public static bool ShowBuyCardsMenu
    {
        set
        {
            // The animation mode is set to None first and then to BuyCard further down, after the
            // panels are switched.
            ObjAnimator.animType = AnimType.None;
            // Room music restarts for every room except tournaments.
            if (FenlaDex.Defined._gameroom != GAMEROOM.TOURNAMENT_ROOM)
            {
                AudioManager.instance.PlayRoomMusic();
            }
            // The buy-card and in-game animators and RewardAnimator are reset before any panel
            // changes, so no leftover animation acts on the objects about to be toggled.
            ObjAnimator.instance.buyCardAnimator.Reset();
            ObjAnimator.instance.inGameAnimator.Reset();
            RewardAnimator.Reset();
            GameScreenRefs.pwActive.SetActive(false);
            // Card locks are applied only when UserLogin exists. Player levels 1, 2 and 3 unlock
            // that many cards, and any other level, including 0, unlocks all four.
            if(UserLogin.instance != null) {
                switch (PlayerSession.getLevels()) 
                {
                    case 1:
                        LockBuyCard = 1;
                        break;
                    case 2:
                        LockBuyCard = 2;
                        break;
                    case 3:
                        LockBuyCard = 3;
                        break;
                    default: 
                        LockBuyCard = 4;
                        break;
                }
            }
            // titleBar and the main menu bottomBar are set to value here and to the opposite value
            // a few lines below; the later assignment is the one that stays.
            ObjectRefs.instance.gameScreenRefs.gameScreen.SetActive(value);
            ObjectRefs.instance.gameScreenRefs.chartPanel.SetActive(value);
            ObjectRefs.instance.buyCardsMenuRefs.buyCardsMenu.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.titleBar.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.mainMenu.SetActive(value);
            ObjectRefs.instance.gameScreenRefs.chatArea.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.bottomBar.SetActive(value);
            ObjectRefs.instance.buyCardsMenuRefs.cardParent.SetActive(value);
            ObjectRefs.instance.gameScreenRefs.pwIcon.gameObject.SetActive(value);
            ObjectRefs.instance.mainMenuBGRefs.mainMenuBG.SetActive(!value);
            ObjectRefs.instance.gameScreenRefs.SmileyArea.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.roomsMenu.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.titleBar.SetActive(!value);
            ObjectRefs.instance.friendsMenuRefs.friendsMenu.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.bottomBar.SetActive(!value);
            // The pinned image shows the background texture named after the current room; one must
            // exist, because indexing an empty result with [0] throws.
            PinnedImage.mainTexture = BackGroundTex.Where(t => t.name == Defined.roomname).ToArray()[0];
            // ThemeRotator.SetUVs is called on the pinned image right after its texture is
            // assigned.
            ThemeRotator.instance.SetUVs(PinnedImage);
            // On phones the mobile leaderboard is hidden while the buy menu is shown.
            if (ScreenHandler.instance._deviceType == DeviceType.Phone) {
                ShowLeaderboardInMobile = !value;
            }
            ShowBingoPanel3x3 = !value;
            ShowBingoPanel5x5 = !value;
            ObjAnimator.animType = AnimType.BuyCard;
            // If ShowWaitMenu moved a selected card to the center, its saved position and scale
            // are copied back from tempPos, tempPos is returned to zero position and unit scale,
            // and the selection is cleared.
            if (ScreenHandler.instance.cardSelected != null) {
                ScreenHandler.instance.cardSelected.transform.localPosition = ObjectRefs.instance.buyCardsMenuRefs.tempPos.localPosition;
                ScreenHandler.instance.cardSelected.transform.localScale = ObjectRefs.instance.buyCardsMenuRefs.tempPos.localScale;
                ObjectRefs.instance.buyCardsMenuRefs.tempPos.localPosition = Vector3.zero;
                ObjectRefs.instance.buyCardsMenuRefs.tempPos.localScale = Vector3.one;
                ScreenHandler.instance.cardSelected = null;
            }
            // With animType BuyCard, each card is set to !value here; ShowInGamePanels, called
            // below, runs after this loop.
            foreach (BuyCard ticket in ObjectRefs.instance.buyCardsMenuRefs.cardList) 
            {
                if(ObjAnimator.animType == AnimType.BuyCard) {
                    ticket.card.SetActive(!value);
                }
                else {
                    ticket.card.SetActive(value);
                }
                ticket.tick.SetActive(!value);
                // TweenScale.Begin sets up a 1.1x scale tween and it is disabled at once, as is
                // any TweenPosition, so no hover or move tween from an earlier visit keeps
                // running.
                TweenScale ts = TweenScale.Begin(ticket.card, 0.1f, 1.1f * ticket.card.transform.localScale);
                ts.enabled = false;
                TweenPosition tp = ticket.card.GetComponent<TweenPosition>();
                if (tp != null) {
                    tp.enabled = false;
                }
                ticket.info.SetActive(value);
                // Phones and tablets use different chance panels: the phone path shows
                // chanceMobile and hides chanceTab, the tablet path does the reverse. Each path
                // checks only one of the two for null before using both.
                if(ScreenHandler.instance._deviceType == DeviceType.Phone) {
                    ObjectRefs.instance.buyCardsMenuRefs.bottom.SetActive(!value);
                    if(ticket.chanceMobile != null) {
                        ticket.chanceMobile.SetActive(value);
                        ticket.chanceTab.SetActive(!value);
                    }
                }
                else {
                    ObjectRefs.instance.buyCardsMenuRefs.bottom.SetActive(value);
                    if(ticket.chanceTab != null) {
                        ticket.chanceTab.SetActive(value);
                        ticket.chanceMobile.SetActive(!value);
                    }
                }
            }
            // Speed_Bingo shows the 3x3 pattern grid in the buy menu and the other themes show the
            // 5x5 grid.
            if (ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo) {
                ObjectRefs.instance.buyCardsMenuRefs.patternGrid3x3.SetActive(value);
                ObjectRefs.instance.buyCardsMenuRefs.patternGrid5x5.SetActive(!value);
            }
            else {
                ObjectRefs.instance.buyCardsMenuRefs.patternGrid3x3.SetActive(!value);
                ObjectRefs.instance.buyCardsMenuRefs.patternGrid5x5.SetActive(value);
            }
            // In BuyCard mode the buy-card animator is set to its Start state and then asked to
            // show the in-game panels.
            if(ObjAnimator.animType == AnimType.BuyCard) {
                ObjAnimator.instance.buyCardAnimator.buyCardAnimState = BuyCardAnimState.Start;
                ObjAnimator.instance.buyCardAnimator.ShowInGamePanels();
            }
            
            // Clears the new-room, reload, power-up-active and close-reward flags so they do not
            // carry over into the next game.
            Defined.IsNewRoomUnlocked = false;
            ScreenHandler.instance.isReload = false;
            ObjAnimator.isPowerUpActive = false;
            ObjAnimator.isCloseGameReward = false;
            // Any assignment to SetTips picks a new random tip; the value itself is not used.
            SetTips = true;
            ScreenHandler.instance.SetCamera(false, true);
            // The mobile leaderboard toggle runs only when both the chart panel and the mobile
            // leaderboard are off.
            if(!GameScreenRefs.chartPanel.activeSelf 
                && !ShowLeaderboardInMobile) 
            {
                ScreenHandler.instance.ToggleLeaderboardInMobile();
            }
        }
    }

    /// <summary>
    /// Write-only trigger whose assigned value is ignored. It picks a random tip from SceneLoader,
    /// shows it on the buy menu and loading labels, and removes it so tips do not repeat until the
    /// list is refilled.
    /// </summary>
    public static bool SetTips
    {
        set {
            // Does nothing when no SceneLoader exists.
            if (SceneLoader.instance == null) {
                return;
            }
            // An empty tip list is refilled through SceneLoader.AddTips before picking.
            if (SceneLoader.instance.tips.Count == 0) {
                SceneLoader.instance.AddTips();
            }
            // The int overload of Random.Range excludes the upper bound, so the index is always
            // between 0 and Count-1.
            int tipIndex = UnityEngine.Random.Range(0, SceneLoader.instance.tips.Count);
            // The buy menu label is written only when ObjectRefs exists; the loading-screen label
            // is always written.
            if (ObjectRefs.instance != null) {
                ObjectRefs.instance.buyCardsMenuRefs.lbl_Tips.text = "Tip : " + SceneLoader.instance.tips[tipIndex];
            }
            SceneLoader.instance.lbl_Tips.text = "Tip : " + SceneLoader.instance.tips[tipIndex];
            SceneLoader.instance.tips.RemoveAt(tipIndex);
        }
    }
    #endregion
    
    #region WAIT STATE
    /// <summary>
    /// Write-only. Switches the buy-cards screen into its waiting state: ticks replace card info,
    /// every card except the selected one is hidden, and the selected card is moved to the middle.
    /// Its previous transform is saved in tempPos for ShowBuyCardsMenu to restore.
    /// </summary>
    public static bool ShowWaitMenu
    {
        set
        {
            ObjectRefs.instance.gameScreenRefs.gameScreen.SetActive(value);
            ObjectRefs.instance.buyCardsMenuRefs.buyCardsMenu.SetActive(value);
            ObjectRefs.instance.buyCardsMenuRefs.bottom.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.roomsMenu.SetActive(!value);
            foreach (BuyCard ticket in ObjectRefs.instance.buyCardsMenuRefs.cardList) 
            {
                ticket.info.SetActive(!value);
                ticket.tick.SetActive(value);
                // Both chance panels are hidden when value is true, but the null check covers only
                // chanceTab.
                if (ticket.chanceTab != null) {
                    ticket.chanceMobile.SetActive(!value);
                    ticket.chanceTab.SetActive(!value);
                }
            }
            // The selected card is skipped, so it stays visible while the others are hidden.
            foreach (GameObject card in CardList) 
            {
                if (card != ScreenHandler.instance.cardSelected) {
                    card.SetActive(!value);
                }
            }
            // The middle point is halfway between card 0 and card 3, so cardList needs at least
            // four cards.
            Vector3 pos = Vector3.Lerp(CardList[0].transform.localPosition, CardList[3].transform.localPosition, 0.5f);
            // The selected card must have a TweenScale: its scale is reset to the tween's start
            // value and the tween is disabled, so the saved scale is the unhovered one.
            TweenScale ts = ScreenHandler.instance.cardSelected.GetComponent<TweenScale>();
            ScreenHandler.instance.cardSelected.transform.localScale = ts.from;
            ts.enabled = false;
            // Saves the selected card's position and scale into tempPos before moving it;
            // ShowBuyCardsMenu reads them back later.
            ObjectRefs.instance.buyCardsMenuRefs.tempPos.localPosition = ScreenHandler.instance.cardSelected.transform.localPosition;
            ObjectRefs.instance.buyCardsMenuRefs.tempPos.localScale = ScreenHandler.instance.cardSelected.transform.localScale;
            ScreenHandler.instance.cardSelected.transform.localPosition = pos;
            // On tablets the closed chest is toggled opposite to value and the selected card is
            // enlarged 1.2 times.
            if (ScreenHandler.instance._deviceType == DeviceType.Tablet) {
                ObjectRefs.instance.gameRewardMenuRefs.chestClosed.SetActive(!value);
                ScreenHandler.instance.cardSelected.transform.localScale = 1.2f * ScreenHandler.instance.cardSelected.transform.localScale;
            }
        }
    }

    /// <summary>
    /// The getter returns the message type stored on ScreenHandler. Setting a type first clears all
    /// four wait messages, then shows the one asked for, but only while the current screen is not
    /// the game screen.
    /// </summary>
    public static WaitMessageType ShowWaitMessage
    {
        get { return ScreenHandler.instance.waitMessageType; }
        set
        {
            // Any type other than None first sets None through this same property, which hides all
            // four messages; that inner call does not recurse again, so exactly one message is
            // left visible.
            if (value != WaitMessageType.None) {
                ShowWaitMessage = WaitMessageType.None;
            }
            // On the game screen nothing changes and waitMessageType is not updated.
            if (ScreenHandler.instance != null && ScreenHandler.instance._currentScreen != UIScreen.Game) {
                switch (value) {
                case WaitMessageType.None:
                    ObjectRefs.instance.buyCardsMenuRefs.BingosLeftInGame.SetActive(false);
                    ObjectRefs.instance.buyCardsMenuRefs.GameStartsIn.SetActive(false);
                    ObjectRefs.instance.buyCardsMenuRefs.JoinGameIn.SetActive(false);
                    ObjectRefs.instance.buyCardsMenuRefs.BuyCardToStartGame.SetActive(false);
                    break;
                case WaitMessageType.BingosLeftInGame:
                    ObjectRefs.instance.buyCardsMenuRefs.BingosLeftInGame.SetActive(true);
                    break;
                case WaitMessageType.GameStartsIn:
                    ObjectRefs.instance.buyCardsMenuRefs.GameStartsIn.SetActive(true);
                    // GameStartsIn also starts the game timer through ScreenHandler, except while
                    // the tutorial is active.
                    if (!TutorialManager.IsActive) {
                        ScreenHandler.instance.Call_StartGameTimer();
                    }
                    break;
                case WaitMessageType.JoinGameIn:
                    ObjectRefs.instance.buyCardsMenuRefs.JoinGameIn.SetActive(true);
                    break;
                case WaitMessageType.BuyCardToStartGame:
                    ObjectRefs.instance.buyCardsMenuRefs.BuyCardToStartGame.SetActive(true);
                    break;
                }
                ScreenHandler.instance.waitMessageType = value;
            }
             
        }
    }
    #endregion

    #endregion
    
    #region MINIGAMES

    #region DAILY BONUS

    #region TOGGLE AVAIL/UNAVAIL
    /// <summary>
    /// Available and be-back-in objects are mutually exclusive. The daily bonus panel itself is
    /// toggled only on the mini-games screen and only when UserLogin exists.
    /// </summary>
    public static bool IsDailyBonusAvailable
    {
        get { return ObjectRefs.instance.miniGamesRefs.DailyBonusAvailable_obj.activeSelf; }
        set { 
            ObjectRefs.instance.miniGamesRefs.DailyBonusAvailable_obj.SetActive(value); 
            ObjectRefs.instance.miniGamesRefs.DailyBonusBeBackIn_obj.SetActive(!value);
            
            if(ScreenHandler.instance._currentScreen == UIScreen.MiniGamesMenu && UserLogin.instance != null) {
                ObjectRefs.instance.miniGamesRefs.dailyBonusPanel_obj.SetActive(value);
            }
        }
    }
    #endregion

    #endregion

    #region SCRATCHER CARD

    #region TOGGLE AVAIL/UNAVAIL
    /// <summary>
    /// Toggles only the disabled overlay on the scratch foil; the getter reads that overlay's own
    /// flag.
    /// </summary>
    public static bool IsScratchCardDisable
    {
        get { return ObjectRefs.instance.miniGamesRefs.scratchFoilDisabled.activeSelf; }
        set {
            ObjectRefs.instance.miniGamesRefs.scratchFoilDisabled.SetActive(value); 
        }
    }
    #endregion

    #endregion

    #region WOF

    #region TOGGLE MINIGAMEBTN

    /// <summary>
    /// The button's state is its sprite name: the buy sprite means enabled. The setter swaps
    /// between the buy and disabled sprites and turns the button's collider on or off to match.
    /// </summary>
    public static bool ToggleMiniGameBtn
    {
        get {
            if(ObjectRefs.instance.miniGamesRefs.miniGameBtnSprite.spriteName == "MG_Buy_Btn") {
                return true;
            }
            else {
                return false;
            }
        }
        set {
            Debug.Log("__________________ToggleMiniGameBtn_____________________" + value);
            if(value) {
                ObjectRefs.instance.miniGamesRefs.miniGameBtnSprite.spriteName = "MG_Buy_Btn";
                ObjectRefs.instance.miniGamesRefs.miniGameBtnSprite.GetComponent<BoxCollider>().enabled = true;
            }
            else {
                ObjectRefs.instance.miniGamesRefs.miniGameBtnSprite.spriteName = "BTN_Disabled";
                ObjectRefs.instance.miniGamesRefs.miniGameBtnSprite.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    #endregion
    #region TOGGLE SPINBTN
    /// <summary>
    /// The enabled and disabled spin buttons are mutually exclusive; the getter reads the enabled
    /// one.
    /// </summary>
    public static bool ToggleWOFSpinBtn
    {
        get { return ObjectRefs.instance.miniGamesRefs.spinBtnEnabled.activeSelf; }
        set {
            ObjectRefs.instance.miniGamesRefs.spinBtnEnabled.SetActive(value);
            ObjectRefs.instance.miniGamesRefs.spinBtnDisabled.SetActive(!value);
        }
    }
    #endregion

    #endregion

    /// <summary>
    /// Hides all four message variants first, so exactly one shows afterwards for the four listed
    /// types and none for any other.
    /// </summary>
    public static RewardInfo SetMiniGameMessage
    {
        set {
            ObjectRefs.instance.miniGamesRefs.winRewards.SetActive(false);
            ObjectRefs.instance.miniGamesRefs.rewards.SetActive(false);
            ObjectRefs.instance.miniGamesRefs.winUpto.SetActive(false);
            ObjectRefs.instance.miniGamesRefs.tryAgain.SetActive(false);
            switch (value.miniGameMsgType) {
            case MiniGameMsgType.WinRewards:
                ObjectRefs.instance.miniGamesRefs.winRewards.SetActive(true);
                break;
            case MiniGameMsgType.WinUpto:
                ObjectRefs.instance.miniGamesRefs.winUpto.SetActive(true);
                // rewardValue is turned into text by string concatenation, so for example a value
                // of 500 reads "Win up to 500".
                ObjectRefs.instance.miniGamesRefs.winUptoValue.text = "Win up to " + value.rewardValue + "";
                break;
            case MiniGameMsgType.Rewards:
                ObjectRefs.instance.miniGamesRefs.rewards.SetActive(true);
                ObjectRefs.instance.miniGamesRefs.rewardsSprite.spriteName = value.rewardSprite;
                ObjectRefs.instance.miniGamesRefs.rewardsValue.text = value.rewardValue + "";
                // Sets the reward sprite's height and width to those of its atlas entry, so each
                // reward icon shows at its native size.
                ObjectRefs.instance.miniGamesRefs.rewardsSprite.height = ObjectRefs.instance.miniGamesRefs.rewardsSprite.GetAtlasSprite().height;
                ObjectRefs.instance.miniGamesRefs.rewardsSprite.width = ObjectRefs.instance.miniGamesRefs.rewardsSprite.GetAtlasSprite().width;
                break;
            case MiniGameMsgType.TryAgain:
                ObjectRefs.instance.miniGamesRefs.tryAgain.SetActive(true);
                break;
            }
        }
    }

    #region FREE SPIN POPUP

    #region FREE SPIN COUNT DISPLAY

    /// <summary>
    /// Reads and writes the free-spin label text directly; the count exists only as this string.
    /// </summary>
    public static string FreeSpinCount
    {
        get { return ObjectRefs.instance.miniGamesRefs.freeSpinCount_lbl.text; }
        set { ObjectRefs.instance.miniGamesRefs.freeSpinCount_lbl.text = value; }
    }
    #endregion

    #endregion

    #region FREE SCRATCHER POPUP

    /// <summary>
    /// Reads and writes the free-scratcher label text directly; the count exists only as this
    /// string.
    /// </summary>
    public static string FreeScratcherCount
    {
        get { return ObjectRefs.instance.miniGamesRefs.freeScratchCount_lbl.text; }
        set { ObjectRefs.instance.miniGamesRefs.freeScratchCount_lbl.text = value; }
    }

    #endregion

    #endregion

    #region GAME REWARD MENU

    #region COIN

    public static bool ShowCoinReward
    {
        get { return ObjectRefs.instance.gameRewardMenuRefs.coinReward.activeSelf; }
        set { ObjectRefs.instance.gameRewardMenuRefs.coinReward.SetActive(value); }
    }
    #endregion

    #region TICKET

    public static bool ShowTicketReward
    {
        get { return ObjectRefs.instance.gameRewardMenuRefs.ticketReward.activeSelf; }
        set { ObjectRefs.instance.gameRewardMenuRefs.ticketReward.SetActive(value); }
    }
    #endregion

    #region POWERPLAY

    public static bool ShowPowerplayReward {
        get { return ObjectRefs.instance.gameRewardMenuRefs.powerplayReward.activeSelf; }
        set { ObjectRefs.instance.gameRewardMenuRefs.powerplayReward.SetActive(value); }
    }
    #endregion

    #region JIGSAW

    public static bool ShowPuzzleShopMenu
    {
        get { return ObjectRefs.instance.shopMenuRefs.puzzleContainer.activeSelf; }
        set { ObjectRefs.instance.shopMenuRefs.puzzleContainer.SetActive(value); }
    }

    public static bool ShowJigsawShopMenu
    {
        get { return ObjectRefs.instance.shopMenuRefs.jigsawContainer.activeSelf; }
        set { ObjectRefs.instance.shopMenuRefs.jigsawContainer.SetActive(value); }
    }

    public static GameObject JigsawContent {
        get { return ObjectRefs.instance.shopMenuRefs.jigsawContent; }
    }

    /// <summary>
    /// The setter shows or hides the puzzle, then always refreshes the reward puzzle and collected
    /// piece count, even when hiding it.
    /// </summary>
    public static bool ShowRewardPuzzle
    {
        get { return ObjectRefs.instance.gameRewardMenuRefs.jigsaw.activeSelf; }
        set {
            ObjectRefs.instance.gameRewardMenuRefs.jigsaw.SetActive(value);
            SetRewardPuzzle = true;
        }
    }

    /// <summary>
    /// Write-only trigger whose value is ignored. It has PuzzleManager set up the reward puzzle,
    /// then stores the number of pieces collected for the current room in ProfileManager.
    /// </summary>
    public static bool SetRewardPuzzle {
        set {
            PuzzleManager.instance.SetRewardPuzzle();
            ProfileManager.JigsawPiecesCollected = PuzzleManager.instance.CountPiecesCollected(Defined.roomname);
        }
    }


    public static bool ShowJigsawReward {
        get { return ObjectRefs.instance.gameRewardMenuRefs.jigsawReward.activeSelf; }
        set {
            ObjectRefs.instance.gameRewardMenuRefs.jigsawReward.SetActive(value);
        }    
    }

    /// <summary>
    /// The reward ID is the index of the first active piece in JigsawRewardPieces, or the piece
    /// count when none is active.
    /// </summary>
    public static int JigsawRewardID
    {
        get {
            int id = 0;
            foreach (UITexture piece in JigsawRewardPieces) {
                if (piece.gameObject.activeSelf) {
                    break;
                }
                id++;
            }
            return id;
        }
        set {
            // Records the ID on PuzzleManager and marks a jigsaw reward as available before the
            // pieces are updated.
            PuzzleManager.instance.JigsawRewardID = value;
            PuzzleManager.instance.IsJigsawRewardAvailable = true;
            int x = 0;
            // Only the piece at index value stays active; an ID beyond the list hides every piece.
            foreach (UITexture piece in JigsawRewardPieces) {
                if (x == value) {
                    // The room background is applied only if a texture with the room's name
                    // exists; otherwise the piece keeps its current texture.
                    if (BackGroundTex.Exists(t => t.name == Defined.roomname)) {
                        piece.mainTexture = BackGroundTex.First(t => t.name == Defined.roomname);
                    }
                    piece.gameObject.SetActive(true);
                }
                else {
                    piece.gameObject.SetActive(false);
                }
                x++;
            }
        }
    }
    #endregion

    #endregion

    #region OTHERS

    #region MYSTERY CHEST CLOSED
    /// <summary>
    /// The getter treats an open jigsaw as showing the mystery reward too. The setter switches the
    /// chest, power-play bar, mystery buttons and more-keys view as one group, opposite to the
    /// card, collect button, xp, key and chest bars and bottom bar.
    /// </summary>
    public static bool ShowMysteryChestReward
    {
        get { return ObjectRefs.instance.gameRewardMenuRefs.chestClosed.activeSelf || ObjectRefs.instance.gameRewardMenuRefs.jigsaw.activeSelf; }
        set {
            ObjectRefs.instance.gameRewardMenuRefs.chestClosed.SetActive(value);
            ObjectRefs.instance.gameRewardMenuRefs.powerPlayBar.SetActive(value);
            ObjectRefs.instance.gameRewardMenuRefs.mysteryBtns.SetActive(value);
            ObjectRefs.instance.gameRewardMenuRefs.moreKeys.SetActive(value);
            ObjectRefs.instance.gameRewardMenuRefs.bingoCard.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.collectBtn.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.xpBar.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.keyBar.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.chestBar.SetActive(!value);
            ObjectRefs.instance.gameRewardMenuRefs.bottomBar.SetActive(!value);
        }
    }
    #endregion

    #region MAIN MENU UPPER TOP BAR PANEL
    /// <summary>
    /// Write-only. Shows the main menu and title bar while hiding the rooms menu, bottom bar and
    /// menu background, or the reverse when false.
    /// </summary>
    public static bool ShowMainMenuTopBar
    {
        set {
            ObjectRefs.instance.mainMenuRefs.mainMenu.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.titleBar.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.roomsMenu.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.bottomBar.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.mainMenuBG.SetActive(!value);
        }
    }

    #endregion

    #endregion

    #region MAIN MENU

    /// <summary>
    /// Write-only command that shows the main menu. It re-registers menu objects with ResetObjs,
    /// switches menu and game panels, starts the menu animation, resets a carousel that was
    /// mid-animation, sets up friends, the tutorial and the daily-bonus or promo button, and starts
    /// the main music.
    /// </summary>
    public static bool ShowMainMenu
    {
        set
        {
            // ResetObjs.Reset is called for the "MainMenu" group and the friends menu before the
            // room buttons, background ripples and title bar are added back under "MainMenu".
            ResetObjs.Reset("MainMenu");
            ResetObjs.Reset(ObjectRefs.instance.friendsMenuRefs.friendsMenu);
            
            List<GameObject> go = new List<GameObject>();
            go.AddRange(GetRoomBtns);        
            go.AddRange(MainMenuBGRefs.Ripples);        
            go.Add(ObjectRefs.instance.mainMenuRefs.titleBar);        
            foreach (GameObject g in go) 
            {
                ResetObjs.Add(g, "MainMenu");
            }

            ObjectRefs.instance.mainMenuRefs.mainMenu.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.mainMenuBG.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.roomsMenu.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.titleBar.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.bottomBar.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.miniGameBtn.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.giftBtn.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.achievementBtn.SetActive(value);
            ObjectRefs.instance.gameScreenRefs.gameScreen.SetActive(!value);
            ObjectRefs.instance.buyCardsMenuRefs.buyCardsMenu.SetActive(!value);
            ObjectRefs.instance.carouselRefs.themesParent.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.homeBtn.SetActive(!value);
            OtherRefs.splash.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.backGround.enabled = !value;
            // The coroutine is started by its string name, so it can also be stopped by that same
            // name.
            ObjAnimator.instance.StartCoroutine("AnimateMainMenu");
            ObjAnimator.instance.miscellaneousAnim.DisableFriendsMenu();
            // If the carousel was left mid-animation, the center theme and its back face are set
            // back to zero rotation, their TweenRotation components are disabled, and the back
            // face is hidden.
            if (ObjAnimator.instance.carouselAnimator.carouselAnimState != CarouselAnimState.Idle) {
                int index = GetThemeData.FindIndex(t => t.theme == ThemeRotator.instance.tweenObj[ThemeRotator.instance.MCenter]);
                ThemeData themeD = GetThemeData[index];
                UITweener tween = null;
                themeD.theme.transform.localRotation = Quaternion.identity;
                tween = themeD.theme.GetComponent<TweenRotation>();
                if (tween != null) {
                    tween.enabled = false;
                }
                themeD.back.transform.localRotation = Quaternion.identity;
                tween = themeD.back.GetComponent<TweenRotation>();
                if (tween != null) {
                    tween.enabled = false;
                }
                themeD.back.SetActive(false);
            } 
            
            // Without UserLogin the friends menu is forced opposite to value. With it, the menu
            // follows value, and guest users get their gift and online-friend counts zeroed.
            if(UserLogin.instance == null) {
                ObjectRefs.instance.friendsMenuRefs.friendsMenu.SetActive(!value);
            }
            else {
                ObjectRefs.instance.friendsMenuRefs.friendsMenu.SetActive(value);
                if (UserLogin.instance.IsCurrentUserIsGuest) {
                    ProfileManager.TotalGiftRequests = 0;
                    ProfileManager.TotalGiftsReceived = 0;
                    ProfileManager.TotalOnlineFriends = 0;
                }
            }
            // In the tutorial, the next tutorial scene is scheduled half a second later through
            // Invoke.
            if (TutorialManager.IsActive) {
                TutorialManager.instance.Invoke("SetNextScene", 0.5f);
                TutorialManager.ResetProfileDefaults();
                MyPrefs.SetInt("LastLevelUpTime", System.DateTime.Now.Second);
            }
            if (UserLogin.instance != null) {
                // An uncollected or expired daily bonus shows the bonus panel and hides the promo
                // button, except during the tutorial. Otherwise the promo button shows only while
                // the special offer countdown label is not at zero.
                if ((!Defined.IsDailyBonusCollected || Defined.DailyBonusTimeLeft <= 0) && !TutorialManager.IsActive) {
                    ObjectRefs.instance.miniGamesRefs.dailyBonusPanel_obj.SetActive(value);
                    ObjectRefs.instance.mainMenuRefs.promoBtn.SetActive(!value);
                }
                else if(ObjectRefs.instance.mainMenuRefs.lbl_SpecialOfferTimeLeft.text != "00d : 00h : 00m : 00s") {
                    ObjectRefs.instance.mainMenuRefs.promoBtn.SetActive(value);
                    ObjectRefs.instance.miniGamesRefs.dailyBonusPanel_obj.SetActive(!value);
                }
            }
            // The cheat button is only ever switched on here, when MyDebug.IsCheat is set;
            // ShowRegularMenu switches it off.
            if (MyDebug.IsCheat) {
                ObjectRefs.instance.cheatRefs.cheatBtn.SetActive(true);
            }
            AudioManager.instance.PlayMainMusic();
        }
    }

    public static GameObject MainMenu {
        get { return ObjectRefs.instance.mainMenuRefs.mainMenu; }
    }

    /// <summary>
    /// Write-only command that shows the room carousel. It swaps panels, resets ThemeRotator and
    /// the carousel animation state, restarts movement detection, chooses jigsaw or rank display by
    /// room type, and stops every coroutine on gameLogic.
    /// </summary>
    public static bool ShowRegularMenu
    {
        set
        {
            ObjectRefs.instance.mainMenuRefs.mainMenu.SetActive(value);
            ObjectRefs.instance.carouselRefs.themesParent.SetActive(value);
            ObjectRefs.instance.carouselRefs.bottom.SetActive(value);
            ObjectRefs.instance.carouselRefs.roomTitle.SetActive(value);
            ObjectRefs.instance.carouselRefs.title.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.titleBar.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.bottomBar.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.homeBtn.SetActive(value);
            ObjectRefs.instance.gameScreenRefs.gameScreen.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.mainMenuBG.SetActive(!value);
            ObjectRefs.instance.buyCardsMenuRefs.buyCardsMenu.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.roomsMenu.SetActive(!value);
            ObjectRefs.instance.friendsMenuRefs.friendsMenu.SetActive(!value);
            ObjectRefs.instance.carouselRefs.ruleTitle.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.promoBtn.SetActive(!value);
            ObjectRefs.instance.miniGamesRefs.dailyBonusPanel_obj.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.miniGameBtn.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.giftBtn.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.achievementBtn.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.backGround.enabled = value;
            // SetCamera(false, false) is skipped while ScreenHandler still lists open dialogs.
            if (ScreenHandler.instance.openDialogs.Count == 0) {
                ScreenHandler.instance.SetCamera(false, false);
            }
            // ThemeRotator is reset and the carousel set to Idle before DetectMovement is
            // restarted by name, so the rotator starts from a clean state.
            ThemeRotator.instance.Reset();
            ObjAnimator.instance.carouselAnimator.carouselAnimState = CarouselAnimState.Idle;
            ThemeRotator.instance.StartCoroutine("DetectMovement");
            // Non-tournament rooms show the jigsaw progress; tournament rooms show the rank area
            // with its loading indicator and hide the rank label until data arrives.
            if (Defined._gameroom != GAMEROOM.TOURNAMENT_ROOM) {
                ObjectRefs.instance.carouselRefs.jigsaw.SetActive(value);
                ObjectRefs.instance.carouselRefs.rank.SetActive(!value);
            }
            else {
                ObjectRefs.instance.carouselRefs.jigsaw.SetActive(!value);
                ObjectRefs.instance.carouselRefs.rank.SetActive(value);
                ObjectRefs.instance.carouselRefs.lbl_rank.gameObject.SetActive(!value);
                ObjectRefs.instance.carouselRefs.loading.gameObject.SetActive(value);
            }
            AudioManager.instance.PlayMainMusic();
            AudioManager.instance.StopVoiceOvers();
            ObjectRefs.instance.cheatRefs.cheatBtn.SetActive(false);
            gameLogic.StopAllCoroutines();
        }
    }
    #endregion

    /// <summary>
    /// Write-only command that shows the game screen for the current device and theme. It picks the
    /// current device's leaderboard and elemental panels, shows the right pattern grid and chart,
    /// clears bingo-complete and freeze markers, removes power-up type entries, and unfreezes the
    /// power-play bar.
    /// </summary>
    public static bool ShowGameMenu
    {
        set
        {
            ObjectRefs.instance.gameScreenRefs.gameScreen.SetActive(value);
            // Casting the device type to int selects this device's panel and 1 minus it selects
            // the other device's, so this pairing assumes the device types map to indices 0 and 1.
            ObjectRefs.instance.gameScreenRefs.leaderBoardPanel[(int)ScreenHandler.instance._deviceType].SetActive(value);
            ObjectRefs.instance.gameScreenRefs.chartGrid_5x15.SetActive(value);
            ObjectRefs.instance.gameScreenRefs.elementalPanel[(int)ScreenHandler.instance._deviceType].SetActive(value);
            ObjectRefs.instance.gameScreenRefs.lobbyBtn.SetActive(value);
            ObjectRefs.instance.mainMenuRefs.mainMenu.SetActive(value);
            ObjectRefs.instance.gameScreenRefs.numberDisplayPanel.SetActive(value);
            ObjectRefs.instance.messageMenuRefs.messageMenu.SetActive(value);
            ObjectRefs.instance.mainMenuBGRefs.mainMenuBG.SetActive(!value);
            ObjectRefs.instance.profileMenuRefs.profileMenu.SetActive(!value);
            ObjectRefs.instance.shopMenuRefs.shopMenu.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.roomsMenu.SetActive(!value);
            ObjectRefs.instance.carouselRefs.themesParent.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.titleBar.SetActive(!value);
            ObjectRefs.instance.mainMenuRefs.bottomBar.SetActive(!value);
            ObjectRefs.instance.gameScreenRefs.leaderBoardPanel[1 - (int)ScreenHandler.instance._deviceType].SetActive(!value);
            ObjectRefs.instance.gameScreenRefs.elementalPanel[1 - (int)ScreenHandler.instance._deviceType].SetActive(!value);
            // Speed_Bingo shows the 3x3 pattern grid and the 3x10 chart, then clears the 3x3
            // complete and freeze markers; other themes use the 5x5 pattern and the 5x15 chart and
            // clear the 5x5 markers.
            if (ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo) {
                ObjectRefs.instance.gameScreenRefs.patternGrid3x3[(int)ScreenHandler.instance._deviceType].SetActive(value);
                ObjectRefs.instance.gameScreenRefs.patternGrid5x5[(int)ScreenHandler.instance._deviceType].SetActive(!value);
                ShowChartGridl3x10 = true;
                SetBingoComplete3x3 = 0;
                SetFreezeCard3x3 = 0;
            }
            else {
                ObjectRefs.instance.gameScreenRefs.patternGrid3x3[(int)ScreenHandler.instance._deviceType].SetActive(!value);
                ObjectRefs.instance.gameScreenRefs.patternGrid5x5[(int)ScreenHandler.instance._deviceType].SetActive(value);
                SetBingoComplete5x5 = 0;
                SetFreezeCard5x5 = 0;
                ShowChartGridl3x10 = false;
            }

            // Destroy is deferred to the end of the frame, so childCount and the GetChild indices
            // stay valid for the whole loop.
            for (int i = 0; i < ObjectRefs.instance.gameScreenRefs.pwTypeContainer.transform.childCount; i++ )
            {
                GameObject.Destroy(ObjectRefs.instance.gameScreenRefs.pwTypeContainer.transform.GetChild(i).gameObject);
            }
            ObjectRefs.instance.gameScreenRefs.powerPlayPanel.GetComponent<BoxCollider>().enabled = false;
            // Unfreezing also re-enables the collider disabled just above, but only if the bar was
            // frozen. In Pure_Bingo the unfreeze returns early, so the collider stays disabled
            // there.
            FreezePowerplay = false;
        }
    }

    #region TICKETS

    /// <summary>
    /// Write-only ticket count from 0 to 2 (index 3 is also read, so four ticket slots are needed).
    /// It restores the original ticket layout, then moves and scales tickets for the count and
    /// device, and shows them either through the in-game animator or by plain activation.
    /// </summary>
    public static int SetTickets
    {
        set
        {
            // Reset and Add are called on ResetObjs for both ticket grids before their layout is
            // changed.
            ResetObjs.Reset(ObjectRefs.instance.gameScreenRefs.bingoGrid5x5);
            ResetObjs.Add(ObjectRefs.instance.gameScreenRefs.bingoGrid5x5);
            ResetObjs.Reset(ObjectRefs.instance.gameScreenRefs.bingoGrid3x3);
            ResetObjs.Add(ObjectRefs.instance.gameScreenRefs.bingoGrid3x3);
            ScreenHandler handler = ScreenHandler.instance;
            Vector3 ticket1Pos, ticket2Pos;
            if (handler.GetTheme() == BingoThemes.Speed_Bingo) {
                ticket1Pos = handler.ticket1Pos3x3;
                ticket2Pos = handler.ticket2Pos3x3;
            }
            else {
                ticket1Pos = handler.ticket1Pos5x5;
                ticket2Pos = handler.ticket2Pos5x5;
            }
            // A zero cached position marks the first call for this grid type: current positions
            // and both grid scales are cached. Later calls write the cached values back first, so
            // each layout starts from the original spot instead of adding to earlier moves.
            if (ticket1Pos == Vector3.zero) {
                if (handler.GetTheme() == BingoThemes.Speed_Bingo) {
                    handler.ticket1Pos3x3 = handler.tickets[0].transform.localPosition;
                    handler.ticket2Pos3x3 = handler.tickets[1].transform.localPosition;
                }
                else {
                    handler.ticket1Pos5x5 = handler.tickets[0].transform.localPosition;
                    handler.ticket2Pos5x5 = handler.tickets[1].transform.localPosition;
                }
                handler.cardOriginalScale5x5 = TicketGrid5x5.transform.localScale;
                handler.cardOriginalScale3x3 = TicketGrid3x3.transform.localScale;
            }
            else {
                // Copying tickets[1]'s scale onto tickets[0] undoes the pivot scale that the
                // single-ticket tablet layout gives it.
                handler.tickets[0].transform.localScale = handler.tickets[1].transform.localScale;
                handler.tickets[0].transform.localPosition = ticket1Pos;
                handler.tickets[1].transform.localPosition = ticket2Pos;
                TicketGrid5x5.transform.localScale = handler.cardOriginalScale5x5;
                TicketGrid3x3.transform.localScale = handler.cardOriginalScale3x3;
            }
            // Any positive count puts ObjAnimator into InGame mode and makes the power-play panel
            // tappable.
            if (value > 0) {
                ObjAnimator.animType = AnimType.InGame;
                GameScreenRefs.powerPlayPanel.GetComponent<BoxCollider>().enabled = true;
            }
            // Two tickets on a tablet: each is moved halfway toward the slot two places along, and
            // both grids are scaled in proportion to the world-space width between centerLeft and
            // centerRight, centered between them, then shifted right by cardOffset plus a term
            // that grows linearly with that width.
            if (value == 2 && handler._deviceType == DeviceType.Tablet) {
                handler.tickets[0].transform.localPosition = Vector3.Lerp(handler.tickets[0].transform.localPosition, handler.tickets[2].transform.localPosition, 0.5f);
                handler.tickets[1].transform.localPosition = Vector3.Lerp(handler.tickets[1].transform.localPosition, handler.tickets[3].transform.localPosition, 0.5f);
                float centerWidth = GameScreenRefs.centerRight.transform.position.x - GameScreenRefs.centerLeft.transform.position.x;
                Debug.Log(centerWidth);
                float offset = centerWidth * 72.3f - 143.1f;
                Vector3 center = new Vector3((GameScreenRefs.centerRight.transform.position.x + GameScreenRefs.centerLeft.transform.position.x) * 0.5f, TicketGrid5x5.transform.position.y, 0f);
                TicketGrid5x5.transform.localScale = handler.cardOriginalScale5x5 * handler.cardScaleFactor5x5 * centerWidth;
                TicketGrid5x5.transform.position = center;
                TicketGrid5x5.transform.localPosition += Vector3.right * (handler.cardOffset + offset);
                center.y = TicketGrid3x3.transform.position.y;
                TicketGrid3x3.transform.position = center;
                TicketGrid3x3.transform.localPosition += Vector3.right * (handler.cardOffset + offset);
                TicketGrid3x3.transform.localScale = handler.cardOriginalScale3x3 * handler.cardScaleFactor3x3 * centerWidth;
            }
            else if (value == 1) {
                // One ticket on a phone sits halfway between the first two slots; on a tablet it
                // sits halfway between slots 0 and 3 and takes its scale from the theme's pivot
                // transform.
                if (handler._deviceType == DeviceType.Phone) {
                    handler.tickets[0].transform.localPosition = Vector3.Lerp(handler.tickets[0].transform.localPosition, handler.tickets[1].transform.localPosition, 0.5f);
                }
                else {
                    Transform pivot;
                    if (handler.GetTheme() == BingoThemes.Speed_Bingo) {
                        pivot = ObjectRefs.instance.gameScreenRefs.ticket1Pivot3x3;
                    }
                    else {
                        pivot = ObjectRefs.instance.gameScreenRefs.ticket1Pivot5x5;
                    }
                    handler.tickets[0].transform.localPosition = Vector3.Lerp(handler.tickets[0].transform.localPosition, handler.tickets[3].transform.localPosition, 0.5f);
                    handler.tickets[0].transform.localScale = pivot.localScale;
                }
            }
            else if (value == 0) {
                // Zero hides every ticket and skips both layouts.
                foreach (GameObject ticket in handler.tickets) {
                    ticket.SetActive(false);
                }
            }
            // Positive counts in InGame mode are handed to the in-game animator; otherwise the buy
            // menu is hidden for a positive count and the first value tickets are activated
            // directly.
            if (value > 0 && ObjAnimator.animType == AnimType.InGame) {
                ObjAnimator.instance.inGameAnimator.ShowInGameCards(value);
            }
            else {
                if (value > 0) {
                    ObjectRefs.instance.buyCardsMenuRefs.buyCardsMenu.SetActive(false);
                }
                for (int i = 0; i < value; i++) {
                    handler.tickets[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Write-only. Zero hides every 3x3 freeze overlay; any other value is a 1-based card number
    /// whose overlay is toggled, animated in InGame mode and switched directly otherwise. For
    /// example, value 2 toggles freezes[1].
    /// </summary>
    public static int SetFreezeCard3x3
    {
        set {
            GameObject[] freezes = ObjectRefs.instance.gameScreenRefs.bingoFreeze3x3;
            if (value == 0) {
                foreach (GameObject freeze in freezes) {
                    freeze.SetActive(false);
                }
            }
            else if (!freezes[value - 1].activeInHierarchy) {
                // The check uses activeInHierarchy, so an overlay under an inactive parent counts
                // as hidden and is shown rather than hidden.
                if (ObjAnimator.animType == AnimType.InGame) {
                    ObjAnimator.instance.inGameAnimator.ShowBingoFreeze(freezes[value - 1]);
                }
                else {
                    freezes[value - 1].SetActive(true);
                }
            }
            else {
                if (ObjAnimator.animType == AnimType.InGame) {
                    ObjAnimator.instance.inGameAnimator.HideBingoFreeze(freezes[value - 1]);
                }
                else {
                    freezes[value - 1].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Same toggle scheme as SetFreezeCard3x3, applied to the 5x5 freeze overlays.
    /// </summary>
    public static int SetFreezeCard5x5
    {
        set {
            GameObject[] freezes = ObjectRefs.instance.gameScreenRefs.bingoFreeze5x5;
            if (value == 0) {
                foreach (GameObject freeze in freezes) {
                    freeze.SetActive(false);
                }
            }
            else if (!freezes[value - 1].activeInHierarchy) {
                if (ObjAnimator.animType == AnimType.InGame) {
                    ObjAnimator.instance.inGameAnimator.ShowBingoFreeze(freezes[value - 1]);
                }
                else {
                    freezes[value - 1].SetActive(true);
                }
            }
            else {
                if (ObjAnimator.animType == AnimType.InGame) {
                    ObjAnimator.instance.inGameAnimator.HideBingoFreeze(freezes[value - 1]);
                }
                else {
                    freezes[value - 1].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The getter counts bingo-complete markers active in the hierarchy. The setter clears all of
    /// them on zero, or shows the marker for a 1-based card number without hiding the others.
    /// </summary>
    public static int SetBingoComplete3x3
    {
        get {
            int count = 0;
            foreach (GameObject complete in ObjectRefs.instance.gameScreenRefs.bingoComplete3x3) {
                if (complete.activeInHierarchy) {
                    count++;
                }
            }
            return count;
        }
        set {
            if (value == 0) {
                foreach (GameObject complete in ObjectRefs.instance.gameScreenRefs.bingoComplete3x3) {
                    complete.SetActive(false);
                }
            }
            else {
                GameObject target = ObjectRefs.instance.gameScreenRefs.bingoComplete3x3[value - 1];
                if (ObjAnimator.animType == AnimType.InGame) {
                    // In InGame mode the marker gets both the bingo-complete and puzzle-collected
                    // particle effects before the in-game animator shows it; outside InGame it is
                    // simply activated.
                    PFXManager.instance.SetPFX(target, PFXType.BingoComplete, null);
                    PFXManager.instance.SetPFX(target, PFXType.PuzzleCollected, null);
                    ObjAnimator.instance.inGameAnimator.ShowBingoComplete(target);
                }
                else {
                    target.SetActive(true);
                }
                // The bingo voice-over plays for every nonzero value, whether the marker was
                // animated or switched on directly.
                AudioManager.instance.PlayVoiceOvers(VoiceOverType.Bingo);
            }
        }
    }

    /// <summary>
    /// Same count-and-show scheme as SetBingoComplete3x3 for the 5x5 markers, and each assignment
    /// is logged through MyDebug first.
    /// </summary>
    public static int SetBingoComplete5x5
    {
        get {
            int count = 0;
            foreach (GameObject complete in ObjectRefs.instance.gameScreenRefs.bingoComplete5x5) {
                if (complete.activeInHierarchy) {
                    count++;
                }
            }
            return count;
        }
        set {
            MyDebug.Log("SetBingoComplete5x5 --------------> " + value);
            if (value == 0) {
                foreach (GameObject complete in ObjectRefs.instance.gameScreenRefs.bingoComplete5x5) {
                    complete.SetActive(false);
                }
            }
            else {
                GameObject target = ObjectRefs.instance.gameScreenRefs.bingoComplete5x5[value - 1];
                if (ObjAnimator.animType == AnimType.InGame) {
                    PFXManager.instance.SetPFX(target, PFXType.BingoComplete, null);
                    PFXManager.instance.SetPFX(target, PFXType.PuzzleCollected, null);
                    ObjAnimator.instance.inGameAnimator.ShowBingoComplete(target);
                }
                else {
                    target.SetActive(true);
                }
                AudioManager.instance.PlayVoiceOvers(VoiceOverType.Bingo);
            }
        }
    }

    #endregion
}
