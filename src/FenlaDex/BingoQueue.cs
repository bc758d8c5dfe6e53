using System.Collections.Generic;

namespace FenlaDex
{
	/// <summary>
	/// The numbers of the round in calling order, as the server dealt them.
	/// </summary>
	public class BingoQueue : Queue<int>
	{
		public BingoQueue()
		{
			foreach (int token in Defined.game_play_tokens)
			{
				Enqueue(token);
			}
		}
	}
}
