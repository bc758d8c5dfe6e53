/*
 * The player's lifetime counts of daubs, cards and power-ups used. They are kept with MyPrefs under
 * UserTotalDaubs, UserTotalCardUsed and UserTotalPowerupsUsed, the keys the profile menu and the
 * profile upload read and the login writes with the server's totals.
 */
using UnityEngine;

namespace TordeRex
{
	public class UserProfile : MonoBehaviour
	{
		public static UserProfile instance;

		public int userTotalDaubs;
		public int userTotalCardUsed;
		public int userTotalPowerupsUsed;

		// the totals as they were last loaded or saved
		int[] kept = new int[3];

		public static void CreateInstance()
		{
			if (instance == null)
			{
				GameObject go = new GameObject("_UserProfile");
				GameObject parent = GameObject.Find("_ScriptObj");
				instance = go.AddComponent<UserProfile>();
				go.transform.parent = parent.transform;
				DontDestroyOnLoad(go);
			}
		}

		void Awake()
		{
			instance = this;
			LoadUserProfile();
		}

		void LoadUserProfile()
		{
			userTotalDaubs = kept[0] = MyPrefs.GetInt("UserTotalDaubs", 0);
			userTotalCardUsed = kept[1] = MyPrefs.GetInt("UserTotalCardUsed", 0);
			userTotalPowerupsUsed = kept[2] = MyPrefs.GetInt("UserTotalPowerupsUsed", 0);
		}

		/// <summary>
		/// Adds what was counted since the last load or save to the kept totals, so that totals
		/// the login wrote in between are kept too.
		/// </summary>
		public void SaveUserProfile()
		{
			userTotalDaubs = Save("UserTotalDaubs", 0, userTotalDaubs);
			userTotalCardUsed = Save("UserTotalCardUsed", 1, userTotalCardUsed);
			userTotalPowerupsUsed = Save("UserTotalPowerupsUsed", 2, userTotalPowerupsUsed);
		}

		int Save(string key, int slot, int value)
		{
			int total = MyPrefs.GetInt(key, 0) + value - kept[slot];
			MyPrefs.SetInt(key, total);
			kept[slot] = total;
			return total;
		}
	}
}
