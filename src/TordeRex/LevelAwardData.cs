/*
 * Holds level-based rewards read from the pattern JSON text. RoomCardInfo is one row per level,
 * and LevelAwardData keeps three tournament parsers plus the opened theme, card count, tickets and
 * coins. ThemeRewardOperation and GameRewardOperation look up a key inside the first element of
 * Level_Reward or Game_Reward. Both compare their input with LoadFile.instance.levels.Count, so
 * that list must be filled first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FenlaDex;

/// <summary>
/// Plain serializable record, filled once per level by LoadFile.getRoomCards.
/// </summary>
[Serializable]
public class RoomCardInfo
{
    public int level;

    public int cardnumber;

    public string themeopen;

    public string roomname;
}

namespace TordeRex
{
    [Serializable]
    public class LevelAwardData
    {


        public int _card_available;

        #region variables
        public string _ThemeOpen;


        public int _BingoTickets;
        public int _coins;

        bool _is_tournament;
        public TournamentParser _daily;
        public TournamentParser _monthly;
        public TournamentParser _weekly;

        #endregion
        #region public constructors

        /// <summary>
        /// Builds one TournamentParser per tournament room from the same JSON text.
        /// </summary>
        public LevelAwardData(string json)
        {
            _daily = new TournamentParser(TOURNAMENTROOM.Daily_Free, json);
            _monthly = new TournamentParser(TOURNAMENTROOM.Monthly, json);
            _weekly = new TournamentParser(TOURNAMENTROOM.Weekly, json);
        }

        /// <summary>
        /// Chooses the parser for the theme ScreenHandler reports. Any theme other than Daily_Free,
        /// Weekly or Monthly gives null, which callers must handle.
        /// </summary>
        public TournamentParser getournamentData()
        {
            if (ScreenHandler.instance.GetTheme() == BingoThemes.Daily_Free)
            {
                return _daily;
            }
            else if (ScreenHandler.instance.GetTheme() == BingoThemes.Weekly)
            {
                return _weekly;
            }
            else if (ScreenHandler.instance.GetTheme() == BingoThemes.Monthly)
            {
                return _monthly;
            }
            return null;
        }
        #endregion

        #region Assign values according to theme
        public void ThemeRewardOperation(string json, int playerlevel)
        {



            // Levels past the end of the table fall back to theme "NONE" and four cards, and that
            // count is still saved to CardAvailable.
            if (playerlevel > LoadFile.instance.levels.Count)
            {
                _ThemeOpen = "NONE";
                _card_available = 4;
                MyPrefs.SetInt("CardAvailable", _card_available);

                return;
            }



            // For empty JSON, or a level of zero or less, the fields and the saved card count keep
            // their previous values.
            if (!string.IsNullOrEmpty(json) && playerlevel > 0)
            {
                JSONObject dataobject = new JSONObject(json, false);
                JSONObject leveldataobject = dataobject["Level_Reward"][0];
                // Level keys are the level number as text; for example, level 5 reads
                // Level_Reward[0]["5"].
                JSONObject leveldataCountobject = leveldataobject.GetField(playerlevel.ToString());
                _ThemeOpen = leveldataCountobject.GetField("Theme_Open").str;


                MyDebug.Log("THEME OPEN BY FILE " + _ThemeOpen);

                // Card_Available is read by int.Parse on the node's text form.
                _card_available = int.Parse(leveldataCountobject.GetField("Card_Available").ToString());

                MyPrefs.SetInt("CardAvailable", _card_available);
            }
        }

        public void GameRewardOperation(string json, int themeNumber)
        {

            // Theme numbers above the level count use fixed defaults of 50 tickets and 2000 coins.
            if (themeNumber > LoadFile.instance.levels.Count)
            {
                _BingoTickets = 50;
                _coins = 2000;


                return;
            }

            if (!string.IsNullOrEmpty(json) && themeNumber > 0)
            {
                JSONObject dataobject = new JSONObject(json, false);
                JSONObject leveldataobject = dataobject["Game_Reward"][0];
                // Keys are "Theme" plus the number; for example, theme 3 reads
                // Game_Reward[0]["Theme3"]. Empty JSON, or a number of zero or less, leaves the
                // earlier values in place.
                JSONObject leveldataCountobject = leveldataobject.GetField("Theme" + themeNumber.ToString());
                _BingoTickets = int.Parse(leveldataCountobject.GetField("Bingo_Tickets").ToString());
                _coins = int.Parse(leveldataCountobject.GetField("Coins").ToString());
            }

        }


        #endregion
        /// <summary>
        /// Joins the values with four-space gaps into one log line.
        /// </summary>
        void PrintList(string notification, List<int> _list)
        {
            string _values = string.Empty;
            foreach (int _value in _list)
                _values += "    " + _value;
            MyDebug.Log(notification + "    " + _values);
        }
    }
}
