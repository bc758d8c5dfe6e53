using System;

namespace TordeRex
{
    /// <summary>
    /// The daily bonus of the player's level, from "Daily_Bonus" of the pattern data.
    /// </summary>
    [Serializable]
    public class DailyBonusAward
    {
        public int LevelCoinsReward;
        public int LevelTicketsReward;

        public void DailyRewardOperation(string json, int playerlevel)
        {
            if (!string.IsNullOrEmpty(json) && playerlevel > 0)
            {
                JSONObject dataobject = new JSONObject(json, false);
                JSONObject bonusobject = dataobject["Daily_Bonus"][0];
                // Levels above the last entry get the last entry's bonus
                int level = playerlevel > bonusobject.Count ? bonusobject.Count : playerlevel;
                JSONObject levelbonusobject = bonusobject.GetField(level.ToString());
                LevelTicketsReward = int.Parse(levelbonusobject.GetField("Bingo_Tickets").ToString());
                LevelCoinsReward = int.Parse(levelbonusobject.GetField("Coins").ToString());
            }
        }
    }
}
