using UnityEngine;
using System.Collections.Generic;

namespace FenlaDex
{
	/// <summary>
	/// Numbers the cards of the round from the numbers of the game (the server's deck): 5x5 cards,
	/// or 3x3 cards in Speed Bingo.
	/// </summary>
	public class BingoComputation
	{
		List<BingoInterface> _cards = new List<BingoInterface>();

		public BingoComputation(int cardsCount, List<int> tokens)
		{
			for (int i = 0; i < cardsCount; i++)
			{
				if (ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo)
				{
					BingoTriCard card = new BingoTriCard(tokens);
					card.BingoGenerate(BingoTriCard.FREE_CELL);
					_cards.Add(card);
				}
				else
				{
					BingoImp card = new BingoImp(tokens);
					card.BingoGenerate(BingoImp.FREE_CELL);
					_cards.Add(card);
				}
			}
		}

		public BingoInterface getBingo(int index)
		{
			return _cards[index];
		}

		//takes count numbers at random from each column
		internal static List<List<int>> DrawColumns(List<List<int>> columns, int count)
		{
			List<List<int>> drawn = new List<List<int>>();
			foreach (List<int> column in columns)
			{
				List<int> left = new List<int>(column);
				List<int> picked = new List<int>();
				while (picked.Count < count && left.Count > 0)
				{
					int pick = Random.Range(0, left.Count);
					picked.Add(left[pick]);
					left.RemoveAt(pick);
				}
				drawn.Add(picked);
			}
			return drawn;
		}
	}

	/// <summary>
	/// A card of size x size cells, numbered down the columns (cell = column * size + row) from
	/// the numbers of the game that fall in each column; the free centre holds 0.
	/// </summary>
	public abstract class BingoCard : BingoInterface
	{
		readonly int size;
		readonly List<int> numbers;
		public int[] bingocellmatrix;

		protected BingoCard(int size, List<int> tokens)
		{
			this.size = size;
			numbers = new List<int>(tokens);
			bingocellmatrix = new int[size * size];
		}

		protected abstract int ColumnOf(int number);

		//numbers the card; freeCell is left free
		public List<List<int>> BingoGenerate(int freeCell)
		{
			List<List<int>> columns = getRandomizeSet(size);
			for (int column = 0; column < size; column++)
			{
				for (int row = 0; row < size; row++)
				{
					bingocellmatrix[column * size + row] = columns[column][row];
				}
			}
			bingocellmatrix[freeCell] = 0;
			return columns;
		}

		//count different numbers of the game for each column
		public List<List<int>> getRandomizeSet(int count)
		{
			List<List<int>> columns = new List<List<int>>();
			for (int column = 0; column < size; column++)
			{
				columns.Add(new List<int>());
			}
			foreach (int number in numbers)
			{
				columns[ColumnOf(number)].Add(number);
			}
			return BingoComputation.DrawColumns(columns, count);
		}
	}

	/// <summary>
	/// A 5x5 card: B 1-15, I 16-30, N 31-45, G 46-60, O 61-75.
	/// </summary>
	public class BingoImp : BingoCard
	{
		internal const int FREE_CELL = 12;

		public BingoImp(List<int> tokens) : base(5, tokens) { }

		protected override int ColumnOf(int number) { return Defined.getColumnIndexbyMode(number); }
	}

	/// <summary>
	/// A 3x3 Speed Bingo card: columns 1-10, 11-20 and 21-30.
	/// </summary>
	public class BingoTriCard : BingoCard
	{
		internal const int FREE_CELL = 4;

		public BingoTriCard(List<int> tokens) : base(3, tokens) { }

		protected override int ColumnOf(int number) { return Defined.get3by3ColumnIndexbyMode(number); }
	}
}
