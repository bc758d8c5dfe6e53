using UnityEngine;
using System.Collections.Generic;

namespace FenlaDex
{
	/// <summary>
	/// The power-ups of one card. Each one is placed on a cell of the card that is not yet daubed
	/// and holds no item, and is collected when the cell is daubed.
	/// </summary>
	public class PowerPlays
	{
		const int FREE_COINS_FACTOR = 10;	//a coin cell pays ten cells' coins

		Quad _quad;
		List<int> _unfill_cells = new List<int>();	//cells that can still take a power-up

		public PowerPlays(Quad qd)
		{
			_quad = qd;
			for (int i = 0; i < qd.bingocells.celllist.Count; i++)
			{
				Cell cell = qd.bingocells.getCellbyIndex(i);
				if (!cell.is_visited)
				{
					_unfill_cells.Add(cell.getCellID());
				}
			}
		}

		public void FilledQuadCell(POWERPLAYTYPES type, Quad qd)
		{
			if (type == POWERPLAYTYPES.DOUBLEPAYOUT)
			{
				//every cell still to daub pays double
				foreach (Cell cell in qd.bingocells.getCellList())
				{
					if (!cell.is_visited)
					{
						cell.ps.xp *= 2;
						cell.ps.cell_coin *= 2;
					}
				}
				return;
			}
			if (type == POWERPLAYTYPES.NONE || type == POWERPLAYTYPES.REVEALDAUB || _unfill_cells.Count == 0)
			{
				return;
			}

			int cellId = _unfill_cells[Random.Range(0, _unfill_cells.Count)];
			Cell target = qd.bingocells.getCellbyIndex(cellId);
			RemoveUnfillCells(cellId);

			switch (type)
			{
			case POWERPLAYTYPES.FREECELL:
				target.is_visited = true;
				qd.total_daub_count++;
				if (!qd.markedcells.Contains(cellId))
					qd.markedcells.Add(cellId);
				qd.markedcells.Sort();
				PlayerSession.SetFreeCell(PlayerSession.getFreeCellCount() + 1);
				break;
			case POWERPLAYTYPES.FREECOINS:
				target.ps.cell_coin += qd.ps.cell_coin * FREE_COINS_FACTOR;
				break;
			case POWERPLAYTYPES.MYSTERYCHEST:
			case POWERPLAYTYPES.INITIALMYSTERYCHEST:
				target.ps._mystery_chest++;
				break;
			case POWERPLAYTYPES.KEY:
				target.ps._keys++;
				break;
			case POWERPLAYTYPES.INSTANTBINGO:
				target.ps.is_bingo_cell = true;
				break;
			}

			//the items of the power-up bar fly to their cells; the key and chest of a new card are simply shown
			if (type != POWERPLAYTYPES.KEY && type != POWERPLAYTYPES.INITIALMYSTERYCHEST)
			{
				Defined.powerupplacedlists.Add(target.cell_collider.gameObject);
			}
			ScreenHandler.instance._powerPlayType = type;
			ScreenHandler.instance.SetSpriteOnCell(target.cell_collider.gameObject, true);
		}

		//the cell was daubed
		public void RemoveUnfillCells(int cellId)
		{
			_unfill_cells.Remove(cellId);
			_quad.IsPowerPlay = _unfill_cells.Count > 0;
		}
	}
}
