/*
 * Drives the menu, card, power-up, carousel, puzzle, mini-game, friends-panel, transition and
 * button animations by building NGUI tweens on scene objects. One MonoBehaviour keeps a static
 * instance and static object references. Its public methods are the UI event targets, and they
 * forward to nested serializable animator classes; each class keeps its own state enum and reuses
 * its tween fields. Multi-stage effects are chained through tween onFinished callbacks: each
 * callback removes itself, moves the state enum on and starts the next stage, and the state enums
 * decide which clicks are accepted. ResetObjs groups tagged "BuyCards", "InGame", "PuzzleOpen" and
 * "PuzzleUnlock" let a whole screen be put back in one call. The instance must be set in Awake and
 * objRefs in Start before any animation method runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TordeRex;
using System.Linq;
/*
 *  Manages all the animations for the various game objects
 * 
 **/
/// <summary>
/// Handles animations in BIG
/// </summary>
public class ObjAnimator : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and used by every static helper and nested class to reach the animators, so
    /// only one ObjAnimator is expected in the scene; a later Awake replaces the earlier one.
    /// </summary>
    public static ObjAnimator instance;
    /// <summary>
    /// Filled in Start from ObjectRefs.instance; the nested animators read it everywhere, so
    /// calling them before Start has run dereferences null.
    /// </summary>
    public static ObjectRefs objRefs;

    /// <summary>
    /// Nested animators are serialized fields, so their timings and offsets are tuned in the
    /// inspector rather than in code.
    /// </summary>
    public MainMenuAnimator mainMenuAnimator;
    public BuyCardAnimator buyCardAnimator;
    public InGameAnimator inGameAnimator;
    public CarouselAnimator carouselAnimator;
    public ShopMenuAnimator shopMenuAnimator;
    public JigsawCompleteAnimator jigsawCompleteAnimator;
    public MiniGameAnimator miniGameAnimator;
    public MiscellaneousAnim miscellaneousAnim;
    public CommonAnim commonAnim;

    /// <summary>
    /// Backing store for the static animType property; hidden from the inspector because it is set
    /// only through code.
    /// </summary>
    [HideInInspector]
    public AnimType mAnimType;

    /// <summary>
    /// While true, OpenMysteryChest and SkipMysteryChest do nothing.
    /// </summary>
    public bool isSkip;

    /// <summary>
    /// Set by SetPowerPlay once the power-up bar is full and cleared by InGameAnimator.PlacePowerUp
    /// when the pieces have landed on their cells.
    /// </summary>
    public static bool isPowerUpActive;
    /// <summary>
    /// Cleared by StartTransition and set by EndTransition during a transition, so only the first
    /// EndTransition per transition stores its delegates; later calls return at once.
    /// </summary>
    public static bool isEndTransitionCalled;
    /// <summary>
    /// Set true by CloseRewardScreen just before the chest-lost notice is closed; nothing in this
    /// class clears it.
    /// </summary>
    public static bool isCloseGameReward;

    /// <summary>
    /// Set true by CollectRewards every time a reward is collected.
    /// </summary>
    public bool inGameState;
    /// <summary>
    /// Objects currently pressed or selected; release and deselect animate only objects found here.
    /// Press and select add without a duplicate check and Remove takes one entry, so two presses of
    /// the same button need two releases to leave the list.
    /// </summary>
    public List<GameObject> pressedBtns = new List<GameObject>();
    /// <summary>
    /// Seconds between the three refresh passes made by the test coroutine.
    /// </summary>
    public float refreshTime = 0.1f;

    void Awake()
    {
        // Runs before any Start, so other objects' Start methods can already use
        // ObjAnimator.instance.
        instance = this;
    }

    void Start()
    {
        // Done in Start rather than Awake so that ObjectRefs has had its own Awake and set its
        // instance.
        objRefs = ObjectRefs.instance;
    }

    #region [ HELPER FUNCTIONS ]

    /// <summary>
    /// Static shortcut that reads and writes mAnimType on the single instance; it throws if
    /// instance has not been set yet.
    /// </summary>
    public static AnimType animType
    {
        set
        {
            instance.mAnimType = value;
        }

        get
        {
            return instance.mAnimType;
        }
    }

    /// <summary>
    /// Static entry point for the transition overlay; the real work and the guard against
    /// overlapping transitions are in MiscellaneousAnim.StartTransition.
    /// </summary>
    public static void StartTransition(EventDelegate delOnPause = null, EventDelegate delOnCompleted = null)
    {
        instance.miscellaneousAnim.StartTransition(delOnPause, delOnCompleted);
    }

    /// <summary>
    /// Static entry point; MiscellaneousAnim.EndTransition ignores the call if it was already made
    /// for the current transition.
    /// </summary>
    public static void EndTransition(EventDelegate delOnResume = null, EventDelegate delOnCompleted = null)
    {
        instance.miscellaneousAnim.EndTransition(delOnResume, delOnCompleted);
    }

    #endregion [ HELPER FUNCTIONS ]

    /// <summary>
    /// The animate main menu.
    /// Clouds, rays and floating motion on main menu.(Called From screen handler)
    /// </summary>
    /// <returns>The main menu.</returns>
    public IEnumerator AnimateMainMenu()
    {
        // The integer Random.Range excludes its upper bound, so it returns 0 or 1 and each
        // direction has an equal chance. The clouds get this value and the rays get its negation,
        // so they always turn opposite ways.
        bool clockWise = (Random.Range(0, 2) == 0) ? false : true;
        mainMenuAnimator.TweenCloud(clockWise);
        mainMenuAnimator.TweenRipple();
        mainMenuAnimator.TweenRays(!clockWise);
        mainMenuAnimator.FloatIslands();
        // The single yield only makes this a coroutine; every tween has already been started
        // before the first frame passes.
        yield return null;
    }

    /// <summary>
    /// Adding pressed game object to pressed list.
    /// Triggering event for pressed animation.
    /// </summary>
    /// <param name="obj">Pressing game object</param>
    public void BtnPress(GameObject obj)
    {
        // The object is recorded before the animation starts so that the matching BtnRelease finds
        // it and plays the release.
        pressedBtns.Add(obj);
        instance.commonAnim.BtnPress(obj);
    }

    /// <summary>
    /// Pressed released game objects. Triggering event for release animation.
    /// </summary>
    /// <param name="obj">Released game object</param>
    public void BtnRelease(GameObject obj)
    {
        // A release with no recorded press, such as a finger sliding onto the button, plays no
        // animation.
        if (pressedBtns.Contains(obj))
        {
            pressedBtns.Remove(obj);
            instance.commonAnim.BtnRelease(obj);
        }
    }
    /// <summary>
    /// Selecting game object, and add object to pressList.
    /// </summary>
    /// <param name="obj">Selecting game object</param>
    public void BtnSelect(GameObject obj)
    {
        // Selection shares pressedBtns with presses, so BtnDeselect and BtnRelease can each remove
        // an entry added by the other.
        pressedBtns.Add(obj);
        instance.commonAnim.BtnSelected(obj);
    }
    /// <summary>
    /// Deselecting game object , and remove it from pressList.
    /// </summary>
    /// <param name="obj">Deselecting game object</param>
    public void BtnDeselect(GameObject obj)
    {
        if (pressedBtns.Contains(obj))
        {
            pressedBtns.Remove(obj);
            instance.commonAnim.BtnDeselected(obj);
        }
    }
    /// <summary>
    /// Play click sound for Clicked game object
    /// </summary>
    /// <param name="obj">Clicked game object</param>
    public void BtnClick(GameObject obj)
    {
        // The click sound always plays; the scale cleanup below runs only for objects that carry a
        // TweenScale.
        AudioManager.instance.PlaySFX(SFXType.Click);
        
        TweenScale tween = obj.GetComponent<TweenScale>();
        // The cleanup waits one tween duration, so it runs after the click's scale animation has
        // had time to finish.
        if (tween != null)
            StartCoroutine(WaitAndDisabelTween(tween, tween.duration));
        
    }
    /// <summary>
    /// handling alpha for pressed state game object
    /// </summary>
    /// <param name="obj">pressed game object (Island)</param>
    public void IslandPress(GameObject obj)
    {
        pressedBtns.Add(obj);
        instance.commonAnim.IslandPress(obj);
    }
    /// <summary>
    /// handling alpha for Released state game object
    /// </summary>
    /// <param name="obj">Released game object (Island)</param>
    public void IslandRelease(GameObject obj)
    {
        if (pressedBtns.Contains(obj))
        {
            pressedBtns.Remove(obj);
            instance.commonAnim.IslandRelease(obj);
        }
    }
    /// <summary>
    /// Disable tween, wait and disfigre its, disables its childs.
    /// </summary>
    /// <returns>The and disabel tween.</returns>
    /// <param name="tween">Tween.</param>
    /// <param name="waitTime">Wait time.</param>
    IEnumerator WaitAndDisabelTween(TweenScale tween, float waitTime)
    {
        // Runs on this MonoBehaviour, so it is cancelled if this object is disabled before the
        // wait ends.
        yield return new WaitForSeconds(waitTime);
        if (tween != null)
        {
            // A button hidden during its own tween stays in a half-scaled state; here its tween is
            // stopped and ResetObjs puts back its recorded state.
            if (!tween.gameObject.activeInHierarchy)
            {
                tween.enabled = false;
                ResetObjs.Reset(tween.gameObject);
            }
            // Objects named exactly "PressedSprite" are hidden after the tween, whether or not
            // they are still active.
            if(tween.gameObject.name == "PressedSprite")
            {
                tween.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Select card from the buy card scene
    /// </summary>
    /// <param name="go">Card game object</param>
    public void SelectCard(GameObject go)
    {
        // Outside the tutorial, clicks count only in the CardAppear state set by ShowCards, so
        // taps during the panel slide-in or after a choice are ignored. During the tutorial's
        // card-purchase step the card is animated with no cost check and no purchase call.
        if (!TutorialManager.IsActive && instance.buyCardAnimator.buyCardAnimState == BuyCardAnimState.CardAppear)
        {
            //Card selection
            int cardNo = ObjManager.CardList.FindIndex(t => t == go);
            // cardNo is the card's position in ObjManager.CardList. Positions 0 to 3 map to
            // Card1Cost to Card4Cost, and any other index leaves the cost at 0.
            int cost = 0;
            switch (cardNo)
            {
                case 0:
                    cost = ProfileManager.Card1Cost;
                    break;
                case 1:
                    cost = ProfileManager.Card2Cost;
                    break;
                case 2:
                    cost = ProfileManager.Card3Cost;
                    break;
                case 3:
                    cost = ProfileManager.Card4Cost;
                    break;
            }
            // With too few tickets the ticket shop opens and the method returns before the
            // colliders are disabled, so the cards stay clickable after the shop closes.
            if (ProfileManager.TotalTickets < cost)
            {
                //Open shop menu if tickets not enough
                ScreenHandler.instance.OpenShopBtn(ObjManager.ShopMenuRefs.ticketTab);
                // Nothing is selected and CURRENT_CARDS_COUNT keeps its previous value on this
                // path.
                return;
            }
            //Stop other card interactions
            ScreenHandler.instance.ToggleBuyCardsCollider(false);
            //Start selection animation
            instance.buyCardAnimator.SelectCard(go);
            //Buy card selected
            FenlaDex.Defined.CURRENT_CARDS_COUNT = cardNo + 1;
            // The purchase starts after the colliders are off and the select animation has begun.
            // For example, tapping the third card gives cardNo 2, so CURRENT_CARDS_COUNT is set to
            // 3 before BuyCardsOnClick.
            ScreenHandler.instance.BuyCardsOnClick();
        }
        else if(TutorialManager.CurrentState == TutorialStates.CardPurchase)
        {
            //Stop other card interactions
            ScreenHandler.instance.ToggleBuyCardsCollider(false);
            //Start selection animation
            instance.buyCardAnimator.SelectCard(go);
            //Show tutorial hand pointer animation
            TutorialManager.HideCurrentScene();
            // In the tutorial the current scene is hidden before the wait screen is shown, so the
            // two overlays do not stack.
            TutorialManager.instance.ShowWaitScreen();
        }
    }

    public void ShakeCard(Animator anim){
		anim.Play (0);
	}

    /// <summary>
    /// Set powerplay flag
    /// </summary>
    public void SetPowerPlay()
    {
        // A press before the bar is full does nothing and leaves isPowerUpActive unchanged.
        if (ScreenHandler.instance._isPowerUpBarFilled)
        {
            isPowerUpActive = true;
            if (!TutorialManager.IsActive)
            {
                // Only a real game asks the game logic to start the power play; the tutorial just
                // empties its bar.
                ObjManager.gameLogic.SetPowerPlay();
            }
            else
            {
                TutorialManager.instance.ResetPowerUpBar();
            }
        }
    }

    /// <summary>
    /// The cells the pieces fly to always come from FenlaDex.Defined.powerupplacedlists; that list must
    /// already hold the target cells.
    /// </summary>
    public static void InitiatePowerPlay(FenlaDex.POWERPLAYTYPES pwType)
    {
        instance.inGameAnimator.InitiatePowerplay(FenlaDex.Defined.powerupplacedlists, pwType);
    }

    public void FlipTheme(GameObject go)
    {
        // A flip starts only from Idle, so clicks while a flip is running or while the rules side
        // is showing are ignored here.
        if (instance.carouselAnimator.carouselAnimState == CarouselAnimState.Idle)
        {
            // SetThemeData must come first because FlipTheme and its callbacks rotate the go.theme
            // and go.back objects it selects.
            instance.carouselAnimator.SetThemeData(go);
            instance.carouselAnimator.FlipTheme();
        }
    }

    public void CollectRewards()
    {
        // Removing the collect button means a later BtnRelease on it finds no entry and plays
        // nothing.
        if(pressedBtns.Contains(ObjManager.RewardCollectBtn))
        {
            pressedBtns.Remove(ObjManager.RewardCollectBtn);
        }
        inGameState = true;
        // The reward stage decides what is collected. The rank-card stage also saves the profile
        // first, outside the tutorial. The level-up stage collects level rewards, and every other
        // state collects mystery rewards.
        if (RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.RankCardAppear) 
        {
            if(!TutorialManager.IsActive)
            {
                ObjManager.gameLogic.theme.SavePlayerProfile();
            }
            RewardAnimator.instance.CollectInGameRewards();
        } 
        else if(RewardAnimator.instance.animState == RewardAnimator.RewardAnimState.LevelUpReward)
        {
            RewardAnimator.instance.CollectLevelUpRewards();
        }
        else
        {
            RewardAnimator.instance.CollectMysteryRewards();
        }
    }
    public void TournamentCollectRewards()
    {
        // Only a positive reward id is sent. Zero or a negative id is just logged, and the loading
        // indicator is not shown.
        if(FenlaDex.Defined.tournamentRoomData.rewardId > 0 )
        {
            ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(true);
            
            // The loading indicator is turned on before the server request and is not turned off
            // here.
            new BingoServerProfile().CollectTournamentReward(FenlaDex.Defined.tournamentRoomData.rewardId);
        }
        else
        {
            MyDebug.Log("wrong rewardId at TournamentCollectRewards");
        }
    }

    public void OpenMysteryChest()
    {
        // Does nothing while isSkip is set.
        if (!isSkip) 
        {
            RewardAnimator.instance.OpenMysteryChest ();
        }
    }

    public void SkipMysteryChest()
    {
        // The chest-lost warning dialog is never shown in the tutorial or while isSkip is set.
        if (!TutorialManager.IsActive && !isSkip) 
        {
            ScreenHandler.instance.OpenDialogOnClick (ObjManager.NoticeList.ChestLostForever);
        }
    }

    public void CloseRewardScreen()
    {
        // The flag is set before the close call so that code run by the close can already see it.
        isCloseGameReward = true;
        ScreenHandler.instance.CloseBtnOnClick (ObjManager.NoticeList.ChestLostForever);
    }

    #region [ Dialogs ]
    public void OpenDialog(GameObject go)
    {
        // The slide-in animation starts before ScreenHandler opens the dialog; DialogAppear also
        // activates the object and records it in openDialogs.
        instance.commonAnim.DialogAppear(go);
        ScreenHandler.instance.OpenDialogOnClick(go);
    }

    public void CloseDialog(GameObject go)
    {
        // DialogDisappear animates only dialogs listed in openDialogs; any other dialog is simply
        // deactivated.
        instance.commonAnim.DialogDisappear(go);
        ScreenHandler.instance.CloseBtnOnClick(go);
    }

    public void ContinueCurrentRoom()
    {
        // isReload is set before the close so that the close handler sees that the current room
        // should be reloaded.
        ScreenHandler.instance.isReload = true;
        ScreenHandler.instance.CloseBtnOnClick(ObjManager.RoomUnlockMenuRefs.roomUnlockMenu);
    }

    public void PlayNewRoom()
    {
        // Here isReload is false, and the carousel is centred on the last unlocked room before the
        // unlock menu closes.
        ScreenHandler.instance.isReload = false;
        ThemeRotator.instance.CenterOnClick(FenlaDex.Defined.lastRoomUnlocked);
        ScreenHandler.instance.CloseBtnOnClick(ObjManager.RoomUnlockMenuRefs.roomUnlockMenu);
    }
    #endregion

    #region [ Friends Panel ]
    /// <summary>
    /// Toggle friends menu
    /// </summary>
    public void ToggleFriendsMenu()
    {
        // The panel slides in or out depending on whether its tint is showing; see
        // MiscellaneousAnim.TweenFriendsMenu.
        instance.miscellaneousAnim.TweenFriendsMenu();
    }
    #endregion

    #region [ Minigames ]
    /// <summary>
    /// Disables minigames tab from switching
    /// </summary>
    public void LockTab()
    {
        instance.miniGameAnimator.DisableTabSwitch();
    }
    /// <summary>
    /// Enables minigames tab from switching
    /// </summary>
    public void UnlockTab()
    {
        instance.miniGameAnimator.EnableTabSwitch();
    }
    #endregion

    public void ToggleSound()
    {
        // 1 - value flips between 0 and 1: 1 becomes 0 and 0 becomes 1. A value other than 0 or 1,
        // such as 2, becomes -1. The same rule applies to the three toggles below.
        AudioManager.instance.Sound = 1 - AudioManager.instance.Sound;
    }

    public void ToggleMusic()
    {
        AudioManager.instance.Music = 1 - AudioManager.instance.Music;
    }

    public void ToggleChat()
    {
        ScreenHandler.instance.Chat = 1 - ScreenHandler.instance.Chat;
    }

    public void ToggleNotifications()
    {
        ScreenHandler.instance.Notifications = 1 - ScreenHandler.instance.Notifications;
    }

    public void UpdateLabel(UILabel label, int minValue, int maxValue)
    {
        // The label counts from minValue up to maxValue over several frames; see
        // CommonAnim.UpdateLabelRoutine.
        instance.commonAnim.SetLabelToUpdate(label, minValue, maxValue);
    }


    /// <summary>
    /// Started by name from BuyCardAnimator.ShowInGamePanels, so renaming this method stops that
    /// StartCoroutine call from finding it. It makes three passes, one every refreshTime seconds
    /// (about 0.3 s in all with the default).
    /// </summary>
    IEnumerator test()
    {
        int i = 0;

        while (i < 3)
        {
            yield return new WaitForSeconds(refreshTime);
           
            // SetActive(false) then SetActive(true) makes each panel and its children run
            // OnDisable and OnEnable again in the same frame, so the NGUI widgets under them
            // refresh. The panel stays visible throughout.
            objRefs.gameScreenRefs.chartPanel.SetActive(!true);
            objRefs.gameScreenRefs.chartPanel.SetActive(true);

            objRefs.gameScreenRefs.lobbyBtn.SetActive(!true);
            objRefs.gameScreenRefs.lobbyBtn.SetActive(true);

            objRefs.gameScreenRefs.numberDisplayPanel.SetActive(!true);
            objRefs.gameScreenRefs.numberDisplayPanel.SetActive(true);

            objRefs.gameScreenRefs.powerPlayPanel.SetActive(!true);
            objRefs.gameScreenRefs.powerPlayPanel.SetActive(true);

            // Tablets use index 1 of the elemental and leaderboard panel arrays and phones use
            // index 0, so both arrays need at least two entries.
            if (ScreenHandler.instance._deviceType == DeviceType.Tablet)
            {
                objRefs.gameScreenRefs.elementalPanel[1].SetActive(!true);
                objRefs.gameScreenRefs.elementalPanel[1].SetActive(true);

                objRefs.gameScreenRefs.leaderBoardPanel[1].SetActive(!true);
                objRefs.gameScreenRefs.leaderBoardPanel[1].SetActive(true);
                // The chat panel is refreshed only on tablets and only while chat is switched on.
                if (ScreenHandler.instance.isChatOn)
                {
                    objRefs.gameScreenRefs.chatPanel.SetActive(!true);
                    objRefs.gameScreenRefs.chatPanel.SetActive(true);
                }
            }

            else
            {
                objRefs.gameScreenRefs.elementalPanel[0].SetActive(!true);
                objRefs.gameScreenRefs.elementalPanel[0].SetActive(true);

                objRefs.gameScreenRefs.leaderBoardPanel[0].SetActive(!true);
                objRefs.gameScreenRefs.leaderBoardPanel[0].SetActive(true);
            }
            i++;
                
        }
    }

    #region [ Class for animating  Main menu] 
    /// <summary>
    /// The animate main menu.
    /// </summary>
    [System.Serializable]
    public class MainMenuAnimator
    {
        #region [ Class data members ]
        /// <summary>
        /// Reused by both scale tweens in ShowMainMenu.
        /// </summary>
        TweenScale tweenScale;

        /// <summary>
        /// Each arc length is how far below the clouds ChangeArcOfCloud places a cloud's pivot, so
        /// it is the radius of that cloud's swing.
        /// </summary>
        [Header("Cloud Animation")]
        public int cloud1ArcLength = 1000;
        public int cloud2ArcLength = 1000;
        public int cloud3ArcLength = 1000;
        /// <summary>
        /// Chooses which of the two fixed angles each cloud pivot starts from in TweenCloud.
        /// </summary>
        public Dir cloudMoveDirection = Dir.Backward;

        /// <summary>
        /// Seconds for one full swing of each cloud; the three different lengths keep the clouds
        /// out of step.
        /// </summary>
        public float cloud1MoveDuration = 30f;
        public float cloud2MoveDuration = 40f;
        public float cloud3MoveDuration = 50f;

        /// <summary>
        /// Duration of the zoom-in that ShowMainMenu plays on the background and the menu.
        /// </summary>
        public float mainMenuScaleTime = 0.3f;



        /// <summary>
        /// Ripples 0 and 1 move between minDistance1 and maxDistance1, ripples 2 to 4 use the
        /// second pair, and the rest use the third. Each max must be larger than its min for the
        /// start factor in TweenRipple to be a 0–1 fraction.
        /// </summary>
        [Header("Ripple Animation")]
        [Space(10)]
        public float rippleMoveDuration = 3f;
        public float maxDistance1 = 100f;
        public float minDistance1 = 50f;
        public float maxDistance2 = 150f;
        public float minDistance2 = 50f;
        public float maxDistance3 = 100f;
        public float minDistance3 = 50f;


        /// <summary>
        /// The rays take raysRotateDuration seconds per full turn, and islands bob floatOffset
        /// units over floatDuration seconds each way.
        /// </summary>
        [Space(10)]
        [Header("Rays and Floating Animation")]
        public float raysRotateDuration = 80f;
        public float floatOffset = 5f;
        public float floatDuration = 2f;
        #endregion [ Class data members ]

        #region [ Class methods ]

        public void ShowMainMenu()
        {
            // Both the background and the menu shrink from 1.5 times their size to 1, using the
            // same duration and curve so they stay in step.
            tweenScale = TweenScale.Begin(ObjManager.MainMenuBGRefs.mainMenuBG, mainMenuScaleTime, Vector3.one);
            tweenScale.from = Vector3.one * 1.5f;
            tweenScale.animationCurve = AnimCurves.GetCurve(Curve.mainMenuScaleCurve);
            // The start scale is applied at once so that no frame shows the menu at full size
            // before the tween's first update.
            ObjManager.MainMenuBGRefs.mainMenuBG.transform.localScale = tweenScale.from;

            tweenScale = TweenScale.Begin(ObjAnimator.objRefs.mainMenuRefs.mainMenu, mainMenuScaleTime, Vector3.one);
            tweenScale.from = Vector3.one * 1.5f;
            tweenScale.animationCurve = AnimCurves.GetCurve(Curve.mainMenuScaleCurve);
            ObjAnimator.objRefs.mainMenuRefs.mainMenu.transform.localScale = tweenScale.from;
        }
        /// <summary>
        /// The cloud arc increase/decrease may be needed while animating,
        /// Hence it is being handled in code
        /// </summary>
        public void ChangeArcOfCloud()
        {
            // The clouds are parented to emptyObject before the pivots move, so moving a pivot
            // does not drag its cloud along.
            for (int i = 0; i < ObjManager.MainMenuBGRefs.clouds.Length; i++)
            {
                ObjManager.MainMenuBGRefs.clouds[i].transform.parent = ObjManager.MainMenuBGRefs.emptyObject;
            }
            // Each pivot is moved straight down by its arc length. For example, an arc length of
            // 1000 puts the pivot at y = -1000, so the cloud swings on a circle of radius 1000.
            ObjManager.MainMenuBGRefs.cloud1Pivot.transform.localPosition = -Vector3.up * cloud1ArcLength;
            ObjManager.MainMenuBGRefs.cloud2Pivot.transform.localPosition = -Vector3.up * cloud2ArcLength;
            ObjManager.MainMenuBGRefs.cloud3Pivot.transform.localPosition = -Vector3.up * cloud3ArcLength;

            // Changing a Transform's parent keeps its world position, so each cloud stays where it
            // is on screen but now orbits its pivot. At least three clouds must be present.
            ObjManager.MainMenuBGRefs.clouds[0].transform.parent = ObjManager.MainMenuBGRefs.cloud1Pivot.transform;
            ObjManager.MainMenuBGRefs.clouds[1].transform.parent = ObjManager.MainMenuBGRefs.cloud2Pivot.transform;
            ObjManager.MainMenuBGRefs.clouds[2].transform.parent = ObjManager.MainMenuBGRefs.cloud3Pivot.transform;
        }
        /// <summary>
        /// The animate cloud.
        /// </summary>
        public void TweenCloud(bool antiClockWise = false)
        {
            Vector3 fromRot;
            Vector3 toRot;
            float tweenFactor;
            #region [ Cloud 1 animation ]
            // Begin reuses the pivot's TweenRotation or adds one, so calling TweenCloud again
            // retargets the same component instead of stacking tweens.
            TweenRotation tweenRot = UITweener.Begin<TweenRotation>(ObjManager.MainMenuBGRefs.cloud1Pivot, cloud1MoveDuration);
            // Loop jumps back to the start angle after each swing instead of swinging back.
            tweenRot.style = UITweener.Style.Loop;
            // Each cloud turns between two fixed z angles; the direction setting only swaps which
            // one is the start.
            if (cloudMoveDirection == Dir.Forward)
            {
                fromRot = Vector3.forward * -43f;
                toRot = Vector3.forward * 10f;
            }
            else
            {
                toRot = Vector3.forward * -43;
                fromRot = Vector3.forward * 10;
            }
            // tweenFactor is the fraction of the arc between toRot and fromRot that the pivot has
            // already covered, so the loop carries on from the pivot's current angle instead of
            // jumping. For example, with from 10, to -43 and the pivot at 0: (0 - (-43)) / (10 -
            // (-43)) = 43/53 ≈ 0.81.
            tweenFactor = (Mathf.Repeat(ObjManager.MainMenuBGRefs.cloud1Pivot.transform.localRotation.eulerAngles.z + 180f, 360f) - 180f - toRot.z) / (fromRot.z - toRot.z);
            if (!antiClockWise)
            {
                tweenRot.to = toRot;
                tweenRot.from = fromRot;
                // Going from fromRot to toRot, the covered part is measured from the other end,
                // hence 1 - tweenFactor. In the example this is 0.19, which puts the angle at 10 +
                // 0.19 × (-53) ≈ 0, where the pivot already is.
                tweenRot.tweenFactor = 1 - tweenFactor;
            }
            else
            {
                tweenRot.to = fromRot;
                tweenRot.from = toRot;
                tweenRot.tweenFactor = tweenFactor;
            }
            tweenRot.PlayForward();
            #endregion

            #region [ Cloud 2 animation ]
            // Same scheme as cloud 1, with its own angle pair and duration.
            tweenRot = UITweener.Begin<TweenRotation>(ObjManager.MainMenuBGRefs.cloud2Pivot, cloud2MoveDuration);
            tweenRot.style = UITweener.Style.Loop;

            if (cloudMoveDirection == Dir.Forward)
            {
                fromRot = Vector3.forward * -13;
                toRot = Vector3.forward * 40;
            }
            else
            {
                toRot = Vector3.forward * -13;
                fromRot = Vector3.forward * 40;
            }
            tweenFactor = (Mathf.Repeat(ObjManager.MainMenuBGRefs.cloud2Pivot.transform.localRotation.eulerAngles.z + 180f, 360f) - 180f - toRot.z) / (fromRot.z - toRot.z);
            if (!antiClockWise)
            {
                tweenRot.to = toRot;
                tweenRot.from = fromRot;
                tweenRot.tweenFactor = 1 - tweenFactor;
            }
            else
            {
                tweenRot.to = fromRot;
                tweenRot.from = toRot;
                tweenRot.tweenFactor = tweenFactor;
            }
            tweenRot.PlayForward();
            #endregion

            #region [ Cloud 3 animation ]
            // Same scheme again, for cloud 3.
            tweenRot = UITweener.Begin<TweenRotation>(ObjManager.MainMenuBGRefs.cloud3Pivot, cloud3MoveDuration);
            tweenRot.style = UITweener.Style.Loop;

            if (cloudMoveDirection == Dir.Forward)
            {
                fromRot = Vector3.forward * -41;
                toRot = Vector3.forward * 11;
            }
            else
            {
                toRot = Vector3.forward * -41;
                fromRot = Vector3.forward * 11;
            }
            tweenFactor = (Mathf.Repeat(ObjManager.MainMenuBGRefs.cloud3Pivot.transform.localRotation.eulerAngles.z + 180f, 360f) - 180f - toRot.z) / (fromRot.z - toRot.z);
            if (!antiClockWise)
            {
                tweenRot.to = toRot;
                tweenRot.from = fromRot;
                tweenRot.tweenFactor = 1 - tweenFactor;
            }
            else
            {
                tweenRot.to = fromRot;
                tweenRot.from = toRot;
                tweenRot.tweenFactor = tweenFactor;
            }
            tweenRot.PlayForward();
            #endregion
        }
        /// <summary>
        /// The animate ripple.
        /// re-Calculates ripple position and scale accordingly if any modification occurs in the inspector
        /// </summary>
        public void TweenRipple()
        {
            Vector3 fromPos;
            TweenPosition tweenPos = null;
            TweenAlpha tweenAlpha = null;
            float distance = 0;
            float span = 0;
            float startFactor = 0;
            float minDistance = 0;
            float maxDistance = 0;
            int i = 0;
            // Each ripple slides along the line from its parent's origin through its current
            // position, fading in as it moves out, in a loop.
            foreach (GameObject item in ObjManager.MainMenuBGRefs.Ripples)
            {
                if (i < 2)
                {
                    maxDistance = maxDistance1;
                    minDistance = minDistance1;
                }
                else if (i >= 2 && i < 5)
                {
                    maxDistance = maxDistance2;
                    minDistance = minDistance2;
                }
                else
                {
                    maxDistance = maxDistance3;
                    minDistance = minDistance3;
                }
                fromPos = item.transform.localPosition - Vector3.zero;
                // Normalising gives the unit direction of the ripple from the origin. A ripple
                // placed exactly at the origin gets the zero vector from Unity's Normalize and
                // never moves.
                fromPos.Normalize();
                // distance is how far the ripple currently sits beyond its minimum point. For
                // example, a group-1 ripple at (60,0,0) with min 50 has distance 10.
                distance = (item.transform.localPosition - fromPos * minDistance).magnitude;
                // The tween runs from the minimum to the maximum distance along that direction. In
                // the example it goes from (50,0,0) to (100,0,0) over rippleMoveDuration.
                tweenPos = TweenPosition.Begin(item, rippleMoveDuration, fromPos * maxDistance);
                tweenPos.from = fromPos * minDistance;
                tweenPos.style = UITweener.Style.Loop;
                span = maxDistance - minDistance;
                // The starting factor is that distance over the span: 10 / (100 - 50) = 0.2, so
                // the ripple starts where it already is.
                startFactor = distance / span;
                tweenPos.tweenFactor = startFactor;

                // The fade uses the same factor and duration, so each ripple's transparency stays
                // tied to how far out it is on every loop.
                tweenAlpha = TweenAlpha.Begin(item, rippleMoveDuration, 1);
                tweenAlpha.from = 0;
                tweenAlpha.style = UITweener.Style.Loop;
                tweenAlpha.tweenFactor = startFactor;
                tweenAlpha.animationCurve = AnimCurves.GetCurve(Curve.rippleCurve);
                i++;
            }
        }
        /// <summary>
        /// The rotate rays to make ray rotate.
        /// It is being handled in code for the same reason mentioned above.
        /// </summary>
        /// <param name="ray">Ray.</param>
        /// <param name="clockWise">If set to <c>true</c> clock wise.</param>
        public void RotateRays(GameObject ray, bool clockWise = false)
        {
            // The ray turns a full 360 degrees per loop and stays on the same z axis.
            TweenRotation tweenRot = UITweener.Begin<TweenRotation>(ray, raysRotateDuration);
            if (clockWise)
            {
                tweenRot.to = Vector3.forward * 360f;
                tweenRot.from = Vector3.zero;
            }
            else
            {

                tweenRot.from = Vector3.forward * 360f;
                tweenRot.to = Vector3.zero;
            }

            // Loop restarts at the start angle after each turn, which looks seamless because 0 and
            // 360 degrees coincide.
            tweenRot.style = UITweener.Style.Loop;
            // The start factor is the ray's current angle as a fraction of a turn. For example, a
            // clockwise ray at 90 degrees starts at 90/360 = 0.25, exactly where it already is.
            float tweenFactor = ray.transform.localRotation.eulerAngles.z / 360;
            tweenRot.tweenFactor = tweenFactor;
        }
        /// <summary>
        /// The animate rays.
        /// </summary>
        public void TweenRays(bool clockWise = true)
        {
            RotateRays(ObjManager.MainMenuBGRefs.ray, clockWise);
        }
        /// <summary>
        /// The float islands.
        /// </summary>
        public void FloatIslands()
        {
            // Each island bobs vertically after a random 0–1 second delay, so the three room
            // buttons move out of phase.
            FloatingEffect(ObjManager.GetRoomBtns[0], false, Random.Range(0f, 1f));
            FloatingEffect(ObjManager.GetRoomBtns[1], false, Random.Range(0f, 1f));
            FloatingEffect(ObjManager.GetRoomBtns[2], false, Random.Range(0f, 1f));
        }
        /// <summary>
        /// The floating effect, used to animate the shadow of the islands.
        /// As shadows appear to float, it is handled in the code for better control and modification directly via code. Reduces probability of error
        /// </summary>
        /// <param name="go">Go.</param>
        /// <param name="isHorizontal">If set to <c>true</c> is horizontal.</param>
        /// <param name="delay">Delay.</param>
        public void FloatingEffect(GameObject go, bool isHorizontal = true, float delay = 0)
        {
            Vector3 PosToAdd;
            if (isHorizontal)
            {
                PosToAdd = Vector3.right;
            }
            else
            {
                PosToAdd = Vector3.up;
            }
            // NGUI's Begin starts from the object's current position. The target is floatOffset
            // below it, or to its left when horizontal; for example, 5 units down with the
            // defaults.
            TweenPosition tweenPos = TweenPosition.Begin(go, floatDuration, go.transform.localPosition - PosToAdd * floatOffset);
            // PingPong moves the object back and forth between its rest point and the offset point
            // without end.
            tweenPos.style = UITweener.Style.PingPong;
            tweenPos.animationCurve = AnimCurves.GetCurve(Curve.floatingCurve);
            tweenPos.delay = delay;
        }
        #endregion [ Class methods ]
    }
    #endregion 


    #region [ Class for animating Buy Cards menu ]
    /// <summary>
    /// Buy card animator.
    /// </summary>
    [System.Serializable]
    public class BuyCardAnimator
    {
        #region [ Class data members ]
        /// <summary>
        /// Moves from None to InGamePanels, then CardAppear and CardSelect; Reset returns it to
        /// None. ObjAnimator.SelectCard accepts clicks only in CardAppear.
        /// </summary>
        public BuyCardAnimState buyCardAnimState;

        TweenPosition tweenPos;

        TweenScale tweenScale;

        TweenAlpha tweenAlpha;

        TweenRotation tweenRot;

        /// <summary>
        /// cardAppearDelay staggers one card after the next, both when they appear and when the
        /// unchosen ones shrink away.
        /// </summary>
        public float cardAppearDelay = 0.1f;
        public float cardAppearTime = 0.3f;

        public float cardMoveToCenterTime = 0.3f;

        /// <summary>
        /// How far off-screen each panel starts before sliding into its resting position: top
        /// panels start above, left and right panels to the sides, and the buy menu below.
        /// </summary>
        public float movePanelsTime = 0.3f;
        public float movePanelsTopOffset = 250f;
        public float movePanelsLeftOffset = 400f;
        public float movePanelsRightOffset = 400f;
        public float movePanelsBottomOffset = 900f;
        #endregion [ Class data members ]

        #region [ Class methods ]
        /// <summary>
        /// The show in game panels.
        /// </summary>
        public void ShowInGamePanels()
        {
            // Started by name on the ObjAnimator instance, so it runs on that object rather than
            // on this serializable class.
            instance.StartCoroutine("test");
            // The panels are added to the "BuyCards" group before they are moved, so Reset can
            // later put all four back in one call.
            ResetObjs.Add(ObjManager.InGameTopPanels, "BuyCards");
            ResetObjs.Add(ObjManager.InGameLeftPanels, "BuyCards");
            ResetObjs.Add(ObjManager.InGameRightPanels, "BuyCards");
            ResetObjs.Add(ObjAnimator.objRefs.buyCardsMenuRefs.buyCardsMenu, "BuyCards");
            buyCardAnimState = BuyCardAnimState.InGamePanels;

            // fromPos is the off-screen start, 250 units above the current position with defaults;
            // the current position becomes the tween's target.
            Vector3 fromPos = ObjManager.InGameTopPanels.transform.localPosition + Vector3.up * movePanelsTopOffset;
            tweenPos = TweenPosition.Begin(ObjManager.InGameTopPanels, movePanelsTime, ObjManager.InGameTopPanels.transform.localPosition);
            // from is overwritten after Begin so that the tween slides back in from off-screen to
            // where the panel rests now.
            tweenPos.from = fromPos;
            tweenPos.method = UITweener.Method.EaseIn;
            // The off-screen position is applied at once so that the panel does not show in place
            // for a frame before sliding.
            ObjManager.InGameTopPanels.transform.localPosition = tweenPos.from;

            fromPos = ObjManager.InGameLeftPanels.transform.localPosition - Vector3.right * movePanelsLeftOffset;
            tweenPos = TweenPosition.Begin(ObjManager.InGameLeftPanels, movePanelsTime, ObjManager.InGameLeftPanels.transform.localPosition);
            tweenPos.from = fromPos;
            tweenPos.method = UITweener.Method.EaseIn;
            ObjManager.InGameLeftPanels.transform.localPosition = tweenPos.from;

            fromPos = ObjManager.InGameRightPanels.transform.localPosition + Vector3.right * movePanelsRightOffset;
            tweenPos = TweenPosition.Begin(ObjManager.InGameRightPanels, movePanelsTime, ObjManager.InGameRightPanels.transform.localPosition);
            tweenPos.from = fromPos;
            tweenPos.method = UITweener.Method.EaseIn;
            ObjManager.InGameRightPanels.transform.localPosition = tweenPos.from;

            fromPos = ObjAnimator.objRefs.buyCardsMenuRefs.buyCardsMenu.transform.localPosition - Vector3.up * movePanelsBottomOffset;
            tweenPos = TweenPosition.Begin(ObjAnimator.objRefs.buyCardsMenuRefs.buyCardsMenu, movePanelsTime, ObjAnimator.objRefs.buyCardsMenuRefs.buyCardsMenu.transform.localPosition);
            tweenPos.from = fromPos;
            tweenPos.method = UITweener.Method.EaseIn;
            ObjAnimator.objRefs.buyCardsMenuRefs.buyCardsMenu.transform.localPosition = tweenPos.from;
            // All four slides share movePanelsTime and start together, so waiting only on the buy
            // menu's slide is enough. Set replaces any earlier finish listener, so ShowCards runs
            // once per call.
            EventDelegate.Set(tweenPos.onFinished, ShowCards);
        }
        /// <summary>
        /// Shows the buy cards.
        /// </summary>
        void ShowCards()
        {
            // Entering CardAppear is what lets ObjAnimator.SelectCard accept taps.
            buyCardAnimState = BuyCardAnimState.CardAppear;
            // The first card waits movePanelsTime again and each later card waits cardAppearDelay
            // more. With defaults the four cards start at 0.3, 0.4, 0.5 and 0.6 s.
            float waitTime = movePanelsTime;
            foreach (var card in ObjManager.CardList)
            {
                ResetObjs.Reset(card);
                ResetObjs.Add(card, "BuyCards");
                // Each card is first put back to its recorded state, then recorded under
                // "BuyCards", then popped in from zero scale with a spin; this needs a
                // TweenRotation on each card.
                ObjAnimator.instance.commonAnim.ScaleUpWithRotation(card, cardAppearTime, waitTime, AnimCurves.GetCurve(Curve.easeOutBack));
                waitTime += cardAppearDelay;
            }

            //Start interaction
            ScreenHandler.instance.ToggleBuyCardsCollider(true);
        }
        /// <summary>
        /// Selects the card.
        /// </summary>
        /// <param name="card">Card.</param>
        public void SelectCard(GameObject card)
        {
            // Leaving CardAppear makes further card taps ignored until the screen is set up again.
            buyCardAnimState = BuyCardAnimState.CardSelect;
            // The first unchosen card starts shrinking after one cardAppearDelay.
            float waitTime = cardAppearDelay;
            int cardNo = ObjManager.CardList.FindIndex(t => t == card);
            // buyCardsMenuRefs.cardList must list the cards in the same order as
            // ObjManager.CardList, because the index found in one is used in the other.
            ObjAnimator.objRefs.buyCardsMenuRefs.cardList[cardNo].tick.SetActive(true);
            // Only the other cards shrink. With four cards and a 0.1 s delay they start at 0.1,
            // 0.2 and 0.3 s, and waitTime ends at 0.4 s.
            foreach (var item in ObjManager.CardList)
            {
                if (item != card)
                {
                    ObjAnimator.instance.commonAnim.ScaleDownWithRotation(item, cardAppearTime, waitTime, AnimCurves.GetCurve(Curve.easeOutBack));
                    waitTime += cardAppearDelay;
                }
            }
            // The chosen card moves to the centre only after the last unchosen card has begun
            // shrinking (0.4 s in the example above).
            BringCardToCenter(card, waitTime);
        }
        /// <summary>
        /// Brings the card to center.
        /// </summary>
        /// <param name="card">Card.</param>
        /// <param name="waitTime">Wait time.</param>
        void BringCardToCenter(GameObject card, float waitTime)
        {
            // The centre is the midpoint between the first and fourth cards. For example, cards at
            // x = -300 and x = 300 give x = 0.
            Vector3 toPos = Vector3.Lerp(ObjManager.CardList[0].transform.localPosition, ObjManager.CardList[3].transform.localPosition, 0.5f);
            tweenPos = TweenPosition.Begin(card, cardMoveToCenterTime, toPos);
            tweenPos.delay = waitTime;

            // Tablets also enlarge the chosen card to 1.2 times its current scale over the same
            // move.
            if (ScreenHandler.instance._deviceType == DeviceType.Tablet)
            {
                tweenScale = TweenScale.Begin(card, cardMoveToCenterTime, card.transform.localScale * 1.2f);
                tweenScale.delay = waitTime;
            }
            ObjAnimator.objRefs.buyCardsMenuRefs.bottom.SetActive(true);
            int cardNo = ObjAnimator.objRefs.buyCardsMenuRefs.cardList.FindIndex(t => t.card == card);
            // Index 0 and a card not found (-1) keep their chanceMobile object; every other card
            // hides it.
            if (cardNo > 0)
            {
                ObjAnimator.objRefs.buyCardsMenuRefs.cardList[cardNo].chanceMobile.SetActive(false);
            }
        }

        public void Reset()
        {
            // Returning to None together with the group reset makes the buy screen ready to be
            // shown again by ShowInGamePanels.
            buyCardAnimState = BuyCardAnimState.None;
            ResetObjs.Reset("BuyCards");
        }
        #endregion [ Class methods ]
    }
    #endregion 

    #region [ Class for animating In Game Panels ] 
    [System.Serializable]
    public class InGameAnimator
    {
        #region [ Class data members ]
        /// <summary>
        /// Used both as the duration of the buy menu's slide-out and as the first ticket's delay,
        /// so tickets start appearing as the menu finishes leaving.
        /// </summary>
        public float inGameCardsDelay = 0.3f;
        /// <summary>
        /// Duration of the freeze overlay's fade in and fade out.
        /// </summary>
        public float freezeDisplayTime = 0.2f;
        /// <summary>
        /// How far down the buy menu slides when it leaves.
        /// </summary>
        public float movePanelsBottomOffset = 850f;
        public InGameAnimState inGameAnimState;

        /// <summary>
        /// Set in PlacePowerUp from the first target cell's world scale.
        /// </summary>
        public float powerUpScale;
        /// <summary>
        /// Seconds one hop takes, because Hop advances its 0–1 timer by deltaTime / powerUpMoveTime
        /// each frame.
        /// </summary>
        public float powerUpMoveTime = 0.7f;
        /// <summary>
        /// Multiplied with powerUpScale so that a landed piece matches the cell size.
        /// </summary>
        public float scaleMultiplier = 480;
        public float RippleExpandTime = 0.25f;
        public float DaubFadeTime = 0.22f;
        /// <summary>
        /// Fraction of the vertical drop used as the height of the hop arc.
        /// </summary>
        public float hopMultiplier = 0.72f;

        TweenAlpha tweenAlpha;
        TweenPosition tweenPos;
        TweenRotation tweenRot;
        TweenScale tweenScale;

        /// <summary>
        /// Rebuilt as new lists by every InitiatePowerplay and kept index-aligned: item j, its
        /// ripple j, its daub j and target cell j belong together.
        /// </summary>
        List<UISprite> powerUpItems;
        List<Transform> powerUpRipples;
        List<Transform> powerUpDaubs;
        List<GameObject> powerUpCells;

        /// <summary>
        /// Each message label scales between its From and To values and fades from 1 to 0; each
        /// delay is counted from the moment ShowMessage is called.
        /// </summary>
        [Header("Show Message")]
        public float msg1ScaleDelay;
        public float msg1fadeDelay;
        public float msg2ScaleDelay;
        public float msg2fadeDelay;
        public float msg1ScaleTime = 0.3f;
        public float msg1fadeTime = 0.3f;
        public float msg2ScaleTime = 0.3f;
        public float msg2fadeTime = 0.3f;
        public Vector3 msg1ScaleFrom = Vector3.zero;
        public Vector3 msg1ScaleTo = Vector3.one;
        public Vector3 msg2ScaleFrom = Vector3.zero;
        public Vector3 msg2ScaleTo = Vector3.one;
        #endregion [ Class data members ]

        #region [ Class method ]
        /// <summary>
        /// Show rank cards.
        /// </summary>
        /// <param name="value">Value.</param>
        public void ShowInGameCards(int value)
        {
            // The round-start voice and banner are played before the tickets appear.
            AudioManager.instance.PlayVoiceOvers(VoiceOverType.LetsBegin);
            // No delegate is passed, so ResetMessage hides the banner when its fade ends.
            ObjAnimator.instance.inGameAnimator.ShowMessage("Round Begin", null); 

            inGameAnimState = InGameAnimState.InGameCardsAppear;
            DisableBuyCards();
            // value is the number of tickets to show and must not exceed
            // ScreenHandler.instance.tickets. For example, 3 tickets start at 0.3, 0.4 and 0.5 s
            // with defaults.
            float waitTime = inGameCardsDelay;
            // Timing comes from BuyCardAnimator, so tickets appear at the same pace as the
            // purchase cards.
            for (int i = 0; i < value; i++)
            {
                ResetObjs.Reset(ScreenHandler.instance.tickets[i]);
                ResetObjs.Add(ScreenHandler.instance.tickets[i], "InGame");
                ObjAnimator.instance.commonAnim.ScaleUpWithRotation(ScreenHandler.instance.tickets[i], ObjAnimator.instance.buyCardAnimator.cardAppearTime, waitTime, AnimCurves.GetCurve(Curve.easeOutBack));
                waitTime += ObjAnimator.instance.buyCardAnimator.cardAppearDelay;
            }
        }
        /// <summary>
        /// Disables the buy cards.
        /// </summary>
        void DisableBuyCards()
        {
            // Added to the "InGame" group so that InGameAnimator.Reset puts the buy menu back
            // where it was.
            ResetObjs.Add(ObjAnimator.objRefs.buyCardsMenuRefs.buyCardsMenu, "InGame");
            // NGUI's Begin slides the menu from its current position to 850 units lower over
            // inGameCardsDelay.
            tweenPos = TweenPosition.Begin(ObjAnimator.objRefs.buyCardsMenuRefs.buyCardsMenu, inGameCardsDelay, ObjAnimator.objRefs.buyCardsMenuRefs.buyCardsMenu.transform.localPosition - Vector3.up * movePanelsBottomOffset);
            // Deactivated after the same time the slide takes, so it is hidden once it is
            // off-screen.
            ScreenHandler.instance.StartMyCoroutine(ScreenHandler.instance.WaitandToggleObj(ObjAnimator.objRefs.buyCardsMenuRefs.buyCardsMenu, false, inGameCardsDelay));
        }

        public void ShowBingoComplete(GameObject obj)
        {
            ResetObjs.Add(obj, "InGame");
            // Pops the object in from zero scale over 0.3 s with no delay; it is also recorded
            // under "InGame" so Reset restores it.
            ObjAnimator.instance.commonAnim.BtnEnableAnim(obj, 0f, 0.3f);
        }

        public void ShowBingoFreeze(GameObject obj)
        {
            obj.SetActive(true);
            // The object is activated first so that the fade to full alpha can be seen.
            tweenAlpha = TweenAlpha.Begin(obj, freezeDisplayTime, 1);
        }

        public void HideBingoFreeze(GameObject obj)
        {
            tweenAlpha = TweenAlpha.Begin(obj, freezeDisplayTime, 0);
            // Deactivation waits for the fade to finish; deactivating at once would cut the fade
            // off.
            ScreenHandler.instance.StartMyCoroutine(ScreenHandler.instance.WaitandToggleObj(obj, false, freezeDisplayTime));
        }
        /// <summary>
        /// Initiates the power play.
        /// </summary>
        /// <param name="pwCells">Pw cells.</param>
        /// <param name="pwType">Pw type.</param>
        public void InitiatePowerplay(List<GameObject> pwCells, FenlaDex.POWERPLAYTYPES pwType)
        {
            // Fresh lists each time, so a ParamInfo built for an earlier power play keeps its own
            // lists.
            powerUpItems = new List<UISprite>();
            powerUpRipples = new List<Transform>();
            powerUpDaubs = new List<Transform>();
            powerUpCells = pwCells;

            // The container is a pool of piece sprites; requiredPowerupPieces is one piece per
            // target cell.
            int requiredPowerupPieces = pwCells.Count;
            int availablePowerupPieces = ObjManager.GameScreenRefs.pwTypeContainer.transform.childCount;
            GameObject spriteObj = null;

            // When the pool is too small, only the shortfall is cloned from the pwType template.
            if (requiredPowerupPieces > availablePowerupPieces)
            {
                // For example, 7 cells and 5 pooled pieces give 2 new clones.
                for (int i = 0; i < requiredPowerupPieces - availablePowerupPieces; i++)
                {
                    spriteObj = Instantiate(ObjManager.GameScreenRefs.pwType.gameObject) as GameObject;
                    spriteObj.transform.parent = ObjManager.GameScreenRefs.pwTypeContainer.transform;
                    // Clones are renamed to "pwType" because only children with that exact name
                    // are picked up by the loop below.
                    spriteObj.name = "pwType";
                }
            }

            // availablePowerupPieces still holds the count from before cloning, so the threshold
            // is available - required. For example, 3 cells and 5 pieces activate indices 2, 3 and
            // 4 and hide 0 and 1. With 7 cells and 5 pieces the threshold is -2, so all 7 are
            // used.
            for (int i = 0; i < ObjManager.GameScreenRefs.pwTypeContainer.transform.childCount; i++)
            {
                spriteObj = ObjManager.GameScreenRefs.pwTypeContainer.transform.GetChild(i).gameObject;
                // Children with any other name are left untouched.
                if (spriteObj.name == "pwType")
                {
                    if (i >= availablePowerupPieces - requiredPowerupPieces)
                    {
                        spriteObj.SetActive(true);
                        powerUpItems.Add(spriteObj.GetComponent<UISprite>());
                    }
                    else
                    {
                        spriteObj.SetActive(false);
                    }
                }
            }
            MyDebug.Log("InitiatePowerplay====>" + requiredPowerupPieces + " " + availablePowerupPieces + " " + powerUpItems.Count);
            int j = 0;
            // Every piece starts at the container's origin at scale 1, showing the sprite for this
            // power-up type at its atlas size.
            foreach (var item in powerUpItems)
            {
                item.gameObject.SetActive(true);
                item.spriteName = ScreenHandler.instance.GetSpriteName(pwType);
                item.height = item.GetAtlasSprite().height;
                item.width = item.GetAtlasSprite().width;
                // Resetting position and scale removes whatever an earlier hop or landing left on
                // a reused pooled piece.
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                powerUpRipples.Add(item.transform.Find("Ripple"));
                // The ripple grows from 0 to 2.5 times its size while fading in. The ripple and
                // daub are found by the child names "Ripple" and "Daub", which every piece must
                // have.
                tweenScale = TweenScale.Begin(powerUpRipples[j].gameObject, RippleExpandTime, Vector3.one * 2.5f);
                tweenScale.from = Vector3.zero;
                tweenScale.animationCurve = AnimCurves.GetCurve(Curve.powerUpRippleCurve);
                // Start values are set at once after Begin so that the first frame already shows
                // them.
                powerUpRipples[j].transform.localScale = Vector3.zero;
                powerUpRipples[j].GetComponent<UISprite>().alpha = 0;
                tweenAlpha = TweenAlpha.Begin(powerUpRipples[j].gameObject, RippleExpandTime, 1);
                tweenAlpha.from = 0;
                tweenAlpha.animationCurve = AnimCurves.GetCurve(Curve.floatingCurve);
                powerUpDaubs.Add(item.transform.Find("Daub"));
                tweenAlpha = TweenAlpha.Begin(powerUpDaubs[j].gameObject, DaubFadeTime, 1);
                tweenAlpha.from = 0;
                tweenAlpha.animationCurve = AnimCurves.GetCurve(Curve.floatingCurve);
                powerUpDaubs[j].GetComponent<UISprite>().alpha = 0;
                // The daub fades in at 0.8 times its size while the piece waits to hop.
                powerUpDaubs[j].transform.localScale = Vector3.one * 0.8f;
                // Each piece hops to its cell after DaubFadeTime; the target is the cell's world
                // position turned into the container's local space. Only the last piece carries
                // the PlacePowerUp delegate, so placement runs once after all pieces, which share
                // one timing, have landed.
                ScreenHandler.instance.StartMyCoroutine(Hop(item.gameObject, ObjManager.GameScreenRefs.pwTypeContainer.transform.InverseTransformPoint(pwCells[j].transform.position), DaubFadeTime, (j == powerUpItems.Count - 1) ? GetPowerUpDelegate("PlacePowerUp") : null));
                j++;
            }
        }

        /// <summary>
        /// Builds an NGUI event that calls the named method on ScreenHandler.instance with a
        /// ParamInfo as its argument.
        /// </summary>
        EventDelegate GetPowerUpDelegate(string methodName, ParamInfo paramInfo = null)
        {
            ParamInfo pi = null;
            // Without a ParamInfo, the current lists are bundled into a new one, so the callback
            // works on this power play's objects even if another one starts.
            if (paramInfo == null)
            {
                pi = new ParamInfo();
                pi.labels = new List<UILabel>();
                // One label per cell, taken from GetComponentInChildren, so each cell needs a
                // UILabel below it.
                foreach (var item in powerUpCells)
                {
                    pi.labels.Add(item.GetComponentInChildren<UILabel>());
                }
                pi.pwCells = powerUpCells;
                pi.pwItems = powerUpItems;
                pi.pwRipples = powerUpRipples;
                pi.pwDaubs = powerUpDaubs;
            }
            else
            {
                pi = paramInfo;
            }
            EventDelegate del = new EventDelegate(ScreenHandler.instance, methodName);
            // The argument is stored in slot 0 under the name "ParamInfo"; the target method's
            // parameter must match.
            EventDelegate.Parameter param = new EventDelegate.Parameter(pi, "ParamInfo");
            del.parameters.SetValue(param, 0);
            return del;
        }
        /// <summary>
        /// Places the power up.
        /// </summary>
        /// <param name="pi">Pi.</param>
        public void PlacePowerUp(ParamInfo pi)
        {
            List<UISprite> pwItems = pi.pwItems;
            List<Transform> pwRipples = pi.pwRipples;
            List<Transform> pwDaubs = pi.pwDaubs;
            UISprite[] sprites = null;

            // Clearing the flag here means the power play counts as active until the pieces land.
            ObjAnimator.isPowerUpActive = false;
            // The first cell's "Sprite_PowerPlay" world x scale is used for every piece, so all
            // cells are assumed to share one scale.
            powerUpScale = powerUpCells[0].transform.Find("Sprite_PowerPlay").lossyScale.x;
            for (int i = 0; i < pwItems.Count; i++)
            {
                // Finds the ScreenHandler cell whose object is this piece's target cell and takes
                // its power-play sprite; a cell not found simply gets no sprite shown.
                sprites = (ScreenHandler.instance.cells.Where(t => t.Obj == pi.pwCells[i]).Select(t => t.powerplaySprite)).ToArray();
                if (sprites.Length > 0)
                {
                    sprites[0].enabled = true;
                    sprites[0].height = sprites[0].GetAtlasSprite().height;
                    sprites[0].width = sprites[0].GetAtlasSprite().width;

                    // Only the instant-bingo sign pulses between 1 and 1.1 times its size; every
                    // other sprite is set to scale 1.
                    if (sprites[0].spriteName == "HUD_BTN_Instant-Bingo-sign")
                    {
                        tweenScale = TweenScale.Begin(sprites[0].gameObject, 0.3f, new Vector3(1.1f, 1.1f, 1.1f));
                        tweenScale.from = Vector3.one;
                        tweenScale.style = UITweener.Style.PingPong;
                    }
                    else
                    {
                        sprites[0].transform.localScale = Vector3.one;
                    }
                }
                // For example, a world scale of 0.0025 × 480 gives a local scale of 1.2.
                pwItems[i].transform.localScale = Vector3.one * powerUpScale * scaleMultiplier;

                // A free-cell power-up clears the cell's number text.
                if (pwItems[i].spriteName == "HUD_BTN_card_free_cell")
                {
                    pi.labels[i].text = string.Empty;
                }

                // The landing ripple grows from 0 to 2 times its size, smaller than the 2.5 used
                // at launch, while fading in again.
                tweenScale = TweenScale.Begin(pwRipples[i].gameObject, RippleExpandTime, Vector3.one * 2f);
                tweenScale.from = Vector3.zero;
                tweenScale.animationCurve = AnimCurves.GetCurve(Curve.powerUpRippleCurve);
                pwRipples[i].transform.localScale = Vector3.zero;
                tweenAlpha = TweenAlpha.Begin(pwRipples[i].gameObject, RippleExpandTime, 1);
                tweenAlpha.from = 0;
                tweenAlpha.animationCurve = AnimCurves.GetCurve(Curve.floatingCurve);
                pwRipples[i].GetComponent<UISprite>().alpha = 0;

                tweenAlpha = TweenAlpha.Begin(pwDaubs[i].gameObject, DaubFadeTime, 1);
                tweenAlpha.from = 0;
                tweenAlpha.animationCurve = AnimCurves.GetCurve(Curve.floatingCurve);
                pwDaubs[i].GetComponent<UISprite>().alpha = 0;
            }
            // The last ripple's fade shares its timing with all the others, so its end marks the
            // end of the whole landing.
            tweenAlpha = pwRipples[pwRipples.Count - 1].GetComponent<TweenAlpha>();
            if (tweenAlpha != null)
            {
                // Add appends to the tween's existing listeners; ResetPowerUp removes this
                // delegate again when it runs.
                EventDelegate.Add(tweenAlpha.onFinished, GetPowerUpDelegate("ResetPowerUp", pi));
            }
        }
        /// <summary>
        /// Resets the power up.
        /// </summary>
        /// <param name="pi">Pi.</param>
        public void ResetPowerUp(ParamInfo pi)
        {
            // The ripple's TweenAlpha is reused by the next power play, so the ResetPowerUp
            // delegate is taken off it here. NGUI EventDelegate equality compares target and
            // method name, so a new delegate built the same way matches the stored one.
            tweenAlpha = pi.pwRipples[pi.pwRipples.Count - 1].GetComponent<TweenAlpha>();
            // If mTemp is set the delegate is removed from it; otherwise it is removed from
            // onFinished directly.
            if (tweenAlpha != null && tweenAlpha.mTemp != null)
            {
                tweenAlpha.mTemp.Remove(new EventDelegate(ScreenHandler.instance, "ResetPowerUp"));
            }
            else if (tweenAlpha != null && tweenAlpha.onFinished.Count > 0)
            {
                tweenAlpha.RemoveOnFinished(new EventDelegate(ScreenHandler.instance, "ResetPowerUp"));
            }
            // The pieces are only hidden, not destroyed, so InitiatePowerplay can reuse them from
            // the pool.
            foreach (var item in pi.pwItems)
            {
                item.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Hop the specified hopper, dest, delay and del.
        /// </summary>
        /// <param name="hopper">Hopper.</param>
        /// <param name="dest">Dest.</param>
        /// <param name="delay">Delay.</param>
        /// <param name="del">Del.</param>
        IEnumerator Hop(GameObject hopper, Vector3 dest, float delay, EventDelegate del = null)
        {
            // The wait lets the daub finish fading in before the piece leaves.
            yield return new WaitForSeconds(delay);
            Vector3 startPos = hopper.transform.localPosition;
            // The arc height is a fraction of the vertical drop. For example, starting at y = 0
            // with the cell at y = -200 and a multiplier of 0.72 gives a height of 144. A cell
            // above the start gives a negative height, so the piece dips instead.
            float hopHeight = (hopper.transform.localPosition.y - dest.y) * hopMultiplier;
            float timer = 0;
            // timer runs from 0 to just over 1; each frame adds deltaTime / powerUpMoveTime, so
            // the hop takes about powerUpMoveTime seconds.
            while (timer <= 1f)
            {
                // If the piece is switched off mid-hop, the coroutine stops without snapping to
                // the cell or running the delegate.
                if (!hopper.activeSelf)
                {
                    yield break;
                }
                // sin(π·t) is 0 at both ends and 1 at t = 0.5. In the example the mid-point is y =
                // -100 + 144 = 44.
                float height = Mathf.Sin(Mathf.PI * timer) * hopHeight;
                hopper.transform.localPosition = Vector3.Lerp(startPos, dest, timer) + Vector3.up * height;
                timer += Time.deltaTime / powerUpMoveTime;
                yield return null;
            }
            // The last frame can stop slightly short of the cell, so the piece is snapped to the
            // exact target.
            hopper.transform.localPosition = dest;
            if (del != null)
            {
                del.Execute();
            }
        }
        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="msg">Message.</param>
        /// <param name="del">Del.</param>
        public void ShowMessage(string msg, EventDelegate del = null)
        {
            // Both labels show the same text; their separate scale and fade settings layer two
            // copies of the message.
            ObjManager.NoticeList.Message.SetActive(true);
            ObjManager.NoticeList.lbl_msg1.text = msg;
            ObjManager.NoticeList.lbl_msg2.text = msg;

            // Each label scales from its From to its To value after its own delay.
            tweenScale = TweenScale.Begin(ObjManager.NoticeList.lbl_msg1.gameObject, msg1ScaleTime, msg1ScaleTo);
            tweenScale.from = msg1ScaleFrom;
            tweenScale.delay = msg1ScaleDelay;
            tweenScale.animationCurve = AnimCurves.GetCurve(Curve.msg1ScaleCurve);
            // The start scale and full alpha are applied at once so that each label appears at its
            // start state from the first frame.
            ObjManager.NoticeList.lbl_msg1.transform.localScale = msg1ScaleFrom;
            // The fade goes from 1 to 0 after msg1fadeDelay, so the label vanishes on its own
            // without a separate hide.
            tweenAlpha = TweenAlpha.Begin(ObjManager.NoticeList.lbl_msg1.gameObject, msg1fadeTime, 0f);
            tweenAlpha.from = 1;
            tweenAlpha.delay = msg1fadeDelay;
            tweenAlpha.animationCurve = AnimCurves.GetCurve(Curve.msg1FadeCurve);
            ObjManager.NoticeList.lbl_msg1.alpha = 1;

            // The second label repeats the scheme with its own timings; its fade is the one that
            // signals the end.
            tweenScale = TweenScale.Begin(ObjManager.NoticeList.lbl_msg2.gameObject, msg2ScaleTime, msg2ScaleTo);
            tweenScale.from = msg2ScaleFrom;
            tweenScale.delay = msg2ScaleDelay;
            tweenScale.animationCurve = AnimCurves.GetCurve(Curve.msg2ScaleCurve);
            ObjManager.NoticeList.lbl_msg2.transform.localScale = msg2ScaleFrom;
            tweenAlpha = TweenAlpha.Begin(ObjManager.NoticeList.lbl_msg2.gameObject, msg2fadeTime, 0f);
            tweenAlpha.from = 1;
            tweenAlpha.delay = msg2fadeDelay;
            tweenAlpha.animationCurve = AnimCurves.GetCurve(Curve.msg2FadeCurve);
            ObjManager.NoticeList.lbl_msg2.alpha = 1;
            // Set replaces any earlier listener on the second label's fade. With no delegate,
            // ResetMessage hides the banner. With a delegate, that delegate runs instead and the
            // banner stays active unless it hides it.
            if (del == null)
            {
                EventDelegate.Set(tweenAlpha.onFinished, ResetMessage);
            }
            else
            {
                EventDelegate.Set(tweenAlpha.onFinished, del);
            }
        }
        /// <summary>
        /// Resets the message.
        /// </summary>
        public void ResetMessage()
        {
            // The listener is taken off the reused fade tween so that it does not run again when
            // the next message reuses the tween.
            tweenAlpha = ObjManager.NoticeList.lbl_msg2.GetComponent<TweenAlpha>();
            if (tweenAlpha != null && tweenAlpha.mTemp != null)
            {
                tweenAlpha.mTemp.Remove(new EventDelegate(ResetMessage));
            }
            else if (tweenAlpha != null && tweenAlpha.onFinished.Count > 0)
            {
                tweenAlpha.RemoveOnFinished(new EventDelegate(ResetMessage));
            }
            // Deactivating the parent hides both labels at once.
            ObjManager.NoticeList.Message.SetActive(false);
        }
        /// <summary>
        /// Reset this instance.
        /// </summary>
        public void Reset()
        {
            // Returning to None together with the "InGame" group reset makes a new round start
            // from the recorded states.
            inGameAnimState = InGameAnimState.None;
            ResetObjs.Reset("InGame");
        }
        #endregion [ Class method ]


    }
    #endregion 

    #region [ Class for animating theme carousel] 
    /// <summary>
    /// Carousel animator.
    /// </summary>
    [System.Serializable]
    public class CarouselAnimator
    {
        /// <summary>
        /// Moves Idle → FlipEnter → Flipped → FlipExit → Idle; FlipTheme uses it to decide whether
        /// it is flipping to the rules side or back.
        /// </summary>
        public CarouselAnimState carouselAnimState;

        /// <summary>
        /// Each flip is two halves of flipTime × 0.5: first one face turns away, then the other
        /// turns in.
        /// </summary>
        public float flipTime = 0.3f;
        /// <summary>
        /// Delay used by WaitAndFlipBack before it turns a flipped theme back.
        /// </summary>
        public float flipWaitTime = 2f;
        /// <summary>
        /// The theme whose front, back and info objects are flipped; set by SetThemeData.
        /// </summary>
        public ThemeData go;

        TweenRotation tweenRot;

        /// <summary>
        /// Euler angle the front turns to in the first half and the back turns to in the second
        /// half of a forward flip.
        /// </summary>
        public Vector3 rot;

        /// <summary>
        /// When set, FlipEnd clears it and tells ThemeRotator to play its slide tween after the
        /// flip.
        /// </summary>
        public bool isSlide;

        /// <summary>
        /// The is free theme.
        /// </summary>
        public bool isFee;

        /// <summary>
        /// obj must be one of the theme objects in ObjManager.GetThemeData; otherwise FindIndex
        /// returns -1 and the list index throws.
        /// </summary>
        public void SetThemeData(GameObject obj)
        {
            int index = ObjManager.GetThemeData.FindIndex(t => t.theme == obj);
            go = ObjManager.GetThemeData[index];
        }

        public void FlipTheme()
        {
            // The carousel's movement detection is stopped by name so that the carousel cannot
            // scroll during the flip; FlipEnd restarts it.
            ThemeRotator.instance.StopCoroutine("DetectMovement");
            ObjAnimator.objRefs.carouselRefs.arrows.SetActive(false);
            ObjAnimator.objRefs.carouselRefs.title.SetActive(false);
            ObjAnimator.objRefs.carouselRefs.bottom.SetActive(false);
            // The fee banner is hidden on every flip, so its visibility is read only when leaving
            // the front. isFee keeps it so the banner can come back when the flip back ends.
            if (carouselAnimState != CarouselAnimState.Flipped)
            {
                isFee = ObjAnimator.objRefs.carouselRefs.feeBanner.activeSelf;
            }
            ObjAnimator.objRefs.carouselRefs.feeBanner.SetActive(false);
            // From the rules side, the back turns to 0 first; from the front, the front turns from
            // 0 to rot.
            if (carouselAnimState == CarouselAnimState.Flipped)
            {
                carouselAnimState = CarouselAnimState.FlipExit;
                tweenRot = TweenRotation.Begin(go.back, flipTime * 0.5f, Quaternion.Euler(0, 0, 0));
            }
            else
            {
                carouselAnimState = CarouselAnimState.FlipEnter;
                tweenRot = TweenRotation.Begin(go.theme, flipTime * 0.5f, Quaternion.Euler(rot));
                tweenRot.from = Vector3.zero;
            }
            // Set replaces any earlier listener, so CheckFlip runs once for this half.
            EventDelegate.Set(tweenRot.onFinished, CheckFlip);
        }

        void CheckFlip()
        {
            // The tween is reused for the second half, so this callback removes itself before a
            // new listener is attached.
            if (tweenRot != null && tweenRot.mTemp != null)
            {
                tweenRot.mTemp.Remove(new EventDelegate(CheckFlip));
            }
            else if (tweenRot != null && tweenRot.onFinished.Count > 0)
            {
                tweenRot.RemoveOnFinished(new EventDelegate(CheckFlip));
            }

            // The second half depends on direction: going in, the back is shown and turns to rot;
            // going out, the back is hidden and the front turns back to 0.
            if (carouselAnimState == CarouselAnimState.FlipEnter)
            {

                go.back.SetActive(true);
                tweenRot = TweenRotation.Begin(go.back, flipTime * 0.5f, Quaternion.Euler(rot));

            }
            else if (carouselAnimState == CarouselAnimState.FlipExit)
            {
                go.back.SetActive(false);
                tweenRot = TweenRotation.Begin(go.theme, flipTime * 0.5f, Quaternion.Euler(0, 0, 0));
            }
            // FlipEnd runs when the second half ends and sets the final state.
            EventDelegate.Set(tweenRot.onFinished, FlipEnd);
        }

        void FlipEnd()
        {
            if (tweenRot != null && tweenRot.mTemp != null)
            {
                tweenRot.mTemp.Remove(new EventDelegate(FlipEnd));
            }
            else if (tweenRot != null && tweenRot.onFinished.Count > 0)
            {
                tweenRot.RemoveOnFinished(new EventDelegate(FlipEnd));
            }
            
            // A finished forward flip shows the rules title and hides the theme info; a finished
            // flip back restores the room title, the info, the bottom bar and, if it was showing,
            // the fee banner.
            if (carouselAnimState == CarouselAnimState.FlipEnter)
            {
                carouselAnimState = CarouselAnimState.Flipped;
                ObjAnimator.objRefs.carouselRefs.roomTitle.SetActive(false);
                ObjAnimator.objRefs.carouselRefs.ruleTitle.SetActive(true);
                go.info.SetActive(false);
            }
            else if (carouselAnimState == CarouselAnimState.FlipExit)
            {
                carouselAnimState = CarouselAnimState.Idle;
                go.info.SetActive(true);
                ObjAnimator.objRefs.carouselRefs.ruleTitle.SetActive(false);
                ObjAnimator.objRefs.carouselRefs.roomTitle.SetActive(true);
                if (isFee)
                {
                    ObjAnimator.objRefs.carouselRefs.feeBanner.SetActive(true);
                }
                ObjAnimator.objRefs.carouselRefs.bottom.SetActive(true);
            }
            // Runs in both directions so that the carousel can scroll again and its arrows and
            // title return.
            ThemeRotator.instance.StartCoroutine("DetectMovement");
            ObjAnimator.objRefs.carouselRefs.arrows.SetActive(true);
            ObjAnimator.objRefs.carouselRefs.title.SetActive(true);
            // isSlide is cleared before PlayTween so that the slide runs once per flip.
            if (isSlide)
            {
                isSlide = false;
                ThemeRotator.instance.PlayTween();
            }
        }

        /// <summary>
        /// After flipWaitTime, the theme is turned back only if it is still flipped, so a manual
        /// flip back in the meantime is not undone.
        /// </summary>
        IEnumerator WaitAndFlipBack()
        {
            yield return new WaitForSeconds(flipWaitTime);
            if (carouselAnimState == CarouselAnimState.Flipped)
            {
                FlipTheme();
            }
        }
    }
    #endregion 

    #region [ Class for animating Shop Menu ]
    /// <summary>
    /// Shop menu animator.
    /// </summary>
    [System.Serializable]
    public class ShopMenuAnimator
    {
        /// <summary>
        /// Records which puzzle step last ran: select, open, back, piece unlock or reset.
        /// </summary>
        public ShopAnimState shopAnimState;
        public float puzzleScaleDuration = 0.3f;
        /// <summary>
        /// The jigsaw view grows to this multiple of its size while fading out, so it seems to zoom
        /// past the viewer as the puzzle opens.
        /// </summary>
        public float puzzleScaleOffset = 4f;
        TweenScale tweenScale;
        TweenAlpha tweenAlpha;

        /// <summary>
        /// Puzzles the select.
        /// </summary>
        /// <param name="go">Go.</param>
        public void PuzzleSelect(GameObject go)
        {
            // These four objects are recorded under "PuzzleOpen" before being moved or scaled, so
            // ResetPuzzle can put them back.
            shopAnimState = ShopAnimState.PuzzleSelect;
            ResetObjs.Add(ObjAnimator.objRefs.shopMenuRefs.puzzleContainer, "PuzzleOpen");
            ResetObjs.Add(ObjAnimator.objRefs.shopMenuRefs.puzzleContent, "PuzzleOpen");
            ResetObjs.Add(ObjAnimator.objRefs.shopMenuRefs.jigsawContent, "PuzzleOpen");
            ResetObjs.Add(ObjAnimator.objRefs.shopMenuRefs.jigsawGrid, "PuzzleOpen");

            // The content is moved out of the container, the container is placed on the tapped
            // item, and the content is put back. Reparenting keeps world positions, so the content
            // stays where it was on screen but the container now scales around the tapped item.
            ObjAnimator.objRefs.shopMenuRefs.puzzleContent.transform.parent = ObjAnimator.objRefs.shopMenuRefs.puzzleContainer.transform.parent;
            ObjAnimator.objRefs.shopMenuRefs.puzzleContainer.transform.position = go.transform.position;
            ObjAnimator.objRefs.shopMenuRefs.puzzleContent.transform.parent = ObjAnimator.objRefs.shopMenuRefs.puzzleContainer.transform;

            ObjAnimator.objRefs.shopMenuRefs.jigsawGrid.transform.parent = ObjAnimator.objRefs.shopMenuRefs.jigsawContent.transform.parent;
            ObjAnimator.objRefs.shopMenuRefs.jigsawContent.transform.position = go.transform.position;
            ObjAnimator.objRefs.shopMenuRefs.jigsawGrid.transform.parent = ObjAnimator.objRefs.shopMenuRefs.jigsawContent.transform;

            // The puzzle view grows from nothing at the tapped item while the jigsaw view grows
            // from 1 to 4 times its size.
            tweenScale = TweenScale.Begin(ObjAnimator.objRefs.shopMenuRefs.puzzleContainer, puzzleScaleDuration, Vector3.one);
            tweenScale.from = Vector3.zero;
            ObjAnimator.objRefs.shopMenuRefs.puzzleContainer.transform.localScale = Vector3.zero;
            // NGUI's Begin took the current scale, but from is then set to 1 so the zoom always
            // starts at normal size.
            tweenScale = TweenScale.Begin(ObjAnimator.objRefs.shopMenuRefs.jigsawContent, puzzleScaleDuration, Vector3.one * puzzleScaleOffset);
            tweenScale.from = Vector3.one;

            // OnPuzzleOpen runs when the jigsaw zoom ends, which is when both views have finished
            // moving.
            EventDelegate.Add(tweenScale.onFinished, OnPuzzleOpen);
            // Over the same duration the jigsaw view fades out and the puzzle view fades in, both
            // with no delay.
            ObjAnimator.instance.commonAnim.DisableAlpha(ObjAnimator.objRefs.shopMenuRefs.jigsawContent, puzzleScaleDuration, 0, null);
            ObjAnimator.instance.commonAnim.EnableAlpha(ObjAnimator.objRefs.shopMenuRefs.puzzleContainer, puzzleScaleDuration, 0);
        }

        void OnPuzzleOpen()
        {
            shopAnimState = ShopAnimState.PuzzleOpen;
            ObjManager.ShowJigsawShopMenu = false;
            // The jigsaw view is put back to normal scale after its zoom, so the next zoom starts
            // from 1.
            ObjAnimator.objRefs.shopMenuRefs.jigsawContent.transform.localScale = Vector3.one;
            tweenScale = ObjAnimator.objRefs.shopMenuRefs.jigsawContent.GetComponent<TweenScale>();
            if (tweenScale != null && tweenScale.mTemp != null)
            {
                tweenScale.mTemp.Remove(new EventDelegate(OnPuzzleOpen));
            }
            else if (tweenScale != null && tweenScale.onFinished.Count > 0)
            {
                tweenScale.RemoveOnFinished(new EventDelegate(OnPuzzleOpen));
            }
        }

        /// <summary>
        /// Puzzles the back.
        /// </summary>
        /// <param name="go">Go.</param>
        public void PuzzleBack(GameObject go)
        {
            // Uses the same reparenting step as PuzzleSelect, so the puzzle view now shrinks into
            // the item passed in.
            shopAnimState = ShopAnimState.PuzzleBack;
            ObjAnimator.objRefs.shopMenuRefs.puzzleContent.transform.parent = ObjAnimator.objRefs.shopMenuRefs.puzzleContainer.transform.parent;
            ObjAnimator.objRefs.shopMenuRefs.puzzleContainer.transform.position = go.transform.position;
            ObjAnimator.objRefs.shopMenuRefs.puzzleContent.transform.parent = ObjAnimator.objRefs.shopMenuRefs.puzzleContainer.transform;

            ObjAnimator.objRefs.shopMenuRefs.jigsawGrid.transform.parent = ObjAnimator.objRefs.shopMenuRefs.jigsawContent.transform.parent;
            ObjAnimator.objRefs.shopMenuRefs.jigsawContent.transform.position = go.transform.position;
            ObjAnimator.objRefs.shopMenuRefs.jigsawGrid.transform.parent = ObjAnimator.objRefs.shopMenuRefs.jigsawContent.transform;

            // The puzzle view shrinks from 1 to 0 while the jigsaw view shrinks back from 4 times
            // to normal size and fades in.
            tweenScale = TweenScale.Begin(ObjAnimator.objRefs.shopMenuRefs.puzzleContainer, puzzleScaleDuration, Vector3.zero);
            tweenScale.from = Vector3.one;
            ObjAnimator.objRefs.shopMenuRefs.puzzleContainer.transform.localScale = Vector3.one;
            // Add appends ResetPuzzle to the container's shrink; ResetPuzzle removes it again when
            // it runs.
            EventDelegate.Add(tweenScale.onFinished, ResetPuzzle);
            tweenScale = TweenScale.Begin(ObjAnimator.objRefs.shopMenuRefs.jigsawContent, puzzleScaleDuration, Vector3.one);
            tweenScale.from = Vector3.one * puzzleScaleOffset;
            ObjAnimator.objRefs.shopMenuRefs.jigsawContent.transform.localScale = tweenScale.from;

            // The alpha changes mirror PuzzleSelect: the jigsaw view fades in and the puzzle view
            // fades out.
            ObjAnimator.instance.commonAnim.EnableAlpha(ObjAnimator.objRefs.shopMenuRefs.jigsawContent, puzzleScaleDuration, 0);
            ObjAnimator.instance.commonAnim.DisableAlpha(ObjAnimator.objRefs.shopMenuRefs.puzzleContainer, puzzleScaleDuration, 0, null);
        }

        /// <summary>
        /// Pieces the unlock.
        /// </summary>
        /// <param name="pieceIndex">Piece index.</param>
        /// <param name="pieceCount">Piece count.</param>
        public void PieceUnlock(int pieceIndex, int pieceCount)
        {
            // The piece's buy button, tick, bar and preview are recorded under "PuzzleUnlock"
            // before they are animated.
            shopAnimState = ShopAnimState.PieceUnlock;
            ResetObjs.Add(PuzzleManager.instance.selectedPuzzle.BuyPieces[pieceIndex], "PuzzleUnlock");
            ResetObjs.Add(PuzzleManager.instance.selectedPuzzle.Ticks[pieceIndex], "PuzzleUnlock");
            ResetObjs.Add(PuzzleManager.instance.selectedPuzzle.BuyBars[pieceIndex], "PuzzleUnlock");
            ResetObjs.Add(PuzzleManager.instance.selectedPuzzle.previewTexList[pieceIndex].gameObject, "PuzzleUnlock");

            // The tick object is passed to PuzzleManager.ResetPieceUnlock as its argument when the
            // tick finishes popping in.
            EventDelegate del = new EventDelegate(PuzzleManager.instance, "ResetPieceUnlock");
            EventDelegate.Parameter param = new EventDelegate.Parameter(PuzzleManager.instance.selectedPuzzle.Ticks[pieceIndex], "Gameobject");
            del.parameters.SetValue(param, 0);

            // The buy bar is set to zero scale at once, so it disappears as the unlock starts.
            PuzzleManager.instance.selectedPuzzle.BuyBars[pieceIndex].transform.localScale = Vector3.zero;
            ObjAnimator.instance.commonAnim.BtnEnableAnim(PuzzleManager.instance.selectedPuzzle.previewTexList[pieceIndex].gameObject, 0f, 0.3f);
            ObjAnimator.instance.commonAnim.BtnDisableAnim(PuzzleManager.instance.selectedPuzzle.BuyPieces[pieceIndex]);
            // The preview pops in at once, the buy button shrinks away, and the tick pops in 0.3 s
            // later.
            ObjAnimator.instance.commonAnim.BtnEnableAnim(PuzzleManager.instance.selectedPuzzle.Ticks[pieceIndex], 0.3f, 0.3f, del);
            // A count of 9 is treated as the finished puzzle: the slider is hidden, the completed
            // preview shown and the rewards played. Any other count only updates PiecesCollected.
            if (pieceCount == 9)
            {
                PuzzleManager.instance.selectedPuzzle.slider.gameObject.SetActive(false);
                PuzzleManager.instance.selectedPuzzle.completedPreview.SetActive(true);
                ObjAnimator.instance.jigsawCompleteAnimator.ShowRewards();
            }
            else
            {
                PuzzleManager.instance.selectedPuzzle.PiecesCollected = pieceCount;
            }
        }
        /// <summary>
        /// Resets the puzzle.
        /// </summary>
        public void ResetPuzzle()
        {
            // The "PuzzleOpen" group reset puts back the parents, positions and scales changed by
            // PuzzleSelect and PuzzleBack.
            shopAnimState = ShopAnimState.ResetPuzzle;
            ResetObjs.Reset("PuzzleOpen");
            ObjManager.ShowPuzzleShopMenu = false;
            tweenScale = ObjAnimator.objRefs.shopMenuRefs.puzzleContainer.GetComponent<TweenScale>();
            if (tweenScale != null && tweenScale.mTemp != null)
            {
                tweenScale.mTemp.Remove(new EventDelegate(ResetPuzzle));
            }
            else if (tweenScale != null && tweenScale.onFinished.Count > 0)
            {
                tweenScale.RemoveOnFinished(new EventDelegate(ResetPuzzle));
            }
        }

    }
    #endregion 

    #region [ Class for animating  Puzzle Rewards] 
    [System.Serializable]
    public class JigsawCompleteAnimator
    {
        /// <summary>
        /// Moves ShowRewards → MoveRewards → FadeRewards as the reward bars pop in, fly to the
        /// totals and fade.
        /// </summary>
        public JigsawCompleteAnimState jigsawCompleteAnimState;
        TweenPosition tweenPos;

        /// <summary>
        /// rewardAppearDelay is the wait before the first bar pops in; rewardMoveTime is how long
        /// the bars fly to their totals.
        /// </summary>
        public float rewardAppearDelay = 0.3f;
        public float rewardMoveTime = 0.3f;
        /// <summary>
        /// The left offset.
        /// </summary>
        public float leftOffset = 112;
        /// <summary>
        /// Shows the rewards.
        /// </summary>
        public void ShowRewards()
        {
            // The bars need somewhere to fly to, so nothing happens unless the shop menu is open
            // or the main menu title bar is visible.
            if (!ObjAnimator.objRefs.shopMenuRefs.shopMenu.activeSelf && !ObjAnimator.objRefs.mainMenuRefs.titleBar.activeInHierarchy)
                return;
            jigsawCompleteAnimState = JigsawCompleteAnimState.ShowRewards;
            ObjAnimator.objRefs.jigsawCompleteRefs.jigsawCompleteMenu.SetActive(true);
			ObjAnimator.objRefs.jigsawCompleteRefs.jigsawCompleteBase.SetActive(true);
            ResetObjs.Reset(ObjAnimator.objRefs.jigsawCompleteRefs.coinsBar);
            ResetObjs.Reset(ObjAnimator.objRefs.jigsawCompleteRefs.ticketBar);
            ResetObjs.Reset(ObjAnimator.objRefs.jigsawCompleteRefs.powerplayBar);

            // The bars pop in one after another: coins at 0.3 s, tickets at 0.6 s and power plays
            // at 0.9 s, each over 0.3 s.
            float moveDelay = rewardAppearDelay;
            ObjAnimator.instance.commonAnim.BtnEnableAnim(ObjAnimator.objRefs.jigsawCompleteRefs.coinsBar, moveDelay, 0.3f);
            moveDelay += 0.3f;
            ObjAnimator.instance.commonAnim.BtnEnableAnim(ObjAnimator.objRefs.jigsawCompleteRefs.ticketBar, moveDelay, 0.3f);
            moveDelay += 0.3f;

            // Only the last bar's pop-in starts the move, so the bars move together after all
            // three have appeared.
            EventDelegate del = new EventDelegate(MoveRewards);
            ObjAnimator.instance.commonAnim.BtnEnableAnim(ObjAnimator.objRefs.jigsawCompleteRefs.powerplayBar, moveDelay, 0.3f, del);
            moveDelay += 0.3f;
        }
        /// <summary>
        /// Moves the rewards.
        /// </summary>
        void MoveRewards()
        {
            // The callback is removed from the power-play bar's TweenPosition so that it does not
            // fire again on a later tween of that bar.
            tweenPos = ObjAnimator.objRefs.jigsawCompleteRefs.powerplayBar.GetComponent<TweenPosition>();
            if (tweenPos != null && tweenPos.mTemp != null)
            {
                tweenPos.mTemp.Remove(new EventDelegate(MoveRewards));
            }
            else if (tweenPos != null && tweenPos.onFinished.Count > 0)
            {
                tweenPos.RemoveOnFinished(new EventDelegate(MoveRewards));
            }
            jigsawCompleteAnimState = JigsawCompleteAnimState.MoveRewards;
            ObjAnimator.objRefs.jigsawCompleteRefs.jigsawCompleteBase.SetActive(false);
            List<GameObject> targets = new List<GameObject>();
            Vector3 toPos;

            float targetOffset = 0;

            // The shop's total bars are used when the shop is open; otherwise the main menu's bars
            // are used, and their targets are shifted right by leftOffset.
            if (ObjAnimator.objRefs.shopMenuRefs.shopMenu.activeSelf)
            {
                targets.Add(ObjAnimator.objRefs.shopMenuRefs.totalCoinsBar);
                targets.Add(ObjAnimator.objRefs.shopMenuRefs.totalTicketsBar);
                targets.Add(ObjAnimator.objRefs.shopMenuRefs.powerupsLeftBar);
            }
            else if (ObjAnimator.objRefs.mainMenuRefs.titleBar.activeInHierarchy)
            {
                targets.Add(ObjAnimator.objRefs.mainMenuRefs.coinBar);
                targets.Add(ObjAnimator.objRefs.mainMenuRefs.ticketsBar);
                targets.Add(ObjAnimator.objRefs.mainMenuRefs.powerplayBar);
                // For example, a target at local x = -200 with leftOffset 112 gives x = -88.
                targetOffset = leftOffset;
            }

            // The move runs only when three targets were found, one per reward bar; otherwise the
            // bars stay where they are.
            if (targets.Count == 3)
            {
                // Each target's world position is turned into the reward bar's parent space, so
                // the tween moves the bar over its total.
                toPos = ObjAnimator.objRefs.jigsawCompleteRefs.coinsBar.transform.parent.InverseTransformPoint(targets[0].transform.position) + Vector3.right * targetOffset;
                tweenPos = TweenPosition.Begin(ObjAnimator.objRefs.jigsawCompleteRefs.coinsBar, rewardMoveTime, toPos);

                toPos = ObjAnimator.objRefs.jigsawCompleteRefs.ticketBar.transform.parent.InverseTransformPoint(targets[1].transform.position) + Vector3.right * targetOffset;
                tweenPos = TweenPosition.Begin(ObjAnimator.objRefs.jigsawCompleteRefs.ticketBar, rewardMoveTime, toPos);
                toPos = ObjAnimator.objRefs.jigsawCompleteRefs.powerplayBar.transform.parent.InverseTransformPoint(targets[2].transform.position) + Vector3.right * targetOffset;
                tweenPos = TweenPosition.Begin(ObjAnimator.objRefs.jigsawCompleteRefs.powerplayBar, rewardMoveTime, toPos);
                EventDelegate del = new EventDelegate(FadeRewards);

                // All three moves share rewardMoveTime, so waiting on the last one is enough; Set
                // replaces any earlier listener.
                EventDelegate.Set(tweenPos.onFinished, del);
            }
        }

        /// <summary>
        /// Fades the rewards.
        /// </summary>
        void FadeRewards()
        {
            jigsawCompleteAnimState = JigsawCompleteAnimState.FadeRewards;
            // The bars fade over 0.3 s with the default end-of-fade reset, and the whole menu is
            // hidden after the same 0.3 s.
            ObjAnimator.instance.commonAnim.DisableAlpha(ObjAnimator.objRefs.jigsawCompleteRefs.coinsBar, 0.3f, 0, null);
            ObjAnimator.instance.commonAnim.DisableAlpha(ObjAnimator.objRefs.jigsawCompleteRefs.ticketBar, 0.3f, 0, null);
            ObjAnimator.instance.commonAnim.DisableAlpha(ObjAnimator.objRefs.jigsawCompleteRefs.powerplayBar, 0.3f, 0, null);
            ScreenHandler.instance.StartMyCoroutine(ScreenHandler.instance.WaitandToggleObj(ObjAnimator.objRefs.jigsawCompleteRefs.jigsawCompleteMenu, false, 0.3f));
            // The counters start rolling as the bars fade, so the totals seem to absorb the
            // rewards.
            UpdateLabels();
        }
        /// <summary>
        /// Updates the labels.
        /// </summary>
        void UpdateLabels()
        {
            // Only label text changes here; ProfileManager totals are read, not written, in this
            // class.
            List<UILabel> labels = new List<UILabel>();
            if (ObjAnimator.objRefs.shopMenuRefs.shopMenu.activeSelf)
            {
                labels.Add(ObjAnimator.objRefs.shopMenuRefs.lbl_totalCoins);
                labels.Add(ObjAnimator.objRefs.shopMenuRefs.lbl_totalTickets);
                labels.Add(ObjAnimator.objRefs.shopMenuRefs.lbl_powerupsLeft);
            }
            else if (ObjAnimator.objRefs.mainMenuRefs.titleBar.activeInHierarchy)
            {
                labels.Add(ObjAnimator.objRefs.mainMenuRefs.lbl_coins);
                labels.Add(ObjAnimator.objRefs.mainMenuRefs.lbl_tickets);
                labels.Add(ObjAnimator.objRefs.mainMenuRefs.lbl_powerplays);
            }

            // Each reward amount is parsed from its reward label text; int.Parse throws unless the
            // text is a plain integer.
            int rewardValue = int.Parse(ObjAnimator.objRefs.jigsawCompleteRefs.lbl_coins.text);
            // The label counts from the current total to the total plus the reward.
            ScreenHandler.instance.StartMyCoroutine(RewardAnimator.instance.UpdateLabelRoutine(labels[0], ProfileManager.TotalCoins, ProfileManager.TotalCoins + rewardValue));
            // When the shop is open, the main-menu labels get the same count-up so that both menus
            // show the new totals.
            if (ObjAnimator.objRefs.shopMenuRefs.shopMenu.activeSelf)
            {
                ScreenHandler.instance.StartMyCoroutine(RewardAnimator.instance.UpdateLabelRoutine(ObjAnimator.objRefs.mainMenuRefs.lbl_coins, ProfileManager.TotalCoins, ProfileManager.TotalCoins + rewardValue));
            }

            rewardValue = int.Parse(ObjAnimator.objRefs.jigsawCompleteRefs.lbl_ticket.text);
            ScreenHandler.instance.StartMyCoroutine(RewardAnimator.instance.UpdateLabelRoutine(labels[1], ProfileManager.TotalTickets, ProfileManager.TotalTickets + rewardValue));
            if (ObjAnimator.objRefs.shopMenuRefs.shopMenu.activeSelf)
            {
                ScreenHandler.instance.StartMyCoroutine(RewardAnimator.instance.UpdateLabelRoutine(ObjAnimator.objRefs.mainMenuRefs.lbl_tickets, ProfileManager.TotalTickets, ProfileManager.TotalTickets + rewardValue));
            }

            rewardValue = int.Parse(ObjAnimator.objRefs.jigsawCompleteRefs.lbl_powerplay.text);
            ScreenHandler.instance.StartMyCoroutine(RewardAnimator.instance.UpdateLabelRoutine(labels[2], ProfileManager.TotalPowerPlaysLeft, ProfileManager.TotalPowerPlaysLeft + rewardValue));
            if (ObjAnimator.objRefs.shopMenuRefs.shopMenu.activeSelf)
            {
                ScreenHandler.instance.StartMyCoroutine(RewardAnimator.instance.UpdateLabelRoutine(ObjAnimator.objRefs.mainMenuRefs.lbl_powerplays, ProfileManager.TotalPowerPlaysLeft, ProfileManager.TotalPowerPlaysLeft + rewardValue));
            }
        }
    }
    #endregion

    #region [ Class for animating  Mini Games Panel] 
    /// <summary>
    /// Mini game animator.
    /// </summary>
    [System.Serializable]
    public class MiniGameAnimator
    {
        /// <summary>
        /// Set to TabLock while tab switching is disabled and back to None when it is enabled.
        /// </summary>
        public MiniGameAnimstate miniGameAnimstate;
        TweenScale tweenScale;
        TweenAlpha tweenAlpha;
        TweenPosition tweenPos;
        /// <summary>
        /// The is show pattern.
        /// </summary>
        public bool isShowPattern;
        /// <summary>
        /// Positions of the three matching scratch pieces; kept between calls until
        /// ResetScratchPattern clears it.
        /// </summary>
        List<int> indices;
        /// <summary>
        /// Disables the tab switch.
        /// </summary>
        public void DisableTabSwitch()
        {
            miniGameAnimstate = MiniGameAnimstate.TabLock;
            // isActive true keeps the close button's object active while it shrinks and its
            // collider is disabled.
            ObjAnimator.instance.commonAnim.BtnDisableAnim(ObjAnimator.objRefs.miniGamesRefs.closeBtn, delay: 0, isActive: true);
            // Every tab must carry a Collider, because GetComponent is used without a null check.
            foreach (var item in ObjAnimator.objRefs.miniGamesRefs.tabs)
            {
                item.GetComponent<Collider>().enabled = false;
            }
        }
        /// <summary>
        /// Enables the tab switch.
        /// </summary>
        public void EnableTabSwitch()
        {
            // Reverses DisableTabSwitch: the close button pops back in and every tab collider is
            // enabled.
            miniGameAnimstate = MiniGameAnimstate.None;
            ObjAnimator.instance.commonAnim.BtnEnableAnim(ObjAnimator.objRefs.miniGamesRefs.closeBtn);
            foreach (var item in ObjAnimator.objRefs.miniGamesRefs.tabs)
            {
                item.GetComponent<Collider>().enabled = true;
            }
        }
        /// <summary>
        /// Shows the scratch pattern.
        /// </summary>
        /// <param name="patternList">Pattern list.</param>
        public void ShowScratchPattern(List<int> patternList = null)
        {
            // After the pattern has been shown once, further calls do nothing until
            // ResetScratchPattern clears the flag.
            if (isShowPattern)
            {
                return;
            }
            // The winning positions are worked out only once; later calls reuse them and only
            // check patternList again.
            if (indices == null || indices.Count == 0)
            {
                List<string> sprites = new List<string>();
                foreach (var item in ObjAnimator.objRefs.miniGamesRefs.scratchPieces)
                {
                    sprites.Add(item.spriteName);
                }
                string matchedElement = null;
                // The first sprite name that appears exactly three times wins; a name seen four
                // times does not match.
                foreach (var element in sprites)
                {
                    if (sprites.Where(t => t == element).Count() == 3)
                    {
                        matchedElement = element;
                        break;
                    }
                }
                indices = new List<int>();
                // With no match, indices stays empty and nothing is revealed; the next call
                // searches again because the list is empty.
                if (matchedElement == null)
                {
                    return;
                }
                // For example, names [A, B, A, C, A, B, …] give indices [0, 2, 4].
                for (int i = 0; i < sprites.Count; i++)
                {
                    if(sprites[i] == matchedElement)
                    {
                        indices.Add(i);
                    }
                }
                // When patternList has entries, each winning index must be in it. With indices [0,
                // 2, 4] and patternList [0, 2] the method returns, keeping the indices for the
                // next call.
                if(patternList != null && patternList.Count > 0)
                {
                    foreach (var item in indices)
                    {
                        if (!patternList.Contains(item))
                        {
                            return;
                        }
                    }
                }
            }
            else
            {
                // Same membership check for later calls; here a null or empty patternList skips
                // the check.
                if (patternList != null && patternList.Count > 0)
                {
                    foreach (var item in indices)
                    {
                        if (!patternList.Contains(item))
                        {
                            return;
                        }
                    }
                }
            }
            // The foil is hidden so the winning pieces can be seen.
            ObjManager.MiniGamesRefs.scratchFoil.SetActive(false);
            int raysCount = 0;
            foreach (var item in indices)
            {
                ObjAnimator.objRefs.miniGamesRefs.spriteBase[item].color = Color.red;
                // One ray per winning piece, taken in order from scratchRays, so at least as many
                // rays as matches are needed.
                ObjAnimator.objRefs.miniGamesRefs.scratchRays[raysCount].SetActive(true);
                // The ray is placed over its piece by turning the base sprite's world position
                // into the ray's parent space.
                ObjAnimator.objRefs.miniGamesRefs.scratchRays[raysCount].transform.localPosition = ObjAnimator.objRefs.miniGamesRefs.scratchRays[raysCount].transform.parent.InverseTransformPoint(ObjAnimator.objRefs.miniGamesRefs.spriteBase[item].transform.position);
                ObjAnimator.instance.mainMenuAnimator.RotateRays(ObjAnimator.objRefs.miniGamesRefs.scratchRays[raysCount], true);
                // The depths stack base 7, rays 8 and piece 9, so the ray glows between the red
                // base and the piece. ResetScratchPattern puts back 3, 4 and 5.
                ObjAnimator.objRefs.miniGamesRefs.spriteBase[item].depth = 7;

                for (int j = 0; j < ObjAnimator.objRefs.miniGamesRefs.scratchRays[raysCount].transform.childCount; j++)
                {
                    GameObject go = ObjAnimator.objRefs.miniGamesRefs.scratchRays[raysCount].transform.GetChild(j).gameObject;
                    go.GetComponent<UIWidget>().depth = 8;
                }

                ObjAnimator.objRefs.miniGamesRefs.scratchPieces[item].depth = 9;
                raysCount++;
            }
            // Marked as shown only after the highlight has been applied.
            isShowPattern = true;
            // Fewer than nine scratched entries means the win was found early, so the scratch game
            // ends at once; GameOver's own call passes no list.
            if(patternList != null && patternList.Count < 9)
            {
                ScratchCardController.instance.GameOver();
            }
        }
        /// <summary>
        /// Resets the scratch pattern.
        /// </summary>
        public void ResetScratchPattern()
        {
            // Clearing indices makes the next ShowScratchPattern search the pieces again.
            if (indices != null)
            {
                indices.Clear();
            }
            // Puts back the resting colours and the depths 3 (base), 4 (rays) and 5 (pieces)
            // changed by ShowScratchPattern, and hides every ray.
            foreach (var item in ObjAnimator.objRefs.miniGamesRefs.spriteBase)
            {
                item.color = Color.white;
                item.depth = 3;
            }
            foreach (var item in ObjAnimator.objRefs.miniGamesRefs.scratchRays)
            {
                for (int j = 0; j < item.transform.childCount; j++)
                {
                    GameObject go = item.transform.GetChild(j).gameObject;
                    go.GetComponent<UIWidget>().depth = 4;
                }

                item.SetActive(false);
            }
            foreach (var item in ObjAnimator.objRefs.miniGamesRefs.scratchPieces)
            {
                item.depth = 5;
            }
            ObjManager.MiniGamesRefs.scratchFoil.SetActive(true);
            isShowPattern = false;
        }
        /// <summary>
        /// Shows the wheel spin reward.
        /// </summary>
        public void ShowWheelSpinReward()
        {
            // Two rays are shown behind the wheel reward, turning in opposite directions so they
            // cross.
            ObjAnimator.objRefs.miniGamesRefs.wheelRays[0].SetActive(true);
            ObjAnimator.objRefs.miniGamesRefs.wheelRays[1].SetActive(true);
            ObjAnimator.instance.mainMenuAnimator.RotateRays(ObjAnimator.objRefs.miniGamesRefs.wheelRays[0], false);
            ObjAnimator.instance.mainMenuAnimator.RotateRays(ObjAnimator.objRefs.miniGamesRefs.wheelRays[1], true);
        }
        /// <summary>
        /// Hides the wheel spin reward.
        /// </summary>
        public void HideWheelSpinReward()
        {
            ObjAnimator.objRefs.miniGamesRefs.wheelRays[0].SetActive(false);
            ObjAnimator.objRefs.miniGamesRefs.wheelRays[1].SetActive(false);
        }
    }
    #endregion

    #region [ Class for animating  Miscellaneous] 
    /// <summary>
    /// Miscellaneou anim.
    /// </summary>
    [System.Serializable]
    public class MiscellaneousAnim
    {

        /// <summary>
        /// One shared state for both the friends panel and the transition overlay. TweenFriendsMenu
        /// acts only in None, so a running transition also blocks the friends toggle.
        /// </summary>
        public MiscellaneousAnimState miscellaneousAnimState;
        TweenScale tweenScale;
        TweenAlpha tweenAlpha;
        TweenPosition tweenPos;

        public float flashTime = 1f;

        /// <summary>
        /// friendsOffset is how far the friends panel slides, and friendSlideTime how long the
        /// slide takes.
        /// </summary>
        public float friendsOffset = 450f;
        public float friendSlideTime = 0.3f;

        #region [ Transition Panel for interacting Via external holders like facebook] 
        /// <summary>
        /// The on pause.
        /// </summary>
        public EventDelegate eventOnPause;

        /// <summary>
        /// The on resume.
        /// </summary>
        public EventDelegate eventOnResume;

        /// <summary>
        /// The on complete.
        /// </summary>
        public EventDelegate eventOnComplete;
        #endregion 


        #region [ Toggles open and close state for friendsList(Data from Facebook.Contains friends playing this game with a beatiful animation ,stunning) ] 
        /// <summary>
        /// Tweens the friends menu.
        /// </summary>
        public void TweenFriendsMenu()
        {
            // A toggle while a slide or a transition is running is ignored.
            if (miscellaneousAnimState == MiscellaneousAnimState.None)
            {
                // The tint's visibility tells whether the panel is open: no tint means open it.
                if (!ObjAnimator.objRefs.friendsMenuRefs.tint.activeSelf)
                {
					// The friend flags and the profile friend list are reset before new friend
					// data is requested, so the panel starts from an empty list.
					FenlaDex.Defined.isFacebookAskDownLoadFriends = false ;
					FenlaDex.Defined.isShowSideFriend = false ;
					FenlaDex.Defined.IsFBFriendTabOpen = true ;
					FenlaDex.Defined.ProfileFriendList = null ;
					FenlaDex.Defined.ProfileFriendList = new FriendList();
					GameAPI_ResponseHandler.GetMyFriendsData ();
                    // Set before ToggleFriendsMenuTint below, which reads it to show the tint and
                    // then returns the state to None.
                    miscellaneousAnimState = MiscellaneousAnimState.FriendsOpen;
                    // The free-coins entry mirrors the visibility of the scene's free banner.
                    ObjManager.FriendsMenuRefs.freeCoins.SetActive(SceneLoader.instance.getFreeBanner.activeSelf);
                    // The panel is first put back to its recorded resting position and then
                    // recorded again, so every open slides the same distance from the same start.
                    ResetObjs.Reset(ObjAnimator.objRefs.friendsMenuRefs.friendsMenu);
                    ResetObjs.Add(ObjAnimator.objRefs.friendsMenuRefs.friendsMenu);
                    // NGUI's Begin slides the panel from its current position 450 units to the
                    // right with the defaults.
                    tweenPos = TweenPosition.Begin(ObjAnimator.objRefs.friendsMenuRefs.friendsMenu, friendSlideTime, ObjAnimator.objRefs.friendsMenuRefs.friendsMenu.transform.localPosition + Vector3.right * friendsOffset);
                    // The tint appears at once when opening; when closing it waits for the slide
                    // to end.
                    ToggleFriendsMenuTint();
					ObjManager.SetFriendsTabInGame = 0 ;
					// Shows the logged-in or the logged-out view according to the Facebook SDK
					// login state.
					ObjManager.FriendsMenuRefs.fBLoggedIn.SetActive (FB.IsLoggedIn);
					ObjManager.FriendsMenuRefs.fBNotLoggedIn.SetActive (!FB.IsLoggedIn);
                }
                else
                {
                    // FriendsClose stays set for the whole slide, so further toggles are ignored
                    // until ToggleFriendsMenuTint resets the state.
                    miscellaneousAnimState = MiscellaneousAnimState.FriendsClose;
                    tweenPos = TweenPosition.Begin(ObjAnimator.objRefs.friendsMenuRefs.friendsMenu, friendSlideTime, ObjAnimator.objRefs.friendsMenuRefs.friendsMenu.transform.localPosition - Vector3.right * friendsOffset);
                    // Add appends to the reused tween's listeners; the callback removes itself
                    // when it runs.
                    EventDelegate.Add(tweenPos.onFinished, ToggleFriendsMenuTint);
                }
            }
        }
        /// <summary>
        /// Nos the friends avaialble.
        /// </summary>
        public void NoFriendsAvaialble()
        {
        }
        /// <summary>
        /// Toggles the friends menu tint.
        /// </summary>
        public void ToggleFriendsMenuTint()
        {
            // Only the open path shows the tint; every other state hides it and removes this
            // callback from the panel's slide tween.
            if (miscellaneousAnimState == MiscellaneousAnimState.FriendsOpen)
            {
                ObjAnimator.objRefs.friendsMenuRefs.tint.SetActive(true);
            }
            else
            {
                ObjAnimator.objRefs.friendsMenuRefs.tint.SetActive(false);
                tweenPos = ObjAnimator.objRefs.friendsMenuRefs.friendsMenu.GetComponent<TweenPosition>();
                if (tweenPos != null && tweenPos.mTemp != null)
                {
                    tweenPos.mTemp.Remove(new EventDelegate(ToggleFriendsMenuTint));
                }
                else if (tweenPos != null && tweenPos.onFinished.Count > 0)
                {
                    tweenPos.RemoveOnFinished(new EventDelegate(ToggleFriendsMenuTint));
                }
            }
            // The state always ends at None, so the next toggle is accepted.
            miscellaneousAnimState = MiscellaneousAnimState.None;
        }
        /// <summary>
        /// Disables the friends menu.
        /// </summary>
        public void DisableFriendsMenu()
        {
            // Closes at once without a slide: the tint is hidden, the panel returned to its
            // recorded state, and the state cleared.
            ObjAnimator.objRefs.friendsMenuRefs.tint.SetActive(false);
            ResetObjs.Reset(ObjAnimator.objRefs.friendsMenuRefs.friendsMenu);
            miscellaneousAnimState = MiscellaneousAnimState.None;
        }
        #endregion

        #region [ Start transition animation]
        /// <summary>
        /// Starts the transition.
        /// </summary>
        /// <param name="delOnPause">Del on pause.</param>
        /// <param name="delOnCompleted">Del on completed.</param>
        public void StartTransition(EventDelegate delOnPause = null, EventDelegate delOnCompleted = null)
        {
            MyDebug.Log("StartTransition" + miscellaneousAnimState);
            // A second start during a running transition is ignored and keeps the first caller's
            // delegates.
            if (miscellaneousAnimState == MiscellaneousAnimState.Transition)
                return;
            // Clearing the flag lets the next EndTransition store its delegates for this
            // transition.
            ObjAnimator.isEndTransitionCalled = false;
            ScreenHandler.instance.IsAnimPaused = false;
            // eventOnPause is only stored here; this class never runs it.
            eventOnPause = delOnPause;
            eventOnComplete = delOnCompleted;
            miscellaneousAnimState = MiscellaneousAnimState.Transition;
            // Toggling the menu off and on restarts it from a fresh enable before the start clip
            // plays.
            ObjAnimator.objRefs.otherRefs.transitionMenu.SetActive(false);
            ObjAnimator.objRefs.otherRefs.transitionMenu.SetActive(true);
            Animation anim = ObjAnimator.objRefs.otherRefs.transitionMenu.GetComponent<Animation>();
            // Plays the "Transition_Start_v2" clip from the Animation component on the transition
            // menu.
            anim.Play("Transition_Start_v2");
        }
        #endregion 

        #region [ End Transition animation ] 
        /// <summary>
        /// Ends the transition.
        /// </summary>
        /// <param name="delOnResume">Del on resume.</param>
        /// <param name="delOnCompleted">Del on completed.</param>
        public void EndTransition(EventDelegate delOnResume = null, EventDelegate delOnCompleted = null)
        {
            MyDebug.Log("EndTransition" + miscellaneousAnimState);
            // Only the first EndTransition per transition is handled; the flag is set below.
            if (ObjAnimator.isEndTransitionCalled)
                return;
            // Delegates are stored and the flag is set only during a transition; otherwise the
            // flag stays clear and the coroutine below returns at once.
            if (miscellaneousAnimState == MiscellaneousAnimState.Transition)
            {
                eventOnResume = delOnResume;
                eventOnComplete = delOnCompleted;
                ObjAnimator.isEndTransitionCalled = true;
            }
            // Run through ScreenHandler's coroutine helper, because this nested class is not a
            // MonoBehaviour.
            ScreenHandler.instance.StartMyCoroutine(WaitAndEndTransition());
        }
        /// <summary>
        /// Waits and end transition.
        /// </summary>
        /// <returns>The and end transition.</returns>
        IEnumerator WaitAndEndTransition()
        {
            // Nothing plays if no transition is running.
            if (miscellaneousAnimState != MiscellaneousAnimState.Transition)
                yield break;
            Animation anim = ObjAnimator.objRefs.otherRefs.transitionMenu.GetComponent<Animation>();
            // Waits for the start clip to finish, so an early EndTransition still lets the overlay
            // fully cover the screen.
            while (anim.isPlaying)
                yield return null;
            // The resume callback runs while the screen is covered, before the end clip starts.
            if (eventOnResume != null)
            {
                eventOnResume.Execute();
            }
            // The end clip plays last; the state is not changed here, so it stays Transition.
            anim.Play("Transition_End_v2");
        }
        #endregion 
    }
    #endregion 

    #region [ Class for handling Common Animations ] 
    /// <summary>
    /// Handles animation which are common for usage in various scripts
    /// </summary>
    [System.Serializable]
    public class CommonAnim
    {
        #region [ Class data members ]

        /// <summary>
        /// Used in UpdateLabelRoutine's wait. For example, counting 0 to 500 waits 1 / (500 ×
        /// 30000) ≈ 0.00000007 s per step, so each WaitForSeconds resumes on the next frame and
        /// every step takes about one frame.
        /// </summary>
        public const float labelUpdateSpeed = 30000f;
        
        /// <summary>
        /// These are const so they can serve as default parameter values in the methods below.
        /// </summary>
        public const float btnAppearTime = 0.3f;
        public const float dialogAppearTime = 0.3f;
        public const float btnPressedTime = 0.6f;
        public const float islandPressedTime = 0.6f;
        public const float btnSelectedTime = 0.3f;
        public const float alphaDisableTime = 0.3f;
        /// <summary>
        /// Extra delay before a dialog slides in when it has a BackTint, so the tint starts fading
        /// in first.
        /// </summary>
        public float dialogDelayTime = 0.2f;
        /// <summary>
        /// Dialogs slide in from 1000 units above their resting position and leave 1000 units below
        /// their current position.
        /// </summary>
        public const float dialogOffset = 1000f;

        /// <summary>
        /// One flag shared by all buttons: BtnPress sets it so that the next BtnRelease plays even
        /// while the press tween is still running.
        /// </summary>
        public bool isBtnPressed;
        public bool isIslandPressed;
        /// <summary>
        /// Filled by GetAllChilds with every descendant it visits.
        /// </summary>
        List<GameObject> childsOfGameobject = new List<GameObject>();

        TweenPosition tweenPos;
        TweenScale tweenScale;
        TweenAlpha tweenAlpha;
        TweenRotation tweenRot;
        Collider mCol;
        #endregion [ Class data members ]

        #region [ Helper functions]
        /// <summary>
        /// Walks the hierarchy depth-first, adding each child to childsOfGameobject after all of
        /// that child's own descendants.
        /// </summary>
        List<GameObject> GetAllChilds(GameObject transformForSearch)
        {
            List<GameObject> ActiveObjs = new List<GameObject>();
            foreach (Transform child in transformForSearch.transform)
            {
                GetAllChilds(child.gameObject);

                childsOfGameobject.Add(child.gameObject);
            }
            return ActiveObjs;
        }
        #endregion 

        #region [ Buton and UI Panel animations ] 
        /// <summary>
        /// Enables the button anim.
        /// </summary>
        /// <param name="btn">Button.</param>
        /// <param name="delay">Delay.</param>
        /// <param name="duration">Duration.</param>
        /// <param name="del">Del.</param>
        /// <param name="to">To.</param>
        public void BtnEnableAnim(GameObject btn, float delay = 0, float duration = btnAppearTime, EventDelegate del = null, Vector3 to = default(Vector3))
        {
            // A BoxCollider, if present, is enabled again so the button responds to taps once it
            // appears.
            mCol = btn.GetComponent<BoxCollider>();
            if (mCol != null)
            {
                mCol.enabled = true;
            }
            // A zero scale means an earlier disable finished; ResetObjs puts back the recorded
            // state so that the resting scale is available again.
            if (btn.transform.localScale == Vector3.zero)
            {
                ResetObjs.Reset(btn);
            }
            ResetObjs.Add(btn);
            btn.SetActive(true);
            // The default to (zero) means pop up to the current scale. For example, a button
            // resting at 1.2 scales from 0 to 1.2.
            if (to == Vector3.zero)
            {
                to = btn.transform.localScale;
            }
            tweenScale = TweenScale.Begin(btn, duration, to);
            tweenScale.from = Vector3.zero;
            tweenScale.delay = delay;
            tweenScale.animationCurve = AnimCurves.GetCurve(Curve.easeOutBack);
            // The tween is rewound and the scale set to zero at once, so the button stays
            // invisible during the delay instead of showing full size.
            tweenScale.ResetToBeginning();
            btn.transform.localScale = tweenScale.from;
            tweenScale.enabled = true;
            if (del != null)
            {
                // Add appends, so each caller's delegate stays on the reused tween until that
                // delegate removes itself.
                EventDelegate.Add(tweenScale.onFinished, del);
            }
        }
        /// <summary>
        /// Disables the button anim.
        /// </summary>
        /// <param name="btn">Button.</param>
        /// <param name="delay">Delay.</param>
        /// <param name="isActive">If set to <c>true</c> is active.</param>
        /// <param name="duration">Duration.</param>
        /// <param name="del">Del.</param>
        public void BtnDisableAnim(GameObject btn, float delay = 0, bool isActive = true, float duration = btnAppearTime, EventDelegate del = null)
        {
            // The collider is disabled first so a shrinking button cannot be tapped.
            mCol = btn.GetComponent<BoxCollider>();
            if (mCol != null)
            {
                mCol.enabled = false;
            }
            // Set up as zero → current scale and then played in reverse, so the button shrinks
            // from its current size to zero.
            tweenScale = TweenScale.Begin(btn, duration, btn.transform.localScale);
            tweenScale.from = Vector3.zero;
            tweenScale.delay = delay;
            tweenScale.animationCurve = AnimCurves.GetCurve(Curve.easeOutBack);
            // PlayReverse followed by ResetToBeginning starts the reversed tween at its full-size
            // end.
            tweenScale.PlayReverse();
            tweenScale.ResetToBeginning();
            tweenScale.enabled = true;
            if (!isActive)
            {
                ScreenHandler.instance.StartMyCoroutine(ScreenHandler.instance.WaitandToggleObj(btn, isActive, duration + delay));
            }
            if (del != null)
            {
                EventDelegate.Add(tweenScale.onFinished, del);
            }
        }
        /// <summary>
        /// Disables the alpha.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <param name="duration">Duration.</param>
        /// <param name="delay">Delay.</param>
        /// <param name="animCurve">Animation curve.</param>
        public void DisableAlpha(GameObject obj, float duration = alphaDisableTime, float delay = 0, AnimationCurve animCurve = null, bool isActive = false)
        {
            // A UIWidget is added if missing, so TweenAlpha has something to fade.
            NGUITools.AddMissingComponent<UIWidget>(obj);
            tweenAlpha = TweenAlpha.Begin(obj, duration, 0);
            tweenAlpha.from = 1;
            tweenAlpha.delay = delay;
            if (animCurve != null)
            {
                tweenAlpha.animationCurve = animCurve;
            }
            
            // Toggling the object off and on runs OnDisable and OnEnable again before the fade
            // starts.
            obj.SetActive(false);
            obj.SetActive(true);

            // With the default isActive false, ScreenHandler.ResetAlpha is called with the object
            // when the fade to 0 ends.
            if (!isActive)
            {
                EventDelegate del = new EventDelegate(ScreenHandler.instance, "ResetAlpha");
                EventDelegate.Parameter param = new EventDelegate.Parameter(obj, "Gameobject");
                del.parameters.SetValue(param, 0);
                EventDelegate.Add(tweenAlpha.onFinished, del);
            }
        }
        /// <summary>
        /// Enables the alpha.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <param name="duration">Duration.</param>
        /// <param name="delay">Delay.</param>
        /// <param name="animCurve">Animation curve.</param>
        public void EnableAlpha(GameObject obj, float duration = alphaDisableTime, float delay = 0, AnimationCurve animCurve = null)
        {
            // The object is activated before the 0 → 1 fade, so it can fade in from hidden.
            NGUITools.AddMissingComponent<UIWidget>(obj);
            obj.SetActive(true);
            tweenAlpha = TweenAlpha.Begin(obj, duration, 1);
            tweenAlpha.from = 0;
            tweenAlpha.delay = delay;
            if (animCurve != null)
            {
                tweenAlpha.animationCurve = animCurve;
            }
            tweenAlpha.enabled = true;
            // ResetAlpha always runs with the object when the fade ends, unlike DisableAlpha,
            // where it can be skipped.
            EventDelegate del = new EventDelegate(ScreenHandler.instance, "ResetAlpha");
            EventDelegate.Parameter param = new EventDelegate.Parameter(obj, "Gameobject");
            del.parameters.SetValue(param, 0);
            EventDelegate.Add(tweenAlpha.onFinished, del);
        }
        /// <summary>
        /// Scales up with rotation.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <param name="duration">Duration.</param>
        /// <param name="delay">Delay.</param>
        /// <param name="animCurve">Animation curve.</param>
        public void ScaleUpWithRotation(GameObject obj, float duration, float delay = 0, AnimationCurve animCurve = null)
        {
            // The object must already carry a TweenRotation, because GetComponent is used without
            // adding one.
            obj.SetActive(true);
            tweenScale = TweenScale.Begin(obj, duration, obj.transform.localScale);
            tweenScale.from = Vector3.zero;
            tweenScale.delay = delay;
            if(animCurve != null)
            {
                tweenScale.animationCurve = animCurve;
            }

            // The rotation tween keeps its configured angles and only gets this call's duration,
            // delay and curve, so the spin and the growth end together.
            tweenRot = obj.GetComponent<TweenRotation>();
            tweenRot.PlayForward();
            tweenRot.ResetToBeginning();
            tweenRot.enabled = true;
            tweenRot.duration = duration;
            tweenRot.delay = delay;
            tweenRot.animationCurve = animCurve;
            // The scale is set to zero at once so the object stays hidden during the delay.
            obj.transform.localScale = Vector3.zero;
        }
        /// <summary>
        /// Scales down with rotation.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <param name="duration">Duration.</param>
        /// <param name="delay">Delay.</param>
        /// <param name="animCurve">Animation curve.</param>
        public void ScaleDownWithRotation(GameObject obj, float duration, float delay = 0, AnimationCurve animCurve = null)
        {
            obj.SetActive(true);
            // The object shrinks from its current scale to zero while its rotation tween plays in
            // reverse.
            tweenScale = TweenScale.Begin(obj, duration, Vector3.zero);
            tweenScale.delay = delay;
            if(animCurve != null)
            {
                tweenScale.animationCurve = animCurve;
            }

            tweenRot = obj.GetComponent<TweenRotation>();
            tweenRot.PlayReverse();
            tweenRot.ResetToBeginning();
            tweenRot.enabled = true;
            tweenRot.duration = duration;
            tweenRot.delay = delay;
            tweenRot.animationCurve = animCurve;
        }
        /// <summary>
        /// What happens when btns pressed
        /// </summary>
        /// <param name="obj">Object.</param>
        public void BtnPress(GameObject obj)
        {
            // Set so that the matching BtnRelease plays even if this press tween is still running.
            isBtnPressed = true;
            // The scale before the reset is kept for the factor below.
            Vector3 from = obj.transform.localScale;
            // ResetObjs brings the button back to its recorded resting scale, so the pressed size
            // is always 1.1 times the resting scale, not 1.1 times a half-animated scale.
            ResetObjs.Reset(obj);
            ResetObjs.Add(obj);
            obj.SetActive(true);
            Vector3 curScale = obj.transform.localScale;
            Vector3 to = obj.transform.localScale * 1.1f;
            // factor is the fraction of the way from rest to 1.1 times rest that the button had
            // reached. For example, rest 1 and current 1.05 give 0.05 / 0.1 = 0.5.
            float factor = Mathf.Abs(Vector3.Distance(from, curScale) / Vector3.Distance(to, curScale));
            tweenScale = TweenScale.Begin(obj, btnPressedTime, to);
            tweenScale.from = curScale;
            tweenScale.delay = 0;
            tweenScale.tweenFactor = factor;
            tweenScale.animationCurve = AnimCurves.GetCurve(Curve.btnPressedCurve);
            tweenScale.PlayForward();
            tweenScale.ResetToBeginning();
            tweenScale.enabled = true;
        }
        /// <summary>
        /// What happens when btns released
        /// </summary>
        /// <param name="obj">Object.</param>
        public void BtnRelease(GameObject obj)
        {
            // The release plays if the button has no running scale tween or a press is still
            // pending; a release while another tween runs without a press is skipped.
            tweenScale = obj.GetComponent<TweenScale>();
            // Clearing the shared flag here means a second release without a new press is skipped
            // while the release tween runs.
            if (tweenScale == null || !tweenScale.enabled || isBtnPressed)
            {
                isBtnPressed = false;
                Vector3 from = obj.transform.localScale;
                ResetObjs.Reset(obj);
                ResetObjs.Add(obj);
                obj.SetActive(true);
                Vector3 curScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
                Vector3 to = obj.transform.localScale * 1.1f;
                float factor = Mathf.Abs(Vector3.Distance(from, curScale) / Vector3.Distance(to, curScale));
                tweenScale = TweenScale.Begin(obj, btnPressedTime, to);
                tweenScale.from = curScale;
                tweenScale.delay = 0;
                tweenScale.animationCurve = AnimCurves.GetCurve(Curve.btnReleasedCurve);
                tweenScale.tweenFactor = factor;
                tweenScale.PlayForward();
                tweenScale.ResetToBeginning();
                tweenScale.enabled = true;
            }
        }
        /// <summary>
        /// Whats happen when islands are pressed
        /// </summary>
        /// <param name="obj">Object.</param>
        public void IslandPress(GameObject obj)
        {
            // Same scheme as BtnPress, using islandPressedTime and the island curve, and tracked
            // by its own isIslandPressed flag.
            isIslandPressed = true;
            Vector3 from = obj.transform.localScale;
            ResetObjs.Reset(obj);
            ResetObjs.Add(obj);
            obj.SetActive(true);
            Vector3 curScale = obj.transform.localScale;
            Vector3 to = obj.transform.localScale * 1.1f;
            float factor = Mathf.Abs(Vector3.Distance(from, curScale) / Vector3.Distance(to, curScale));
            tweenScale = TweenScale.Begin(obj, islandPressedTime, to);
            tweenScale.from = curScale;
            tweenScale.delay = 0;
            tweenScale.tweenFactor = factor;
            tweenScale.animationCurve = AnimCurves.GetCurve(Curve.islandPressedCurve);
            tweenScale.PlayForward();

            tweenScale.ResetToBeginning();
            tweenScale.enabled = true;
        }
        /// <summary>
        /// What happens when islands are released
        /// </summary>
        /// <param name="obj">Object.</param>
        public void IslandRelease(GameObject obj)
        {
            // Same rule as BtnRelease, with the island flag and the islandReleasedCurve.
            tweenScale = obj.GetComponent<TweenScale>();
            if (tweenScale == null || !tweenScale.enabled || isIslandPressed)
            {
                isIslandPressed = false;
                Vector3 from = obj.transform.localScale;
                ResetObjs.Reset(obj);
                ResetObjs.Add(obj);
                obj.SetActive(true);
                Vector3 curScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
                Vector3 to = obj.transform.localScale * 1.1f;
                float factor = Mathf.Abs(Vector3.Distance(from, curScale) / Vector3.Distance(to, curScale));
                tweenScale = TweenScale.Begin(obj, islandPressedTime, to);
                tweenScale.from = curScale;
                tweenScale.delay = 0;
                tweenScale.tweenFactor = factor;
                tweenScale.animationCurve = AnimCurves.GetCurve(Curve.islandReleasedCurve);
                tweenScale.PlayForward();

                tweenScale.ResetToBeginning();
                tweenScale.enabled = true;
            }
        }
        /// <summary>
        /// Triggering select animation
        /// </summary>
        /// <param name="obj">Object.</param>
        public void BtnSelected(GameObject obj)
        {
            // The selection highlight fades to 0.6 alpha; a UIWidget is added if missing so that
            // there is an alpha to tween.
            UIWidget widget = NGUITools.AddMissingComponent<UIWidget>(obj);
            float startValue = 0;
            // An already visible object continues from its present opacity; a hidden one is
            // activated and starts at 0.
            if (obj.activeSelf)
            {
                // Current alpha as a fraction of the 0.6 target. For example, an alpha of 0.3
                // gives a start factor of 0.5.
                startValue = widget.alpha / 0.6f;
            }
            else
            {
                obj.SetActive(true);
            }
            tweenAlpha = TweenAlpha.Begin(obj, btnSelectedTime, 0.6f);
            tweenAlpha.from = 0;
            tweenAlpha.delay = 0;
            tweenAlpha.animationCurve = AnimCurves.GetCurve(Curve.btnSelectedCurve);
            tweenAlpha.PlayForward();
            tweenAlpha.ResetToBeginning();
            // The factor is applied after ResetToBeginning, so the rewind does not override it.
            tweenAlpha.tweenFactor = startValue;
            tweenAlpha.enabled = true;
        }
        /// <summary>
        /// Trigering Deselect animations
        /// </summary>
        /// <param name="obj">Object.</param>
        public void BtnDeselected(GameObject obj)
        {
            UIWidget widget = NGUITools.AddMissingComponent<UIWidget>(obj);
            // Current alpha as a fraction of the 0.6 highlight alpha.
            float startValue = widget.alpha / 0.6f;
            tweenAlpha = TweenAlpha.Begin(obj, btnSelectedTime, 0.6f);
            tweenAlpha.from = 0;
            tweenAlpha.delay = 0;
            tweenAlpha.animationCurve = AnimCurves.GetCurve(Curve.btnSelectedCurve);
            // Played in reverse, the tween runs back toward its from value of 0, removing the
            // highlight.
            tweenAlpha.PlayReverse();
            tweenAlpha.ResetToBeginning();
            tweenAlpha.tweenFactor = startValue;
            tweenAlpha.enabled = true;
        }
        /// <summary>
        /// Trigger animation effect during dialog appearance
        /// </summary>
        /// <param name="go">Go.</param>
        /// <param name="del">Del.</param>
        public void DialogAppear(GameObject go, EventDelegate del = null)
        {
            // delayTime stays 0 unless the dialog has a BackTint child.
            float delayTime = 0;
            // The tint is found by the exact child name "BackTint" and fades to 0.88 alpha.
            Transform tint = go.transform.Find("BackTint");
            if (tint != null)
            {
                tweenAlpha = TweenAlpha.Begin(tint.gameObject, dialogAppearTime, 0.88f);
                tweenAlpha.from = 0;
                delayTime = dialogDelayTime;
            }
            ResetObjs.Add(go);
            go.SetActive(true);
            // The dialog starts dialogOffset above its resting position and drops into place with
            // an overshooting easeOutBack curve.
            Vector3 from = go.transform.localPosition + Vector3.up * dialogOffset;
            tweenPos = TweenPosition.Begin(go, dialogAppearTime, go.transform.localPosition);
            tweenPos.from = from;
            tweenPos.delay = delayTime;
            tweenPos.animationCurve = AnimCurves.GetCurve(Curve.easeOutBack);
            // The start position is applied at once so the dialog does not flash in place before
            // sliding.
            go.transform.localPosition = tweenPos.from;
            // openDialogs is checked first so a dialog opened twice is listed once;
            // DialogDisappear relies on this list.
            if (!ScreenHandler.instance.openDialogs.Contains(go))
            {
                ScreenHandler.instance.openDialogs.Add(go);
            }
            // A child named "CloseBtn" pops in only after the dialog lands. For example, with a
            // tint the delay is 0.3 + 0.2 = 0.5 s.
            Transform closeBtn = go.transform.Find("CloseBtn");
            if (closeBtn != null)
            {
                BtnEnableAnim(closeBtn.gameObject, dialogAppearTime + delayTime);
            }
            if (del != null)
            {
                EventDelegate.Add(tweenPos.onFinished, del);
            }
        }
        /// <summary>
        /// Trigger animations effect for disappearance of dialog
        /// </summary>
        /// <param name="go">Go.</param>
        /// <param name="del1">Del1.</param>
        public void DialogDisappear(GameObject go, EventDelegate del1 = null)
        {
            // Only dialogs listed in openDialogs slide out; any other dialog is simply
            // deactivated.
            if (ScreenHandler.instance.openDialogs.Contains(go))
            {
                Transform tint = go.transform.Find("BackTint");
                if (tint != null)
                {
                    tweenAlpha = TweenAlpha.Begin(tint.gameObject, dialogAppearTime, 0f);
                }
                // Gives ResetDialog the name of the caller's callback; it stays empty when no
                // callback was given.
                ParamInfo paramInfo = new ParamInfo();
                // The dialog drops dialogOffset below its current position with an easeInBack
                // curve and no delay.
                Vector3 to = go.transform.localPosition - Vector3.up * dialogOffset;
                tweenPos = TweenPosition.Begin(go, dialogAppearTime, to);
                tweenPos.animationCurve = AnimCurves.GetCurve(Curve.easeInBack);
                tweenPos.delay = 0;
                // ScreenHandler.ResetDialog gets the dialog as argument 0 and the ParamInfo as
                // argument 1 when the slide ends.
                EventDelegate del2 = new EventDelegate(ScreenHandler.instance, "ResetDialog");
                EventDelegate.Parameter param = new EventDelegate.Parameter(go, "Gameobject");
                del2.parameters.SetValue(param, 0);
                // The caller's callback is added before ResetDialog, so it runs first when the
                // slide ends.
                if (del1 != null)
                {
                    paramInfo.methodName = del1.methodName;
                    EventDelegate.Add(tweenPos.onFinished, del1);
                }
                param = new EventDelegate.Parameter(paramInfo, "paramInfo");
                del2.parameters.SetValue(param, 1);
                EventDelegate.Add(tweenPos.onFinished, del2);
            }
            else
            {
                // A dialog missing from openDialogs is hidden at once, with no animation and no
                // ResetDialog call.
                go.SetActive(false);
            }
        }
        /// <summary>
        /// Sets the label to update.
        /// </summary>
        /// <param name="label">Label.</param>
        /// <param name="minValue">Minimum value.</param>
        /// <param name="maxValue">Max value.</param>
        public void SetLabelToUpdate(UILabel label, int minValue, int maxValue)
        {
            // Runs through ScreenHandler's coroutine helper, because this nested class is not a
            // MonoBehaviour.
            ScreenHandler.instance.StartMyCoroutine(UpdateLabelRoutine(label, minValue, maxValue));
        }
        /// <summary>
        /// Updates the label routine.
        /// </summary>
        /// <returns>The label routine.</returns>
        /// <param name="label">Label.</param>
        /// <param name="minValue">Minimum value.</param>
        /// <param name="maxValue">Max value.</param>
        public IEnumerator UpdateLabelRoutine(UILabel label, int minValue, int maxValue)
        {
            // The counter adds 100 while more than 100 remain, then 10 while more than 10 remain,
            // then 1. No step is larger than the remaining gap, so it never passes maxValue.
            int valueToAdd = 1;
            // Computed once from the full range, so a larger range gives a shorter wait per step.
            float waitTime = 1f / ((maxValue - minValue) * labelUpdateSpeed);
            while (minValue < maxValue)
            {
                // For example, counting 0 to 250 goes 100, 200, then 210 to 240 in tens, then 241
                // to 250 in ones: 16 steps.
                int diff = maxValue - minValue;
                if(diff > 100)
                {
                    valueToAdd = 100;
                }
                else if(diff > 10)
                {
                    valueToAdd = 10;
                }
                else if(diff >= 0)
                {
                    valueToAdd = 1;
                }
                else
                {
                    valueToAdd = 1000;
                }
                minValue += valueToAdd;
                label.text = minValue + string.Empty;
                // Each step waits at least one frame, so the count is visible as it climbs.
                yield return new WaitForSeconds(waitTime);
            }
            // The final value is written even when the loop never ran, so a maxValue at or below
            // minValue just shows maxValue at once.
            label.text = maxValue + string.Empty;
        }
        #endregion 
    }
    #endregion 
}
