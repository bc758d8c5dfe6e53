namespace FenlaDex
{
	/// <summary>
	/// The player's counters: the totals kept by PlayerSession and the gains of the running match
	/// (current_*).
	/// </summary>
	public class Profile
	{
		public int cell_coin;
		public int bingoTickets;
		public int powerUps;
		public int _keys;
		public int _mystery_chest;
		public int xp;
		public int level;
		public int totalgamesplayed;
		public int theme_number;		//theme level of the room, 1-28
		public int original_coin;		//coins when the counters were loaded

		public int current_coin;
		public int current_bingo_tickets;
		public int current_keys;
		public int current_mystery_chest;
		public int current_xp;
		public int current_number_of_bingos;

		//loads the totals from the saved values
		public void getProfileValues()
		{
			cell_coin = PlayerSession.getCoins();
			original_coin = cell_coin;
			bingoTickets = PlayerSession.getBingoTickets();
			powerUps = PlayerSession.getBingoPowerUps();
			_keys = PlayerSession.getTotalKeys();
			_mystery_chest = PlayerSession.getTotalMysteryChest();
			xp = PlayerSession.getXps();
			level = PlayerSession.getLevels();
			totalgamesplayed = PlayerSession.getTotalGamesPlayed();
			theme_number = Defined.currentThemeNumber;
		}
	}
}
