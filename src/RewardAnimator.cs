/*
 * Runs the end-of-round reward screen as a state machine. It shows a round-over message, opens the
 * reward menu, moves round winnings from the bottom bar into the top-bar totals, lets the player
 * spend keys on mystery chests, reveals jigsaw pieces and level-up rewards, and finally resets the
 * menu. Many steps start by playing a tagged MyAnimator from animList, or from tween onFinished
 * callbacks, so control often passes between methods through callbacks rather than direct calls.
 * animState holds the current phase, picks branches and blocks repeated collect presses, while
 * chest and key progress lives in ProfileManager counters. Several steps wait for the reward menu
 * to become active or inactive before they run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TordeRex;
using Extensions;
using UnityEngine;

/// <summary>
/// Awake stores the single instance, so the static Reset and other callers can reach it.
/// </summary>
public class RewardAnimator : MonoBehaviour {
    public static RewardAnimator instance;

    /// <summary>
    /// Phases of the reward sequence. CollectInGame, CollectRewards and CollectLevelUp decide which
    /// branch UpdateTopBar, CheckEnd, CollectMysteryRewards and MergeRewardsWithTotal take.
    /// </summary>
    public enum RewardAnimState {
        None,
        Start,
        ShowGameReward,
        CollectInGame,
        RankCardAppear,
        ChestAppear,
        ChestAppearAgain,
        OpenChest,
        OpenChestAgain,
        CollectRewards,
        JigsawAppear,
        MergeJigsaw,
        LeveUp,
        LevelUpReward,
        CollectLevelUp,
        End,
    }
    public RewardAnimState animState;

    /// <summary>
    /// The most recently created position tween. UpdateTopBar, MergePiece, ShowChestAgain and
    /// CollectLevelUpRewards all reassign it, so its value depends on which step ran last.
    /// </summary>
    private TweenPosition tweenPos;
    private TweenScale tweenScale;
    private TweenAlpha tweenAlpha;

    private ObjectRefs objRefs { get { return ObjectRefs.instance; } }
    /// <summary>
    /// Snapshot of the tween that received the MergeRewardsWithTotal callback. It is kept apart
    /// from tweenPos so that callback can still be unhooked after tweenPos has been reassigned.
    /// </summary>
    private TweenPosition tempTweenPos;
    private int cardNum;
    /// <summary>
    /// Number of reward draw animations still to finish in the current chest opening. ShowReward
    /// counts it up and UpdateRewards counts it down.
    /// </summary>
    private int rewardCount;

    /// <summary>
    /// Keeps WaitAndSetCardRank cycling. UpdateLabels sets it and CollectInGameRewards clears it.
    /// </summary>
    private bool isWaitAndSetRank;
    /// <summary>
    /// When true, the next CheckEnd moves on to the level-up check instead of showing a chest.
    /// </summary>
    private bool isEnd;
    /// <summary>
    /// HidePreviousAnim reads these two flags to choose between the open-chest, closed-chest and
    /// rank-card hide animations.
    /// </summary>
    private bool isChestActive;
    private bool isChestOpen;
    /// <summary>
    /// While set, OpenMysteryChest ignores presses. Methods that fade buttons back in clear it.
    /// </summary>
    private bool inTransition;

    /// <summary>
    /// Searched by tag with Enumerable.First, which throws when no animator carries the requested
    /// tag.
    /// </summary>
    public List<MyAnimator> animList = new List<MyAnimator>();
    /// <summary>
    /// Queue of label-counting coroutines. ExecuteRoutines starts them one per call, while
    /// MergeRewardsWithTotal starts all of them at once.
    /// </summary>
    public List<IEnumerator> routinesToStart = new List<IEnumerator>();

    /// <summary>
    /// Divisor of the per-step wait in UpdateLabelRoutine: a larger value or a wider count range
    /// gives a shorter wait.
    /// </summary>
    private float labelUpdateSpeed = 30000f;
    /// <summary>
    /// Seconds for reward icons to fly into the top bar; also the length of the level-up icon scale
    /// tween.
    /// </summary>
    private float bottomBarMoveTime = 0.5f;
    /// <summary>
    /// Seconds the level-up slider takes to fill.
    /// </summary>
    private float levelUpDuration = 2.0f;
    /// <summary>
    /// Length of the top-bar flash and the delay before its fade tween, both in seconds.
    /// </summary>
    private float flashTime = 1f;
    private float flashDelay = 0.6f;
    /// <summary>
    /// Distance and duration of the shake played when a chest is opened with no keys shown.
    /// </summary>
    private float moreKeysShakeOffset = 2f;
    private float moreKeysShakeTime = 0.3f;
    private float rewardMoveTime = 0.3f;

    private void Awake() {
        instance = this;
    }

	// Use this for initialization
	private void Start () {
        // Read once here, so the list holds the MyAnimator components present on the reward menu
        // at start-up.
        animList = ObjManager.GameRewardMenu.GetComponents<MyAnimator>().ToList();
    }
    /// <summary>
    /// Entry point of the sequence. It resets the per-round flags and the skip state, then shows
    /// the message whose finish calls AnimateRewardMenu.
    /// </summary>
    public void ShowGameOver() {
        animState = RewardAnimState.Start;
        inTransition = false;
        isEnd = false; 
        ObjAnimator.instance.isSkip = false;
        ObjAnimator.instance.inGameAnimator.ShowMessage("Round Over", new EventDelegate(AnimateRewardMenu));
        AudioManager.instance.PlayVoiceOvers(VoiceOverType.RoundOver);
    }

    /// <summary>
    /// Runs as the message's finish callback. It first unhooks itself from the message label's
    /// alpha tween, from mTemp when that list exists and otherwise from onFinished, so a later play
    /// of that tween does not run it again. It then opens the reward dialog and starts the rays.
    /// </summary>
    public void AnimateRewardMenu() {
        ObjManager.ShowMainMenuTopBar = true;
        animState = RewardAnimState.ShowGameReward;
        tweenAlpha = ObjManager.NoticeList.lbl_msg2.GetComponent<TweenAlpha>();
        if (tweenAlpha != null && tweenAlpha.mTemp != null) {
            tweenAlpha.mTemp.Remove(new EventDelegate(AnimateRewardMenu));
            ObjManager.NoticeList.Message.SetActive(false);
        }
        else if (tweenAlpha != null && tweenAlpha.onFinished.Count > 0) {
            tweenAlpha.RemoveOnFinished(new EventDelegate(AnimateRewardMenu));
        }

        ScreenHandler.instance.OpenDialogOnClick(ObjManager.GameRewardMenu);
        RotateRays();
    }

    private void RotateRays() {
        // Both ray sprites rotate, with the flag false for the first and true for the second.
        ObjAnimator.instance.mainMenuAnimator.RotateRays(objRefs.gameRewardMenuRefs.rays[0], false);
        ObjAnimator.instance.mainMenuAnimator.RotateRays(objRefs.gameRewardMenuRefs.rays[1], true);
    }

    /// <summary>
    /// Clearing isChestActive makes a later level-up hide use the rank-card animation.
    /// </summary>
    public void ShowRank() {
        animState = RewardAnimState.RankCardAppear;
        MyDebug.Log("RankCardAppear");
        animList.First(t => t.tag == "RankCardAppear").Play();
        isChestActive = false;
    }
    /// <summary>
    /// isWaitAndSetRank is set before the coroutine starts, so its loop runs. Rank cycling starts
    /// only after multiple bingos, but the bottom bar is shown in every case.
    /// </summary>
    public void UpdateLabels() {
        isWaitAndSetRank = true;
        if (ScreenHandler.instance.isMultipleBingos) {
            ScreenHandler.instance.StartMyCoroutine(WaitAndSetCardRank());
        }
        MyDebug.Log("ShowBottomBar");
        animList.First(t => t.tag == "ShowBottomBar").Play();
    }
    /// <summary>
    /// Rotates the rank keys left by the number of rank cards every half second and publishes the
    /// result, so the cards step through all ranks. For example, keys [1,2,3,4,5] with 2 cards give
    /// [3,4,5,1,2], then [5,1,2,3,4]. With at least as many cards as ranks it exits at once.
    /// Otherwise it clears isMultipleBingos after CollectInGameRewards stops the loop.
    /// </summary>
    public IEnumerator WaitAndSetCardRank() {
        MyDebug.Log("<b>ObjManager.gameLogic.theme.playerpositions</b> = " + ObjManager.gameLogic.theme.PlayerRank.Count);
        List<int> rankList = ObjManager.gameLogic.theme.PlayerRank.Keys.ToList();
        int c = ObjManager.GameRewardMenuRefs.rankCards.Count;
        if (c >= rankList.Count) {
            yield break;
        }
        while (isWaitAndSetRank) {
            List<int> tempList = new List<int>();
            tempList.AddRange(rankList.Take(c));
            rankList.RemoveRange(0, c);
            rankList.AddRange(tempList);
            ObjManager.SetCardRank = rankList;
            yield return new WaitForSeconds(0.5f);
        }
        ScreenHandler.instance.isMultipleBingos = false;
    }

    /// <summary>
    /// Starts only the head of the queue and drops it. An empty queue does nothing.
    /// </summary>
    public void ExecuteRoutines() {
        if (routinesToStart.Count > 0) {
            StartCoroutine(routinesToStart[0]);
            routinesToStart.RemoveAt(0);
        }
    }

    /// <summary>
    /// Clears inTransition and fades the collect button in.
    /// </summary>
    public void ShowCollectBtn() { 
        inTransition = false;
        ObjAnimator.instance.commonAnim.BtnEnableAnim(ObjManager.RewardCollectBtn, 0, .3f);
    }

    /// <summary>
    /// Queues a counting routine without starting it; ExecuteRoutines runs it later.
    /// </summary>
    public void SetLabelsToUpdate(UILabel label, int minValue, int maxValue) {
        routinesToStart.Add(UpdateLabelRoutine(label, minValue, maxValue));
    }
    /// <summary>
    /// Counts a label up in steps sized by the remaining gap: 100 while more than 100 remain, 10
    /// while more than 10 remain, then 1, so it never passes maxValue. For 0 to 250 it shows 100,
    /// 200, 210, 220, 230, 240, 250. When minValue is not below maxValue the loop is skipped; in
    /// every case the label ends at maxValue and del runs afterwards.
    /// </summary>
    public IEnumerator UpdateLabelRoutine(UILabel label, int minValue, int maxValue, EventDelegate del = null) {

        MyDebug.Log("UpdateLabelRoutine?????????????" + label);
        int valueToAdd = 1;
        // Computed once from the full range. For 0 to 250 the wait is 1/(250*30000), about
        // 0.00000013 seconds per step.
        float waitTime = 1 / ((maxValue - minValue) * labelUpdateSpeed);

        while (minValue < maxValue) {
            int diff = maxValue - minValue;
            if (diff > 100)
                valueToAdd = 100;
            else if (diff > 10)
                valueToAdd = 10;
            else if (diff >= 0)
                valueToAdd = 1;
            else
                valueToAdd = 1000;

            minValue += valueToAdd;
            label.text = minValue + string.Empty;
            
            yield return new WaitForSeconds(waitTime);
        }
        label.text = maxValue + string.Empty;
        if (del != null)
            del.Execute();
    }

    /// <summary>
    /// Handler for collecting in-game rewards. The state check makes repeated presses do nothing,
    /// and rank cycling stops before the rewards move.
    /// </summary>
    public void CollectInGameRewards() {
        if (animState == RewardAnimState.CollectInGame) {
            return;
        }
        animState = RewardAnimState.CollectInGame;
        isWaitAndSetRank = false;
        UpdateTopBar();
    }
    /// <summary>
    /// Flies each rewarded bottom-bar icon into the top bar. Bars 0 and 5 are skipped, as are
    /// inactive bars and bars whose label reads 0, and bar a uses sprite_copy[a-1]. Only the last
    /// tween created gets the MergeRewardsWithTotal callback; all tweens share bottomBarMoveTime
    /// and no delay. When nothing moves, it goes straight to ShowChest or CheckLevelUp depending on
    /// ChestsInGame. In every case the collect button is hidden and inTransition is set.
    /// </summary>
    private void UpdateTopBar() {
        // Any state other than CollectInGame, such as CollectRewards from CollectMysteryRewards,
        // plays the chest variant of the hide animation.
        if (animState == RewardAnimState.CollectInGame) {
            MyDebug.Log("HideBottomBar");
            animList.First(t => t.tag == "HideBottomBar").Play();
        }
        else {
            MyDebug.Log("HideBottomBarForChest");
            animList.First(t => t.tag == "HideBottomBarForChest").Play();
        }
        tweenPos = null;
        for (int a = 0; a < ObjManager.GameRewardBottomBars.Count; a++) {
            // int.Parse throws when a label's text is not a whole number.
            if (ObjManager.GameRewardBottomBars[a].activeSelf && a != 0 && a != 5 && int.Parse(ObjManager.GameRewardBottomBarLabels[a].text) > 0) {
                GameObject go = objRefs.mainMenuRefs.sprite_copy[a-1];
                ResetObjs.Reset(go);
                ResetObjs.Add(go, "RewardCollection");
                go.SetActive(true);
                // Converts the bar icon's world position into the copy's parent space. The tween
                // then starts there and ends at the copy's own local position.
                Vector3 pos = go.transform.parent.InverseTransformPoint(ObjManager.GameRewardBottomBars[a].transform.Find("Sprite").transform.position);
                tweenPos = (TweenPosition)go.SetTween(TweenType.TweenPosition, PlayStyle.Once, bottomBarMoveTime, 0, pos, go.transform.localPosition, 100, 100, 1, 0, AnimCurves.GetCurve(Curve.MergeRewardCurve));
                ObjAnimator.instance.commonAnim.DisableAlpha(go, bottomBarMoveTime, 0.01f, AnimCurves.GetCurve(Curve.rewardFadeOutCurve), false);
            }           
        }
        tempTweenPos = tweenPos;
        if (tweenPos == null) {
            if (ProfileManager.ChestsInGame == 0)
                CheckLevelUp();
            else
                ShowChest();
        }
        else {
            EventDelegate.Set(tweenPos.onFinished, MergeRewardsWithTotal);
        }               
        inTransition = true;
        ObjAnimator.instance.commonAnim.BtnDisableAnim(ObjManager.RewardCollectBtn, 0.0f, true, 0.3f);
    }

    /// <summary>
    /// Adds each bottom-bar value to the top-bar label at the same index and counts all labels at
    /// once. Labels from index 1 up that gain anything also flash, using sprite_flash[index-1]. At
    /// the end it unhooks itself from the stored tween, so one tween finish triggers it only once.
    /// </summary>
    private void MergeRewardsWithTotal() {
        int tempValue = 0;
        EventDelegate eventDel = null;
        routinesToStart.Clear();
        int valueToAdd;
        int counter = 0;
        foreach (UILabel currentLabel in ObjManager.MainMenuTopBarLabels) {
            // Once set, eventDel is never cleared, so the fifth label and every later one carry
            // the CheckEnd callback.
            if(counter == 4)
                eventDel = new EventDelegate(this, "CheckEnd");
            valueToAdd = int.Parse(ObjManager.GameRewardBottomBarLabels[counter].text);
            // Arguments are evaluated left to right, so tempValue in the third argument is the
            // parsed top value, or 0 when parsing fails. For example, a top value of 120 plus a
            // bottom value of 30 counts from 120 to 150.
            routinesToStart.Add(UpdateLabelRoutine(
                currentLabel,
                int.TryParse(currentLabel.text, out tempValue) ? tempValue : 0,
                tempValue + valueToAdd,
                eventDel));

            if (valueToAdd > 0 && counter > 0) {
                ResetObjs.Reset(objRefs.mainMenuRefs.sprite_flash[counter-1]);
                ResetObjs.Add(objRefs.mainMenuRefs.sprite_flash[counter - 1], "RewardCollection");
                objRefs.mainMenuRefs.sprite_flash[counter -1].SetActive(true);
                ObjAnimator.instance.commonAnim.BtnDisableAnim(objRefs.mainMenuRefs.sprite_flash[counter - 1], 0.0f, true, flashTime);
                Extensions.ExtensionMethods.SetTween(objRefs.mainMenuRefs.sprite_flash[counter - 1], TweenType.TweenAlpha, PlayStyle.Once, 1, flashDelay, new Vector3(), new Vector3(), 100, 100, 1, 0, AnimCurves.GetCurve(Curve.flashFadeCurve));
            }
            counter++;
        }
        for (int a = 0; a < routinesToStart.Count; a++ ) {
            StartCoroutine(routinesToStart[a]);
        }

        // Setting isEnd makes CheckEnd go to CheckLevelUp rather than ShowChest once counting
        // finishes.
        if (ProfileManager.ChestsInGame == 0 && animState != RewardAnimState.CollectLevelUp) {
            isEnd = true;
        }

        // Uses tempTweenPos, because tweenPos may have been reassigned since the callback was
        // attached.
        if (tempTweenPos != null && tempTweenPos.mTemp != null) {
            tempTweenPos.mTemp.Remove(new EventDelegate(MergeRewardsWithTotal));
        }
        else if (tempTweenPos != null && tempTweenPos.onFinished.Count > 0) {
            tempTweenPos.RemoveOnFinished(new EventDelegate(MergeRewardsWithTotal));
        }
    }
    /// <summary>
    /// Plays the chest entrance, copies TotalKeys into MoreKeys, and marks a closed chest as
    /// showing.
    /// </summary>
    public void ShowChest() {
        animState = RewardAnimState.ChestAppear;
        MyDebug.Log("ShowChest");
        animList.First(t => t.tag == "ShowChest").Play();
        SetMoreKeys();
        isChestActive = true;
        isChestOpen = false;
    }
    /// <summary>
    /// Assigns each total to itself, so whatever the property setters do runs again with unchanged
    /// values.
    /// </summary>
    public static void UpdateProfile() {
        ProfileManager.TotalTickets = ProfileManager.TotalTickets;
        ProfileManager.TotalKeys = ProfileManager.TotalKeys;
        ProfileManager.TotalCoins = ProfileManager.TotalCoins;
        ProfileManager.TotalPowerPlaysLeft = ProfileManager.TotalPowerPlaysLeft;
    }
    private void SetMoreKeys() {
        ProfileManager.MoreKeys = ProfileManager.TotalKeys;
    }
    /// <summary>
    /// Shows the chest bottom bar with the four reward labels reset to 0, and fades in both mystery
    /// buttons. Clearing inTransition lets those buttons accept presses.
    /// </summary>
    public void ShowMysteryBtns() {
        MyDebug.Log("ShowBottomBarForChest");
        animList.First(t => t.tag == "ShowBottomBarForChest").Play();
        objRefs.gameRewardMenuRefs.lbl_coins.text = "0";
        objRefs.gameRewardMenuRefs.lbl_tickets.text = "0";
        objRefs.gameRewardMenuRefs.lbl_powerplays.text = "0";
        objRefs.gameRewardMenuRefs.lbl_keys.text = "0";
        objRefs.gameRewardMenuRefs.mysteryBtns.SetActive(true);
        inTransition = false;
        ObjAnimator.instance.commonAnim.BtnEnableAnim(objRefs.gameRewardMenuRefs.mysteryBtns.transform.GetChild(0).gameObject, 0, .3f);
        ObjAnimator.instance.commonAnim.BtnEnableAnim(objRefs.gameRewardMenuRefs.mysteryBtns.transform.GetChild(1).gameObject, 0, .3f);
    }
    public void ShakeMoreKeys() {
        // Tweens moreKeys from its current spot to a point 2 units to the right, along the shake
        // curve.
        Extensions.ExtensionMethods.SetTween(objRefs.gameRewardMenuRefs.moreKeys, TweenType.TweenPosition, PlayStyle.Once, moreKeysShakeTime, 0, 
            objRefs.gameRewardMenuRefs.moreKeys.transform.localPosition, objRefs.gameRewardMenuRefs.moreKeys.transform.localPosition + Vector3.right * moreKeysShakeOffset, 
            100, 100, 1, 0, AnimCurves.GetCurve(Curve.shakeMoreKeysCurve));
    }
    /// <summary>
    /// Presses are ignored during a transition. The open sound still plays when the press is then
    /// rejected because lbl_moreKeys reads 0 outside the tutorial. The first open from ChestAppear
    /// swaps the closed chest for chest_Go; later opens go straight to OnChestOpened and
    /// ShowReward. The buttons are then hidden, and inTransition stays set until ShowBtns or
    /// ShowMysteryBtns clears it.
    /// </summary>
    public void OpenMysteryChest() {
        if (inTransition) return;
        AudioManager.instance.PlaySFX(SFXType.MysteryChestOpen);
        if (int.Parse(objRefs.gameRewardMenuRefs.lbl_moreKeys.text) == 0 && !TutorialManager.IsActive) {
            //shake moreKeys;
            ShakeMoreKeys();
            return;
        }
        
        ScreenHandler.instance.MysteryOpenBtnOnClick();
        if (animState == RewardAnimState.ChestAppear) {
            animState = RewardAnimState.OpenChest;
            objRefs.gameRewardMenuRefs.chest_Go.SetActive(true);
            objRefs.gameRewardMenuRefs.chestClosed.SetActive(false);
        }
        else {
            animState = RewardAnimState.OpenChestAgain;
            OnChestOpened();
        }
        DisableMysteryBtns();
        isChestOpen = true;
    }
    /// <summary>
    /// Sets inTransition first, then fades out both mystery buttons and moreKeys.
    /// </summary>
    private void DisableMysteryBtns() {

        inTransition = true;
        ObjAnimator.instance.commonAnim.BtnDisableAnim(objRefs.gameRewardMenuRefs.mysteryBtns.transform.GetChild(0).gameObject, 0.0f, true, 0.3f);
        ObjAnimator.instance.commonAnim.BtnDisableAnim(objRefs.gameRewardMenuRefs.mysteryBtns.transform.GetChild(1).gameObject, 0.0f, true, 0.3f);
        ObjAnimator.instance.commonAnim.BtnDisableAnim(objRefs.gameRewardMenuRefs.moreKeys, 0.0f, true, 0.3f);
    }

    /// <summary>
    /// Activates and plays the two star systems only while the first one is inactive, but turns
    /// emission on at every call. StopChestPfx only turns emission off, so a later call resumes
    /// emission without replaying.
    /// </summary>
    public void StartChestPfx() {
        if (!objRefs.gameRewardMenuRefs.starpfx[0].gameObject.activeSelf) {
            objRefs.gameRewardMenuRefs.starpfx[0].gameObject.SetActive(true);
            objRefs.gameRewardMenuRefs.starpfx[1].gameObject.SetActive(true);
            objRefs.gameRewardMenuRefs.starpfx[0].Play(true);
            objRefs.gameRewardMenuRefs.starpfx[1].Play(true);
        }
        objRefs.gameRewardMenuRefs.starpfx[0].enableEmission = true;
        objRefs.gameRewardMenuRefs.starpfx[1].enableEmission = true;
    }

    public void StopChestPfx() {
        objRefs.gameRewardMenuRefs.starpfx[0].enableEmission = false;
        objRefs.gameRewardMenuRefs.starpfx[1].enableEmission = false;
    }

    /// <summary>
    /// Replaces chest_Go with the open chest only if chest_Go is still showing, then draws rewards.
    /// </summary>
    public void OnChestOpened() {
        if (objRefs.gameRewardMenuRefs.chest_Go.activeSelf) {
            objRefs.gameRewardMenuRefs.chest_Go.SetActive(false);
            objRefs.gameRewardMenuRefs.chestOpen.SetActive(true);
        }
        ShowReward();
    }

    /// <summary>
    /// Shows the jigsaw find and sets SetRewardPuzzle.
    /// </summary>
    private void ShowJigsaw() {
        animState = RewardAnimState.JigsawAppear;
        MyDebug.Log("JigsawAppear");
        animList.First(t => t.tag == "JigsawAppear").Play();
        AudioManager.instance.PlaySFX(SFXType.JigsawPuzzleFound);
        ObjManager.SetRewardPuzzle = true;
    }

    /// <summary>
    /// In the tutorial, starts TutorialManager's ShowJigsaw coroutine by name instead of merging
    /// the piece.
    /// </summary>
    public void ContinueJigsaw() {
        if (!TutorialManager.IsActive) {
            MergePiece();
        }
        else {
            TutorialManager.instance.StartCoroutine("ShowJigsaw");
        }
    }

    /// <summary>
    /// Flies the reward piece from its current local position to its texList slot, converted into
    /// jigsawReward's space, and spins it one full turn. EventDelegate.Set replaces any earlier
    /// finish callbacks on that tween with ShowChestAgain.
    /// </summary>
    public void MergePiece() {
        int id = PuzzleManager.instance.JigsawRewardID;
        Vector3 targetPos = ObjManager.GameRewardMenuRefs.jigsawRewardPieces[id].transform.localPosition;
        Vector3 trgt = objRefs.gameRewardMenuRefs.jigsawReward.transform.InverseTransformPoint(objRefs.gameRewardMenuRefs.texList[id].gameObject.transform.position);
        tweenPos = (TweenPosition)objRefs.gameRewardMenuRefs.jigsawRewardPieces[id].gameObject.SetTween(TweenType.TweenPosition, PlayStyle.Once, rewardMoveTime, 0,
            targetPos, trgt, 100, 100, 1, 0, AnimCurves.GetCurve(Curve.puzzleMoveCurve));
        objRefs.gameRewardMenuRefs.jigsawRewardPieces[id].gameObject.SetTween(TweenType.TweenRotation, PlayStyle.Once, rewardMoveTime, 0,
                Vector3.zero, Vector3.forward * 360, 100, 100, 1, 0);
        EventDelegate.Set(tweenPos.onFinished, ShowChestAgain);
    }

    /// <summary>
    /// Plays the chest's return, reveals the collected piece in the puzzle for the current room,
    /// and adds particles. It then unhooks itself from the piece's tween so a later play does not
    /// run it again.
    /// </summary>
    private void ShowChestAgain() {
        MyDebug.Log("ShowChestAgain");
        animList.First(t => t.tag == "ShowChestAgain").Play();
        ObjManager.ShowJigsawReward = false;
        PuzzleManager.instance.ShowPiece(PuzzleManager.instance.JigsawRewardID, FenlaDex.Defined.roomname);
        PFXManager.instance.SetPFX(objRefs.gameRewardMenuRefs.texList[PuzzleManager.instance.JigsawRewardID].gameObject, PFXType.PuzzleCollected);
        animState = RewardAnimState.ChestAppearAgain;
        tweenPos = objRefs.gameRewardMenuRefs.jigsawRewardPieces[PuzzleManager.instance.JigsawRewardID].GetComponent<TweenPosition>();
        if (tweenPos != null && tweenPos.mTemp != null) {
            tweenPos.mTemp.Remove(new EventDelegate(ShowChestAgain));
        }
        else if (tweenPos != null && tweenPos.onFinished.Count > 0) {
            tweenPos.RemoveOnFinished(new EventDelegate(ShowChestAgain));
        }
    }

    /// <summary>
    /// Refreshes MoreKeys after keys were spent, then shows the bottom bar, the buttons and the
    /// particles.
    /// </summary>
    public void OnChestAppearAgain() {
        ProfileManager.MoreKeys = ProfileManager.TotalKeys;
        MyDebug.Log("ShowBottomBarForChest");
        animList.First(t => t.tag == "ShowBottomBarForChest").Play();
        ShowBtns();
        StartChestPfx();
    }

    /// <summary>
    /// With chests left it offers the mystery buttons and moreKeys; otherwise it offers the collect
    /// button. Both paths clear inTransition.
    /// </summary>
    private void ShowBtns() {
        inTransition = false;
        if (ProfileManager.ChestsInGame > 0) {
            ObjAnimator.instance.commonAnim.BtnEnableAnim(objRefs.gameRewardMenuRefs.mysteryBtns.transform.GetChild(0).gameObject, 0, .3f);
            ObjAnimator.instance.commonAnim.BtnEnableAnim(objRefs.gameRewardMenuRefs.mysteryBtns.transform.GetChild(1).gameObject, 0, .3f);
            ObjAnimator.instance.commonAnim.BtnEnableAnim(objRefs.gameRewardMenuRefs.moreKeys, 0, .3f);
        }
        else {
            ObjAnimator.instance.commonAnim.BtnEnableAnim(ObjManager.RewardCollectBtn, 0, 0.3f);
        }
    }
    #region MergeReward
    /// <summary>
    /// Spends keys on the remaining chests and plays one draw animation per reward type that is
    /// set. After the last reward label finishes, UpdateRewards calls ShowReward again. Spending
    /// leaves either chests or keys at 0, so that second call takes the jigsaw branch or the button
    /// branch.
    /// </summary>
    public void ShowReward() {
        int chestCount = ProfileManager.ChestsInGame;
        if (ProfileManager.ChestsInGame > 0 && ProfileManager.TotalKeys > 0) {
            MyDebug.Log("UpdateChestCount");
            animList.First(t => t.tag == "UpdateChestCount").Play();
            
            // Spends as many as possible: 5 chests with 2 keys leave 3 chests and 0 keys, while 3
            // chests with 5 keys leave 0 chests and 2 keys.
            if (ProfileManager.ChestsInGame >= ProfileManager.TotalKeys) {
                ProfileManager.ChestsInGame -= ProfileManager.TotalKeys;
                ProfileManager.TotalKeys = 0;
            }
            else {
                ProfileManager.TotalKeys -= ProfileManager.ChestsInGame;
                ProfileManager.ChestsInGame = 0;
            }

            // chestCount was saved before spending, so the achievement is marked once per chest
            // opened. With 5 chests and 2 keys it is marked twice.
            for (int a = 0; a < chestCount - ProfileManager.ChestsInGame; a++)
                AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Mystery_Chest_Lover);
            // Key totals are synced to the session only when a user login instance exists.
            if (UserLogin.instance != null) {
                FenlaDex.PlayerSession.setTotalKeys(ProfileManager.TotalKeys);
                FenlaDex.PlayerSession.SetProfileDataByGlobal();
            }
            
            //When no reward is set, award random bonus(coins, ticket or powerplay)
            if (ProfileManager.CoinsReward == 0 && ProfileManager.TicketsReward == 0 && ProfileManager.PowerUpReward == 0) {
                // random is 0 to 99. Even values give 25 coins; odd multiples of 3 (3, 9, 15 and
                // so on) give 1 ticket; other odd values (1, 5, 7 and so on) give 1 power play.
                int random = UnityEngine.Random.Range(0, 100);
                if (random % 2 == 0)
                    ProfileManager.CoinsReward = 25;
                else if (random % 3 == 0)
                    ProfileManager.TicketsReward = 1;
                else
                    ProfileManager.PowerUpReward = 1;
            }
            // Draws are staggered: the power play waits for the coin play time, and the ticket
            // waits for both. With a 0.5 s coin and a 0.4 s power play, the power play starts at
            // 0.5 s and the ticket at 0.9 s. The coin animation's own delay is left unchanged.
            float delay = 0;
            rewardCount = 0;
            MyAnimator anim = null;
            if (ProfileManager.CoinsReward > 0) {
                MyDebug.Log("DrawCoinReward");
                anim = animList.First(t => t.tag == "DrawCoinReward");
                delay = anim.tweenObjInfo[0].tweenInfo[0].playTime;
                anim.Play();
                rewardCount++;
            }
            if (ProfileManager.PowerUpReward > 0) {
                MyDebug.Log("DrawPowerPlayReward");
                anim = animList.First(t => t.tag == "DrawPowerPlayReward");
                foreach (MyAnimator.TweenInfo t in anim.tweenObjInfo[0].tweenInfo)
                    t.delay = delay;
                anim.Play();
                delay += anim.tweenObjInfo[0].tweenInfo[0].playTime;
                rewardCount++;
            }
            if (ProfileManager.TicketsReward > 0) {
                MyDebug.Log("DrawTicketReward");
                anim = animList.First(t => t.tag == "DrawTicketReward");
                foreach (MyAnimator.TweenInfo t in anim.tweenObjInfo[0].tweenInfo)
                    t.delay = delay;
                anim.Play();
                rewardCount++;
            }           
        }
        else if (PuzzleManager.instance.IsJigsawRewardAvailable) {
            ShowJigsaw();
        }
        else {
            ShowBtns();
        }
    }
    /// <summary>
    /// Each finished draw lowers rewardCount, and only the last one attaches ShowReward, by name,
    /// to run after its label counts up. Counting starts from the parsed label text, or from 0 if
    /// parsing fails.
    /// </summary>
    private void UpdateRewards(UILabel label, int valueToAdd) {
        EventDelegate del = null;
        rewardCount--;
        if (rewardCount == 0)
            del = new EventDelegate(this, "ShowReward");
        int tempValue;
        StartCoroutine(UpdateLabelRoutine(label, int.TryParse(label.text, out tempValue) ? tempValue : 0, tempValue + valueToAdd, del));
    }
    /// <summary>
    /// Coins go to bottom label 1, power plays to label 2 and tickets to label 4;
    /// MergeRewardsWithTotal adds each of these into the top-bar label at the same index.
    /// </summary>
    public void UpdateCoinReward() {
        AudioManager.instance.PlaySFX(SFXType.RewardScreen1);
        UpdateRewards(ObjManager.GameRewardBottomBarLabels[1], ProfileManager.CoinsReward);
        ObjManager.GameRewardMenuRefs.coinReward.SetActive(false);
    }
    public void UpdateTicketReward() {
        AudioManager.instance.PlaySFX(SFXType.RewardScreen2);
        UpdateRewards(ObjManager.GameRewardBottomBarLabels[4], ProfileManager.TicketsReward);
        ObjManager.GameRewardMenuRefs.ticketReward.SetActive(false);
    }
    public void UpdatePowerUpReward() {
        AudioManager.instance.PlaySFX(SFXType.RewardScreen3);
        UpdateRewards(ObjManager.GameRewardBottomBarLabels[2], ProfileManager.PowerUpReward);
        ObjManager.GameRewardMenuRefs.powerplayReward.SetActive(false);
    }

    /// <summary>
    /// Handler for collecting chest rewards, with a guard against repeats. If the menu is inactive,
    /// a ScreenHandler coroutine retries once it is active. Setting isEnd makes the later counting
    /// finish in the level-up check.
    /// </summary>
    public void CollectMysteryRewards() {
        if (animState == RewardAnimState.CollectRewards) {
            return;
        }
        if (ObjManager.GameRewardMenuRefs.gameRewardMenu.activeSelf) {
            animState = RewardAnimState.CollectRewards;
            isEnd = true;
            UpdateTopBar();
        }
        else {
            ScreenHandler.instance.StartMyCoroutine(WaitAndCallOnActive(new EventDelegate(CollectMysteryRewards)));
        }
    }
    /// <summary>
    /// Runs after top-bar counting. When isEnd is set, it clears the queue and checks for level-up;
    /// after an in-game collect it shows the chest; any other state does nothing.
    /// </summary>
    private void CheckEnd() {
        if (isEnd) {
            routinesToStart.Clear();
            isEnd = false;
            CheckLevelUp();
        }
        else if (animState == RewardAnimState.CollectInGame) {
            ShowChest();
        }
    }
    #endregion
    /// <summary>
    /// Pushes the totals and the free scratcher count to the player session. int.Parse throws when
    /// FreeScratcherCount is not a whole number.
    /// </summary>
    static private void UpdatePoints() {
        FenlaDex.PlayerSession.SetProfileDataByGlobal();
        FenlaDex.PlayerSession.setTotalKeys(ProfileManager.TotalKeys);
        FenlaDex.PlayerSession.setCoins(ProfileManager.TotalCoins);
        FenlaDex.PlayerSession.setProfileBingoPowerUps(ProfileManager.TotalPowerPlaysLeft);
        FenlaDex.PlayerSession.setBingoTickets(ProfileManager.TotalTickets);
        FenlaDex.PlayerSession.setScratcherCount(int.Parse(ObjManager.FreeScratcherCount));
        MyDebug.Log("UpdatePoints:\n total Keys:\t" + ProfileManager.TotalKeys
            + "\nTotal Coins:\t" + ProfileManager.TotalCoins
            + "\nTotal PowerUps:" + ProfileManager.TotalPowerPlaysLeft
            + "Total Tickets\t" + ProfileManager.TotalTickets);
    }
    /// <summary>
    /// Retries once the menu is active. On the Regular screen it closes directly; otherwise it
    /// plays ResetTitleBar and sets isReload, which ResetReward later consumes.
    /// </summary>
    public void EndRewardAnim() {
        if (!ObjManager.GameRewardMenu.activeSelf) {
            ScreenHandler.instance.StartMyCoroutine(WaitAndCallOnActive(new EventDelegate(EndRewardAnim)));
        }
        else {
            animState = RewardAnimState.End;
            if (ScreenHandler.instance._currentScreen == UIScreen.Regular) {
                OnResetTitleBar();
            }
            else {
                MyDebug.Log("ResetTitleBar");
                animList.First(t => t.tag == "ResetTitleBar").Play();
                ScreenHandler.instance.isReload = true;
            }
        }
    }
    /// <summary>
    /// The flag is cleared before hiding the previous animation, so the level-up path runs once and
    /// any later call ends the sequence.
    /// </summary>
    public void CheckLevelUp() {
        if (!FenlaDex.Defined.ISLEVELUP)
            EndRewardAnim();
        else if(FenlaDex.Defined.ISLEVELUP) {
            FenlaDex.Defined.ISLEVELUP = false;
            HidePreviousAnim();
        }
    }
    /// <summary>
    /// On screens other than Regular, a pending room unlock opens its dialog instead of resetting,
    /// and the unlock flag is cleared.
    /// </summary>
    public void OnResetTitleBar() {
        ScreenHandler.instance.CloseBtnOnClick(ObjManager.GameRewardMenu);
        if (FenlaDex.Defined.IsNewRoomUnlocked && ScreenHandler.instance._currentScreen != UIScreen.Regular) {
            FenlaDex.Defined.IsNewRoomUnlocked = false;
            ScreenHandler.instance.OpenDialogOnClick(ObjManager.RoomUnlockMenuRefs.roomUnlockMenu);
        }
        else
            Reset();
    }

    /// <summary>
    /// Retries once the menu is active, then hides whatever is showing: the open chest, the closed
    /// chest, or the rank card. In skip mode it also hides the chest bottom bar and disables the
    /// mystery buttons.
    /// </summary>
    private void HidePreviousAnim() {
        if (!ObjManager.GameRewardMenu.activeSelf) {
            ScreenHandler.instance.StartMyCoroutine(WaitAndCallOnActive(new EventDelegate(HidePreviousAnim)));
        }
        else if (isChestActive) {
            if (isChestOpen) {
                MyDebug.Log("HideOpenChestForLevelUp");
                animList.First(t => t.tag == "HideOpenChestForLevelUp").Play();
            }
            else {
                MyDebug.Log("HideClosedChestForLevelUp");
                animList.First(t => t.tag == "HideClosedChestForLevelUp").Play();
            }
            if (ObjAnimator.instance.isSkip) {
                MyDebug.Log("HideBottomBarForChest");
                animList.First(t => t.tag == "HideBottomBarForChest").Play();
                DisableMysteryBtns();
            }
            objRefs.gameRewardMenuRefs.bingoCard.SetActive(false);
            objRefs.gameRewardMenuRefs.lbl_mysteryBox.gameObject.SetActive(false);
        }
        else {
            MyDebug.Log("HideCardForLevelUp");
            animList.First(t => t.tag == "HideCardForLevelUp").Play();
        }
    }

    public void ShowLevelUp() {
        objRefs.gameRewardMenuRefs.bingoCard.SetActive(false);
        objRefs.gameRewardMenuRefs.jigsaw.SetActive(false);
        objRefs.gameRewardMenuRefs.lbl_mysteryBox.gameObject.SetActive(false);
        // For example, Level 7 gives a previous level of 6 and a next level of 7, and the slider
        // starts at 0.
        ProfileManager.PreviousLevel = ProfileManager.Level - 1;
        ProfileManager.NextLevel = ProfileManager.Level;
        ObjManager.LevelUpSlider.value = 0;
        animState = RewardAnimState.LevelUpReward;
        MyDebug.Log("ShowLevelUp");
        animList.First(t => t.tag == "ShowLevelUp").Play();
    }
    public void LevelUpSLider() {
        StartCoroutine("LevelUpSLiderRoutine");
    }
    /// <summary>
    /// Fills the slider over levelUpDuration with SmoothStep. Once t reaches 1 the value is 1 and
    /// the loop ends, about 2 seconds after the start. It then snaps to 1 and shows the rewards.
    /// LevelUpSLider starts it by name, so the two names must match.
    /// </summary>
    private IEnumerator LevelUpSLiderRoutine() {
        float startTime = Time.time;
        while (ObjManager.LevelUpSlider.value < 1) {
            var t = (Time.time - startTime) / levelUpDuration;
            ObjManager.LevelUpSlider.value = Mathf.SmoothStep(0, 1, t);
            yield return null;
        }
        AudioManager.instance.PlayVoiceOvers(VoiceOverType.LevelUp);
        ObjManager.LevelUpSlider.value = 1;
        ShowLevelUpRewards();
    }

    private void ShowLevelUpRewards() {
        animState = RewardAnimState.LevelUpReward;        
        MyDebug.Log("CollectLevelUpRewards");
        animList.First(t => t.tag == "CollectLevelUpRewards").Play();
    }

    /// <summary>
    /// For coins and then tickets, each reward whose label amount is positive gets a copy icon
    /// placed at the reward, scaled to 1.8. The icon then tweens back to its original local
    /// position and to normal scale. MergeLevelUpRewards is removed from the previous tween before
    /// each new one is made, so only the last tween created triggers it.
    /// </summary>
    public void CollectLevelUpRewards() {
        animState = RewardAnimState.CollectLevelUp;
        List<UILabel> textList = new List<UILabel>();
        List<GameObject> goList = new List<GameObject>();
        GameObject[] levelUpRewards = new GameObject[2];
        goList.Add(ObjManager.MainMenuRefs.sprite_copy[0]);
        goList.Add(ObjManager.MainMenuRefs.sprite_copy[3]);
        textList.Add(ObjManager.GameRewardMenuRefs.lbl_levelUpCoins);
        textList.Add(ObjManager.GameRewardMenuRefs.lbl_levelUpTickets);
        levelUpRewards[0] = ObjManager.GameRewardMenuRefs.levelUpCoins;
        levelUpRewards[1] = ObjManager.GameRewardMenuRefs.levelUpTickets;
        
        for(int a =0; a< goList.Count; a++) {
            // Substring(1) skips the label's first character; the rest must parse as a whole
            // number, or int.Parse throws.
            if (int.Parse(textList[a].text.Substring(1)) > 0) {
                GameObject go = goList[a];
                ResetObjs.Reset(go);
                ResetObjs.Add(go, "RewardCollection");
                go.SetActive(true);
                Vector3 pos = go.transform.parent.InverseTransformPoint(levelUpRewards[a].transform.position);
                if (tweenPos != null) EventDelegate.Remove(tweenPos.onFinished, new EventDelegate(MergeLevelUpRewards));
                // The tween's end value reads localPosition before the following lines move the
                // copy, so the icon returns to where it was.
                tweenPos = (TweenPosition)go.SetTween(TweenType.TweenPosition, PlayStyle.Once, bottomBarMoveTime, 0, pos, go.transform.localPosition, 100, 100, 1, 0, 
                        AnimCurves.GetCurve(Curve.MergeRewardCurve));
                EventDelegate.Add(tweenPos.onFinished, MergeLevelUpRewards);
                go.transform.localPosition = pos;
                go.transform.localScale = Vector3.one * 1.8f;
                go.SetTween(TweenType.TweenScale, PlayStyle.Once, bottomBarMoveTime, 0, Vector3.one * 1.8f, Vector3.one, 100, 100, 1, 0,
                            AnimCurves.GetCurve(Curve.MergeRewardCurve));
            }
        }
        MyDebug.Log("MergeScratchCard");
        animList.First(t => t.tag == "MergeScratchCard").Play();
    }

    /// <summary>
    /// Ends the sequence, then, when a user login instance exists, adds LevelUpScratches to the
    /// free scratcher count and stores it in the session and in ObjManager.
    /// </summary>
    public void OnScratchCardCollected() {
        EndRewardAnim();
        if (UserLogin.instance != null) {
            ScratchCardController.FreeScratcherCounts += ProfileManager.LevelUpScratches;
            FenlaDex.PlayerSession.setScratcherCount(ScratchCardController.FreeScratcherCounts);
            ObjManager.FreeScratcherCount = ScratchCardController.FreeScratcherCounts.ToString();
        }
    }
    /// <summary>
    /// Writes the level-up amounts into bottom labels 1 and 4, which MergeRewardsWithTotal reads.
    /// Because animState is CollectLevelUp, that merge leaves isEnd unchanged.
    /// </summary>
    private void MergeLevelUpRewards() {
        ObjManager.GameRewardBottomBarLabels[1].text = ProfileManager.LevelUpCoins + string.Empty;
        ObjManager.GameRewardBottomBarLabels[4].text = ProfileManager.LevelUpTickets + string.Empty;
        MergeRewardsWithTotal();
    }
    /// <summary>
    /// Static entry point; it relies on instance having been set in Awake.
    /// </summary>
    public static void Reset() {
        instance.ResetReward();
    }
    /// <summary>
    /// Waits until the menu is closed, then hides every reward element and restores the foreground
    /// height to 442; ShowLevelUpOnCarousel sets 521. It also resets the tagged objects and
    /// animators and clears the queue. isReload, set by EndRewardAnim, triggers the skip handler
    /// and UpdatePoints once. The title-bar UIPanel added by ShowLevelUpOnCarousel is destroyed,
    /// and the state returns to None.
    /// </summary>
    public void ResetReward() {
        if (ObjManager.GameRewardMenu.activeSelf) {
            ScreenHandler.instance.StartMyCoroutine(WaitAndCallOnDeactive(new EventDelegate(ResetReward)));
        }
        else {
            int count = 0;
            objRefs.gameRewardMenuRefs.bingoCard.SetActive(false);
            objRefs.gameRewardMenuRefs.jigsaw.SetActive(false);
            objRefs.gameRewardMenuRefs.levelUp.SetActive(false);
            objRefs.gameRewardMenuRefs.levelUpCoins.SetActive(false);
            objRefs.gameRewardMenuRefs.levelUpScratches.SetActive(false);
            objRefs.gameRewardMenuRefs.levelUpTickets.SetActive(false);
            objRefs.gameRewardMenuRefs.sprite_ScratchCard.SetActive(false);
            objRefs.gameRewardMenuRefs.foreGround.height = 442;
            for (count = 0; count < ObjManager.GameRewardMenuRefs.messages.transform.childCount; count++)
                ObjManager.GameRewardMenuRefs.messages.transform.GetChild(count).gameObject.SetActive(false);
            foreach (ParticleSystem go in ObjManager.GameRewardMenuRefs.starpfx)
                go.gameObject.SetActive(false);
            MyDebug.Log("reset game reward");
            ResetObjs.Reset("RewardCollection");
            foreach (GameObject go in objRefs.mainMenuRefs.sprite_flash)
                go.SetActive(false);
            foreach (GameObject go in objRefs.gameRewardMenuRefs.sprite_flash)
                go.SetActive(false);
            foreach (MyAnimator anim in animList)
                anim.Reset();
            if (ScreenHandler.instance._currentScreen != UIScreen.Regular) {
                ObjectRefs.instance.mainMenuRefs.titleBar.SetActive(false);
            }
            objRefs.gameRewardMenuRefs.chestLight.gameObject.SetActive(false);
            routinesToStart.Clear();
            if (ScreenHandler.instance.isReload) {
                ScreenHandler.instance.isReload = false;
                ScreenHandler.instance.MysterySkipBtnOnClick();
                UpdatePoints();
            }
            UIPanel uipanel = ObjManager.MainMenuRefs.titleBar.GetComponent<UIPanel>();
            if (uipanel != null)
                Destroy(uipanel);
            if (TutorialManager.IsActive) {
                TutorialManager.ShowNextScene();
            }
            ObjAnimator.animType = AnimType.None;
            animState = RewardAnimState.None;
        }
    }

    /// <summary>
    /// Polls every frame and runs the delegate once when the menu becomes active.
    /// WaitAndCallOnDeactive does the same for an inactive menu.
    /// </summary>
    private IEnumerator WaitAndCallOnActive(EventDelegate del) {
        while (!ObjManager.GameRewardMenu.activeSelf) {
            yield return null;
        }
        del.Execute();
    }
    private IEnumerator WaitAndCallOnDeactive(EventDelegate del) {
        while (ObjManager.GameRewardMenu.activeSelf) {
            yield return null;
        }
        del.Execute();
    }
    /// <summary>
    /// When ISLEVELUP is set, opens the reward menu straight into the level-up view and clears the
    /// flag, so CheckLevelUp does not repeat it. The taller foreground and hidden card and chest
    /// pieces make room for level-up. The title bar gets a UIPanel at depth 13, which ResetReward
    /// later destroys.
    /// </summary>
    public void ShowLevelUpOnCarousel() {
        MyDebug.Log("ShowLevelUpOnCarousel" + FenlaDex.Defined.ISLEVELUP);
        if (FenlaDex.Defined.ISLEVELUP) {
            objRefs.gameRewardMenuRefs.foreGround.height = 521;
            objRefs.gameRewardMenuRefs.bottomBar.SetActive(false);
            objRefs.gameRewardMenuRefs.bingoCard.SetActive(false);
            objRefs.gameRewardMenuRefs.collectBtn.SetActive(false);
            objRefs.gameRewardMenuRefs.chestClosed.SetActive(false);
            objRefs.gameRewardMenuRefs.chestOpen.SetActive(false);
            objRefs.gameRewardMenuRefs.lbl_mysteryBox.gameObject.SetActive(false);
            objRefs.gameRewardMenuRefs.moreKeys.SetActive(false);
            FenlaDex.Defined.ISLEVELUP = false;
            ScreenHandler.instance.OpenDialogOnClick(ObjManager.GameRewardMenu);
            NGUITools.AddMissingComponent<UIPanel>(ObjManager.MainMenuRefs.titleBar).depth = 13;
            RotateRays();
        }
    }
}
