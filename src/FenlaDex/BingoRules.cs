using System.Collections.Generic;

namespace FenlaDex
{
	/// <summary>
	/// Reads the winning patterns of a room from the pattern data ("Bingo_Rules"). A pattern is the
	/// list of the card cells to daub; cells are numbered down the columns (cell = column * size + row),
	/// so on a 5x5 card B is cells 0-4 and the free centre is cell 12.
	/// </summary>
	public class BingoRules
	{
		const string DEFAULT_RULES = "Default";	//rooms without patterns of their own play the 13 lines

		public List<List<int>> LoadRuleFile(string json, BingoThemes theme)
		{
			JSONObject ruleobject = new JSONObject(json, false)["Bingo_Rules"][0];
			JSONObject patterns = ruleobject.GetField(theme.ToString());
			if (patterns == null)
			{
				patterns = ruleobject.GetField(DEFAULT_RULES);
			}

			List<List<int>> rules = new List<List<int>>();
			for (int i = 0; i < patterns.Count; i++)
			{
				List<int> pattern = new List<int>();
				for (int j = 0; j < patterns[i].Count; j++)
				{
					pattern.Add(int.Parse(patterns[i][j].ToString()));
				}
				rules.Add(pattern);
			}
			return rules;
		}
	}
}
