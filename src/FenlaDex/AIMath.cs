using UnityEngine;
using System.Collections.Generic;

namespace FenlaDex
{
	/// <summary>
	/// Picks the target patterns of the special rooms from the room's rules (_patterns): in Crazy Bingo
	/// each card gets a different pattern, in Solid Bingo all cards share the one pattern of the round.
	/// </summary>
	public static class AIMath
	{
		public static List<List<int>> _patterns;

		static List<int> _pattern_indexes = new List<int>();	//pattern order of this round
		static int _next_pattern;

		//draws the order in which the patterns are handed out this round
		public static void storePatternIndex()
		{
			List<int> indexes = new List<int>();
			for (int i = 0; i < _patterns.Count; i++)
			{
				indexes.Add(i);
			}
			_pattern_indexes.Clear();
			while (indexes.Count > 0)
			{
				int pick = Random.Range(0, indexes.Count);
				_pattern_indexes.Add(indexes[pick]);
				indexes.RemoveAt(pick);
			}
			_next_pattern = 0;
		}

		//the next pattern of the round, for one card
		public static List<int> getPatternList()
		{
			int index = _pattern_indexes[_next_pattern % _pattern_indexes.Count];
			_next_pattern++;
			return new List<int>(_patterns[index]);
		}

		//the pattern of the round
		public static List<int> getSolidPatternList()
		{
			return new List<int>(_patterns[_pattern_indexes[0]]);
		}
	}
}
