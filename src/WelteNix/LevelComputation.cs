using UnityEngine;
using System.Collections.Generic;
using TordeRex;
using FenlaDex;

namespace WelteNix
{
	public class LevelComputation   {  //  Computation for LmaO : 1
	
		public LevelComputation()
		{
		}

		public static void ManualLevelCompute(string jsonstring , ThemePlay _theme_play)
		{
			JSONObject LevelJSON = new JSONObject(jsonstring, false);
			
			int Level = PlayerSession.getLevels();
			int Xps = PlayerSession.getXps();

			


			int levcount = LevelJSON["Levels"][0].Count;



			if (Level >= levcount)   // when player or lmao level has exceed json defined level
			{
			
				int LastXps = int.Parse(LevelJSON ["Levels"] [0] [levcount - 2].ToString ()); // getting second last level xps
			
				int LevelXps = int.Parse(LevelJSON ["Levels"] [0] [levcount - 1].ToString ());  // getting last level xps

					int Difference = LevelXps - LastXps;   // getting second last xps by substracting last xps by second last xp
			
					int LevelXp = LevelXps + Difference;  // calculating current level xps from difference

					int diff = (Level - levcount + 1);   // (lmaolevel - levelcount + 1) defining upper range by level count: the next level's
			
			
					int UpperXp = diff * LevelXp;   // upperxps
			
					int LowerXp = UpperXp - LevelXp;
			
					Defined.XpLowerBound = LowerXp;
					Defined.XpUpperBound = UpperXp;

					ProfileManager.TotalXp = (PlayerSession.getXPFraction ());

					if (UpperXp <= Xps)  // for true lvl up 
					{
						_theme_play._user_profile.level =  Level = Level + 1;

						PlayerSession.setProfileLevel ();   // lmao level +1
						
						ProfileManager.Level = PlayerSession.getLevels ();   // ui update

						ProfileManager.TotalXp = 0;
 					
						Defined.ISLEVELUP = true;


						if (Defined.isNormalRoomExist (ProfileManager.currentroomname)) {

							AchievementManager.instance.SetAchievementAsCompleted (AchievementType.More_Rooms);  // Level uP , Achievement for LEVEL4 Rooms

						}

						AchievementManager.instance.SetAchievementAsCompleted (AchievementType.Level_Up);  // Level uP

					}
			

			}else   // player level range lower then json define levelcount
			{ 

				int LowerXp = int.Parse(LevelJSON ["Levels"] [0] [Level - 1].ToString ());   // getting its lower value : exl : 1 lvl =70xps , lmao = 1lvl , lower bound = 70
				
				int UpperXp= int.Parse(LevelJSON ["Levels"] [0] [Level].ToString()); //  //getting its upper limit 2lvl = 80xps , upperbound =100


				MyDebug.Log ("DEFINED XPS LEVEL ===============>>>>>>>>>>>>>>   " + UpperXp);

				Defined.XpLowerBound = LowerXp;
				Defined.XpUpperBound = UpperXp;

				ProfileManager.TotalXp = (PlayerSession.getXPFraction());

				if (UpperXp <= Xps )    // if max xps reach : 100xps  == Xps
				{
					_theme_play._user_profile.level = Level = Level + 1;
					
					PlayerSession.setProfileLevel ();
					
					ProfileManager.Level = PlayerSession.getLevels ();

					LevelAwardData _levelawardata = new LevelAwardData (jsonstring);
					_levelawardata.ThemeRewardOperation (jsonstring, _theme_play._user_profile.level);
					
				
					ProfileManager.TotalXp = 0;

				
					Defined.ISLEVELUP = true;

					System.DateTime current = System.DateTime.Now;

					if(Defined.isNormalRoomExist(ProfileManager.currentroomname))
					{
						AchievementManager.instance.SetAchievementAsCompleted (AchievementType.More_Rooms);  // Level uP , Achievement for LEVEL4 Rooms

					}

					AchievementManager.instance.SetAchievementAsCompleted (AchievementType.Level_Up);  // Level uP , Achievement For LEVEL up 

					System.DateTime lastLevelUp = current.Subtract (System.TimeSpan.FromSeconds (MyPrefs.GetInt ("LastLevelUpTime", current.Second))); //subtraction for getting the exact time after which the level up happens
					string eventName = "TimeTakenForLevelUp";

					Dictionary<string, object> customParamDict = new Dictionary<string, object>()
					{
						{ "LastLevelUp", lastLevelUp.ToString () },
						{ "CurrentLevelUp", current.ToString () },															
						{ "TimeTaken",current.Subtract(lastLevelUp).ToString()}

					};

					//send custom event
					UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, customParamDict);
					MyPrefs.SetInt ("LastLevelUpTime", current.Second);
				}
			}
		}



	}
}
