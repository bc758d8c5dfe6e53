/*
 * Holds the reward amounts for one player level, filled by ScratchCardRewardOperation from the
 * ScratchCard_Reward JSON.
 */
using UnityEngine;
using TordeRex;
using FenlaDex;
using System;

namespace TordeRex
{
	[System.Serializable]
	public class ScratchCardReward
	{
		public int CoinsValue;
		public int PowerUpsValue;
		public int KeysValue;
		public int TicketsValue;
		public int ChestValue;
	
		public void ScratchCardRewardOperation(string json, int playerlevel)
		{
			if (!string.IsNullOrEmpty(json) && playerlevel > 0)
			{
			  JSONObject Reward= new JSONObject(json);
				MyDebug.Log("ScratchCard Reward VALUES : "+ Reward["ScratchCard_Reward"][0].ToString() + "  , Player Level " + playerlevel);
				// Levels above 70 use the level 70 reward values
				int N_playerLevel = playerlevel > 70 ? 70 : playerlevel;
				// Takes the first element of the ScratchCard_Reward array and looks up the level
				// written as text, e.g. level 85 reads key "70".
				JSONObject V = Reward["ScratchCard_Reward"][0].GetField(N_playerLevel.ToString());
			
				CoinsValue = int.Parse(V.GetField("Coins").ToString());
				PowerUpsValue = int.Parse(V.GetField("PowerUps").ToString());
				TicketsValue = int.Parse(V.GetField("Tickets").ToString());
				KeysValue = int.Parse(V.GetField("Key").ToString());
				ChestValue = int.Parse(V.GetField("Chest").ToString());
			}
			// Validation runs after parsing: on empty JSON or a level below 1, the values from the
			// last successful call remain and an exception is thrown.
			if (string.IsNullOrEmpty(json))
			{
				throw new Exception("Scratch Card JSON is NULL");
			}
			else if (playerlevel <= 0)
			{
				throw new Exception("Player Level is Invalid");
			}
		}
	}
}
