/*
 * Runs the startup sequence and later pushes player data to the server. Update waits until the
 * country hit count reaches 3, requesting the country name once while it is lower. It then starts
 * GameCheck, which polls for a server status reply, and LoadGame, which sends the status or
 * off-maintenance request. InitiateGame shows an update, maintenance or no-internet dialog, or
 * continues to WaitAndStart. WaitAndStart loads the pattern text and then the mini-game text
 * through SceneLoader.tempText, fills the room cards, level XP and LevelAwardData, and finally
 * loads the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenlaDex;
using TordeRex;

namespace TordeRex
{
    public class LoadFile : MonoBehaviour
    {
        public BingoMonitor bingo_monitor;
        public string pattern_string;
        public static LoadFile instance;
        #region messages
        public MessageEvent _msgevent;
        #endregion
        #region variables
        /// <summary>
        /// Chooses in LoadGame between a server status request and the off-maintenance call.
        /// </summary>
        public bool CheckMaintenance = true;
        public bool ResetKeys = false;

        public List<string> keylist;
        public List<string> jsonkeys;
        public string scratchjsonstring;
        public URLLink urllink;

        /// <summary>
        /// Guards Update so the country name request goes out only once while countryhit is below
        /// 3.
        /// </summary>
        public bool isServerRequest;
        public bool checkfirst;
        /// <summary>
        /// Loaded from the CountryHit pref; loading starts once it reaches 3.
        /// </summary>
        public int countryhit;
        public string countryname;

        /// <summary>
        /// Entry i holds level i+1 and its XP, filled by getLevelsXps.
        /// </summary>
        public List<LevelsXp> levels;
        public LevelAwardData levelawarddata;
        public List<string> bingomonitoringstring = new List<string>();
        public List<RoomCardInfo> roomcardinfo;
        #endregion

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Seconds GameCheck waits for a server reply before showing the no-internet dialog. The
        /// field is shared across runs and is reset to 10 only on timeout.
        /// </summary>
        int timeOutLimit = 10;
        public bool isStartLoading = true;
        public void Start()
        {
            urllink = new URLLink();
            urllink.RegisterEvent();

            isServerRequest = false;

            // Saved values of 3 or less become 0, so only a saved count above 3 lets Update start
            // loading at once. For example, a saved 3 becomes 0 and the country request is sent
            // again.
            countryhit = MyPrefs.GetInt("CountryHit", 0);
            if (countryhit <= 3)
            {
                countryhit = 0;
            }
            isStartLoading = true;
        }

        void Update()
        {
            // isStartLoading is cleared first so this block runs once. The stored country code is
            // copied into Defined before the coroutines start.
            if (isStartLoading && countryhit >= 3)
            {
                isStartLoading = false;

                Defined.CountryCode = MyPrefs.GetString("Country", null);
                countryname = Defined.CountryCode;

                // Stopping by name before starting keeps one copy of each coroutine running;
                // coroutines started by name can only be stopped by name.
                StopCoroutine("GameCheck");
                StartCoroutine("GameCheck");

                StopCoroutine("LoadGame");
                StartCoroutine("LoadGame");
            }
            if (countryhit < 3 && !isServerRequest)
            {
                isServerRequest = true;

                new BingoServerProfile().GetCountryName();
            }
        }

        IEnumerator GameCheck()
        {
            NGUIDebug.Log("____________________________________Starting Game__________________________");
            while (true)
            {
                // The check comes before the wait, so with a limit of 10 the dialog appears about
                // 10 seconds in if no reply arrives.
                if (timeOutLimit == 0)
                {
                    SceneLoader.instance.ShowNoInternetDialog();
                    timeOutLimit = 10;
                    yield break;
                }
                yield return new WaitForSeconds(1.0f);
                timeOutLimit--;

                // The reply flag is cleared before acting, so the same reply is not handled twice.
                if (Defined.IsCheckServerResponse)
                {
                    Defined.IsCheckServerResponse = false;

                    bool canStart = false;
                    // Only the exact status text RUNNING counts as up. Anything else leads to the
                    // maintenance dialog, unless an update is required.
                    if (BingoServerProfile.SERVER_Status == "RUNNING")
                    {
                        MyDebug.Log("___Server is UP___");
                        canStart = true;
                    }
                    else
                    {
                        MyDebug.LogWarning("___Server is DOWN___");
                        canStart = false;
                    }
                    InitiateGame(canStart, BingoServerProfile.IsUpdateRequired);
                    break;
                }
            }
        }


        IEnumerator LoadGame()
        {
            // LoadGame waits one second before sending its request, while GameCheck is already
            // counting down.
            yield return new WaitForSeconds(1.0f);
            MyDebug.Log("CheckMaintenance = " + CheckMaintenance);
            if (CheckMaintenance)
            {
                new BingoServerProfile().ServerStatus();
            }
            else
            {
                MyDebug.Log("in else### = " + CheckMaintenance);
                new BingoServerProfile().CallOffMaintenance();
            }
        }

        public void InitiateGame(bool isLoading, bool isUpdateRequire)
        {
            // A required update takes priority over server status, and both dialog paths hide the
            // login indicator.
            if (isUpdateRequire)
            {
                SceneLoader.instance.loginIndicator.SetActive(false);
                SceneLoader.instance.ShowUpdateDialog();
            }
            else if (!isLoading)
            {
                SceneLoader.instance.loginIndicator.SetActive(false);
                SceneLoader.instance.ShowUnderMaintenanceDialog();
            }
            else
            {
                SceneLoader.instance.Initialize();
                FacebookBinding.instance.Initial_Fb_init();

                // Internet is checked again after Facebook setup; without it, loading stops at the
                // no-internet dialog.
                if (GameAPI.instance.IsInternetAvailable())
                {
                    SceneLoader.nativeDialogType = NativeDialogType.None;
                    StartCoroutine(WaitAndStart());
                }
                else
                {
                    SceneLoader.instance.loginIndicator.SetActive(false);
                    SceneLoader.instance.ShowNoInternetDialog();
                }
            }


        }

        IEnumerator WaitAndStart()
        {

            StartCoroutine(SceneLoader.instance.WaitAndLoadResource("Bingo/Patterns"));
            // tempText is the hand-off from SceneLoader. The loop waits until it is non-empty, the
            // text is copied, and then it is cleared so the next load's wait does not end on the
            // old text.
            while (string.IsNullOrEmpty(SceneLoader.instance.tempText))
            {
                yield return null;
            }

            pattern_string = string.Copy(SceneLoader.instance.tempText);
            SceneLoader.instance.tempText = string.Empty;

            // Room cards are built from the pattern text before the mini-game file is requested.
            roomcardinfo = getRoomCards(pattern_string);


            StartCoroutine(SceneLoader.instance.WaitAndLoadResource("Bingo/MiniGames"));
            while (string.IsNullOrEmpty(SceneLoader.instance.tempText))
            {
                yield return null;
            }

            scratchjsonstring = string.Copy(SceneLoader.instance.tempText);
            SceneLoader.instance.tempText = string.Empty;


            _msgevent = new MessageEvent();
            _msgevent.RegisterEvent();
            // Both monitor lists are taken from BingoMonitor statics after the message event is
            // registered.
            bingomonitoringstring = BingoMonitor.bingomonitor.monitorstring;

            jsonkeys = BingoMonitor.josnbingomonitor.monitorstring;
            StartCoroutine(WaitAndLoadAfter(0.5f));
        }

        IEnumerator WaitAndLoadAfter(float time)
        {
            yield return new WaitForSeconds(time);

            // Level XP is parsed before LockAllThemes and LoadingGame run. It also creates
            // levelawarddata, which the reward lookups depend on.
            getLevelsXps();
            PlayerSession.LockAllThemes();
            yield return new WaitForSeconds(0.5f);
            SceneLoader.instance.LoadingGame();
        }


        public void getLevelsXps()
        {
            levels = new List<LevelsXp>();
            // Reads the first element of Levels, whose keys run from "1" to "N". The loop runs i
            // from 1 to Count so each key is read once; for example, three keys give levels 1, 2
            // and 3.
            JSONObject leveldata = new JSONObject(pattern_string, false).GetField("Levels")[0];
            for (int i = 1; i < leveldata.Count + 1; i++)
            {
                LevelsXp levelnXp = new LevelsXp();
                levelnXp.level = i;
                levelnXp.Xps = int.Parse(leveldata.GetField("" + i).ToString());
                levels.Add(levelnXp);
            }
            levelawarddata = new LevelAwardData(pattern_string);
        }

        /// <summary>
        /// Returns the XP of the level after profilelevel. With levels 1 to 3 loaded, level 2 gives
        /// level 3's XP, and level 3 or higher goes to Defined.getAILevelXP(profilelevel + 1). The
        /// early return keeps levels[i + 1] in range, and levels of zero or less return 0.
        /// </summary>
        public int getXpsByLevel(int profilelevel)
        {
            if (profilelevel >= levels.Count)
            {
                return Defined.getAILevelXP(profilelevel + 1);
            }
            for (int i = 0; i < levels.Count; i++)
            {
                if (profilelevel == levels[i].level)
                {
                    return levels[i + 1].Xps;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same lookup as getXpsByLevel, giving the same result for every input.
        /// </summary>
        public int gatMaxXpbyLevel(int profilelevel)
        {
            if (profilelevel >= levels.Count)
            {
                return Defined.getAILevelXP(profilelevel + 1);
            }
            for (int i = 0; i < levels.Count; i++)
            {
                if (profilelevel == levels[i].level)
                {
                    return levels[i + 1].Xps;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the XP stored for profilelevel itself. With levels 1 to 3, level 3 gives
        /// levels[2].Xps and level 4 goes to Defined.getAILevelXP(4); zero or negative levels
        /// return 0.
        /// </summary>
        public int gatXpbyCurrentLevel(int profilelevel)
        {
            for (int i = 0; i < levels.Count; i++)
            {
                if (profilelevel == levels[i].level)
                {
                    return levels[i].Xps;
                }
            }

            if (profilelevel > levels.Count)
            {
                return Defined.getAILevelXP(profilelevel);
            }
            return 0;
        }

        /// <summary>
        /// Reads Level_Reward[0], with keys "1" to "N", into one RoomCardInfo per level. Theme_Open
        /// must match a BingoThemes name, because Enum.Parse throws otherwise. Empty text gives an
        /// empty list.
        /// </summary>
        public List<RoomCardInfo> getRoomCards(string json)
        {

            List<RoomCardInfo> listofroominfo = new List<RoomCardInfo>();

            if (!string.IsNullOrEmpty(json))
            {
                JSONObject dataobject = new JSONObject(json, false);
                JSONObject leveldataobject = dataobject["Level_Reward"][0];
                for (int i = 0; i < leveldataobject.Count; i++)
                {
                    RoomCardInfo roomcardinfo = new RoomCardInfo();

                    JSONObject leveldataCountobject = leveldataobject.GetField((i + 1).ToString());
                    roomcardinfo.themeopen = leveldataCountobject.GetField("Theme_Open").str;
                    roomcardinfo.cardnumber = int.Parse(leveldataCountobject.GetField("Card_Available").ToString());
                    roomcardinfo.level = i + 1;
                    roomcardinfo.roomname = Defined.getRoomNameByTheme((BingoThemes)System.Enum.Parse(typeof(BingoThemes), roomcardinfo.themeopen));
                    listofroominfo.Add(roomcardinfo);
                }
            }
            return listofroominfo;
        }


        /// <summary>
        /// Sends only the daily bonus flag, as True or False, with no login or internet check.
        /// </summary>
        public void SendUserProfiledata(bool SetDailyBonus)
        {
            WWWForm _form = new WWWForm();
            _form.AddField("user[is_daily_bonus_collected]", SetDailyBonus.ToString());
            new BingoServerProfile().SetUserInfo(_form);
        }

        /// <summary>
        /// Unlike the daily bonus overload, this one returns early when there is no internet.
        /// </summary>
        public void SetTutorial(bool status)
        {
            MyDebug.Log("SendUserProfiledata from tutorial");
            if (!GameAPI.instance.IsInternetAvailable())
            {
                return;
            }
            WWWForm _form = new WWWForm();
            _form.AddField("user[show_tutorial]", status.ToString());
            new BingoServerProfile().SetUserInfo(_form);
        }

        public void SendUserProfiledata()
        {

            string _fb_uid = string.Empty;

            // A login object must exist for the current user kind, guest or Facebook, or nothing
            // is sent.
            if (UserLogin.instance.IsCurrentUserIsGuest)
            {
                if (Defined._guestLogin == null)
                {
                    MyDebug.Log("Response be nullify ********************** ");
                    return;
                }
                else
                    _fb_uid = Defined._guestLogin.login_token.ToString();
            }
            else
            {
                if (Defined._facebookLogin == null)
                {
                    MyDebug.Log("Response be nullify ********************** ");
                    return;
                }
                else
                    _fb_uid = Defined._facebookLogin.login_token.ToString();
            }

            MyDebug.Log("___Inside sendUserprofiledata___####################################################");



            WWWForm _form = new WWWForm();

            // Nothing is sent without internet or while the tutorial runs.
            if (!GameAPI.instance.IsInternetAvailable() || TutorialManager.IsActive)
            {
                return;
            }


            // The stored PieceID text goes through these replacements, in this order, before it
            // becomes the jigsaw_data_string field.
            string data_string = MyPrefs.GetString("PieceID", null);

            //"\"" = "#q"
            data_string = data_string.Replace("\"", "#q");

            //"<" = "#x"
            data_string = data_string.Replace("<", "#x");

            //">" = "#c"
            data_string = data_string.Replace(">", "#c");

            //"\n" = "#n"
            data_string = data_string.Replace("\n", "#n");

            //"\r" = "#r"
            data_string = data_string.Replace("\r", "#r");

            MyDebug.Log("TOTAL COINS ############   " + PlayerSession.getCoins());
            // Every field is named user[...] and goes out in the single SetUserInfo call below.
            // The last two fields use WWWForm's int overload.
            _form.AddField("user[coins]", PlayerSession.getCoins().ToString());
            _form.AddField("user[keys]", PlayerSession.getTotalKeys().ToString());
            _form.AddField("user[current_level]", PlayerSession.getLevels().ToString());
            _form.AddField("user[xp_earned]", PlayerSession.getXps().ToString());
            _form.AddField("user[total_daubs]", MyPrefs.GetInt("UserTotalDaubs", 0).ToString());
            _form.AddField("user[powerups_used]", MyPrefs.GetInt("UserTotalPowerupsUsed", 0).ToString());
            _form.AddField("user[total_card_used]", MyPrefs.GetInt("UserTotalCardUsed", 0).ToString());
            _form.AddField("user[ticket_bought]", PlayerSession.getBingoTickets().ToString());
            _form.AddField("user[total_jigsaw_completed]", ProfileManager.PuzzleCollected.ToString());
            _form.AddField("user[powerups_remaining]", PlayerSession.getBingoPowerUps().ToString());
            _form.AddField("user[tickets_purchased]", MyPrefs.GetInt("UserTotalCardUsed", 0).ToString());
            _form.AddField("user[jigsaw_pieces_collected]", ProfileManager.JigsawPiecesCollected.ToString());
            _form.AddField("user[total_bingo]", PlayerSession.getTotalBingo().ToString());
            _form.AddField("user[is_bingo_on_all_card]", PlayerSession.getIsAllQuadBingo().ToString());
            _form.AddField("user[fastest_bingo]", "0");
            _form.AddField("user[mystery_chests_opened]", PlayerSession.getTotalMysteryChestOpened().ToString());
            _form.AddField("user[free_daubs_collected]", PlayerSession.getFreeCellCount().ToString());
            _form.AddField("user[keys_collected_in_game]", PlayerSession.getTotalMysteryKeyOpened().ToString());
            _form.AddField("user[bingo_by_vertical_pattern]", PlayerSession.getVerticalMatch().ToString());
            _form.AddField("user[bingo_by_horizontal_pattern]", PlayerSession.getHorizontalMatch().ToString());
            _form.AddField("user[bingo_by_diagonal_pattern]", PlayerSession.getDiagonalMatch().ToString());
            _form.AddField("user[bingo_by_corner_pattern]", PlayerSession.getCornerMatch().ToString());
            _form.AddField("user[coins_collected_in_game]", PlayerSession.getCoins().ToString());
            _form.AddField("user[total_room_unlocked]", ProfileManager.PuzzleCollected.ToString());
            _form.AddField("user[jigsaw_data_string]", data_string);
            _form.AddField("user[total_free_spin_count]", PlayerSession.getWheelSpinCount());
            _form.AddField("user[total_scratch_count]", PlayerSession.getScratcherCount());
            new BingoServerProfile().SetUserInfo(_form);

        }

        public void SendAchievementData()
        {

            string _fb_uid = string.Empty;

            // Same login, internet and tutorial gates as SendUserProfiledata.
            if (UserLogin.instance.IsCurrentUserIsGuest)
            {
                if (Defined._guestLogin == null)
                {
                    MyDebug.Log("Response be nullify ********************** ");
                    return;
                }
                else
                    _fb_uid = Defined._guestLogin.login_token.ToString();
            }
            else
            {
                if (Defined._facebookLogin == null)
                {
                    MyDebug.Log("Response be nullify ********************** ");
                    return;
                }
                else
                    _fb_uid = Defined._facebookLogin.login_token.ToString();
            }
            MyDebug.Log("SEND ACHIEVEMENT DATA KLJFAWSKASFJKHSDJFHJDHSKJFGJHDSHGJWSF");

            WWWForm _form = new WWWForm();

            if (!GameAPI.instance.IsInternetAvailable() || TutorialManager.IsActive)
            {
                return;
            }

            string data_string;

            // The achievement text from prefs gets the same escaping as the jigsaw text.
            data_string = MyPrefs.GetString("AchievementData", null);



            //"\"" = "#q"
            data_string = data_string.Replace("\"", "#q");

            //"<" = "#x"
            data_string = data_string.Replace("<", "#x");

            //">" = "#c"
            data_string = data_string.Replace(">", "#c");

            //"\n" = "#n"
            data_string = data_string.Replace("\n", "#n");

            //"\r" = "#r"
            data_string = data_string.Replace("\r", "#r");

            MyDebug.Log("<b>Sending Achievement Data = </b>" + data_string);
            _form.AddField("user[achievement_data_string]", data_string);


            // The same pref is also deserialised into MyDebug.instance.sendAchievementData before
            // the request is sent.
            MyDebug.instance.sendAchievementData = MyPrefs.Load<List<AchievementManager.AchievementData>>("AchievementData", false);
            new BingoServerProfile().SetUserInfo(_form);
        }
    }


}
