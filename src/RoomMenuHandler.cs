/*
 * Drives entering, reloading and rejoining a bingo room from the lobby. RoomsOnClick records the
 * clicked room as an enum integer and a name, and publishes the name to Defined.roomname. It then
 * asks the server to join, through the tournament call or through the normal call with round 0.
 * Reload, RejoinRoom and JoinTournamentRound later reuse that stored name and category. EnterRoom
 * opens the purchase screen and swaps the background, then hides the loading indicators that
 * RoomsOnClick and ReloadRoom turned on.
 */
using FenlaDex;
using TordeRex;
using System.Collections;
using System.Linq;
using UnityEngine;

public class RoomMenuHandler : MonoBehaviour
{
    /// <summary>
    /// Holds the last clicked room's enum value as an int, so the three Get methods can cast it
    /// back to whichever enum the caller asks for.
    /// </summary>
    public int room_no;

    private bool IsSpecialRoom;

    public Texture2D texNormal;

    public Texture2D texSpecial;

    private GameObject _firstBall;

    public GAMEROOM _gameroom;

    public string _roomname;

    [HideInInspector]
    public GameLogic _gamelogicscript;

    public static RoomMenuHandler instance;

    private void Awake()
    {
        RoomMenuHandler.instance = this;
    }

    private void Start()
    {
        this._gamelogicscript = ObjManager.gameLogic;
    }

    /// <summary>
    /// Casts room_no without checking the category, so the result names the right room only when
    /// the last click was a normal room.
    /// </summary>
    public NORMALROOM GetRoomName()
    {
        return (NORMALROOM)this.room_no;
    }

    public SPECIALROOM GetSpecialRoomName()
    {
        return (SPECIALROOM)this.room_no;
    }

    public TOURNAMENTROOM GetTournamentRoom()
    {
        return (TOURNAMENTROOM)this.room_no;
    }

    /// <summary>
    /// Resets the number and chart displays and shows the loader first. _gameroom is copied from
    /// the global Defined._gameroom, while the branches below test roomData.gameRoom. If
    /// roomData.gameRoom matches none of the three, room_no and _roomname keep their previous
    /// values.
    /// </summary>
    public void RoomsOnClick(RoomData roomData)
    {
        NumberDisplay.instance.Initialize();
        ChartDisplay.instance.ResetChart();
        ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(true);
        this._gameroom = Defined._gameroom;
        if (roomData.gameRoom == GAMEROOM.NORMAL_ROOM)
        {
            this.room_no = (int)roomData.normalRoom;
            this._roomname = roomData.normalRoom.ToString();
        }
        else if (roomData.gameRoom == GAMEROOM.SPECIAL_ROOM)
        {
            this.room_no = (int)roomData.specialRoom;
            this._roomname = roomData.specialRoom.ToString();
        }
        else if (roomData.gameRoom == GAMEROOM.TOURNAMENT_ROOM)
        {
            this.room_no = (int)roomData.tournamentRoom;
            this._roomname = roomData.tournamentRoom.ToString();
        }
        // This method only ever sets the power-play freeze to true, and only for Pure_Bingo.
        if (this._roomname == "Pure_Bingo")
        {
            ObjManager.FreezePowerplay = true;
        }
        // Passing true also finds sliders on inactive children; indexing [0] throws if the panel
        // has none.
        ObjManager.PowerPlayPanel.GetComponentsInChildren<UISlider>(true)[0].value = 0f;
        Defined.roomname = this._roomname;
        this._gamelogicscript._gametheme = this._gamelogicscript.getTheme();
        if (roomData.gameRoom == GAMEROOM.TOURNAMENT_ROOM)
        {
            MyDebug.Log("it's giving an opening room tournament Screen Tab..!!");
            MyDebug.Log("Current Room Name :: " + this._roomname);
            MyDebug.Log("Current Room ID by name :: " + Defined._room_data.getRoomIDbyName(this._roomname));
            GameAPI_ResponseHandler.OnTournamentRoomClickServerProcess(Defined.roomname);
        }
        else
        {
            MyDebug.Log("it's giving an waiting and sit operation at normal or Special room..!!");
            // Normal and special rooms join with round 0; JoinTournamentRound sends a real round
            // number through the same call.
            GameAPI_ResponseHandler.OnRoomClickServerProcess(Defined.roomname, 0);
        }
    }

    public void JoinTournamentRound()
    {
        MyDebug.Log("Rejoining Tournament Room..!!");
        // Requests the round after the current one: with CurrentTournamentRoundNumber 2 the
        // request carries 3.
        GameAPI_ResponseHandler.OnRoomClickServerProcess(Defined.roomname, Defined.CurrentTournamentRoundNumber + 1);
        ScreenHandler.instance.isLeaveRoom = false;
        ObjManager.ShowTournamentMenu = false;
        ScreenHandler.instance.OpenPurchaseScreen();
    }

    public IEnumerator Reload()
    {
        yield return new WaitForSeconds(0.05f);
        // Branches on _gameroom as captured at the last RoomsOnClick, not on the current
        // Defined._gameroom.
        if (this._gameroom == GAMEROOM.TOURNAMENT_ROOM)
        {
            MyDebug.Log("<<<<<<<<<<<<<<<Reload IEnumerator Called>>>>>>>>>>>>>>>>>>>>>  screen name >>  " + ScreenHandler.instance._currentScreen);
            if (ScreenHandler.instance._currentScreen != UIScreen.Regular)
            {
                ScreenHandler.instance.HomeBtnOnClick();
            }
            else
            {
                ScreenHandler.instance.SetCamera(true, false);
            }
            GameAPI_ResponseHandler.OnTournamentRoomClickServerProcess(Defined.roomname);
        }
        else
        {
            GameAPI_ResponseHandler.OnRoomClickServerProcess(Defined.roomname, 0);
        }
        yield break;
    }

    public void ReloadRoom()
    {
        MyDebug.Log("RELOAD ROOM----------------------------------------------->>>>>>>>>>>>>>>>>>");
        ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(true);
        Defined.roomname = this._roomname;
        ObjManager.ShowGameRewardMenu = false;
        int roomIDbyName = Defined._room_data.getRoomIDbyName(this._roomname);
        MyDebug.Log(string.Concat(new object[] { "Defined._gameroom : ", this._gameroom, " || Defined.roomname : ", Defined.roomname }));
        base.StartCoroutine("Reload");
        ObjAnimator.instance.inGameState = false;
    }

    public void RejoinTournamentRoom()
    {
        // Stopping first makes repeated calls restart the delay instead of queuing several
        // tournament join requests.
        base.StopCoroutine("RejoinRoom");
        base.StartCoroutine("RejoinRoom");
    }

    private IEnumerator RejoinRoom()
    {
        MyDebug.Log("111111 --- Inside <<<RejoinRoom>>> WAITING for 0.75 Sec...");
        yield return new WaitForSeconds(0.1f);
        MyDebug.Log("222222 --- Inside <<<RejoinRoom>>> WAITING Done...");
        GameAPI_ResponseHandler.OnTournamentRoomClickServerProcess(Defined.roomname);
        MyDebug.Log("333333 --- Inside <<<RejoinRoom>>> OnTournamentRoomClickServerProcess EXECUTED...");
        yield break;
    }

    public void EnterRoom()
    {
        ScreenHandler.instance.OpenPurchaseScreen();
        this.SetRoomBackGround();
    }

    public IEnumerator SetRoomBG()
    {
        // Both indicators turn off on the coroutine's first step, before its single yield.
        ScreenHandler.instance.ActivateLoadingIndicator(false, null, null);
        ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
        yield return null;
    }

    public void SetRoomBackGround()
    {
        // tex1 and tex2 crossfade, and whichever has alpha above zero counts as shown; tex2 is
        // chosen when tex1 is fully transparent. Forcing the shown one opaque and the other
        // transparent leaves no half-finished fade.
        UITexture shown = (ThemeRotator.instance.tex1.alpha <= 0f) ? ThemeRotator.instance.tex2 : ThemeRotator.instance.tex1;
        UITexture hidden = (shown != ThemeRotator.instance.tex2) ? ThemeRotator.instance.tex2 : ThemeRotator.instance.tex1;
        shown.enabled = true;
        shown.alpha = 1f;
        hidden.alpha = 0f;
        // Picks the background whose asset name equals the room name. [0] throws
        // IndexOutOfRangeException when no texture has that name, and only the first is used when
        // several do.
        shown.mainTexture = (from t in ObjManager.BackGroundTex
                             where t.name == Defined.roomname
                             select t).ToArray<Texture2D>()[0];
        base.StopCoroutine("SetRoomBG");
        base.StartCoroutine("SetRoomBG");
    }
}
