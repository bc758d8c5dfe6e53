/*
 * Shows the winning patterns of the room on the pattern preview cells of the buy-cards menu and
 * the game screen: the patterns take turns, each lighting its cells for patternTime seconds. A
 * pattern is a list of card cell indexes (row * size + column), like the rules of BingoRules.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PatternAnim : MonoBehaviour
{
	public static PatternAnim instance;

	[SerializeField]
	float patternTime = 1f;

	// the alpha of a cell that is not in the shown pattern
	[SerializeField]
	float offAlpha = 0.25f;

	int[][] patterns = new int[0][];

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Starts showing the patterns that were set, from the first.
	/// </summary>
	public void Initialize()
	{
		StopCoroutine("ShowPatterns");
		StartCoroutine("ShowPatterns");
	}

	public void SetPattern(int[][] newPatterns)
	{
		patterns = newPatterns;
	}

	/// <summary>
	/// The 13 patterns of a normal room: 5 rows, 5 columns, 2 diagonals and the four corners.
	/// </summary>
	public void SetDefaultPattern()
	{
		List<int[]> lines = Lines(5);
		lines.Add(new int[] { 0, 4, 20, 24 });
		patterns = lines.ToArray();
	}

	public void SetBlackOutPattern()
	{
		patterns = new int[][] { Enumerable.Range(0, 25).ToArray() };
	}

	/// <summary>
	/// Three in a line on the 3x3 card.
	/// </summary>
	public void SetSpeedBingoPattern()
	{
		patterns = Lines(3).ToArray();
	}

	/// <summary>
	/// The line the tutorial card wins with: its first five cells, which hold the called numbers.
	/// </summary>
	public void SetTutorialWinPattern()
	{
		patterns = new int[][] { new int[] { 0, 1, 2, 3, 4 } };
	}

	IEnumerator ShowPatterns()
	{
		int shown = 0;
		while (patterns.Length > 0)
		{
			shown %= patterns.Length;
			for (int grid = 0; grid < 2; grid++)
			{
				GameObject[] cells = ScreenHandler.instance.GetPatternObjs(grid);
				if (cells == null)
				{
					continue;
				}
				for (int i = 0; i < cells.Length; i++)
				{
					cells[i].GetComponent<UISprite>().alpha = patterns[shown].Contains(i) ? 1f : offAlpha;
				}
			}
			shown++;
			yield return new WaitForSeconds(patternTime);
		}
	}

	static List<int[]> Lines(int size)
	{
		List<int[]> lines = new List<int[]>();
		for (int r = 0; r < size; r++)
		{
			lines.Add(Enumerable.Range(0, size).Select(c => r * size + c).ToArray());
			lines.Add(Enumerable.Range(0, size).Select(c => c * size + r).ToArray());
		}
		lines.Add(Enumerable.Range(0, size).Select(i => i * (size + 1)).ToArray());
		lines.Add(Enumerable.Range(1, size).Select(i => i * (size - 1)).ToArray());
		return lines;
	}
}
