namespace FenlaDex
{
	/// <summary>
	/// What daubing a cell (or a card) pays.
	/// </summary>
	[System.Serializable]
	public class PointSystem
	{
		public int xp;
		public int cell_coin;
		public int bingoTickets;
		public int _keys;
		public int _mystery_chest;
		public bool is_bingo_cell;		//an instant-bingo cell: daubing it wins the card
	}

	/// <summary>
	/// The values of a room, from the server's bingo points: xp and coins of a cell, tickets a card costs.
	/// </summary>
	[System.Serializable]
	public class BingoPoints : PointSystem
	{
		public int purchase_ticket;
	}
}
