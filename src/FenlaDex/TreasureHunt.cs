using UnityEngine;
using System.Collections.Generic;

namespace FenlaDex
{
	/// <summary>
	/// The treasure of a Treasure Hunt card. It starts on the free cell and moves only along daubed
	/// cells that touch side by side; daubing a cell it can reach gives the path it walks there.
	/// </summary>
	public class TreasureHunt
	{
		public int _source_index;		//the cell the treasure starts on
		public int _startIndex;			//the cell the treasure is on, -1 until it first moves
		public List<int> _filledCells;	//daubed cells
		public List<int> _path;			//the last walk, from the reached cell back to the start

		int _size;						//cells on a side of the card

		public void Initialize(GameLogic gameLogic)
		{
			Quad qd = gameLogic.theme.quad_bingo[0];
			_size = (int)Mathf.Sqrt(qd.labels.Count);
			_source_index = qd.markedcells[0];
			_startIndex = -1;
			_filledCells = new List<int>();
			_path = new List<int>();
		}

		//breadth-first search over the daubed cells, from startIndex to endIndex
		public bool FindTreasureFunc(int startIndex, int endIndex)
		{
			Dictionary<int, int> cameFrom = new Dictionary<int, int>();
			Queue<int> open = new Queue<int>();
			cameFrom[startIndex] = startIndex;
			open.Enqueue(startIndex);

			while (open.Count > 0)
			{
				int cell = open.Dequeue();
				if (cell == endIndex)
				{
					_path = new List<int>();
					for (int step = endIndex; step != startIndex; step = cameFrom[step])
					{
						_path.Add(step);
					}
					_path.Add(startIndex);
					_startIndex = endIndex;
					return true;
				}
				foreach (int next in getNeighbours(cell))
				{
					if (!cameFrom.ContainsKey(next) && (_filledCells.Contains(next) || next == _source_index))
					{
						cameFrom[next] = cell;
						open.Enqueue(next);
					}
				}
			}
			return false;
		}

		//the cells above, below and beside a cell (cells are numbered down the columns)
		List<int> getNeighbours(int cell)
		{
			List<int> neighbours = new List<int>();
			int row = cell % _size;
			int column = cell / _size;
			if (row > 0) neighbours.Add(cell - 1);
			if (row < _size - 1) neighbours.Add(cell + 1);
			if (column > 0) neighbours.Add(cell - _size);
			if (column < _size - 1) neighbours.Add(cell + _size);
			return neighbours;
		}
	}
}
