/*
 * Game room categories with one room enum per category, three callback interfaces through which
 * data events, JSON responses and server events reach listeners, power-up and achievement lists,
 * and a serializable in-app offer record. Each room enum keeps none at 0, explicitly in
 * SPECIALROOM, so an unset field of any of them reads as none.
 */
using TordeRex;

namespace TordeRex 
{
    /// <summary>
    /// NORMAL_ROOM, SPECIAL_ROOM, TOURNAMENT_ROOM and EXTRA_ROOM match the four room enums below by
    /// name.
    /// </summary>
    public enum GAMEROOM
    {
        NONE,
        NORMAL_ROOM, 
        SPECIAL_ROOM,
        TOURNAMENT_ROOM,
        EXTRA_ROOM
    };

    public enum NORMALROOM
    {
        none,
        Statue_of_Liberty_USA,
        Great_Wall_of_China,
        Mt_Rushmore,
        Las_Vegas,
        Hawai_Islands,
        Machu_Picchu,
        Hollywood,
        Christ_Statue_Rio,
        Golden_Gate_Bridge_USA,
        The_Colosseum_Rome,
        Pyramids_of_Giza,
        Stonehenge_England,
        Eiffel_Tower_Paris,
        Opera_House_Sydney,
        Leaning_Tower_of_PisaItaly
    };

    /// <summary>
    /// Values are explicit and signed: BetBingo, Reverse_Bingo and TreasureHunt_Bingo run from -3
    /// to -1 and the rest from 1 to 7, so a test such as value &gt; 0 misses three modes.
    /// </summary>
    public enum SPECIALROOM
    {
        BetBingo = -3,
        Reverse_Bingo = -2,
        TreasureHunt_Bingo = -1,
        none = 0,
        Pure_Bingo = 1,
        Speed_Bingo = 2,
        QuickShot_Bingo = 3,
        Multiple_Bingo = 4,
        Crazy_Bingo = 5,
        Solid_Bingo = 6,
        BlackOut_Bingo = 7
    };

    public enum TOURNAMENTROOM
    {
        none,
        Daily_Free,
        Weekly,
        Monthly
    };

    /// <summary>
    /// Wheel_Of_Fortune, Scratch_Card and Slots have no entry in BingoThemes.
    /// </summary>
    public enum EXTRAROOMS
    {
        none,
        Wheel_Of_Fortune,
        Scratch_Card,
        Slots
    };

    public interface DataListener 
    {
        void receiveData(DataEvent message);
    };

    public interface DataCallBack 
    {
        void responseData(SimpleJson.JsonObject message);
    };

    public interface BingoEventHandler 
    {
        void ServerEventHandlerNotify( System.EventArgs e );
    };


    public enum PowerUpType
    {
        None,
        free_cell,
        instant_bingo,
        mystry_chests,
        reveal_and_daub,
        double_payout,
        free_coins
    }

    /// <summary>
    /// [System.Serializable] lets Unity serialize the public fields. Because this is a struct it is
    /// copied on assignment, so changing a copy leaves the stored entry as it was.
    /// </summary>
    [System.Serializable]
    public struct NormalInAppData
    {
        public int id;
        public int old_value;
        public int new_value;
        public float old_pricing;
        public float new_pricing;
        public bool offer;
        public string currency;
        public string country;
        public string iap_id;
        public string deal_value;
        public int    more  ;
    };
    /// <summary>
    /// Implicit values run from Regular at 0 to A_Good_Person at 29, and inserting a name mid-list
    /// renumbers every later one.
    /// </summary>
    public enum AchievementType
    {
        Regular,
        Regular_II,
        Regular_III,
        Powered_Up,
        Powered_Up_II,
        Powered_Up_III,
        Level_Up,
        More_Rooms,
        Like_A_Pro,
        Pro_Dauber,
        Spender,
        Collector,
        Collector_II,
        Lucky_Chap,
        Quicky,
        Believer,
        So_lucky,
        Mystery_Chest_Lover,
        Free_Stuff,
        Keys_Fest,
        Astrologer,
        Vertical_Winner,
        Horizontal_Winner,
        Diagonal_Winner,
        Recepient,
        Coin_Collector,
        Player,
        Participant,
        Socially_Active,
        A_Good_Person
    };
};
