/*
 * Holds one lobby room entry: a category in gameRoom plus a name in each of the three room enums.
 * Only the enum matching the category is read by RoomMenuHandler.RoomsOnClick.
 */
using FenlaDex;
using TordeRex;
using System;
using UnityEngine;

public class RoomData : MonoBehaviour
{
    public GAMEROOM gameRoom;

    public NORMALROOM normalRoom;

    public SPECIALROOM specialRoom;

    public TOURNAMENTROOM tournamentRoom;

    /// <summary>
    /// Parses str by enum member name into the field chosen by the global Defined._gameroom, not by
    /// this object's gameRoom. Enum.Parse throws when str names no member, and any other category
    /// leaves every field unchanged.
    /// </summary>
    public void SetRoomName(string str)
    {
        switch (Defined._gameroom)
        {
            case GAMEROOM.NORMAL_ROOM:
                this.normalRoom = (NORMALROOM)Enum.Parse(typeof(NORMALROOM), str);
                break;
            case GAMEROOM.SPECIAL_ROOM:
                this.specialRoom = (SPECIALROOM)Enum.Parse(typeof(SPECIALROOM), str);
                break;
            case GAMEROOM.TOURNAMENT_ROOM:
                this.tournamentRoom = (TOURNAMENTROOM)Enum.Parse(typeof(TOURNAMENTROOM), str);
                break;
        }
    }

    public void SetRoomName(NORMALROOM roomName)
    {
        this.normalRoom = roomName;
    }

    public void SetRoomName(SPECIALROOM roomName)
    {
        this.specialRoom = roomName;
    }

    public void SetRoomName(TOURNAMENTROOM roomName)
    {
        this.tournamentRoom = roomName;
    }
}
