/*
 * Runs a scripted first bingo round as a singleton component, showing tutorial scenes one at a
 * time in the order of the TutorialStates values. ShowNextScene moves the state forward by one. A
 * new scene opens only after WaitAndHideScene has cleared isCurrentSceneActive for the previous
 * one. The round goes from the purchase screen to a countdown and then to ShowInGameScreen, which
 * builds a fixed card and draw order and starts two coroutines. GenerateToken stops whenever a
 * card number is drawn and highlights that cell. DetectCellEvent restarts it once that cell is
 * tapped, until the last winning number allows Bingo and GameOver. DisableTutorial tears
 * everything down and ends with Initialize.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FenlaDex;
using TordeRex;
using Extensions;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Singleton assigned in Awake; every static member dereferences it, so none may be called
    /// before Awake has run.
    /// </summary>
    public static TutorialManager instance;

    /// <summary>
    /// Cast to int to index ObjManager.TutorialRefs.scenes, so the enum order must match the scene
    /// list order.
    /// </summary>
    public TutorialStates currentState = TutorialStates.None;
    public UISlider pwSlider;
    /// <summary>
    /// Draw positions (indexes into tokenList) that receive the five winning card numbers; the 5 is
    /// only the initial capacity.
    /// </summary>
    public List<int> winList = new List<int>(5);

    public bool isActive = true;
    /// <summary>
    /// Seconds between draws in GenerateToken; the two blink values drive WaitAndBlink.
    /// </summary>
    public float tokenWaitTime = 5;
    public float blinkWaitTime = 0.2f;
    public float blinkInterval = 2;

    /// <summary>
    /// Panels that already existed get their depth raised and later lowered again; panels added by
    /// BringObjToFront are destroyed instead.
    /// </summary>
    private List<UIPanel> panelsToReset = new List<UIPanel>();
    private List<UIPanel> panelsToRemove = new List<UIPanel>();
    /// <summary>
    /// Pulse tweens on the card and the Bingo button, removed by ResetTweens.
    /// </summary>
    private List<UITweener> tweensToRemove = new List<UITweener>();
    /// <summary>
    /// Cells already daubed; DetectCellEvent ignores taps on them.
    /// </summary>
    private List<GameObject> filledCells = new List<GameObject>();

    private MyAnimator myAnimator;
    private GameObject hit;
    private GameObject bingoBtn;
    /// <summary>
    /// Cell highlighted by TweenCell; only a tap on this cell counts as a daub.
    /// </summary>
    private GameObject cellToReset;

    private TweenScale tweenScale;
    private TweenAlpha tweenAlpha;
    private TweenColor tweenColor;

    private POWERPLAYTYPES pwType;

    /// <summary>
    /// 25 card numbers, five from each 15-number band in FillRow call order; entry i labels
    /// ScreenHandler cells[i].
    /// </summary>
    [SerializeField] private List<int> cellList;
    /// <summary>
    /// Complete draw order of the numbers 1 to 75, copied into NumberDisplay.
    /// </summary>
    [SerializeField] private List<int> tokenList = new List<int>(75);
    /// <summary>
    /// Scratch list shared by FillRow, FillTokenList, InitialPowerPlay and GetPlayType.
    /// </summary>
    private List<int> tempList;

    /// <summary>
    /// True from ShowScene until WaitAndHideScene finishes; it blocks ShowScene and pauses
    /// GenerateToken.
    /// </summary>
    private bool isCurrentSceneActive = false;
    /// <summary>
    /// Prevents overlapping GenerateToken runs; it is cleared only when a run stops on a card
    /// number.
    /// </summary>
    private bool isGenerating = false;
    /// <summary>
    /// Set once the last winning number is daubed, which lets a Bingo tap end the game.
    /// </summary>
    private bool isWin = false;
    /// <summary>
    /// Keeps GameOver from being scheduled twice.
    /// </summary>
    private bool isBingoTapped = false;
    private bool isFreeze = false;
    private bool isComplete = false;
    /// <summary>
    /// Depth of the tutorial menu panel, read in Start and added to panels brought to the front.
    /// </summary>
    private int depth;
    /// <summary>
    /// Daubs counted toward the power bar, capped at 3.
    /// </summary>
    private int powerPlayCount;
    /// <summary>
    /// Position in the draw order of the last winning number.
    /// </summary>
    private int winIndex;
    /// <summary>
    /// Items collected, counted by SetStats and paid out in GameOver.
    /// </summary>
    private int chestCount;
    private int coinCount;
    private int keyCount;
    /// <summary>
    /// Scene index kept for WaitAndHideScene and WaitAndBlink after the show or hide call returns.
    /// </summary>
    private int stateIndex;

    /// <summary>
    /// Balances granted when the tutorial finishes.
    /// </summary>
    public static int defaultCoins = 100;
    public static int defaultTickets = 10;
    public static int defaultKeys = 20;
    public static int defaultPowerUps = 5;

    public static bool IsActive
    {
        get { return instance.isActive; }
        set { instance.isActive = value; }
    }

    public static TutorialStates CurrentState
    {
        get { return instance.currentState; }
        set { instance.currentState = value; }
    }

    /// <summary>
    /// Returns all round state to its starting values; it leaves isActive alone.
    /// </summary>
    public static void Initialize()
    {
        CurrentState = TutorialStates.None;
        instance.pwType = POWERPLAYTYPES.NONE;
        instance.isGenerating = false;
        instance.isCurrentSceneActive = false;
        instance.ResetPanels();
        instance.tweensToRemove.Clear();
        instance.cellList.Clear();
        instance.tokenList.Clear();
        instance.filledCells.Clear();

        instance.isWin = false;
        instance.isBingoTapped = false;
        instance.isFreeze = false;
        instance.isComplete = false;
        instance.powerPlayCount = 0;

        instance.coinCount = 0;
        instance.keyCount = 0;
        instance.chestCount = 0;
    }

    /// <summary>
    /// Unless isError is true, it saves the tutorial as finished, grants default balances and syncs
    /// the profile. In either case it tears down the running round and returns to the Main screen.
    /// </summary>
    public static void DisableTutorial(bool isError = false)
    {
        IsActive = false;
        if (!isError)
        {
            MyPrefs.SetInt("IsTutorialActive", 0);
            SetProfileDefaults();
            LoadFile.instance.SendUserProfiledata();
            if (UserLogin.instance != null)
                LoadFile.instance.SetTutorial(isError);
        }

        // Stops GenerateToken and DetectCellEvent first, so they cannot act on state that is being
        // reset.
        instance.StopAllCoroutines();
        instance.ResetCell(instance.cellToReset);
        instance.ResetTweens();
        instance.HideScene();
        PFXManager.instance.ResetPFX();
        ScreenHandler.instance.DisableAllMenus();
        ObjManager.OtherRefs.backTint.SetActive(false);
        ScreenHandler.instance.openDialogs.Clear();
        ScreenHandler.instance.IsDialogInTransition = false;

        ScreenHandler.instance.SetScreen(UIScreen.Main);
        ScreenHandler.instance._isGameScreenOn = false;
        // Runs last because ResetTweens needs tweensToRemove, and this call clears that list.
        Initialize();
    }

    /// <summary>
    /// The tutorial is active unless the saved flag is 0 or the player already has XP.
    /// </summary>
    void Awake()
    {
        instance = this;
        IsActive = MyPrefs.GetInt("IsTutorialActive", 1) == 1;

        if (PlayerSession.getXps() > 0)
            IsActive = false;
    }

    // Use this for initialization
    void Start()
    {
        // BringObjToFront relies on this depth, so scenes must not be shown before Start.
        depth = ObjManager.TutorialRefs.tutorialMenu.GetComponent<UIPanel>().depth;
        pwSlider = ObjManager.PowerPlayPanel.GetComponentsInChildren<UISlider>(true)[0];
    }

    /// <summary>
    /// Reverses BringObjToFront. For example, a panel at depth 3 raised with a menu depth of 50
    /// goes 3 to 53 and back to 3. Added panels are destroyed rather than lowered.
    /// </summary>
    public void ResetPanels()
    {
        foreach (var item in panelsToReset)
        {
            item.depth = item.depth - depth;
        }
        foreach (var item in panelsToRemove)
        {
            Destroy(item);
        }
        panelsToReset.Clear();
        panelsToRemove.Clear();
    }

    /// <summary>
    /// A call made while a scene is still active is dropped, not queued.
    /// </summary>
    private void ShowScene(TutorialStates nextState)
    {
        MyDebug.Log("Tutorial Show State =>" + nextState);

        if (!isCurrentSceneActive)
        {
            isCurrentSceneActive = true;
            currentState = nextState;
            stateIndex = (int)(nextState);
            ShowSceneObj(stateIndex);
            BringObjToFront(stateIndex);
            BlinkEyes();
        }
    }

    /// <summary>
    /// Advances to the enum value after CurrentState, and only while the tutorial is active.
    /// </summary>
    public static void ShowNextScene()
    {
        if (!instance.isCurrentSceneActive && IsActive)
            instance.ShowScene(CurrentState + 1);
    }

    public void SetNextScene()
    {
        ShowNextScene();
    }

    public static void HideCurrentScene()
    {
        instance.HideScene();
    }

    /// <summary>
    /// With animation, the scene's OnDisable animator is expected to deactivate it; without, it is
    /// deactivated at once. Either way WaitAndHideScene completes the cleanup.
    /// </summary>
    public void HideScene(bool withAnim = true)
    {
        MyDebug.Log("Tutorial Hide State =>" + currentState);
        if (isCurrentSceneActive)
        {
            stateIndex = (int)(currentState);
            if (withAnim)
                HideSceneWithAnim(stateIndex);
            else
                ObjManager.TutorialRefs.scenes[stateIndex].scene.SetActive(false);

            StartCoroutine("WaitAndHideScene");
            StopCoroutine("WaitAndBlink");
        }
    }

    /// <summary>
    /// Polls every 0.1 s until the scene object is inactive. Only then are panels and tweens
    /// restored and the next scene allowed.
    /// </summary>
    IEnumerator WaitAndHideScene()
    {
        while (ObjManager.TutorialRefs.scenes[stateIndex].scene.activeSelf)
            yield return new WaitForSeconds(.1f);

        ResetPanels();
        ResetTweens();
        isCurrentSceneActive = false;
    }

    /// <summary>
    /// Deactivates every scene first, so only the requested one stays visible.
    /// </summary>
    private static void ShowSceneObj(int index)
    {
        foreach (var item in ObjManager.TutorialRefs.scenes)
            item.scene.SetActive(false);

        ObjManager.TutorialRefs.scenes[index].scene.SetActive(true);
    }

    /// <summary>
    /// Raises each listed object above the tutorial menu by adding depth to an existing UIPanel, or
    /// to a new one whose base depth is 1.
    /// </summary>
    private void BringObjToFront(int index)
    {
        UIPanel panel;
        foreach (var item in ObjManager.TutorialRefs.scenes[index].objsToBringFront)
        {
            panel = item.GetComponent<UIPanel>();
            if (panel == null)
            {
                panel = item.AddComponent<UIPanel>();
                panelsToRemove.Add(panel);
                panel.depth = 1;
            }
            else
                panelsToReset.Add(panel);

            panel.depth = panel.depth + depth;
            // Toggling active twice leaves the object as it was, but it runs the object's
            // OnDisable/OnEnable or OnEnable/OnDisable cycle.
            item.gameObject.SetActive(!item.gameObject.activeSelf);
            item.gameObject.SetActive(!item.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Picks five numbers from each of the bands 1–15, 16–30, 31–45, 46–60 and 61–75, for 25 in
    /// total.
    /// </summary>
    [ContextMenu("Fill Cells")]
    public void FillCellList()
    {
        cellList = new List<int>();
        FillRow(0);
        FillRow(15);
        FillRow(30);
        FillRow(45);
        FillRow(60);
    }

    /// <summary>
    /// Builds num+1 to num+15 (for example, 16–30 for num 15) and draws five distinct values by
    /// removing each pick.
    /// </summary>
    void FillRow(int num)
    {
        tempList = new List<int>();
        for (int i = num; i < (num + 15); i++)
            tempList.Insert(i - num, (i + 1));

        for (int i = 0; i < 5; i++)
        {
            // num is reused as the random index once the band list is built.
            num = Random.Range(0, tempList.Count);
            cellList.Add(tempList[num]);
            tempList.RemoveAt(num);
        }
    }

    [ContextMenu("Fill Tokens")]
    public void FillTokenList()
    {
        tokenList = new List<int>(new int[75]);
        tempList = new List<int>();

        tempList.AddRange(winList);
        int i = 0;
        int randomIndex = 0;

        //Fill the win chances
        for (; i < 5; i++)
        {
            randomIndex = Random.Range(0, tempList.Count);
            // Each winList value is a slot index, so values must be 0–74 and distinct for all five
            // numbers to be placed.
            tokenList[tempList[randomIndex]] = cellList[i];
            tempList.RemoveAt(randomIndex);
        }

        // 1 to 75 minus the five placed numbers leaves 70, exactly enough for the 70 empty slots.
        tempList = Enumerable.Range(1, 75).ToList();
        for (int j = 0; j < 5; j++)
            tempList.Remove(cellList[j]);

        //Fill rest list
        for (i = 0; i < 75; i++)
        {
            // 0 marks an empty slot because the draw numbers start at 1.
            if (tokenList[i] == 0)
            {
                randomIndex = Random.Range(0, tempList.Count);
                tokenList[i] = tempList[randomIndex];
                tempList.RemoveAt(randomIndex);
            }
        }

        // Finds the first value that appears nowhere on the card and swaps it with slot 0. For
        // example, if slot 0 holds 7 (on the card) and slot 2 holds 40, they trade places.
        randomIndex = tokenList.First(l => !cellList.Contains(l));
        int firstIndex = tokenList.FindIndex(t => t == randomIndex);

        randomIndex = tokenList[0];
        tokenList[0] = tokenList[firstIndex];
        tokenList[firstIndex] = randomIndex;

        // The highest winList position is the draw that completes the pattern.
        winIndex = winList.Max();
    }

    public void BackToMain()
    {
        DisableTutorial();
    }

    /// <summary>
    /// Sets up a free card and zero balances, switches to card selection, and 1.5 s later opens the
    /// next scene with the card pulsing.
    /// </summary>
    public void ShowPurchaseScreen()
    {
        if (!IsActive)
            return;

        ProfileManager.Card1Cost = 0;
        ProfileManager.TotalPowerPlaysLeft = 0;
        ResetObjs.Reset(ObjManager.CardList[0]);
        ObjManager.ShowWaitMessage = WaitMessageType.BuyCardToStartGame;
        Defined.roomname = NORMALROOM.Statue_of_Liberty_USA.ToString();
        RoomMenuHandler.instance.SetRoomBackGround();
        ScreenHandler.instance.SetScreen(UIScreen.CardSelection);
        pwSlider.value = 0f;
        ObjManager.ScrollBtn.SetActive(false);
        ObjManager.SetLeaderBoardTabsInGame = 0;
        ProfileManager.BingoLeft = 1;
        ProfileManager.TotalPlayers = 1;
        ProfileManager.TotalCardsLeft = 1;
        ObjManager.gameLogic.StopAllCoroutines();
        // Balances are zeroed for the tutorial round; SetProfileDefaults restores them when it
        // ends.
        ResetProfileDefaults();
        Invoke("ShowBuyCardScene", 1.5f);
    }

    private void ShowBuyCardScene()
    {
        ShowNextScene();
        // Recorded so that ResetTweens removes the pulse when the scene hides.
        tweensToRemove.Add(ObjManager.CardList[0].SetTween(TweenType.TweenScale, PlayStyle.PingPong, .3f, 0, ObjManager.CardList[0].transform.localScale, ObjManager.CardList[0].transform.localScale * 1.1f));
    }

    public void ShowWaitScreen()
    {
        ScreenHandler.instance._currentScreen = UIScreen.Wait;
        ObjManager.ShowWaitMessage = WaitMessageType.GameStartsIn;
        // StartGameTimer shows the countdown and then opens the game screen.
        StartCoroutine("StartGameTimer");
    }

    /// <summary>
    /// Order matters: the cells must exist before FillCellLabels indexes them. FillCellLabels
    /// builds cellList, which FillTokens needs before the draw starts.
    /// </summary>
    public void ShowInGameScreen()
    {
        ObjManager.SetTickets = 0;
        ObjManager.BingoPanel5x5.SetActive(true);
        ScreenHandler.instance.tickets = ScreenHandler.instance.SetTicket();
        ObjManager.SetTickets = 1;

        ScreenHandler.instance.cells = new List<CellInfo>();
        // The name order from GetQuadCells decides which cellList number each cell shows.
        ScreenHandler.instance.FillCells(GetQuadCells());
        foreach (var item in ScreenHandler.instance.cells)
        {
            item.daubSprite.enabled = false;
            item.powerplaySprite.enabled = false;
            item.content.color = Color.black;
        }
        FillCellLabels();
        FillTokens();
        InitialPowerPlay();
        // Found by child path on the first ticket; DetectCellEvent compares taps against it.
        bingoBtn = ScreenHandler.instance.tickets[0].transform.Find("BingoBtnPanel").Find("BingoBtn_Tab").gameObject;
        StartCoroutine("DetectCellEvent");
    }

    /// <summary>
    /// Coins are 50 per collected coin item, so 2 coin cells pay 100; keys and tickets are fixed.
    /// </summary>
    private void GameOver()
    {
        MyDebug.Log("keyCount" + keyCount + "chestCount" + chestCount);
        ObjManager.SetBingoComplete5x5 = 1;
        ObjManager.ShowGameRewardMenu = true;
        ProfileManager.XpInGame = 0;
        ProfileManager.CoinInGame = (50 * coinCount);
        ProfileManager.KeysInGame = 1;
        ProfileManager.TicketInGame = 2;
        ProfileManager.ChestsInGame = chestCount;
        ObjManager.SetCardRank = new List<int>(new int[] { 1 });
    }

    /// <summary>
    /// Gives defaultTickets − 2 tickets (8 with the defaults) and a puzzle id from 0 to 8, because
    /// the int max of Random.Range is exclusive.
    /// </summary>
    public void SetRewards()
    {
        ProfileManager.CoinsReward = defaultCoins;
        ProfileManager.PowerUpReward = defaultPowerUps;
        ProfileManager.TicketsReward = defaultTickets - 2;
        int puzzleid = Random.Range(0, 9);
        ObjManager.JigsawRewardID = puzzleid;
    }

    /// <summary>
    /// Writes each balance both to ProfileManager and to the saved prefs.
    /// </summary>
    public static void SetProfileDefaults()
    {
        MyPrefs.SetInt("XPs", 0);
        ProfileManager.TotalCoins = defaultCoins;
        ProfileManager.TotalTickets = defaultTickets;
        ProfileManager.TotalKeys = defaultKeys;
        ProfileManager.TotalPowerPlaysLeft = defaultPowerUps;
        PlayerSession.setCoins(ProfileManager.TotalCoins);

        MyPrefs.SetInt("TotalCoins", ProfileManager.TotalCoins);
        MyPrefs.SetInt("BingoTickets", defaultTickets);
        MyPrefs.SetInt("Keys", defaultKeys);
        MyPrefs.SetInt("BingoPowerUps", defaultPowerUps);
        MyDebug.Log("_____________SetProfileDefaults called______________________" + ProfileManager.TotalCoins);
    }

    public static void ResetProfileDefaults()
    {
        MyPrefs.SetInt("XPs", 0);
        ProfileManager.TotalCoins = 0;
        ProfileManager.TotalTickets = 0;
        ProfileManager.TotalKeys = 0;
        ProfileManager.TotalPowerPlaysLeft = 0;

        MyPrefs.SetInt("TotalCoins", ProfileManager.TotalCoins);
        MyPrefs.SetInt("BingoTickets", 0);
        MyPrefs.SetInt("Keys", 0);
        MyPrefs.SetInt("BingoPowerUps", 0);
    }

    /// <summary>
    /// Collects the BingoCell-tagged children of the first 5x5 grid and sorts them by name string,
    /// which sets their indexes.
    /// </summary>
    public List<GameObject> GetQuadCells()
    {
        List<GameObject> cells = new List<GameObject>();

        for (int j = 0; j < ObjManager.GameScreenRefs.cellGrid5x5[0].transform.childCount; j++)
        {
            hit = ObjManager.GameScreenRefs.cellGrid5x5[0].transform.GetChild(j).gameObject;
            if (hit.tag == "BingoCell")
                cells.Add(hit);
        }

        //sorting according to name.
        cells = cells.OrderBy(t => t.name).ToList();
        return cells;
    }

    /// <summary>
    /// Regenerates cellList and then labels cells[i] with cellList[i], so there must be no more
    /// cells than its 25 entries.
    /// </summary>
    public void FillCellLabels()
    {
        FillCellList();

        int index = 0;
        foreach (var item in ScreenHandler.instance.cells)
        {
            item.content.text = cellList[index] + "";
            index++;
        }
    }

    /// <summary>
    /// NumberDisplay's token list is what GenerateToken consumes.
    /// </summary>
    public void FillTokens()
    {
        FillTokenList();
        NumberDisplay.instance._tokenList.Clear();
        NumberDisplay.instance._tokenList.AddRange(tokenList);
        StartCoroutine("GenerateToken");
    }

    /// <summary>
    /// Shows 3, 2 and 1 for one second each (count starts at 4 and is decremented before display),
    /// and then opens the game.
    /// </summary>
    IEnumerator StartGameTimer()
    {
        int count = 4;
        ProfileManager.WaitTimeLeft = count;
        while (count > 1)
        {
            count = count - 1;
            ProfileManager.WaitTimeLeft = count;
            yield return new WaitForSeconds(1f);
        }
        ShowInGameScreen();
    }

    IEnumerator ShowJigsaw()
    {
        // A 0.3 s delay before advancing to the next scene.
        yield return new WaitForSeconds(.3f);
        ShowNextScene();
    }

    public void ContinueJigsaw()
    {
        RewardAnimator.instance.MergePiece();
    }

    /// <summary>
    /// Checks every frame for a mouse press on the NGUI hovered object and runs for the whole
    /// round. Cell taps and Bingo or other taps are handled separately.
    /// </summary>
    IEnumerator DetectCellEvent()
    {
        bool isFill = false;
        while (true)
        {
            hit = UICamera.hoveredObject;
            if (Input.GetMouseButtonDown(0) && hit != null)
            {
                if (hit.tag == "BingoCell")
                {
                    if (!filledCells.Contains(hit))
                    {

                        int index = ScreenHandler.instance.cells.FindIndex(t => t.Obj == hit);

                        // Only the highlighted cell counts. Other unfilled cells still reach
                        // SetSpriteOnCell below but are not added to filledCells.
                        if (cellToReset != null && cellToReset == hit)
                        {
                            isFill = true;
                            // The bar rises only while the slider reports that it has reset, up to
                            // 3. Reaching 3 during the DaubCell scene advances the tutorial.
                            if (powerPlayCount < 3 && ScreenHandler.instance._isSliderReset)
                            {
                                powerPlayCount++;
                                ScreenHandler.instance.SetPowerSlider(powerPlayCount);
                            }

                            if (powerPlayCount == 3 && currentState == TutorialStates.DaubCell)
                                ShowNextScene();

                            ResetCell(hit);
                            SetStats(ScreenHandler.instance.cells[index].powerplaySprite);
                            // With winIndex 40, the daub made after the 41st draw wins; any
                            // earlier daub resumes drawing.
                            if (NumberDisplay.instance._generatedList.Count == winIndex + 1)
                            {
                                ShowNextScene();

                                isWin = true;
                                PatternAnim.instance.SetTutorialWinPattern();
                                PatternAnim.instance.Initialize();
                                ResetObjs.Add(bingoBtn);
                                tweensToRemove.Add(bingoBtn.SetTween(TweenType.TweenScale, PlayStyle.PingPong, .3f, 0, bingoBtn.transform.localScale, bingoBtn.transform.localScale * 1.1f));
                                StopCoroutine("GenerateToken");
                            }
                            else
                            {
                                StartCoroutine("GenerateToken");
                            }

                            // The daub sprite is shown 0.4 s later.
                            StartCoroutine(RecheckFilledCell(ScreenHandler.instance.cells.First(t => t.Obj == hit).daubSprite));
                        }

                        if (isFill)
                        {
                            filledCells.Add(hit);
                            isFill = false;
                        }

                        // The type is reset to NONE so the tapped cell does not get a type left
                        // over from InitialPowerPlay or ResetPowerUpBar.
                        ScreenHandler.instance._powerPlayType = POWERPLAYTYPES.NONE;

                        ScreenHandler.instance.SetSpriteOnCell(hit, true);
                    }
                }
                else
                {
                    #region Click on Detection
                    // The Bingo button works when the card is not frozen, or while the PressBingo
                    // scene is showing. Before a win it freezes the card for 5 s; after a win, the
                    // first press hides the scene and schedules GameOver.
                    if (hit == bingoBtn && (!isFreeze || currentState == TutorialStates.PressBingo && isCurrentSceneActive))
                    {
                        if (isWin)
                        {
                            if (!isBingoTapped)
                            {
                                isBingoTapped = true;
                                HideScene();
                                Invoke("GameOver", .5f);
                            }
                        }
                        else if (!isFreeze)
                        {
                            ObjManager.SetFreezeCard5x5 = 1;
                            isFreeze = true;
                            StartCoroutine("UpdateFreezeTime");
                        }
                    }
                    else if (currentState == TutorialStates.PowerupBarCooldown && (pwSlider.value < 0.7f))
                    {
                        HideScene();
                    }
                    #endregion
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Shows 5, 4, 3, 2 and 1, each after a one-second wait, and then clears isFreeze, about 5 s in
    /// all.
    /// </summary>
    IEnumerator UpdateFreezeTime()
    {
        int time = 5;
        ProfileManager.Card1FreezeTime = time;
        while (time > 0)
        {
            yield return new WaitForSeconds(1f);
            ProfileManager.Card1FreezeTime = time;
            time--;
        }
        ObjManager.SetFreezeCard5x5 = 1;
        isFreeze = false;
    }

    /// <summary>
    /// After a 1 s start delay, it draws while tokens remain. A DaubCell scene is hidden at once;
    /// any other scene pauses the draw until it closes.
    /// </summary>
    IEnumerator GenerateToken()
    {
        float waitTime = tokenWaitTime;

        if (isGenerating)
            yield break;

        isGenerating = true;
        yield return new WaitForSeconds(1f);
        while (NumberDisplay.instance._tokenList.Count > 0)
        {
            if (isCurrentSceneActive && currentState == TutorialStates.DaubCell)
            {
                HideScene();
                waitTime = tokenWaitTime;
            }
            else while (isCurrentSceneActive) yield return null;

            Defined.ISEVENT = false;
            // Draws via NumberDisplay, whose _generatedNumber is read next.
            NumberDisplay.instance.tweenTokens.Invoke();

            // A card number ends this run; DetectCellEvent restarts it after the daub.
            if (cellList.Contains(NumberDisplay.instance._generatedNumber))
            {
                TweenCell(NumberDisplay.instance._generatedNumber);
                isGenerating = false;
                yield break;
            }

            // After the first draw, it waits 0.5 s, shortens the interval to 2 s and advances the
            // tutorial.
            if (NumberDisplay.instance._generatedList.Count == 1)
            {
                yield return new WaitForSeconds(.5f);
                waitTime = 2;
                ShowNextScene();
            }

            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// Finds the cell whose label parses to num; unparsable labels count as 0, which no draw from 1
    /// to 75 matches. It pulses the background and label colours and remembers the cell for the
    /// daub check.
    /// </summary>
    private void TweenCell(int num)
    {
        int val;

        if (ScreenHandler.instance.cells.Where(t => ((int.TryParse(t.content.text, out val) ? val : 0) == num)).Count() > 0)
        {
            hit = ScreenHandler.instance.cells.Where(t => ((int.TryParse(t.content.text, out val) ? val : 0) == num)).ToArray()[0].Obj;
            tweenColor = TweenColor.Begin(hit, .3f, new Color(.58f, .33f, .102f));
            tweenColor.from = Color.white;
            tweenColor.style = UITweener.Style.PingPong;

            tweenColor = TweenColor.Begin(hit.GetComponentsInChildren<UILabel>(true)[0].gameObject, .3f, Color.white);
            tweenColor.from = Color.black;
            tweenColor.style = UITweener.Style.PingPong;
            cellToReset = hit;
        }
    }

    /// <summary>
    /// Disables the colour tweens and restores the white background and black label. A null
    /// argument does nothing, which covers DisableTutorial when no cell is highlighted.
    /// </summary>
    private void ResetCell(GameObject go)
    {
        if (go != null)
        {
            tweenColor = go.GetComponent<TweenColor>();
            if (tweenColor != null)
            {
                tweenColor.enabled = false;
                go.GetComponent<UISprite>().color = Color.white;
            }

            var label = go.GetComponentsInChildren<UILabel>(true)[0];
            tweenColor = label.GetComponent<TweenColor>();
            if (tweenColor != null)
            {
                tweenColor.enabled = false;
                label.color = Color.black;
            }
        }
    }

    /// <summary>
    /// Places a key on one of cells 0–4, a mystery chest on a different one of cells 0–4, and
    /// another chest on one of cells 5–24. For example, a first pick of 2 leaves [0,1,3,4] for the
    /// second.
    /// </summary>
    private void InitialPowerPlay()
    {
        int rand;
        tempList = Enumerable.Range(0, 5).ToList();

        rand = tempList[Random.Range(0, 5)];
        ScreenHandler.instance._powerPlayType = POWERPLAYTYPES.KEY;
        ScreenHandler.instance.SetSpriteOnCell(ScreenHandler.instance.cells[rand].Obj, true);
        tempList.Remove(rand);

        rand = tempList[Random.Range(0, 4)];
        ScreenHandler.instance._powerPlayType = POWERPLAYTYPES.MYSTERYCHEST;
        ScreenHandler.instance.SetSpriteOnCell(ScreenHandler.instance.cells[rand].Obj, true);
        tempList.Remove(rand);

        rand = Enumerable.Range(5, 20).ToList()[Random.Range(0, 20)];
        ScreenHandler.instance._powerPlayType = POWERPLAYTYPES.MYSTERYCHEST;
        ScreenHandler.instance.SetSpriteOnCell(ScreenHandler.instance.cells[rand].Obj, true);
    }

    /// <summary>
    /// Acts only when the bar is full at 3. It puts pwType, set by GetPlayType, on one random cell
    /// with no power play or daub. It then empties the bar, starts the animation, clears pwType,
    /// and advances after 1 s during the PowerupBarFull scene.
    /// </summary>
    public void ResetPowerUpBar()
    {
        if (powerPlayCount == 3)
        {
            HideScene();
            powerPlayCount = 0;

            Defined.powerupplacedlists = new List<GameObject>();

            List<GameObject> availableCells = ScreenHandler.instance.cells.Where(t => !t.powerplaySprite.enabled).Where(t => !t.daubSprite.enabled).Select(t => t.Obj).ToList();
            Defined.powerupplacedlists.Add(availableCells[Random.Range(0, availableCells.Count)]);

            ScreenHandler.instance.SetPowerSlider(powerPlayCount);

            foreach (var item in Defined.powerupplacedlists)
            {
                ScreenHandler.instance._powerPlayType = pwType;
                ScreenHandler.instance.SetSpriteOnCell(item, true);
            }

            ObjAnimator.InitiatePowerPlay(pwType);
            pwType = POWERPLAYTYPES.NONE;
            if (currentState == TutorialStates.PowerupBarFull)
                Invoke("SetNextScene", 1f);
        }
    }

    /// <summary>
    /// Counts an item only when its sprite is visible, matching by sprite name.
    /// </summary>
    private void SetStats(UISprite pwSprite)
    {
        if (pwSprite.enabled)
        {
            switch (pwSprite.spriteName)
            {
                case "HUD_BTN_card_Treasure_box":
                    chestCount++;
                    break;
                case "HUD_BTN_card_key":
                    keyCount++;
                    break;
                case "HUD_BTN_card_coin":
                    coinCount++;
                    break;
            }
        }
    }

    /// <summary>
    /// The list holds only 3, and Random.Range(0, 1) is always 0, so this always returns and stores
    /// the enum value 3.
    /// </summary>
    public POWERPLAYTYPES GetPlayType()
    {
        tempList = new List<int>(new int[] { 3 });
        return (pwType = (POWERPLAYTYPES)tempList[Random.Range(0, 1)]);
    }

    /// <summary>
    /// Resets and re-registers each tweened object and destroys its tween. Entries stay listed, and
    /// destroyed ones compare equal to null on later passes.
    /// </summary>
    private void ResetTweens()
    {
        foreach (var item in tweensToRemove)
        {
            if (item != null)
            {
                ResetObjs.Reset(item.gameObject);
                ResetObjs.Add(item.gameObject);
                Destroy(item);
            }
        }
    }

    IEnumerator RecheckFilledCell(UISprite sprite)
    {
        yield return new WaitForSeconds(.4f);
        sprite.enabled = true;
    }

    public void PlayTutorial()
    {
        HideScene();
    }

    /// <summary>
    /// Plays the first MyAnimator set to fire on OnDisable. If there is none, the indexing throws,
    /// and the error is logged rather than rethrown.
    /// </summary>
    private void HideSceneWithAnim(int index)
    {
        try
        {
            myAnimator = ObjManager.TutorialRefs.scenes[index].scene.GetComponents<MyAnimator>()
                                        .Where(t => t.animEvent == MyAnimator.AnimEvent.OnDisable).ToArray()[0];
            myAnimator.Play();
        }
        catch (System.Exception e)
        {
            MyDebug.LogError(e.Message);
        }
    }

    /// <summary>
    /// Grants defaults, saves the tutorial as finished and hides the scene. Unlike DisableTutorial,
    /// it does not stop coroutines or change screens.
    /// </summary>
    public void CloseTutorial()
    {
        SetProfileDefaults();
        IsActive = false;
        MyPrefs.SetInt("IsTutorialActive", 0);
        HideScene();
        currentState = TutorialStates.None;
    }

    public void ContinueReward()
    {
        HideScene();
    }

    public void EndTutorial()
    {
        HideScene();
    }

    #region Blink
    /// <summary>
    /// Restarts blinking so that only one WaitAndBlink runs at a time.
    /// </summary>
    public void BlinkEyes()
    {
        StopCoroutine("WaitAndBlink");
        StartCoroutine("WaitAndBlink");
    }

    /// <summary>
    /// Blinks only scenes whose eye sprite is the open-eye frame. With the defaults the eyes stay
    /// open 2 s and closed 0.2 s, repeating until HideScene stops it.
    /// </summary>
    IEnumerator WaitAndBlink()
    {
        UISprite blinkSprite = ObjManager.TutorialRefs.scenes[stateIndex].eyes;
        if (blinkSprite.spriteName != "Mascot_0010_Charcter-3")
        {
            yield break;
        }
        else
        {
            while (true)
            {
                yield return new WaitForSeconds(blinkInterval);
                blinkSprite.spriteName = "Mascot_0016_Charcter-5";
                yield return new WaitForSeconds(blinkWaitTime);
                blinkSprite.spriteName = "Mascot_0010_Charcter-3";
            }
        }
    }
    #endregion
}
