/*
 * Holds the rule summaries shown for each room type as static string lists. Each summary starts
 * with a room code, followed by display lines for the description, any result timing, card size,
 * card limit and power-ups. FillList must run before the three public lists are read, because they
 * start empty and are only filled there.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThemeRules {
    /// <summary>
    /// Each outer list holds references to the shared summary lists below, so changing an entry
    /// through one list also changes that summary wherever it appears.
    /// </summary>
    public static List<List<string>> specialList = new List<List<string>> ();
    public static List<List<string>> normalList = new List<List<string>> ();
    public static List<List<string>> tournamentList = new List<List<string>> ();

    /// <summary>
    /// This one summary covers every normal room, and its code is "All" rather than a landmark
    /// name.
    /// </summary>
    static List<string> commonList = new List<string> (new string[] {
         "All", "13 different patterns. Fill any one pattern to win.",
         "Card size: 5*5", "Max Card: 4", "Power Ups: All active"
    });

    /// <summary>
    /// Tournament summaries have six entries, one more than the others, because they add a "Result"
    /// line.
    /// </summary>
    static List<string> dailyList = new List<string>(new string[]{
        "Daily_Free",  "Play 3 rounds daily for free",
        "Result:  After 3rd round","Card size: 5*5",
        "Max Card: 4","Power Ups: All active"
    });

    static List<string> weeklyList = new List<string>(new string[]{
        "Weekly",  "Play 3 rounds daily", "Result: After 7 days",
        "Card size: 5*5", "Max Card: 4", "Power Ups: All active"
    });
    
    static List<string> monthlyList = new List<string>(new string[]{
        "Monthly", "Play 5 rounds daily", "Result: After 30 days",
        "Card size: 5*5", "Max Card: 4", "Power Ups: All active"
    });

    /// <summary>
    /// The first entry of each special summary matches a SPECIALROOM member name such as
    /// Speed_Bingo, so FormatRoom can turn it into a display name.
    /// </summary>
    static List<string> speedList = new List<string> (new string[] {
        "Speed_Bingo","Standard Bingo with short sessions", 
        "Card size: 3*3", "Max Card: 4", "Power Ups: All active"
    });

    static List<string> pureList = new List<string> (new string[] {
        "Pure_Bingo","Bingo without the powerups",
        "Card size: 5*5", "Max Card: 4", "Power Ups: Not active"
    });

    static List<string> reverseList = new List<string> (new string[] {
        "Reverse_Bingo","Fill cards within 3min to win",
        "Card size: 5*5 ", "Max Card: 4", "Power Ups: All active except Instant bingo"
    });

    static List<string> quickShotList = new List<string> (new string[] {
        "QuickShot_Bingo","Bingo Balls drawn in a group of 5",
        "Card size: 5*5 ", "Max Card: 4", "Power Ups: All active except R & D"
    });

    static List<string> multipleList = new List<string> (new string[] {
        "Multiple_Bingo","Call multiple bingo on the same card.",
        "Card size: 5*5 ", "Max Card: 4", "Power Ups: All active except Instant bingo"
    });

    static List<string> crazyList = new List<string> (new string[] {
        "Crazy_Bingo","Different pattern from the usual 13.",
        "Card size: 5*5", "Max Card: 4", "Power Ups: All active"
    });

    static List<string> solidList = new List<string> (new string[] {
        "Solid_Bingo","Only one pattern to fill for bingo",
        "Card size: 5*5", "Max Card: 4", "Power Ups: All active"
    });

    static List<string> blackOutList = new List<string> (new string[] {
        "BlackOut_Bingo", "Fill the whole card to get bingo",
        "Card size: 5*5", "Max Card: 4", "Power Ups: All active"
    });

    /// <summary>
    /// Rebuilds the three public lists. Clearing them first means repeated calls leave one copy of
    /// each summary instead of adding duplicates.
    /// </summary>
    public static void FillList () {
        normalList.Clear ();
        normalList.Add (commonList);
        
        specialList.Clear ();
        // This order sets each summary's index in specialList, from Pure Bingo at 0 to BlackOut
        // Bingo at 7. BetBingo and TreasureHunt_Bingo have no summary here.
        specialList.Add (pureList);
        specialList.Add (speedList);
        specialList.Add (quickShotList);
        specialList.Add (reverseList);
        specialList.Add (multipleList);
        specialList.Add (crazyList);
        specialList.Add (solidList);
        specialList.Add (blackOutList);

        tournamentList.Clear ();
        tournamentList.Add (dailyList);
        tournamentList.Add (weeklyList);
        tournamentList.Add (monthlyList);
    }
}
