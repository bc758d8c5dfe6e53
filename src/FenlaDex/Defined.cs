/*
 * Holds the game's shared global state as public static fields, along with static helpers that
 * translate between room enums, themes and names. The room helpers come in two kinds. The
 * getThemebyRoom overloads record the chosen room and also write pacing and UI flags into
 * NumberDisplay, GameLogic and this class. The getThemeByRoomName overloads, getRoomNameByTheme
 * and getTournamentRoomMode only look values up. Other helpers map a called number to its card
 * column, remove values from int lists, and compute card counts and XP from JSON text. Every
 * caller shares the same copy of each field, and no locking guards reads or writes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TordeRex;

namespace FenlaDex
{
    /// <summary>
    /// Has only static members, so other code reads and writes them directly, without an instance.
    /// An assignment made anywhere is seen at once by every other reader.
    /// </summary>
    public class Defined
    {
        //-------PUBLIC VARIABLES--------
        public static bool ISLEVELUP                         = false;
        /// <summary>
        /// These flags start false and nothing in this class changes them, so their meaning comes
        /// entirely from the code that sets and reads them.
        /// </summary>
        public static bool ISEVENT                           = false;
        public static bool IS_POMELO_SERVER_ERROR            = false;
        public static bool IS_POMELO_CONNECTION_CLOSED       = false;

        /// <summary>
        /// The three friend lists start null, so readers must allow for null until something
        /// assigns them.
        /// </summary>
        public static TordeRex.FriendList ProfileFriendList      = null;
        public static TordeRex.FriendList RequestGiftList        = null;
        public static TordeRex.FriendList ReceivedGiftList       = null;
        public static bool isShowSideFriend                  = false;
        public static TordeRex.JigSawReward _jigsawreward;
        public static int SERVER_ROOM_ID                     = 0;
        public static int FewBingoLimit                      = 2;
        public static int TOKENS_COUNT                       = 0;
        public static bool SENDING                           = false;
        public static bool IsPlayerJoinGameBeforeFiveBall    = false;
        public static bool isStopGameTimer                   = false;
        public static int NewUpdatedBallCount                = 0;
        public static bool GAMEDATAINITIALLYCALL             = false;
        public static bool STATSDATAINITIALLYCALL            = false;
        public static bool IsJoiningFriendsRoom              = false;
        public static bool IsNewRoomUnlocked                 = false;
        public static bool IsPlayerInRoom                    = false;
		public static bool IsTournamentRewardCollected		 = false;
        public static bool IsTournamentLeaderboardGenerated  = false;
        public static string lastRoomUnlocked                = null;
        public static string activeRoomAtCarousel            = null;
        /// <summary>
        /// Has no initializer, so it is null until assigned, unlike onlinedata and onlineRankdata
        /// further down, which start as empty lists.
        /// </summary>
        public static List<GameObject> powerupplacedlists;

        public static TordeRex.BingoServerProfile bingoServerProfile;
        public static string ClientBugReport_Message         = string.Empty;
        public static TordeRex.BingoProfileGameData bingoprofilegamedata;
        public static TordeRex.BingoProfileGameData friendprofile;
        public static bool SetPlayerPrefsData                = false;
        /// <summary>
        /// Starts true, unlike most flags here, which start false.
        /// </summary>
        public static bool IsDynamicInAppNull                = true;
        public static DynamicInAppParser normaldynamicInappParser;
        public static DynamicInAppParser specialdynamicInappParser;
        public static TournamentRewardParser tournamentRewardParser;
        /// <summary>
        /// Both lists are created empty when the type initializes, so callers can enumerate or Add
        /// to them without a null check.
        /// </summary>
        public static List<OnlineData> onlinedata            = new List<OnlineData>();
        public static List<OnlineRankData> onlineRankdata    = new List<OnlineRankData>();
        public static InGameLeaderBoard inGameLeaderBoard    = null;
        /// <summary>
        /// Holds a JSON-array-formatted string of nine integers rather than a list, so consumers
        /// must parse it before use.
        /// </summary>
        public static string puzzlepatterns                  = "[1,2,3,4,5,6,7,8,9]";
        public static int NextTournamentRoundTime            = 0;
        public static int server_timer                       = 0;
        public static int server_BallIndex                   = 0;
        public static string UserUniqueID                    = null;
        public static int UserTotalInAppMade;
        public static float version                          = 1.3f;
        public static RoomJsonData _room_data ;
        public static GuestRequestAfterLogin _guestLogin;
        public static FacebookRequestAfterLogin _facebookLogin;
        public static TicketRoomData currentRoomData;
        public static TournamentRoomData tournamentRoomData;        
        public static LeaderBoard tournamentleaderboard;
        public static int TournamentTimeLeft                 = 0;
        public static int DailyBonusTimeLeft                 = 0;
        
        public static bool IsDailyBonusCollected             = false;
        public static bool isSingleTicketActivate            = false;
        public static bool isLoadAchievement                 = false;
        public static bool isDoubleTicketActivate            = false;
        public static bool isTripleTicketActivate            = false;
        public static bool isQuadrupleTicketActivate         = false;
        public static int CURRENT_CARDS_COUNT                = 0;
        public static bool IsConnectionLost                  = false;
        /// <summary>
        /// Defaults to 4. The special-room overload of getThemebyRoom lowers it to 1 for
        /// Reverse_Bingo, and no method in this class raises it again. A room entered later still
        /// sees 1 unless other code resets it.
        /// </summary>
        public static int MAX_BINGO_CARDS                    = 4;
        public static bool isPunchHit                        = false;
        public static bool IsRetryPurchaseSuccessfull        = false;
        public static bool IsOnlinePlayerDataReceived        = false;
        public static bool IsFBOnlinePlayerDataReceived      = false;
        public static bool isFacebookRequestDownLoad         = false;
        public static bool isFacebookReceivedDownLoad        = false;
        public static bool isFacebookRequest                 = false;
        public static bool isFeacebookReceived               = false;
        public static bool isFacebookAskFriends              = false;
        public static bool isFacebookAskDownLoadFriends      = false;
        public static bool CanRejoinTournament               = false;
        public static bool CanCallRejoinTournament           = false;
        public static bool IsjoiningTournament               = false;
        public static bool IsTournamentOpenByButtonClick     = false;
        public static bool IsPowerPlayActive                 = false;
        public static bool InitAfterLogout                   = false;
        public static bool IsLoadingScreenActive             = false;
		public static bool CanPausedAfterTicketPurchase      = false;
        public static bool TournamentRankRecieved            = false;
        public static bool IsSpecialDealActive               = false;
        public static int SpecialDealTimeRemaining           = 0;
        public static string PlayerNameDisplayAtTournamentLeaderboard = null;
        public static bool IsNormalDynamicInAppCalled        = false;
        public static bool IsSpecialDynamicInAppCalled       = false;
        public static bool IsNetworkNotAvailable             = false;
        public static bool GiveFBRewardCoins                 = false;
        public static bool IsGiftSentSuccessfull             = false;

        public static MiniGameBtnLabels Action;
        /// <summary>
        /// Both start true. The special-room overload of getThemebyRoom clears isBingoButton for
        /// Reverse, TreasureHunt and BlackOut rooms, and clears isChatLeaderboard for Reverse only.
        /// No method here sets either flag back to true.
        /// </summary>
        public static bool isBingoButton                     = true;
        public static bool isChatLeaderboard                 = true;
        public static GAMEROOM _gameroom                     = GAMEROOM.NORMAL_ROOM ;
        public static PomeloUtility _current_connection      = null;
        public static GameObject _messenger_object           = null;
        public static List<int> game_play_tokens             = null;
        public static int NumberOfPlayers                    = 0;
        public static int XpLowerBound                       = 0;
        public static int XpUpperBound                       = 0;
        public static int GameActivePlayers                  = 0; 
        public static int GameAllPlayers                     = 0;
        public static int BingosLeft                         = 0;
        public static int GameStartsAfter                    = 0;
        public static int GameEndsIn                         = 0;
        public static string ChatUserName                    = null;
        public static string ChatMessage                     = null;
        public static int TotalCards                         = 0;
        public static bool IsUpdateUserProfile               = false;
        public static bool IsNewRoomJoined                   = false;
        public static bool IsTournamentTabOpened             = false;
        public static bool IsClearLeaderboard                = false;
        public static bool IsResetWaitMessageAtGameOver      = false;
        public static bool CheckTournamentReward             = false;        
        public static bool IsGameStartedCalled               = false;
        public static bool IsSpectateGameStartedCalled        = false;
        public static bool IsGameProgressCalled              = false;
        public static bool IsPlayerUpdateCalled              = false;
        public static bool IsChatUpdateCalled                = false;
        public static bool IsCurrentGameOver                 = false;
        public static bool IsGameOverAtSpectate              = false;
        public static bool IsCurrentGameActive               = false;
        public static bool IsBingoTicketPurchased            = false;
        public static bool IsBingoBallElapsed                = false;
        public static bool IsPlayerNotJoinedGame             = false;
        public static bool IsPlayerLeavedRoom                = false;
        /// <summary>
        /// Each of these three is overwritten by its matching getThemebyRoom overload on every
        /// call, even when the value maps to NONE. They are independent of each other, so setting
        /// one leaves the other two holding whatever they held before.
        /// </summary>
        public static SPECIALROOM CurrentSpecialRoom         = SPECIALROOM.none;
        public static NORMALROOM CurrentNormalRoom           = NORMALROOM.none;
        public static TOURNAMENTROOM TournamentRoom          = TOURNAMENTROOM.none;
        public static int RevealNumberOfTokens               = 2;
        public static int CardAvailable                      = 0;
        public static bool isNumberCalled                    = false;
        public static int profile_user_powerups_count        = 5;
        public static int buyPowerUpCost                     = 300;
        public static int buyMoreKeysCost                    = 500;
        public static int FacebookLoginReward                = 1500;
       
        public static string roomname                        = null;
        public static string CurrentGameStatus               = null;
        public static bool is_current_card_punch             = false;
        public static bool IsPlayerSit                       = false;
        public static bool PLAYERISPLAYING                   = false;
        public static bool IsFBFriendTabOpen                 = false;
        public static bool IsMultipleBroadcast               = false;
        public static bool IsServerUnderMaintenece           = false;
        public static bool IsMultipleLoginOccured            = false;
        public static bool IsServerKickPlayer                = false;
        public static bool IsCheckServerResponse             = false;
        public static bool IsTournamentFeeCheckResponse      = false;
        public static int DailyTournamentTimeLeft            = 0;
        public static int WeeklyTournamentTimeLeft           = 0;
        public static int MonthyTournamentTimeLeft           = 0;
        public static string CountryCode                     = string.Empty;    
		public static string CurrencyCode                    = string.Empty;	
        /// <summary>
        /// Null until assigned, like game_play_tokens above, so readers must check for null before
        /// enumerating.
        /// </summary>
        public static List<int> GLOBALDECK = null;
        /// <summary>
        /// Holds eleven ascending values starting at 2. It is one shared mutable list, so adding,
        /// removing or reordering entries changes it for every reader.
        /// </summary>
        public static List<int> bet_list                     = new List<int>()
                                                                            {
                                                                                    2,4,6,8,10,15,20,25,30,35,40
                                                                            };

        public static int SINGLE_TICKET_BET_FACTOR           = 2;
        public static int DOUBLE_TICKET_BET_FACTOR           = 6;
        public static int TRIPLE_TICKET_BET_FACTOR           = 30;
        public static int QUADRUPLE_TICKET_BET_FACTOR        = 200;
        public static string PLAYER_ID                       = null;
        public static string WINNER_ID                       = null;
        public static int PLAYER_POSITION                    = 0;
        public static PARSERTYPE parserType                  = PARSERTYPE.NONE;
        public static bool ERRORSEND                         = false;
        public static int GLOBAL_POWER_PLAY_COUNT            = 0;
        public static BingoComputation _defined_bingo_computation = null;

        public static float NETWORK_TIMEOUT                  = 5f;

        /// <summary>
        /// Has one entry per cell of a 5x5 card, numbered row by row from 0 at the top left to 24
        /// at the bottom right. Each entry lists the cells directly left, right, above and below,
        /// with no diagonals, so corners have 2 neighbours, edge cells 3 and inner cells 4. For
        /// example, cell 7 (row 1, column 2) lists 2 above, 6 left, 8 right and 12 below. The order
        /// inside the lists varies (cell 8 lists 13 before 9), so treat each list as a set. Valid
        /// outer indexes are 0 to 24.
        /// </summary>
        public static List<List<int>> HARD_NEIGHBOUR_CELL_INDEXES = new List<List<int>>(){

                                                                                              new List<int>(){1,5},                       //0
                                                                                            new List<int>(){0,6,2},  //1
                                                                                            new List<int>(){1,7,3},  //2
                                                                                            new List<int>(){2,8,4},  //3
                                                                                            new List<int>(){3,9},                       //4
                                                                                            
                                                                                            new List<int>(){0,6,10},  //5
                                                                                            new List<int>(){1,5,7,11},        //6
                                                                                            new List<int>(){2,6,8,12},        //7
                                                                                            new List<int>(){3,7,13,9},        //8
                                                                                            new List<int>(){4,8,14},  //9
                                                                                            
                                                                                            new List<int>(){5,11,15},  //10
                                                                                            new List<int>(){6,10,16,12},//11
                                                                                            new List<int>(){7,11,17,13},//12
                                                                                            new List<int>(){8,12,14,18},  //13
                                                                                            new List<int>(){9,13,19},  //14

                                                                                            new List<int>(){10,16,20},  //15
                                                                                            new List<int>(){11,15,21,17},//16
                                                                                            new List<int>(){12,16,22,18},//17
                                                                                            new List<int>(){13,17,23,19},//18
                                                                                            new List<int>(){14,18,24},  //19
                                                                                              new List<int>(){15,21},  //20
                                                                                            new List<int>(){16,20,22},    //21
                                                                                            new List<int>(){17,21,23},    //22
                                                                                            new List<int>(){18,22,24},    //23
                                                                                            new List<int>(){19,23},  //24
                                                                                            
                                                                                        };

        /// <summary>
        /// getThemeXP overwrites this on each call with the level reported by the point parser.
        /// </summary>
        public static int currentThemeNumber                = 0;
        public static string tag                            = "BingoUI";
        public static string BINGOPOINTJSONSTRING           = null;
        public static string SCRATCHCARDJSONSTRING          = null;
       
      


        public static int CurrentTournamentRoundNumber      = 0;
        //--------PUBLIC METHODS-------		
        public static  bool isNullString(string x)
        {
            // Returns true for null or "" only, so a whitespace-only string such as " " counts as
            // not null.
            return (string.IsNullOrEmpty(x)) ? true : false;    
        }

        /// <summary>
        /// Returns a plain int, not a nullable one. Null, empty, non-numeric or out-of-range text
        /// all yield 0, so a failed parse looks the same as a literal "0". For example, "42"
        /// returns 42 and "4x" returns 0.
        /// </summary>
        public static int ToNullableInt32(string s)
        {
            int i;
            if (Int32.TryParse(s, out i)) return i;
            return 0;
        }
        /// <summary>
        /// Switches shared state to a normal room before looking up the theme. It sets the number
        /// display wait to 0.3, GameLogic.gap_time to 7.5 and CurrentNormalRoom, then returns the
        /// BingoThemes member with the same name. NumberDisplay.instance must be non-null, or the
        /// first line throws NullReferenceException. When the mapping changes, keep it in step with
        /// getThemeByRoomName(NORMALROOM), which returns the same results without these writes.
        /// </summary>
        public static BingoThemes getThemebyRoom(NORMALROOM _rooms)
        {
            NumberDisplay.instance._waitTime = 0.3f;
            GameLogic.gap_time = 7.5f;
            CurrentNormalRoom = _rooms;
            switch (_rooms)
            {
                case NORMALROOM.Statue_of_Liberty_USA:

                    return BingoThemes.Statue_of_Liberty_USA;

                case NORMALROOM.Great_Wall_of_China:

                    return BingoThemes.Great_Wall_of_China;                  

                case NORMALROOM.Mt_Rushmore:

                    return BingoThemes.Mt_Rushmore;

                case NORMALROOM.Las_Vegas:

                    return BingoThemes.Las_Vegas;                 

                case NORMALROOM.Hawai_Islands:

                    return BingoThemes.Hawai_Islands;                   

                case NORMALROOM.Machu_Picchu:

                    return BingoThemes.Machu_Picchu;                    

                case NORMALROOM.Hollywood:

                    return BingoThemes.Hollywood;                   

                case NORMALROOM.Christ_Statue_Rio:

                    return BingoThemes.Christ_Statue_Rio;                  

                case NORMALROOM.Golden_Gate_Bridge_USA:

                    return BingoThemes.Golden_Gate_Bridge_USA;                  

                case NORMALROOM.The_Colosseum_Rome:

                    return BingoThemes.The_Colosseum_Rome;                  

                case NORMALROOM.Pyramids_of_Giza:

                    return BingoThemes.Pyramids_of_Giza;                   

                case NORMALROOM.Stonehenge_England:

                    return BingoThemes.Stonehenge_England;                    

                case NORMALROOM.Eiffel_Tower_Paris:

                    return BingoThemes.Eiffel_Tower_Paris;                 

                case NORMALROOM.Opera_House_Sydney:

                    return BingoThemes.Opera_House_Sydney;                   

                case NORMALROOM.Leaning_Tower_of_PisaItaly:

                    return BingoThemes.Leaning_Tower_of_PisaItaly;                   


                // By the time NONE is returned, the timing values and CurrentNormalRoom have
                // already been written, so a NONE result does not mean nothing changed.
                default:

                    return BingoThemes.NONE;


            }



        }

        /// <summary>
        /// Applies the special-room defaults before the switch: a 0.3 display wait, a gap_time of
        /// 1.5 (shorter than the 7.5 used for normal rooms) and CurrentSpecialRoom. Some cases then
        /// override these defaults. CurrentNormalRoom is left as it was. NumberDisplay.instance
        /// must exist, or the first line throws.
        /// </summary>
        public static BingoThemes getThemebyRoom(SPECIALROOM _rooms)
        {
            NumberDisplay.instance._waitTime = 0.3f;
            GameLogic.gap_time = 1.5f;
            CurrentSpecialRoom = _rooms;
            switch (_rooms)
            {
                case SPECIALROOM.Speed_Bingo:

                    return BingoThemes.Speed_Bingo;

                case SPECIALROOM.QuickShot_Bingo:
                    // Replaces the 1.5 set above with 12, the longest gap of any room here. This
                    // works only because the shared default is assigned before the switch, so this
                    // later write wins.
                    GameLogic.gap_time = 12f;
                    return BingoThemes.QuickShot_Bingo;

                case SPECIALROOM.Reverse_Bingo:
                    // Reverse_Bingo limits play to one card and turns off both the bingo button
                    // and the chat leaderboard. These values stay in the static fields after the
                    // call.
                    MAX_BINGO_CARDS = 1;
                    isBingoButton = false;
                    isChatLeaderboard = false;
                    return BingoThemes.Reverse_Bingo;

                case SPECIALROOM.Pure_Bingo:

                    return BingoThemes.Pure_Bingo;


                case SPECIALROOM.BetBingo:

                    return BingoThemes.BetBingo;

                case SPECIALROOM.Multiple_Bingo:

                    return BingoThemes.Multiple_Bingo;

                case SPECIALROOM.TreasureHunt_Bingo:
                    // Only hides the bingo button. MAX_BINGO_CARDS and isChatLeaderboard keep
                    // whatever values they already had, including any left behind by an earlier
                    // Reverse_Bingo call.
                    isBingoButton = false;
                    return BingoThemes.TreasureHunt_Bingo;

                case SPECIALROOM.Crazy_Bingo:

                    return BingoThemes.Crazy_Bingo;

                case SPECIALROOM.Solid_Bingo:

                    return BingoThemes.Solid_Bingo;

                case SPECIALROOM.BlackOut_Bingo:
                    // BlackOut_Bingo, like TreasureHunt_Bingo, clears only isBingoButton, and the
                    // 1.5 gap set above applies.
                    isBingoButton = false;
                    return BingoThemes.BlackOut_Bingo;

                default:

                    return BingoThemes.NONE;


            }



        }

        /// <summary>
        /// Records TournamentRoom only. It does not touch the display wait or gap_time, so those
        /// keep the values last set by a normal or special room.
        /// </summary>
        public static BingoThemes getThemebyRoom(TOURNAMENTROOM _rooms)
        {
            TournamentRoom = _rooms;
            switch (_rooms)
            {
                case TOURNAMENTROOM.Daily_Free:

                    return BingoThemes.Daily_Free;
                   
                case TOURNAMENTROOM.Weekly:

                    return BingoThemes.Weekly;
                  
                case TOURNAMENTROOM.Monthly:

                    return BingoThemes.Monthly;
                   

                default:
                    return BingoThemes.NONE;


            }



        }

        /// <summary>
        /// Inverts getThemeByRoomName(TOURNAMENTROOM). Only the three tournament themes map to a
        /// room, and any other theme, including every normal or special one, returns none. It logs
        /// its input on every call.
        /// </summary>
        public static TOURNAMENTROOM getTournamentRoomMode(BingoThemes _mode)
        {
            MyDebug.Log("TOURNAMENT TOURNament " + _mode);
            switch (_mode)
            {
                case BingoThemes.Daily_Free:

                    return TOURNAMENTROOM.Daily_Free;

                case BingoThemes.Weekly:

                    return TOURNAMENTROOM.Weekly;

                case BingoThemes.Monthly:

                    return TOURNAMENTROOM.Monthly;

                default:
                    return TOURNAMENTROOM.none;


            }
        }

        /// <summary>
        /// Uses the same mapping as getThemebyRoom(NORMALROOM) but changes no state, so use it for
        /// lookups that must not alter the current room or game pacing. When a room is added, both
        /// switches need the same new case.
        /// </summary>
        public static BingoThemes getThemeByRoomName(NORMALROOM _rooms)
        {
            switch (_rooms)
            {
                case NORMALROOM.Statue_of_Liberty_USA:

                    return BingoThemes.Statue_of_Liberty_USA;

                case NORMALROOM.Great_Wall_of_China:

                    return BingoThemes.Great_Wall_of_China;

                case NORMALROOM.Mt_Rushmore:

                    return BingoThemes.Mt_Rushmore;

                case NORMALROOM.Las_Vegas:

                    return BingoThemes.Las_Vegas;

                case NORMALROOM.Hawai_Islands:

                    return BingoThemes.Hawai_Islands;

                case NORMALROOM.Machu_Picchu:

                    return BingoThemes.Machu_Picchu;
                case NORMALROOM.Hollywood:

                    return BingoThemes.Hollywood;
                case NORMALROOM.Christ_Statue_Rio:

                    return BingoThemes.Christ_Statue_Rio;

                case NORMALROOM.Golden_Gate_Bridge_USA:

                    return BingoThemes.Golden_Gate_Bridge_USA;

                case NORMALROOM.The_Colosseum_Rome:

                    return BingoThemes.The_Colosseum_Rome;

                case NORMALROOM.Pyramids_of_Giza:

                    return BingoThemes.Pyramids_of_Giza;

                case NORMALROOM.Stonehenge_England:

                    return BingoThemes.Stonehenge_England;

                case NORMALROOM.Eiffel_Tower_Paris:

                    return BingoThemes.Eiffel_Tower_Paris;

                case NORMALROOM.Opera_House_Sydney:

                    return BingoThemes.Opera_House_Sydney;

                case NORMALROOM.Leaning_Tower_of_PisaItaly:

                    return BingoThemes.Leaning_Tower_of_PisaItaly;

                default:

                    return BingoThemes.NONE;


            }



        }


        /// <summary>
        /// Uses the same mapping as getThemebyRoom(SPECIALROOM) without its side effects. None of
        /// the card limit, button, leaderboard or gap_time overrides for QuickShot, Reverse,
        /// TreasureHunt or BlackOut are applied here.
        /// </summary>
        public static BingoThemes getThemeByRoomName(SPECIALROOM _rooms)
        {
            switch (_rooms)
            {
                case SPECIALROOM.Speed_Bingo:

                    return BingoThemes.Speed_Bingo;

                case SPECIALROOM.QuickShot_Bingo:

                    return BingoThemes.QuickShot_Bingo;

                case SPECIALROOM.Reverse_Bingo:

                    return BingoThemes.Reverse_Bingo;

                case SPECIALROOM.Pure_Bingo:

                    return BingoThemes.Pure_Bingo;


                case SPECIALROOM.BetBingo:

                    return BingoThemes.BetBingo;

                case SPECIALROOM.Multiple_Bingo:

                    return BingoThemes.Multiple_Bingo;

                case SPECIALROOM.TreasureHunt_Bingo:

                    return BingoThemes.TreasureHunt_Bingo;

                case SPECIALROOM.Crazy_Bingo:

                    return BingoThemes.Crazy_Bingo;

                case SPECIALROOM.Solid_Bingo:

                    return BingoThemes.Solid_Bingo;

                case SPECIALROOM.BlackOut_Bingo:

                    return BingoThemes.BlackOut_Bingo;

                default:

                    return BingoThemes.NONE; ;


            }



        }

        /// <summary>
        /// Checks whether roomname appears as a substring of any NORMALROOM member name, using the
        /// case-sensitive, ordinal match of string.Contains. For example, "Vegas" matches
        /// Las_Vegas, but "vegas" matches nothing. An empty roomname matches the first name tried
        /// and returns true. A null roomname makes Contains throw ArgumentNullException.
        /// </summary>
        public static bool isNormalRoomExist(string roomname)
        {           
            foreach (NORMALROOM val in Enum.GetValues(typeof(NORMALROOM)))
            {
                string name = val.ToString();
                if (name.Contains(roomname))
                {
                    return true;
                }
            }  
            return false;
        }
        
        /// <summary>
        /// Each returned string equals the member name of its input theme, so Enum.Parse on the
        /// result gives the same theme back. Unmatched themes return "None", which differs in case
        /// from the NONE member, so a case-sensitive parse of it does not yield NONE.
        /// </summary>
        public static string getRoomNameByTheme(BingoThemes _rooms)
        {
            switch (_rooms)
            {
                case BingoThemes.Statue_of_Liberty_USA:

                    return "Statue_of_Liberty_USA";

                case BingoThemes.Great_Wall_of_China:

                    return "Great_Wall_of_China";

                case BingoThemes.Mt_Rushmore:

                    return "Mt_Rushmore";

                case BingoThemes.Las_Vegas:

                    return "Las_Vegas";

                case BingoThemes.Hawai_Islands:

                    return "Hawai_Islands";

                case BingoThemes.Machu_Picchu:

                    return "Machu_Picchu";
                case BingoThemes.Hollywood:

                    return "Hollywood";
                case BingoThemes.Christ_Statue_Rio:

                    return "Christ_Statue_Rio";

                case BingoThemes.Golden_Gate_Bridge_USA:

                    return "Golden_Gate_Bridge_USA";

                case BingoThemes.The_Colosseum_Rome:

                    return "The_Colosseum_Rome";

                case BingoThemes.Pyramids_of_Giza:

                    return "Pyramids_of_Giza";

                case BingoThemes.Stonehenge_England:

                    return "Stonehenge_England";

                case BingoThemes.Eiffel_Tower_Paris:

                    return "Eiffel_Tower_Paris";

                case BingoThemes.Opera_House_Sydney:

                    return "Opera_House_Sydney";

                case BingoThemes.Leaning_Tower_of_PisaItaly:

                    return "Leaning_Tower_of_PisaItaly";

                case BingoThemes.Speed_Bingo:

                    return "Speed_Bingo";

                case BingoThemes.QuickShot_Bingo:

                    return "QuickShot_Bingo";

                case BingoThemes.Reverse_Bingo:

                    return "Reverse_Bingo";

                case BingoThemes.Pure_Bingo:

                    return "Pure_Bingo";


                case BingoThemes.BetBingo:

                    return "BetBingo";

                case BingoThemes.Multiple_Bingo:

                    return "Multiple_Bingo";

                case BingoThemes.TreasureHunt_Bingo:

                    return "TreasureHunt_Bingo";

                case BingoThemes.Crazy_Bingo:

                    return "Crazy_Bingo";

                case BingoThemes.Solid_Bingo:

                    return "Solid_Bingo";

                case BingoThemes.BlackOut_Bingo:

                    return "BlackOut_Bingo";

                case BingoThemes.Daily_Free:

                    return "Daily_Free";

                case BingoThemes.Weekly:

                    return "Weekly";

                case BingoThemes.Monthly:

                    return "Monthly";

                default:

                    return "None";


            }



        }

        /// <summary>
        /// Has no side effects, unlike getThemebyRoom(TOURNAMENTROOM), which also records
        /// TournamentRoom.
        /// </summary>
        public static BingoThemes getThemeByRoomName(TOURNAMENTROOM _rooms)
        {

            switch (_rooms)
            {
                case TOURNAMENTROOM.Daily_Free:

                    return BingoThemes.Daily_Free;

                case TOURNAMENTROOM.Weekly:

                    return BingoThemes.Weekly;

                case TOURNAMENTROOM.Monthly:

                    return BingoThemes.Monthly;

                default:

                    return BingoThemes.NONE;


            }

        }

        /// <summary>
        /// Copies PuzzleManager.instance.texNames so the source array is never modified. It then
        /// removes every name whose theme status is 1 and returns the names that remain, in their
        /// original order. PuzzleManager.instance must exist.
        /// </summary>
        public static List<string> GetLockedRooms()
        {
            List<string> tempStringList = new List<string>();
            tempStringList.AddRange(PuzzleManager.instance.texNames);
            for (int i = 0; i < tempStringList.Count; i++)
            {
                // Enum.Parse is case-sensitive here and throws ArgumentException if a texture name
                // is not exactly a BingoThemes member name, so every entry in texNames must be a
                // valid theme name.
                BingoThemes theme = (BingoThemes)Enum.Parse(typeof(BingoThemes), tempStringList[i]);
                // After RemoveAt, the decrement keeps the loop on the element that slid into the
                // freed slot. For example, with [A, B, C] and A at status 1, A is removed, i
                // becomes -1, the loop increments it to 0 and checks B next instead of skipping
                // it.
                if (PlayerSession.getThemeStatus(theme) == 1)
                    tempStringList.RemoveAt(i--);
            }
            return tempStringList;
        }

        /// <summary>
        /// Parses the JSON text, takes the first element of the "Level_Reward" array, reads the
        /// object keyed by the level number written as a string (for example "3"), and parses its
        /// "Card_Available" value as an int. int.Parse throws if that value's text is not a whole
        /// number.
        /// </summary>
        public static int getCurrentCardbyLevel(string json, int currentlevel)
        {
            JSONObject _json = new JSONObject(json);

            List<int> _root = new List<int>();
            JSONObject _json1 = _json["Level_Reward"][0];
            JSONObject _json2 = _json1.GetField(currentlevel.ToString());
            return int.Parse(_json2.GetField("Card_Available").ToString());
        }


        /// <summary>
        /// Builds one log line from the label followed by every value, each preceded by four
        /// spaces. For example, "Deck" with [3, 7] logs the label, a run of spaces, then "    3
        /// 7". A null list throws when enumerated.
        /// </summary>
        public static void PrintList(string notification, List<int> _varaiables)
        {
            string varaiables = string.Empty;
            foreach (int var in _varaiables)
            {
                varaiables = varaiables + "    " + var;
            }

            MyDebug.Log(notification + "                     " + varaiables);
        }


        /// <summary>
        /// Removes every occurrence of data from the list in place. The index decrement after
        /// RemoveAt makes adjacent duplicates get checked too. For example, removing 3 from [3, 3,
        /// 5] leaves [5], not [3, 5]. A null list throws NullReferenceException.
        /// </summary>
        public static void RemoveIntData(int data, List<int> datalist)
        {
            for (int i = 0; i < datalist.Count; i++)
            {
                if (data == datalist[i])
                {
                    datalist.RemoveAt(i--);
                }
            }

        }

        /// <summary>
        /// Maps a called number to its column in groups of fifteen: 1–15 is ONE, 16–30 is TWO,
        /// 31–45 is THREE, 46–60 is FOUR and 61–75 is FIVE. Zero, negative numbers and anything
        /// above 75 give NONE. For example, 42 falls in 31–45 and returns THREE.
        /// </summary>
        public static COLUMNMODE getColumnModeNumbers(int number)
        {
            if (number > 0 && number <= 15)

                return COLUMNMODE.ONE;

            else if (number > 15 && number <= 30)

                return COLUMNMODE.TWO;

            else if (number > 30 && number <= 45)

                return COLUMNMODE.THREE;

            else if (number > 45 && number <= 60)

                return COLUMNMODE.FOUR;

            else if (number > 60 && number <= 75)

                return COLUMNMODE.FIVE;

            else
                return COLUMNMODE.NONE;
        }

        /// <summary>
        /// Turns the column mode into a 0-based index from 0 to 4. For example, 16 gives TWO and
        /// returns 1. NONE also returns 0, so an out-of-range number cannot be told apart from a
        /// first-column number such as 5.
        /// </summary>
        public static int getColumnIndexbyMode(int number)
        {
            COLUMNMODE mode = getColumnModeNumbers(number);
            switch (mode)
            {

                case COLUMNMODE.ONE:
                    return 0;

                case COLUMNMODE.TWO:
                    return 1;

                case COLUMNMODE.THREE:
                    return 2;

                case COLUMNMODE.FOUR:
                    return 3;

                case COLUMNMODE.FIVE:
                    return 4;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// Uses groups of ten for the 3x3 layout: 1–10 is ONE, 11–20 is TWO and 21–30 is THREE.
        /// Anything else gives NONE. For example, 20 returns TWO and 21 returns THREE.
        /// </summary>
        public static COLUMNMODE get3by3ColumnModeNumbers(int number)
        {
            if (number > 0 && number <= 10)

                return COLUMNMODE.ONE;

            else if (number > 10 && number <= 20)

                return COLUMNMODE.TWO;

            else if (number > 20 && number <= 30)

                return COLUMNMODE.THREE;

            else
                return COLUMNMODE.NONE;
        }

        /// <summary>
        /// Returns 0, 1 or 2. As in the 5-column version, NONE returns 0, so a number such as 31
        /// gives the same index as 1.
        /// </summary>
        public static int get3by3ColumnIndexbyMode(int number)
        {
            COLUMNMODE mode = get3by3ColumnModeNumbers(number);
            switch (mode)
            {

                case COLUMNMODE.ONE:
                    return 0;

                case COLUMNMODE.TWO:
                    return 1;

                case COLUMNMODE.THREE:
                    return 2;

                default:
                    return 0;
            }
        }


        /// <summary>
        /// Gives each theme a level number in a fixed order: the fifteen normal rooms are 1–15, the
        /// ten special rooms 16–25, and Daily_Free, Weekly and Monthly 26–28. The level and the
        /// incoming points go to BingoPointJsonParser, whose results are then returned. A theme
        /// with no case, such as NONE, reaches the parser with level 0. Inserting a theme in the
        /// middle of this list renumbers every theme after it.
        /// </summary>
        public static BingoPoints getThemeXP(BingoThemes theme, BingoPoints _bingoPoint)
        {
            MyDebug.Log("<----------------- Entering Bingo getThemeXP -------------> " + theme.ToString());
            BingoPoints _tempPoints = _bingoPoint;
            int _levelNumber = 0;
			switch (theme)
			{
				case BingoThemes.Statue_of_Liberty_USA:

					_levelNumber = 1;
					break;

				case BingoThemes.Great_Wall_of_China:

					_levelNumber = 2;
					break;

				case BingoThemes.Mt_Rushmore:

					_levelNumber = 3;
					break;

				case BingoThemes.Las_Vegas:

					_levelNumber = 4;
					break;

				case BingoThemes.Hawai_Islands:

					_levelNumber = 5;
					break;

				case BingoThemes.Machu_Picchu:

					_levelNumber = 6;
					break;
				case BingoThemes.Hollywood:

					_levelNumber = 7;
					break;
				case BingoThemes.Christ_Statue_Rio:

					_levelNumber = 8;
					break;

				case BingoThemes.Golden_Gate_Bridge_USA:

					_levelNumber = 9;
					break;

				case BingoThemes.The_Colosseum_Rome:

					_levelNumber = 10;
					break;

				case BingoThemes.Pyramids_of_Giza:

					_levelNumber = 11;
					break;

				case BingoThemes.Stonehenge_England:

					_levelNumber = 12;
					break;

				case BingoThemes.Eiffel_Tower_Paris:

					_levelNumber = 13;
					break;

				case BingoThemes.Opera_House_Sydney:

					_levelNumber = 14;
					break;

				case BingoThemes.Leaning_Tower_of_PisaItaly:

					_levelNumber = 15;
					break;

				case BingoThemes.Speed_Bingo:

					_levelNumber = 16;
					break;

				case BingoThemes.QuickShot_Bingo:

					_levelNumber = 17;
					break;

				case BingoThemes.Reverse_Bingo:

					_levelNumber = 18;
					break;

				case BingoThemes.Pure_Bingo:

					_levelNumber = 19;
					break;


				case BingoThemes.BetBingo:

					_levelNumber = 20;
					break;

				case BingoThemes.Multiple_Bingo:

					_levelNumber = 21;
					break;

				case BingoThemes.TreasureHunt_Bingo:

					_levelNumber = 22;
					break;

				case BingoThemes.Crazy_Bingo:

					_levelNumber = 23;
					break;

				case BingoThemes.Solid_Bingo:

					_levelNumber = 24;
					break;

				case BingoThemes.BlackOut_Bingo:

					_levelNumber = 25;
					break;
				case BingoThemes.Daily_Free:

					_levelNumber = 26;
					break;

				case BingoThemes.Weekly:

					_levelNumber = 27;
					break;

				case BingoThemes.Monthly:

					_levelNumber = 28;
					break;
			}
			// getLevel is read before getBingoPoints, and its value is kept in the shared
			// currentThemeNumber field, so callers can read the level after this method returns.
			TordeRex.BingoPointJsonParser _bingopointparser = new TordeRex.BingoPointJsonParser(_levelNumber, _bingoPoint);
			currentThemeNumber = _bingopointparser.getLevel();
			return _bingopointparser.getBingoPoints();
		}
	
        /// <summary>
        /// Extends the XP table past its last entry. It reads the "Levels" array from
        /// LoadFile.instance.pattern_string, which needs at least two entries. The step is twice
        /// the last value minus the second-to-last, and the result is that step times how far the
        /// level is past the entry count, with a distance of 0 treated as 1.
        /// </summary>
        public static int getAILevelXP(int levelNumber)
        {
            JSONObject _allAILevelJSONData = new JSONObject(LoadFile.instance.pattern_string);

            int _numberOfMaxLevels = _allAILevelJSONData["Levels"][0].Count;

            int _currentLevelNumber = levelNumber;

            // These take the last two table entries. For example, with 10 entries ending 900 and
            // 1000, pattern1 is 900 and pattern2 is 1000.
            int _pattern1Value = int.Parse(_allAILevelJSONData["Levels"][0][_numberOfMaxLevels - 2].ToString());
            int _pattern2Value = int.Parse(_allAILevelJSONData["Levels"][0][_numberOfMaxLevels - 1].ToString());

            // Equals 2 × pattern2 − pattern1. With 900 and 1000, that is 1000 − 900 + 1000 = 1100.
            int _patternDifference = _pattern2Value - _pattern1Value + _pattern2Value;

            // Measures how far the requested level is past the table size. With 10 entries, level
            // 13 gives 3 and a result of 3 × 1100 = 3300. A level below the entry count gives a
            // negative distance, so the result is negative too, for example −2 × 1100 at level 8.
            int _differenceLevel = _currentLevelNumber - _numberOfMaxLevels;
            // A level equal to the entry count would otherwise multiply by 0. With this
            // substitution it returns one full step, for example 1100 at level 10.
            if (_differenceLevel == 0)
                _differenceLevel = 1;
            int _cappingXP = _differenceLevel * _patternDifference;



            return _cappingXP;
        }
    }
}
