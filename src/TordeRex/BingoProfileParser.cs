/*
 * Turns JSON text from the game server into plain profile objects and pushes the main player
 * profile into local storage and the running game. BingoProfileGameData reads the signed-in
 * player's record, either in its constructor or through FacebookFriendProfile on an existing
 * instance. SavePlayerPrefsData then copies those fields into PlayerSession, MyPrefs and several
 * managers. UserProfileParser reads a statistics-style profile and throws when the payload is
 * empty. GiftProfile holds one friend or gift entry, parsed in one of three shapes, and can
 * download its picture as a coroutine. Every parser marks the static Defined.parserType while it
 * runs and sets it back to NONE at the end.
 */
namespace TordeRex
{
    using UnityEngine;
    using System.Collections;
    using FenlaDex;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds the player's own profile as loaded from the server, plus the local derivations (XP
    /// fraction, theme unlocks) built from it. It is filled either by the string constructor or by
    /// calling FacebookFriendProfile on an existing instance.
    /// </summary>
    [Serializable]
    public class BingoProfileGameData : IDisposable
    {   
        public string email;
        public string first_name;
        public string last_name;       
        /// <summary>
        /// Raw coin balance from the server's "coins" key; SavePlayerPrefsData may add the Facebook
        /// login reward before storing it.
        /// </summary>
        public int total_coins;
        public int keys;
        /// <summary>
        /// Never 0 after parsing: the parsers turn a server level of 0 into 1.
        /// </summary>
        public int current_level;
        public int xp_earned ;
        public int total_daubs;
        public int powerups_used;
        public int  ticket_bought;
        public string logintoken;
        public int total_jigsaw_completed;
        public int total_card_used;
        /// <summary>
        /// Stored still encoded in the big log line, then decoded from the #-escapes into quotes,
        /// newlines, carriage returns and angle brackets before SavePlayerPrefsData writes it under
        /// "PieceID".
        /// </summary>
        public string jigsaw_data_string;
        /// <summary>
        /// Decoded the same way as jigsaw_data_string and saved under "AchievementData", which
        /// SavePlayerPrefsData then reloads as a list of AchievementManager.AchievementData.
        /// </summary>
        public string achievement_data_string;
        public int total_free_spin_count;
        public int total_scratch_count;
        public int daily_bonus_time_remaining;
        public bool is_daily_bonus_collected;
        public int special_timer_reward;
        public int total_bingo;
        public int num_friend_request;
        public int num_gift_request;
        public string player_since;
        public string image_url;
        public InAppList applist;
		/// <summary>
		/// Set only when the payload has a "device_changed" field whose text is exactly True/true
		/// or False/false; any other text leaves the current value.
		/// </summary>
		public bool device_changed;
		/// <summary>
		/// Read only if the key is present; logs show "****" instead of its value.
		/// </summary>
		public string previous_login_token;
		public int id;
		/// <summary>
		/// Optional server value: stays at its previous value (0 for a fresh object) when
		/// "powerups_remaining" is absent.
		/// </summary>
		public int powerup_remaining;


        /// <summary>
        /// Empty constructor that leaves every field at its default, so FacebookFriendProfile can
        /// fill the instance later.
        /// </summary>
        public BingoProfileGameData()
        {

        }

        public BingoProfileGameData(string gamejsondata)
        {
            // Marks the shared parser state before any field is read; the reset at the end is
            // reached only if the whole body runs without throwing.
            Defined.parserType = PARSERTYPE.BingoProfileGameData;
			JSONObject BingoProfileGameJsonData=new JSONObject(gamejsondata);
		
			MyDebug.Log("BingoProfileGameData JSON");

			// Payloads that fail this size check skip all field reads and leave every field at its
			// default value.
			if (BingoProfileGameJsonData.Count > 2)//checking if it has only { } then count will be 2
			{
				MyDebug.Log("BingoProfileGameData JSON parsing start...!!");

				// Numeric fields go through JSONObject.ToString(), which gives the JSON text of
				// the value, and then through the ToNullableInt32 extension.
				id=BingoProfileGameJsonData.GetField("id").ToString().ToNullableInt32();
				first_name=BingoProfileGameJsonData.GetField("first_name").str;
				last_name= BingoProfileGameJsonData.GetField("last_name").str;


				total_coins = BingoProfileGameJsonData.GetField("coins").ToString().ToNullableInt32();
				keys = BingoProfileGameJsonData.GetField("keys").ToString().ToNullableInt32();
				// Unlike most counters, total_daubs and total_bingo use int.Parse, so their JSON
				// text must be a plain integer literal or the constructor throws.
				total_daubs=int.Parse(BingoProfileGameJsonData.GetField("total_daubs").ToString());
				email= BingoProfileGameJsonData.GetField("email").str;
				// Reads current_level twice and maps 0 to 1; for example a server value 0 gives
				// level 1 and a value 7 stays 7. This keeps getXPFraction and UnlockThemesByLevels
				// from working with level 0.
				current_level= (BingoProfileGameJsonData.GetField("current_level").ToString().ToNullableInt32()==0)?1:BingoProfileGameJsonData.GetField("current_level").ToString().ToNullableInt32();
				powerups_used=BingoProfileGameJsonData.GetField("powerups_used").ToString().ToNullableInt32();
				xp_earned= BingoProfileGameJsonData.GetField("xp_earned").ToString().ToNullableInt32();
				ticket_bought=BingoProfileGameJsonData.GetField("ticket_bought").ToString().ToNullableInt32();
				logintoken=BingoProfileGameJsonData.GetField("login_token").str;
				total_jigsaw_completed=(BingoProfileGameJsonData.GetField("total_jigsaw_completed").ToString()).ToNullableInt32();
				total_card_used=(BingoProfileGameJsonData.GetField("total_card_used").ToString()).ToNullableInt32();

				MyDebug.Log("Totasl Card Used .... ");

				jigsaw_data_string= BingoProfileGameJsonData.GetField("jigsaw_data_string").str;

				// Normalises a missing or empty value to string.Empty so the later decode step and
				// the saves always have a non-null string.
				if(string.IsNullOrEmpty(jigsaw_data_string))
				{
					jigsaw_data_string=string.Empty;
				}
				achievement_data_string=BingoProfileGameJsonData.GetField("achievement_data_string").str;	

				if(string.IsNullOrEmpty(achievement_data_string))
				{
					achievement_data_string=string.Empty;
				}
				MyDebug.Log("Totasl Card Used 2222.... " );
				total_free_spin_count=BingoProfileGameJsonData.GetField("total_free_spin_count").ToString().ToNullableInt32();
				total_scratch_count=BingoProfileGameJsonData.GetField("total_scratch_count").ToString().ToNullableInt32();
				daily_bonus_time_remaining=BingoProfileGameJsonData.GetField("daily_bonus_time_remaining").ToString().ToNullableInt32();
				// JSON booleans serialise as true/false, which bool.Parse accepts in any letter
				// case; any other text, such as a quoted or null value, throws here.
				is_daily_bonus_collected= bool.Parse(BingoProfileGameJsonData.GetField("is_daily_bonus_collected").ToString());


				// The field name differs from the key: the value comes from
				// "special_reward_timer".
				special_timer_reward=BingoProfileGameJsonData.GetField("special_reward_timer").ToString().ToNullableInt32();
				num_friend_request=BingoProfileGameJsonData.GetField("num_friend_request").ToString().ToNullableInt32();
				num_gift_request=BingoProfileGameJsonData.GetField("num_gift_request").ToString().ToNullableInt32();
				player_since=BingoProfileGameJsonData.GetField("player_since").str;
				image_url=BingoProfileGameJsonData.GetField("image_url").str;
				total_bingo=int.Parse(BingoProfileGameJsonData.GetField("total_bingo").ToString());
				
			
				MyDebug.Log("Total Card Used 3333.... " );
				// Only powerups_remaining, device_changed and previous_login_token are read behind
				// a presence check; every other field is read directly.
				if(BingoProfileGameJsonData.GetField("powerups_remaining")!=null)
				{
					powerup_remaining=int.Parse(BingoProfileGameJsonData.GetField("powerups_remaining").ToString());
				}
				MyDebug.Log("Total Card Used powerups_remaining.... " +powerup_remaining);
				if(BingoProfileGameJsonData.GetField("device_changed")!=null)
				{
					string str=BingoProfileGameJsonData.GetField("device_changed").ToString();
					// Exact string comparisons: "TRUE" or "1" match neither branch, so
					// device_changed keeps its prior value in that case.
					if(string.Equals(str,"True")||string.Equals(str,"true"))
						device_changed=true;
					else if(string.Equals(str,"False")||string.Equals(str,"false"))
						device_changed=false;

					MyDebug.Log("Totasl Card Used device_changed.... "+device_changed);
				}
				if(BingoProfileGameJsonData.GetField("previous_login_token")!=null)
				{
					previous_login_token=BingoProfileGameJsonData.GetField("previous_login_token").str;
				}
				// Tokens are masked in the log: an empty token prints nothing and any other token
				// prints four asterisks.
				MyDebug.Log("Totasl Card Used previous_login_token.... "+(string.IsNullOrEmpty(previous_login_token)?"":"****"));
				
				
				
				MyDebug.Log("Totasl Card Used 44444.... " );
				// This dump runs before the #-escape decoding below, so the jigsaw and achievement
				// strings are logged in their encoded form.
				MyDebug.Log(
					"First Name "+first_name+														
					"\nLast Name "+last_name+
					"\nemail "+email+
					"\nCurrent Level "+current_level+
					"\nxp_earned "+xp_earned+
					"\nticket_bought "+ticket_bought+														
					"\nlogintoken "+(string.IsNullOrEmpty(logintoken)?"":"****")+
					"\ntotal_jigsaw_completed "+total_jigsaw_completed+
					"\ntotal_card_used "+total_card_used+
					"\njigsaw_data_string "+jigsaw_data_string+
					"\nachievement_data_string "+achievement_data_string+
					"\ntotal_free_spin_count "+total_free_spin_count+
					"\ntotal_scratch_count "+total_scratch_count+
					"\ndaily_bonus_time_remaining "+daily_bonus_time_remaining+
					"\nis_daily_bonus_collected "+is_daily_bonus_collected+
					"\nspecial_timer_reward "+special_timer_reward+
					"\nnum_friend_request "+num_friend_request+
					"\nnum_gift_request "+num_gift_request+
					"\nplayer_since "+player_since+
					"\nTotal Bingo "+total_bingo+
					"\nImage Url "+image_url+
					"\nDevice Changed "+device_changed+
					"\nprevious_login_token  "+(string.IsNullOrEmpty(previous_login_token)?"":"****")+
					" \n Powerups remaining "+powerup_remaining);

				
				// Undoes the server's escape scheme: #q becomes a double quote, #n a newline, #r a
				// carriage return, #x "<" and #c ">". For example "#xa #qb#q#c" becomes <a "b">.
				// None of the replacements outputs a "#", so no new escape can appear partway
				// through and the order of the calls does not change the result.
				if(!(string.IsNullOrEmpty(jigsaw_data_string)))
				{
					jigsaw_data_string=jigsaw_data_string.Replace("#q","\"");
					jigsaw_data_string=jigsaw_data_string.Replace("#n","\n");
					jigsaw_data_string=jigsaw_data_string.Replace("#r","\r");
					jigsaw_data_string=jigsaw_data_string.Replace("#x","<");
					jigsaw_data_string=jigsaw_data_string.Replace("#c",">");
					
				}
				
				
				
				if(!string.IsNullOrEmpty(achievement_data_string))
				{
					achievement_data_string=achievement_data_string.Replace("#q","\"");
					achievement_data_string=achievement_data_string.Replace("#n","\n");
					achievement_data_string=achievement_data_string.Replace("#r","\r");
					achievement_data_string=achievement_data_string.Replace("#x","<");
					achievement_data_string=achievement_data_string.Replace("#c",">");
					
				}	
				
				
				
				MyDebug.Log("Achievement Data String \n"+achievement_data_string);
				
				// The in_app_purchase node is fetched into a local that nothing else in this
				// constructor reads.
				JSONObject iapJSON=BingoProfileGameJsonData.GetField("in_app_purchase");
				
			}

            else
            {
                // Empty-payload path: logs an error instead of throwing, leaving the object with
                // default values.
                Defined.parserType = PARSERTYPE.NONE;
                MyDebug.Log("GAME DATA ERROR FROM RETRIEVING OPERATIONS ");	
            }
				
			Defined.parserType=PARSERTYPE.NONE;

        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        ~BingoProfileGameData()
        {
            Dispose();
        }
        /// <summary>
        /// Repeats the constructor's parsing on an already existing instance, so any field not
        /// rewritten here keeps its earlier value. Unlike the constructor it does not read
        /// "device_changed", and powerups_remaining and previous_login_token keep their old values
        /// when their keys are absent.
        /// </summary>
        public void FacebookFriendProfile(string gamejsondata)
        {
            Defined.parserType = PARSERTYPE.BingoProfileGameData;
            JSONObject BingoProfileGameJsonData = new JSONObject(gamejsondata);

            MyDebug.Log("BingoProfileGameData JSON");

            if (BingoProfileGameJsonData.Count > 2)//checking if it has only { } then count will be 2
            {
                MyDebug.Log("BingoProfileGameData JSON parsing start...!!");

                id = BingoProfileGameJsonData.GetField("id").ToString().ToNullableInt32();
                first_name = BingoProfileGameJsonData.GetField("first_name").str;
                last_name = BingoProfileGameJsonData.GetField("last_name").str;


                total_coins = BingoProfileGameJsonData.GetField("coins").ToString().ToNullableInt32();
                keys = BingoProfileGameJsonData.GetField("keys").ToString().ToNullableInt32();
                total_daubs = int.Parse(BingoProfileGameJsonData.GetField("total_daubs").ToString());
                email = BingoProfileGameJsonData.GetField("email").str;
                // Same 0-to-1 level mapping as in the constructor.
                current_level = (BingoProfileGameJsonData.GetField("current_level").ToString().ToNullableInt32() == 0) ? 1 : BingoProfileGameJsonData.GetField("current_level").ToString().ToNullableInt32();
                powerups_used = BingoProfileGameJsonData.GetField("powerups_used").ToString().ToNullableInt32();
                xp_earned = BingoProfileGameJsonData.GetField("xp_earned").ToString().ToNullableInt32();
                ticket_bought = BingoProfileGameJsonData.GetField("ticket_bought").ToString().ToNullableInt32();
                logintoken = BingoProfileGameJsonData.GetField("login_token").str;
                total_jigsaw_completed = (BingoProfileGameJsonData.GetField("total_jigsaw_completed").ToString()).ToNullableInt32();
                total_card_used = (BingoProfileGameJsonData.GetField("total_card_used").ToString()).ToNullableInt32();

                MyDebug.Log("Totasl Card Used .... ");

                jigsaw_data_string = BingoProfileGameJsonData.GetField("jigsaw_data_string").str;

                if (string.IsNullOrEmpty(jigsaw_data_string))
                {
                    jigsaw_data_string = string.Empty;
                }
                achievement_data_string = BingoProfileGameJsonData.GetField("achievement_data_string").str;

                if (string.IsNullOrEmpty(achievement_data_string))
                {
                    achievement_data_string = string.Empty;
                }
                MyDebug.Log("Totasl Card Used 2222.... ");
                total_free_spin_count = BingoProfileGameJsonData.GetField("total_free_spin_count").ToString().ToNullableInt32();
                total_scratch_count = BingoProfileGameJsonData.GetField("total_scratch_count").ToString().ToNullableInt32();
                daily_bonus_time_remaining = BingoProfileGameJsonData.GetField("daily_bonus_time_remaining").ToString().ToNullableInt32();
                // bool.Parse throws on anything but true/false text, in the same way as in the
                // constructor.
                is_daily_bonus_collected = bool.Parse(BingoProfileGameJsonData.GetField("is_daily_bonus_collected").ToString());


                special_timer_reward = BingoProfileGameJsonData.GetField("special_reward_timer").ToString().ToNullableInt32();
                num_friend_request = BingoProfileGameJsonData.GetField("num_friend_request").ToString().ToNullableInt32();
                num_gift_request = BingoProfileGameJsonData.GetField("num_gift_request").ToString().ToNullableInt32();
                player_since = BingoProfileGameJsonData.GetField("player_since").str;
                image_url = BingoProfileGameJsonData.GetField("image_url").str;
                total_bingo = int.Parse(BingoProfileGameJsonData.GetField("total_bingo").ToString());


                MyDebug.Log("Totasl Card Used 3333.... ");
                if (BingoProfileGameJsonData.GetField("powerups_remaining") != null)
                {
                    powerup_remaining = int.Parse(BingoProfileGameJsonData.GetField("powerups_remaining").ToString());
                }

                // previous_login_token is overwritten only when the key exists; otherwise the
                // value from an earlier parse remains.
                if (BingoProfileGameJsonData.GetField("previous_login_token") != null)
                {
                    previous_login_token = BingoProfileGameJsonData.GetField("previous_login_token").str;
                }
                MyDebug.Log("Totasl Card Used previous_login_token.... " + (string.IsNullOrEmpty(previous_login_token) ? "" : "****"));



                MyDebug.Log("Totasl Card Used 44444.... ");
                MyDebug.Log(
                    "First Name " + first_name +
                    "\nLast Name " + last_name +
                    "\nemail " + email +
                    "\nCurrent Level " + current_level +
                    "\nxp_earned " + xp_earned +
                    "\nticket_bought " + ticket_bought +
                    "\nlogintoken " + (string.IsNullOrEmpty(logintoken) ? "" : "****") +
                    "\ntotal_jigsaw_completed " + total_jigsaw_completed +
                    "\ntotal_card_used " + total_card_used +
                    "\njigsaw_data_string " + jigsaw_data_string +
                    "\nachievement_data_string " + achievement_data_string +
                    "\ntotal_free_spin_count " + total_free_spin_count +
                    "\ntotal_scratch_count " + total_scratch_count +
                    "\ndaily_bonus_time_remaining " + daily_bonus_time_remaining +
                    "\nis_daily_bonus_collected " + is_daily_bonus_collected +
                    "\nspecial_timer_reward " + special_timer_reward +
                    "\nnum_friend_request " + num_friend_request +
                    "\nnum_gift_request " + num_gift_request +
                    "\nplayer_since " + player_since +
                    "\nTotal Bingo " + total_bingo +
                    "\nImage Url " + image_url +
                    "\nDevice Changed " + device_changed +
                    "\nprevious_login_token  " + (string.IsNullOrEmpty(previous_login_token) ? "" : "****") +
                    " \n Powerups remaining " + powerup_remaining);


                // Same #-escape decoding as the constructor; the encoded form is what was logged
                // above.
                if (!(string.IsNullOrEmpty(jigsaw_data_string)))
                {
                    jigsaw_data_string = jigsaw_data_string.Replace("#q", "\"");
                    jigsaw_data_string = jigsaw_data_string.Replace("#n", "\n");
                    jigsaw_data_string = jigsaw_data_string.Replace("#r", "\r");
                    jigsaw_data_string = jigsaw_data_string.Replace("#x", "<");
                    jigsaw_data_string = jigsaw_data_string.Replace("#c", ">");

                }



                if (!string.IsNullOrEmpty(achievement_data_string))
                {
                    achievement_data_string = achievement_data_string.Replace("#q", "\"");
                    achievement_data_string = achievement_data_string.Replace("#n", "\n");
                    achievement_data_string = achievement_data_string.Replace("#r", "\r");
                    achievement_data_string = achievement_data_string.Replace("#x", "<");
                    achievement_data_string = achievement_data_string.Replace("#c", ">");

                }



                MyDebug.Log("Achievement Data String \n" + achievement_data_string);

                JSONObject iapJSON = BingoProfileGameJsonData.GetField("in_app_purchase");
            }

            else
            {
                Defined.parserType = PARSERTYPE.NONE;
                MyDebug.Log("GAME DATA ERROR FROM RETRIEVING OPERATIONS ");
            }

            Defined.parserType = PARSERTYPE.NONE;

        }

        /// <summary>
        /// Pushes the parsed profile into local storage and live game state, then refreshes
        /// dependent managers. Call it only after parsing, since every value written comes from
        /// this object's fields. The order matters in two places: "AchievementData" is written
        /// before it is reloaded at the end, and "PieceID" is stored before
        /// PuzzleManager.instance.Start() runs.
        /// </summary>
        public void SavePlayerPrefsData()
        {
            // When the Facebook reward flag is set, the stored coin total becomes server coins
            // plus Defined.FacebookLoginReward, for example 1000 + 500 = 1500. total_coins itself
            // keeps the server value.
            if (Defined.GiveFBRewardCoins)
            {
                PlayerSession.setCoins(total_coins + Defined.FacebookLoginReward);	// setting new total coins
                if (SceneLoader.instance.IsShowBanner)
                {
                    // 1 - x swaps ShowBanner between 0 and 1, for example 1 becomes 0. This
                    // happens only on the reward path and only when IsShowBanner is true.
                    SceneLoader.instance.ShowBanner = 1 - SceneLoader.instance.ShowBanner;
                }
            }
            else
            {
                PlayerSession.setCoins(total_coins);    // setting new total coins

            }

            PlayerSession.setTotalKeys(keys);
            MyPrefs.SetInt("UserTotalDaubs", total_daubs);
            PlayerSession.setProfileLevel(current_level);

            PlayerSession.setXp(xp_earned);

            MyPrefs.SetInt("UserTotalCardUsed", total_card_used);


            MyPrefs.SetInt("TotalJigsawCompleted", total_jigsaw_completed);
            MyPrefs.SetInt("UserTotalPowerupsUsed", powerups_used);

            PlayerSession.setBingoCount(total_bingo);

            PlayerSession.setBingoTickets(ticket_bought);
            PlayerSession.setProfileBingoPowerUps(powerup_remaining);

            MyDebug.Log("<b>Server Achievement Data = </b>"+achievement_data_string);
            // Saved in decoded form; the MyPrefs.Load call at the end of this method reads it back
            // from this key.
            MyPrefs.SetString("AchievementData", achievement_data_string);


            PlayerSession.setScratcherCount(total_scratch_count);

            PlayerSession.setWheelSpinCount(total_free_spin_count);

            MyDebug.Log("######################SAVE PLAYER PREFS DATA #############################" +
                "\nTOTAL COINS " + total_coins +
                " \n TOTAL KEYS " + keys +
                " \n TOTAL DAUBS " + total_daubs +
                " \n CURRENT LEVEL " + current_level +
                " \n XP EARNED " + xp_earned +

                " \n USER TOTAL CARD USED " + total_card_used +

                " \n TOTAL BINGO " + total_bingo +

                " \n TOTAL CARD USED " + total_card_used +

                " \n POWER UPS REMAINING " + powerup_remaining +
                " \n TICKET BOUGHT " + ticket_bought);

            // Stored before PuzzleManager.instance.Start() so that anything Start reads from
            // "PieceID" sees the new jigsaw data.
            MyPrefs.SetString("PieceID", jigsaw_data_string);
            ObjManager.gameLogic.BingoUpdateUserProfile();
            // Computed from current_level and xp_earned on this object, not from PlayerSession.
            ProfileManager.TotalXp = getXPFraction();
            ProfileManager.Level = PlayerSession.getLevels();
            // Unlocks themes for the level just stored; it only ever sets themes to unlocked and
            // never locks one.
            UnlockThemesByLevels(current_level);
            
            PuzzleManager.instance.Start();

            // The tutorial defaults are read back from PlayerSession after the setters above, so
            // they reflect the values just stored, including any Facebook coin reward.
            if (TutorialManager.IsActive)
            {
                TutorialManager.defaultCoins = PlayerSession.getCoins();
                TutorialManager.defaultKeys = PlayerSession.getTotalKeys();
                TutorialManager.defaultPowerUps = PlayerSession.getBingoPowerUps();
                TutorialManager.defaultTickets = PlayerSession.getBingoTickets();

            }

            MyDebug.Log("LOAD ACHIEVEMENT #############################################################################################");
            // Sets the load flag and then fills the debug holder's achievement list from the
            // "AchievementData" string written earlier in this method.
            Defined.isLoadAchievement = true;
            MyDebug.instance.loadAchievementData = MyPrefs.Load<List<AchievementManager.AchievementData>>("AchievementData", false);
        }

        /// <summary>
        /// Returns how far xp_earned has moved through the current level's XP band, as (xp -
        /// bandStart) / (bandEnd - bandStart). For example, with band start 100, band end 300 and
        /// xp 200, the result is 100 / 200 = 0.5. Nothing clamps the value, so XP outside the band
        /// gives a value below 0 or above 1. Float division means equal bounds give infinity or NaN
        /// instead of an exception.
        /// </summary>
        public float getXPFraction()
        {
            int levelNo = current_level;
            int prevLvlXP = LoadFile.instance.gatXpbyCurrentLevel(levelNo);
            int currentLvlXP = LoadFile.instance.gatMaxXpbyLevel(levelNo);
            int myXP = xp_earned;

            float xpFraction = ((float)myXP - prevLvlXP) / (float)(currentLvlXP - prevLvlXP);

            return xpFraction;
        }


        /// <summary>
        /// Goes through every roomcardinfo entry and unlocks each theme whose required level is at
        /// or below levelnumber. For example, at level 5 an entry with level 3 is unlocked and one
        /// with level 6 is left unchanged.
        /// </summary>
        public void UnlockThemesByLevels(int levelnumber)
        {
            for (int p = 0; p < LoadFile.instance.roomcardinfo.Count; p++)
            {
                // Entries whose themeopen is "NONE" unlock nothing and are skipped.
                if (LoadFile.instance.roomcardinfo[p].themeopen != "NONE")
                {
                    if (LoadFile.instance.roomcardinfo[p].level <= levelnumber)
                    {
                        // themeopen must exactly match a BingoThemes member name (Enum.Parse is
                        // case-sensitive here); any other text throws ArgumentException and stops
                        // the loop.
                        BingoThemes th = (BingoThemes)Enum.Parse(typeof(BingoThemes), LoadFile.instance.roomcardinfo[p].themeopen);
                        PlayerSession.setThemeStatus(th, 1);
                    }
                    
                }
            }
        }

        /// <summary>
        /// A list that ignores adding the same object twice. InAppPurchases does not override
        /// Equals, so Contains compares references and two separate objects with equal title and
        /// amount are both kept.
        /// </summary>
        public class InAppList
        {
            public List<InAppPurchases> inapplist = new List<InAppPurchases>();

            public void AddInApp(InAppPurchases _inapp)
            {
                if (!inapplist.Contains(_inapp))
                    inapplist.Add(_inapp);
            }
        }

        public class InAppPurchases
        {
            public string title;
            public int amount;
        }
    }


    /// <summary>
    /// Parses the statistics form of a player profile into public fields. Unlike
    /// BingoProfileGameData, an empty payload throws, so callers must be ready to catch the
    /// exception.
    /// </summary>
    [Serializable]
    public class UserProfileParser : IDisposable
    {
        public int id;
        public string first_name;
        public string last_name;
        public string email;
        public int total_daubs;
        public int tokens;
        public int coins;
        public int powerups_remaining;
        public int keys;
        public int bingo_win;
        public int tickets_purchased;
        public int current_level;
        public int xp_earned;
        public int achievements_won;
        public int jigsaw_pieces_collected;
        public int powerups_used;
        public int bingo_played;
        public int tournaments_participated;
        public int tournaments_won;
        public int best_tournament_position;
        public int best_bingo_position;
        public int daily_free_tickets_available;
        public bool is_invited_facebook_friend;
        public bool is_gifted_to_friend;
        public bool is_bingo_on_all_card;
        public int fastest_bingo;
        public int ticket_bought;
        public int bonus_coins_and_tickets;
        public int mystery_chests_opened;
        public int free_daubs_collected;
        public int keys_collected_in_game;
        public int bingo_by_vertical_pattern;
        public int bingo_by_horizontal_pattern;
        public int bingo_by_diagonal_pattern;
        public int bingo_by_corner_pattern;
        public int coins_collected_in_game;
        public string player_since;
        /// <summary>
        /// Stays null when the payload's "powerup" value is JSON null, so readers must check it
        /// before use.
        /// </summary>
        public PowerUpCounts powerup;
        public InAppPurchases InAppObj;
        JSONObject userProfile_json;

        public class PowerUpCounts
        {
            public int FreeCell_Count;
            public int FreeCoins_Count;
            public int MysteryChest_Count;
            public int InstantBingo_Count;
            public int DoublePayout_Count;
            public int RevealAndDaub_Count;
        }

        /// <summary>
        /// Same reference-based duplicate check as BingoProfileGameData.InAppList; the two nested
        /// types are separate and not interchangeable.
        /// </summary>
        public class InAppList
        {
            public List<InAppPurchases> inapplist = new List<InAppPurchases>();

            public void AddInApp(InAppPurchases _inapp)
            {
                if (!inapplist.Contains(_inapp))
                    inapplist.Add(_inapp);
            }
        }

        public class InAppPurchases
        {
            public string title;
            public int amount;
        }

        /// <summary>
        /// Reads each field by key in the order listed; the "id" key is never read, so id stays 0.
        /// The shared parser marker is reset on both the success path and the throwing path.
        /// </summary>
        public UserProfileParser(string jsonstring)
        {
            Defined.parserType = PARSERTYPE.UserProfileParser;
            JSONObject userProfileJSON = new JSONObject(jsonstring);
            MyDebug.Log("_____Inside UserProfileParser()" + jsonstring);
            if (userProfileJSON.Count > 2)//checking if it has only { } then count will be 2
            {
                first_name = userProfileJSON.GetField("first_name").str;
                last_name = userProfileJSON.GetField("last_name").str;
                email = userProfileJSON.GetField("email").str;
                total_daubs = userProfileJSON.GetField("total_daubs").ToString().ToNullableInt32();
                tokens = userProfileJSON.GetField("tokens").ToString().ToNullableInt32();
                coins = userProfileJSON.GetField("coins").ToString().ToNullableInt32();
                keys = userProfileJSON.GetField("keys").ToString().ToNullableInt32();
                bingo_win = userProfileJSON.GetField("bingo_win").ToString().ToNullableInt32();
                tickets_purchased = userProfileJSON.GetField("tickets_purchased").ToString().ToNullableInt32();
                current_level = userProfileJSON.GetField("current_level").ToString().ToNullableInt32();
                xp_earned = userProfileJSON.GetField("xp_earned").ToString().ToNullableInt32();
                achievements_won = userProfileJSON.GetField("achievements_won").ToString().ToNullableInt32();
                jigsaw_pieces_collected = userProfileJSON.GetField("jigsaw_pieces_collected").ToString().ToNullableInt32();
                powerups_used = userProfileJSON.GetField("powerups_used").ToString().ToNullableInt32();
                bingo_played = userProfileJSON.GetField("bingo_played").ToString().ToNullableInt32();
                tournaments_participated = userProfileJSON.GetField("tournaments_participated").ToString().ToNullableInt32();
                tournaments_won = userProfileJSON.GetField("tournaments_won").ToString().ToNullableInt32();
                best_tournament_position = userProfileJSON.GetField("best_tournament_position").ToString().ToNullableInt32();
                best_bingo_position = userProfileJSON.GetField("best_bingo_position").ToString().ToNullableInt32();
                daily_free_tickets_available = userProfileJSON.GetField("daily_free_tickets_available").ToString().ToNullableInt32();
                is_invited_facebook_friend = bool.Parse(userProfileJSON.GetField("is_invited_facebook_friend").ToString());
                is_gifted_to_friend = bool.Parse(userProfileJSON.GetField("is_gifted_to_friend").ToString());
                is_bingo_on_all_card = bool.Parse(userProfileJSON.GetField("is_bingo_on_all_card").ToString());
                fastest_bingo = userProfileJSON.GetField("fastest_bingo").ToString().ToNullableInt32();
                ticket_bought = userProfileJSON.GetField("ticket_bought").ToString().ToNullableInt32();
                // The key read is "bounus_coins_and_tickets", spelled differently from the field;
                // renaming either the key or the field here breaks the mapping.
                bonus_coins_and_tickets = userProfileJSON.GetField("bounus_coins_and_tickets").ToString().ToNullableInt32();
                mystery_chests_opened = userProfileJSON.GetField("mystery_chests_opened").ToString().ToNullableInt32();
                free_daubs_collected = userProfileJSON.GetField("free_daubs_collected").ToString().ToNullableInt32();
                keys_collected_in_game = userProfileJSON.GetField("keys_collected_in_game").ToString().ToNullableInt32();
                bingo_by_vertical_pattern = userProfileJSON.GetField("bingo_by_vertical_pattern").ToString().ToNullableInt32();
                bingo_by_horizontal_pattern = userProfileJSON.GetField("bingo_by_horizontal_pattern").ToString().ToNullableInt32();
                bingo_by_diagonal_pattern = userProfileJSON.GetField("bingo_by_diagonal_pattern").ToString().ToNullableInt32();
                bingo_by_corner_pattern = userProfileJSON.GetField("bingo_by_corner_pattern").ToString().ToNullableInt32();
                coins_collected_in_game = userProfileJSON.GetField("coins_collected_in_game").ToString().ToNullableInt32();
                player_since = userProfileJSON.GetField("player_since").str;



                JSONObject powerupJSON = userProfileJSON.GetField("powerup");

                // A JSON null value serialises as the text "null", which is what this comparison
                // detects; in that case no PowerUpCounts object is created.
                if (powerupJSON.ToString() != "null")
                {
                    powerup = new PowerUpCounts();

                    powerup.FreeCell_Count = (powerupJSON.GetField("free_cell").ToString()).ToNullableInt32();
                    powerup.InstantBingo_Count = (powerupJSON.GetField("instant_bingo").ToString()).ToNullableInt32();
                    // Reads the key "mystry_chests", which is spelled differently from the field
                    // name.
                    powerup.MysteryChest_Count = (powerupJSON.GetField("mystry_chests").ToString()).ToNullableInt32();
                    powerup.RevealAndDaub_Count = (powerupJSON.GetField("reveal_and_daub").ToString()).ToNullableInt32();
                    powerup.DoublePayout_Count = (powerupJSON.GetField("double_payout").ToString()).ToNullableInt32();
                    powerup.FreeCoins_Count = (powerupJSON.GetField("free_coins").ToString()).ToNullableInt32();
                }


                JSONObject iapJSON = userProfileJSON.GetField("in_app_purchase");
            }
            else
            {
                Defined.parserType = PARSERTYPE.NONE;
                // The marker is set back to NONE before throwing, so the shared state is left
                // clean for the next parser.
                throw new Exception("Unable to Sync Profile Data...!! Reload Game");
            }
            Defined.parserType = PARSERTYPE.NONE;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        ~UserProfileParser()
        {
            Dispose();
        }
    }

    /// <summary>
    /// One entry in a friend or gift list. Which fields are filled depends on the constructor: the
    /// two-argument form picks the online-friend or the gift-request layout, and the one-argument
    /// form reads the all-friends layout. The texture flags are set by DownLoadImage.
    /// </summary>
    [Serializable]
    public class GiftProfile : IDisposable
    {

        public int id;
        public string userLoginToken;
        public string sentToToken;
        public GIFTTYPE gifttype;
        public bool IsAsked;
        public bool IsConfirmed;
        public bool ISSend;
        public string full_name;
        public string image_url;
        public int gift_value;
        /// <summary>
        /// Starts as the default profile photo and is replaced by the downloaded image only when
        /// the download succeeds.
        /// </summary>
        public Texture profiletexture;
        /// <summary>
        /// Set to true, together with isTextureApplied, on every path through DownLoadImage,
        /// whether the download succeeded, failed or was skipped.
        /// </summary>
        public bool isTextureApply;
        public bool isTextureOperate;
        public bool isTextureApplied;
        public bool isOnline;
        public bool can_send_gift;
        public int time_remaining;
        public int numberOfCard;
        public string roomName;

        /// <summary>
        /// isFriendList picks the parsing layout: true reads the friend-list keys (id, name,
        /// imageUrl, online, cards, roomName), false reads the gift-request keys.
        /// </summary>
        public GiftProfile(JSONObject js, bool isFriendList)
        {
            MyDebug.Log("___isFriendList___" + isFriendList);
            if (isFriendList)
            {
                OnlyFriendList(js);
            }
            else
            {
                WithoutFriends(js);
            }
        }


        public GiftProfile(JSONObject js)
        {
            GetAllFriendList(js);
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Coroutine that loads image_url into profiletexture, falling back to the default photo.
        /// It sets the default first, so the entry has an image while the download runs. The loop
        /// keeps yielding frames until the request is done; an error at any point disposes the
        /// request, marks the texture flags and ends the coroutine with the default photo still
        /// set. An empty image_url skips the network request entirely.
        /// </summary>
        public IEnumerator DownLoadImage()
        {
            profiletexture = ObjectRefs.instance.tournamentLeaderboardRefs.DefaultProfilePhoto;
            if (!(string.IsNullOrEmpty(image_url)))
            {
                WWW www = new WWW(image_url);
                // The loop exits normally only when the request is done with no error; the error
                // case leaves through the yield break inside.
                while (!www.isDone || !(string.IsNullOrEmpty(www.error)))
                {

                    if (!(string.IsNullOrEmpty(www.error)))
                    {
                        www.Dispose();
                        isTextureApply = true;
                        isTextureApplied = true;
                        yield break;
                    }
                    yield return null;
                }
                Texture2D texture = www.texture;
                // Texture2D.Compress(false) compresses the image in GPU memory at normal rather
                // than high quality before it is assigned.
                texture.Compress(false);
                profiletexture = texture;
                isTextureApply = true;
                isTextureApplied = true;
                MyDebug.Log("Bytes Downloaded ===> Leaderboard Player " + www.bytesDownloaded);
                www.Dispose();
                // Yields the texture as the coroutine's last value after the fields are already
                // set, so callers can read either one.
                yield return texture;
            }
            else
            {

                profiletexture = ObjectRefs.instance.tournamentLeaderboardRefs.DefaultProfilePhoto;
                isTextureApply = true;
                isTextureApplied = true;
                yield return ObjectRefs.instance.tournamentLeaderboardRefs.DefaultProfilePhoto;
            }

        }



        #region parsing

        /// <summary>
        /// Friend-list layout: the player identifier comes from "id" into userLoginToken, and
        /// roomName is rewritten into a display label using the card count.
        /// </summary>
        public void OnlyFriendList(JSONObject js)
        {
            Defined.parserType = PARSERTYPE.GiftProfile_WITHFRIENDS;
            MyDebug.Log("_________OnlyFriendList______________json data ---- " + js.ToString());
            userLoginToken = js.GetField("id").str;
            full_name = js.GetField("name").str;
            image_url = js.GetField("imageUrl").str;

            isOnline = bool.Parse(js.GetField("online").ToString());
            // int.Parse on the JSON text, so "cards" must be an integer literal; a non-numeric
            // value throws.
            numberOfCard = int.Parse(js.GetField("cards").ToString());
            roomName = js.GetField("roomName").str;

            // Only counts above 1 use the plural; for example 3 cards in room "Lobby" gives "3
            // Cards in Lobby", while 1 or 0 gives "1 Card in Lobby" or "0 Card in Lobby".
            if (numberOfCard > 1)
            {
                roomName = numberOfCard.ToString() + " Cards in " + roomName;
            }
            else
            {
                roomName = numberOfCard.ToString() + " Card in " + roomName;
            }
            if (roomName == "null")
            {
                roomName = string.Empty;
            }

            // The server can send the text "null" as well as a real null; both become string.Empty
            // so DownLoadImage takes the default-photo path.
            if (image_url == "null" || image_url == null)
            {
                image_url = string.Empty;
            }
            Defined.parserType = PARSERTYPE.NONE;

        }

        /// <summary>
        /// Gift-request layout: reads the request id, sender and receiver tokens, gift type, the
        /// asked/confirmed flags, display data and gift amount.
        /// </summary>
        public void WithoutFriends(JSONObject js)
        {
            Defined.parserType = PARSERTYPE.GiftProfile_WITHOUTFRIENDS;
            MyDebug.Log("________________________________________WithoutFriends_______________: json data : " + js.ToString());
            id = int.Parse(js.GetField("id").ToString());
            userLoginToken = js.GetField("user_login_token").str;
            sentToToken = js.GetField("send_to_token").str;
            // gift_type must exactly match a GIFTTYPE member name; an unknown or missing value
            // makes Enum.Parse throw.
            gifttype = (GIFTTYPE)Enum.Parse(typeof(GIFTTYPE), js.GetField("gift_type").str);
            IsAsked = bool.Parse(js.GetField("is_asked").ToString());
            IsConfirmed = bool.Parse(js.GetField("confirmed").ToString());
            full_name = js.GetField("full_name").str;
            image_url = js.GetField("image_url").str;
            if (string.IsNullOrEmpty(image_url) || image_url == "null")
            {
                image_url = string.Empty;
            }
            gift_value = int.Parse(js.GetField("gift_value").ToString());

            MyDebug.Log("full_name   " + full_name + "ID " + id + " , UserLoginToken " + userLoginToken + "  ,  Sendtotoken " + sentToToken);

            Defined.parserType = PARSERTYPE.NONE;

        }

        /// <summary>
        /// All-friends layout: reads login token, online state, whether a gift can be sent, the
        /// remaining time, name and picture.
        /// </summary>
        public void GetAllFriendList(JSONObject js)
        {
            MyDebug.Log("_______________GetAllFriendList___________________ JSON Data : " + js.ToString());
            Defined.parserType = PARSERTYPE.GiftProfile_ALLFRIENDS;
            userLoginToken = js.GetField("login_token").str;
            isOnline = bool.Parse(js.GetField("online").ToString());
            can_send_gift = bool.Parse(js.GetField("can_send_gift").ToString());
            float num;
            // Parsed as a float and then cut toward zero, so "12.7" becomes 12; text that does not
            // parse, such as null, gives 0 instead of throwing.
            time_remaining = float.TryParse(js.GetField("time_remaining").ToString(), out num) ? (int)num : 0;
            full_name = js.GetField("full_name").str;
            image_url = js.GetField("image_url").str;
            if (string.IsNullOrEmpty(image_url) || image_url == "null")
            {
                image_url = string.Empty;
            }
            Defined.parserType = PARSERTYPE.NONE;
        }

        #endregion


        #region ServerActions
        /// <summary>
        /// Server actions.
        /// </summary>
        /// <param name="req">Req.</param>
        /// <param name="player_id">Player id.</param>
        /// <param name="_sendgift">Sendgift.</param>
        /// <param name="_gift_value">Gift value.</param>
        /// <param name="index">Index.</param>
        public void ServerAction(REQUESTACTION req, string player_id, GIFTTYPE _sendgift = GIFTTYPE.none, int _gift_value = 0, int index = 0)
        {
            // Sends the request through Defined.bingoServerProfile. Only SEND uses _gift_value,
            // which is turned into text by the + "" (50 becomes "50"). Only ASK passes the gift
            // type with index. ACCEPT and DELETE use player_id alone, and any other REQUESTACTION
            // value does nothing.
            switch (req)
            {
                case REQUESTACTION.SEND:
                    Defined.bingoServerProfile.SendGiftToPlayer(player_id, _sendgift, _gift_value + "");
                    break;
                case REQUESTACTION.ASK:
                    Defined.bingoServerProfile.AskGiftFromFriend(player_id, _sendgift, index);
                    break;
                case REQUESTACTION.ACCEPT:
                    Defined.bingoServerProfile.ReceiveGiftFromPlayer(player_id);
                    break;
                case REQUESTACTION.DELETE:
                    Defined.bingoServerProfile.DeleteGiftRequest(player_id);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Finalizer whose only action is Dispose, which releases nothing and only calls
        /// GC.SuppressFinalize; the same pattern is used in the two other classes.
        /// </summary>
        ~GiftProfile()
        {
            Dispose();
        }
    }


}
