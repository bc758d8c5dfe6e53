/*
 * Drives the row of drawn-number balls: numbers queued in _tokenList are taken one at a time and
 * shown on a ball, marked on the chart, voiced and slid along by an ObjTweener. Initialize must
 * run first: it picks the ball objects and the tween method for the theme, then ResetBalls builds
 * the label and sprite lists whose indexes every later method uses. TweenNormal fills balls from
 * right to left through _currentBallIndex. RevealBall works ahead with its own index,
 * _tempBallIndex, and leaves numbers in _revealList for TweenNormal to use up later. _tweenFlag,
 * cleared on each tween and set again by Halt, stops calls that overlap.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NumberDisplay : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    /// <summary>
    /// Set in Awake, so the instance that woke last is the one other scripts reach.
    /// </summary>
    public static NumberDisplay instance;
    /// <summary>
    /// Set by Initialize to TweenQuickShot or TweenNormal, so callers advance the display the same
    /// way in either theme.
    /// </summary>
    public TweenDelegate tweenTokens;
    public int _generatedNumber, CellCount, _currentBallIndex, _tempBallIndex, _sourceIndex, _destinationIndex;
    public int _length,_ballsToReveal;
    public bool _tweenFlag = false;
    public int spectateBallIndex;
    public delegate void TweenDelegate();
    /// <summary>
    /// Every number shown, added through the SetNumber setter and cleared by Initialize.
    /// </summary>
    public List<int> _generatedList = new List<int>();
    #endregion

    #region PRIVATE_VARIABLES

    /// <summary>
    /// Flips on each TweenQuickShot call; true means the five balls are out and the next call ends
    /// the shot.
    /// </summary>
    bool _toggleQuickShot = false;
    GameObject[] tempObj;
    public float _waitTime = 0.3f;
    public ObjTweener objTweener;
    public FenlaDex.BingoThemes theme;
    #endregion

    #region PUBLIC_LIST
    public List<int> _tokenList, _revealList;
    public List<UILabel> _lblArr;
    public List<UISprite> _spriteArr;
    #endregion

    void Awake() { instance = this; }

    #region SETTERS_AND_GETTERS
    /// <summary>
    /// Assigning also appends to _generatedList, so each assignment records one drawn number.
    /// </summary>
    public int SetNumber
    {
        get { return _generatedNumber; }
        set
        {
            _generatedNumber = value;
            _generatedList.Add(_generatedNumber);
        }
    }
    #endregion

    #region PUBLIC_METHODS

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public void Initialize()
    {
        MyDebug.Log("Initialize called in NumberDisplay....!!");
        theme = ScreenHandler.instance.GetTheme();
        switch (theme)
        {
            case FenlaDex.BingoThemes.QuickShot_Bingo:
                _length = 5;
                tempObj = new GameObject[_length];
                // Copies five tokens. Phone starts at _sourceIndex, other devices one token later.
                Array.Copy(ScreenHandler.instance.GetTokens(), _sourceIndex + ((ScreenHandler.instance._deviceType == DeviceType.Phone) ? 0 : 1), tempObj, _destinationIndex, _length);
                tweenTokens = TweenQuickShot;
                break;
            default:
                _waitTime = 0.3f;
                // Normal themes show seven balls on tablets and six elsewhere.
                _length = (LayoutManager.instance._isTablet) ? 7 : 6;
                tempObj = new GameObject[_length];
                Array.Copy(ScreenHandler.instance.GetTokens(), _sourceIndex, tempObj, _destinationIndex, _length);
                tweenTokens = TweenNormal;
                break;
        }

        _generatedList.Clear();
        _tokenList.Clear();
        CellCount = 0;
        _ballsToReveal = 0;
        _tweenFlag = true;
        _toggleQuickShot = false;
        objTweener = new ObjTweener();
        objTweener.TweenObj = tempObj;
        _revealList.Clear();

        _spriteArr.Clear();
        _lblArr.Clear();

        // Rebuilds _lblArr and _spriteArr, which were cleared just above, so they line up with the
        // chosen tokens.
        ResetBalls();

        if (theme == FenlaDex.BingoThemes.QuickShot_Bingo)
        {
            if (ScreenHandler.instance._deviceType == DeviceType.Phone)
            {
                // On other devices the first ball instead takes the position of token 0.
                objTweener.TweenObj[0].transform.localScale = objTweener.TweenObj[1].transform.localScale;
            }
            else
            {
                objTweener.TweenObj[0].transform.position = ScreenHandler.instance.GetTokens()[0].transform.position;
            }
            // Puts ball 2 halfway between balls 0 and 4, then balls 1 and 3 halfway along each
            // half, so the five are evenly spaced.
            objTweener.TweenObj[2].transform.position = Vector3.Lerp(objTweener.TweenObj[0].transform.position, objTweener.TweenObj[4].transform.position, 1.0f / 2);
            objTweener.TweenObj[1].transform.position = Vector3.Lerp(objTweener.TweenObj[0].transform.position, objTweener.TweenObj[2].transform.position, 1.0f / 2);
            objTweener.TweenObj[3].transform.position = Vector3.Lerp(objTweener.TweenObj[2].transform.position, objTweener.TweenObj[4].transform.position, 1.0f / 2);
        }

        objTweener.GetDimensions();
    }


    /// <summary>
    /// Resets the balls.
    /// </summary>
    public void ResetBalls()
    {
        List<UITweener> _tweenList = new List<UITweener>();
        TweenPosition tempPosition = null; TweenScale tempScale = null;
        // Collects the position and scale tweens and puts each ball back to its reset state before
        // the tweens are turned off as a group.
        for (int i = 0; i < _length; i++)
        {
            tempPosition = objTweener.TweenObj[i].GetComponent<TweenPosition>();
            tempScale = objTweener.TweenObj[i].GetComponent<TweenScale>();

            if (tempPosition != null)
            {
                _tweenList.Add(tempPosition);
            }
            if (tempScale != null)
            {
                _tweenList.Add(tempScale);
            }

            ResetObjs.Reset(objTweener.TweenObj[i]);
            ResetObjs.Add(objTweener.TweenObj[i]);
        }
        foreach (UITweener utween in _tweenList)
        {
            utween.enabled = false;
        }
        objTweener.SetOrder(OrderBy.xPos);
        int k = 0;
        // k counts only tokens that belong to TweenObj, so _lblArr[k] and _spriteArr[k] stay
        // matched to the chosen balls.
        foreach (var item in ScreenHandler.instance.GetTokens())
        {
            _lblArr.Add(item.GetComponentsInChildren<UILabel>(true)[0]);
            _lblArr[k].text = string.Empty;
            _spriteArr.Add(item.GetComponent<UISprite>());
            _spriteArr[k].enabled = false;
            _spriteArr[k].alpha = 1.0f;
            if (objTweener.TweenObj[0] == item)
            {
                // If TweenObj[0] is the first token (k is 0), this gives -1, and TweenNormal wraps
                // that to _length - 1, the rightmost slot.
                _currentBallIndex = k - 1;
            }
            // Removes the entries just added at index k for tokens outside the row, so k is not
            // advanced.
            if (!objTweener.TweenObj.Contains(item))
            {
                _lblArr.RemoveAt(k);
                _spriteArr.RemoveAt(k);
            }
            else { k++; }
        }
    }

    /// <summary>
    /// Gets the name of the sprite.
    /// </summary>
    /// <returns>The sprite name.</returns>
    /// <param name="_num">Number.</param>
    public string GetSpriteName(int _num)
    {
        // Normal themes: 1–15 red, 16–30 blue, 31–45 purple, 46–60 yellow, higher green; for
        // example 42 is purple.
        if (ScreenHandler.instance.GetTheme() != FenlaDex.BingoThemes.Speed_Bingo)
        {
            if (_num < 16)
            {
                return "HUD_redball";
            }
            else if (_num < 31)
            {
                return "HUD_blueball";
            }
            else if (_num < 46)
            {
                return "HUD_Purpleball";
            }
            else if (_num < 61)
            {
                return "HUD_Yellowball";
            }
            else
            {
                return "HUD_Greenball";
            }
        }
        else
        {
            // Speed bingo uses three bands: 1–10 red, 11–20 purple, higher green.
            if (_num < 11)
            {
                return "HUD_redball";
            }
            else if (_num < 21)
            {
                return "HUD_Purpleball";
            }
            else
            {
                return "HUD_Greenball";
            }
        }
    }

    /// <summary>
    /// Tweens the balls one step to the left, showing the next generated number.
    /// </summary>
    public void TweenNormal()
    {
        // Ignores the call while a tween runs; Halt sets the flag again after _waitTime.
        if (_tweenFlag)
        {
            if (_currentBallIndex < 0)
            {
                _currentBallIndex = _length - 1;
            }

            #region If_Balls_Are_Already_Revealed
            // A revealed ball was already numbered, voiced and moved, so it is only made opaque
            // and the index stepped. No tween and no Halt run here.
            if (_revealList.Count > 0)
            {
                _spriteArr[_currentBallIndex--].alpha = 1;
                _revealList.RemoveAt(0);
            }
            #endregion
            else
            {
                #region Set_Generated_Number
                // If the queue is empty, _generatedNumber keeps its last value and is shown again.
                if (_tokenList.Count > 0)
                {
                    SetNumber = _tokenList[0];
                }
                #endregion
                _tweenFlag = false;
                StartCoroutine("Halt");
                // Once every slot has been used once, all sprites are already enabled.
                if (CellCount < objTweener.TweenObj.Length)
                {
                    _spriteArr[_currentBallIndex].enabled = true;
                }

                ChartDisplay.instance.Number = _generatedNumber;

                AudioManager.instance.PlayVoiceOvers(_generatedNumber);

                ChartDisplay.instance.TweenAlphaOnCell();

                _lblArr[_currentBallIndex].text = _generatedNumber.ToString();
                // The post-decrement moves the slot left for the next call; a negative value wraps
                // at the next call.
                _spriteArr[_currentBallIndex--].spriteName = GetSpriteName(_generatedNumber);

                CellCount += 1;
                if (_tokenList.Count > 0)
                {
                    _tokenList.RemoveAt(0);
                }
                objTweener.Duration = _waitTime;
                objTweener.Tweening(TweenStyle.BallMovement);
            }
        }
    }

    /// <summary>
    /// Tweens the quick shot.
    /// </summary>
    public void TweenQuickShot()
    {
        // CellCount never changes in this method, so if it is 0 at the first call it stays 0, and
        // every call enables all five sprites.
        if (_tweenFlag)
        {
            _tweenFlag = false;

            StartCoroutine("Halt");
            // An odd call fills and starts the shot. An even call ends it, and Halt then calls
            // this method again, which starts the next five-ball shot.
            _toggleQuickShot = !_toggleQuickShot;
            if (CellCount == 0)
            {
                foreach (var item in _spriteArr)
                {
                    item.enabled = true;
                }
            }

            objTweener.Duration = _waitTime;
            if (_toggleQuickShot)
            {
                // Slots 0–4 get the next five queued numbers in order, and each one is marked and
                // voiced as it is placed.
                for (int i = 0; i < _length; i++)
                {
                    if (_tokenList.Count > 0)
                    {
                        SetNumber = _tokenList[0];
                    }

                    ChartDisplay.instance.Number = _generatedNumber;

                    ChartDisplay.instance.TweenAlphaOnCell();

                    _lblArr[i].text = _generatedNumber.ToString();

                    AudioManager.instance.PlayVoiceOvers(_generatedNumber);

                    _spriteArr[i].spriteName = GetSpriteName(_generatedNumber);

                    
                    if (_tokenList.Count > 0)
                    {
                        _tokenList.RemoveAt(0);
                    }
                }
                objTweener.Tweening(TweenStyle.QuickShotStartNew);
            }
            else
            {
                objTweener.Tweening(TweenStyle.QuickShotEndNew);
            }
        }
    }

    /// <summary>
    /// Tweens a revealed ball to the left, showing it semi-transparent.
    /// </summary>
    public void TweenRevealedBalls()
    {
        if (_tokenList.Count > 0)
        {
            SetNumber = _tokenList[0];
        }
        // Uses _tempBallIndex, not _currentBallIndex, so revealed balls fill ahead while
        // TweenNormal's slot stays put.
        if (_tempBallIndex < 0)
        {
            _tempBallIndex = _length - 1;
        }

        if (CellCount < objTweener.TweenObj.Length)
        {
            _spriteArr[_tempBallIndex].enabled = true;
        }

        ChartDisplay.instance.Number = _generatedNumber;
        ChartDisplay.instance.TweenAlphaOnCell();
        AudioManager.instance.PlayVoiceOvers(_generatedNumber);

        RoomMenuHandler.instance._gamelogicscript.SetRevealedBall(_generatedNumber);

        _lblArr[_tempBallIndex].text = _generatedNumber.ToString();
        // Partly transparent until TweenNormal reaches this slot and sets alpha back to 1.
        _spriteArr[_tempBallIndex].alpha = 0.6f;
        _spriteArr[_tempBallIndex--].spriteName = GetSpriteName(_generatedNumber);
        // For example, revealing two balls from slot 5 fills slots 5 and 4. The next two
        // TweenNormal calls then only make those slots opaque.
        _revealList.Add(_generatedNumber);
        CellCount += 1;
        if (_tokenList.Count > 0)
        {
            _tokenList.RemoveAt(0);
        }
        objTweener.Duration = _waitTime;
        objTweener._revealFlag = true;
        objTweener.Tweening(TweenStyle.BallMovement);
    }

    /// <summary>
    /// Reveals the ball.
    /// </summary>
    public void RevealBall()
    {
        // Reveals start from the slot TweenNormal would fill next. _ballsToReveal must be set
        // before the call, because Initialize leaves it at 0.
        _tempBallIndex = _currentBallIndex;
        StartCoroutine("WaitAndTween");
    }

    /// <summary>
    /// Sets the spectate mode.
    /// </summary>
    /// <param name="numList">Number list.</param>
    /// <param name="currentIndex">Current index.</param>
    public void SetSpectateMode(List<int> numList, int currentIndex)
    {
        MyDebug.Log("Current Index **************************** SPactate Mode " + currentIndex);
        List<int> _tempList = new List<int>();
        // For example, with _length 6 and currentIndex 9, startIndex is 4, so numbers at 9 down to
        // 4 (newest first) go onto the balls.
        int startIndex = (currentIndex > _length - 1) ? currentIndex - _length + 1 : 0;
        for (int i = currentIndex; i >= startIndex; i--)
        {
            _tempList.Add(numList[i]);
            ChartDisplay.instance.SetChartNumber(numList[i]);
            // Walking down from the top means each RemoveAt leaves the lower indexes unchanged.
            numList.RemoveAt(i);
        }

        // Older numbers that no longer fit on the balls are still marked on the chart and removed.
        for (int j = startIndex - 1; j >= 0; j--)
        {
            ChartDisplay.instance.SetChartNumber(numList[j]);
            numList.RemoveAt(j);
        }

        // numList, the caller's list, now holds only numbers after currentIndex; these become the
        // queue still to be drawn.
        _tokenList.Clear();
        _tokenList.AddRange(numList);

        UISprite tempSprite = objTweener._tweenObj[spectateBallIndex].GetComponent<UISprite>();
        int tempIndex = _spriteArr.FindIndex(t => t == tempSprite);

        if (FenlaDex.Defined.roomname == FenlaDex.BingoThemes.QuickShot_Bingo.ToString())
        {
            // Quick shot fills slots oldest first, while other themes put the newest number in the
            // starting slot.
            _tempList.Reverse();
        }
        while (_tempList.Count > 0)
        {
            // Wraps to slot 0 after the last slot.
            if (tempIndex == _length)
            {
                tempIndex = 0;
            }
            _spriteArr[tempIndex].enabled = true;
            _lblArr[tempIndex].text = _tempList[0].ToString();
            _spriteArr[tempIndex].spriteName = GetSpriteName(_tempList[0]);
            _tempList.RemoveAt(0);
            tempIndex++;
        }
    }

    /// <summary>
    /// Stops the reveal and tween coroutines.
    /// </summary>
    public void DisableCoroutine()
    {
        // If Halt is stopped before it finishes, _tweenFlag stays false, and both tween methods do
        // nothing until Initialize sets it again.
        StopCoroutine("WaitAndTween");
        StopCoroutine("Halt");
    }
    #endregion

    #region COROUTINE_METHODS

    /// <summary>
    /// Waits for sometime and calls TweenRevealedBalls
    /// </summary>
    /// <returns>The and tween.</returns>
    IEnumerator WaitAndTween()
    {
        // Reveals happen only while fewer than 74 balls have been counted. The power-play type is
        // set back to NONE before they start.
        if (instance.CellCount < 74)
        {
            ScreenHandler.instance._powerPlayType = FenlaDex.POWERPLAYTYPES.NONE;
            while (_ballsToReveal > 0)
            {
                TweenRevealedBalls();
                _ballsToReveal--;
                // Each wait is slightly longer than the tween duration, so each ball's movement
                // ends before the next reveal.
                yield return new WaitForSeconds(_waitTime + 0.01f);
            }
            // Runs once after all reveals, and also when _ballsToReveal was already 0.
            Messages.instance.AutomaticDaub();
        }
    }

    /// <summary>
    /// Waits for the tween to finish, then allows tweening again and ends a started quick shot.
    /// </summary>
    /// <returns></returns>
    IEnumerator Halt()
    {
        // Waits as long as the tween set by the caller, so a new tween cannot start partway
        // through the last one.
        yield return new WaitForSeconds(_waitTime);
        _tweenFlag = true;
        if (theme == FenlaDex.BingoThemes.QuickShot_Bingo && !_toggleQuickShot)
        {
            TweenQuickShot();
        }
    }
    #endregion
}
