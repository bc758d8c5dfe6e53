/*
 * Enums shared across the bingo game for themes, mouse and UI modes, power-ups, in-app offer
 * kinds, mystery rewards, card columns, win patterns and level and input modes, plus two small
 * interfaces, one for cell press and release and one for building card number sets from an index.
 */
using TordeRex;
using System.Collections.Generic;

namespace FenlaDex
{
    /// <summary>
    /// Values are explicit and contiguous: landmarks 0–14, special modes 15–24 and tournaments
    /// 25–27. NORMALROOM puts none at 0, so Statue_of_Liberty_USA is 0 here but 1 there, and an
    /// integer cast between the two enums is off by one even though the names match.
    /// </summary>
    public enum BingoThemes
    {
        Statue_of_Liberty_USA = 0,
        Great_Wall_of_China = 1,
        Mt_Rushmore = 2,
        Las_Vegas = 3,
        Hawai_Islands = 4,
        Machu_Picchu = 5,
        Hollywood = 6,
        Christ_Statue_Rio = 7,
        Golden_Gate_Bridge_USA = 8,
        The_Colosseum_Rome = 9,
        Pyramids_of_Giza = 10,
        Stonehenge_England = 11,
        Eiffel_Tower_Paris = 12,
        Opera_House_Sydney = 13,
        Leaning_Tower_of_PisaItaly = 14,

        /// <summary>
        /// These share names with SPECIALROOM but not numbers; for example, BetBingo is 19 here and
        /// -3 there.
        /// </summary>
        Speed_Bingo = 15,
        QuickShot_Bingo = 16,
        Reverse_Bingo = 17,
        Pure_Bingo = 18,
        BetBingo = 19,
        Multiple_Bingo = 20,
        TreasureHunt_Bingo = 21,
        Crazy_Bingo = 22,
        Solid_Bingo = 23,
        BlackOut_Bingo = 24,
        Daily_Free = 25,
        Weekly = 26,
        Monthly = 27,
        /// <summary>
        /// NONE comes last, so default(BingoThemes) is Statue_of_Liberty_USA, not NONE.
        /// </summary>
        NONE = 28
    }

    public enum MouseEvent
    {
        MOUSE_DOWN,
        MOUSE_UP,
        NONE
    }

    public enum THEMEPLAYUIMODE
    {
        DISPLAYCHART,
        POWERPLAYUI,
        CHATUI,
        TIMERUI
    }

    /// <summary>
    /// The first five values match PowerUpType by number, but INITIALMYSTERYCHEST and KEY have no
    /// counterpart there, so DOUBLEPAYOUT is 7 here while double_payout is 5.
    /// </summary>
    public enum POWERPLAYTYPES
    {
        NONE,
        FREECELL,
        INSTANTBINGO,
        MYSTERYCHEST,
        REVEALDAUB,
        INITIALMYSTERYCHEST,
        KEY,
        DOUBLEPAYOUT,
        FREECOINS
    }

    public enum InappType
    {
        normal = 0,
        special = 1
                
    }
    public enum MYSTERYREWARD
    {
        TICKET,
        JIGSAWPIECE,
        POWERUP,
        COIN,
        NONE
    }
    public enum COLUMNMODE
    {
        ONE,
        TWO,
        THREE,
        FOUR,
        FIVE,
        NONE
    }
    public enum PATTERNS
    {
        HORIZONTAL,
        VERTICAL,
        DIAGONAL,
        CORNER,
        NONE
    }
    public enum LEVELMODE
    {
        AUTOMATIC,
        MANUAL
    }
    public enum INPUTMODE
    {
        AUTOMATIC,
        MANUAL
    }
    public interface CellInterface
    {
        bool CellPressed();

        bool CellReleased();
    };
    public interface BingoInterface
    {
        /// <summary>
        /// Bingo the specified index.
        /// </summary>
        /// <param name="index">Index.</param>
        List<List<int>> BingoGenerate(int index);

        /// <summary>
        /// Gets the random.
        /// </summary>
        /// <returns>The random.</returns>
        /// <param name="index">Index.</param>
        List<List<int>> getRandomizeSet(int index);
    };
}
