/*
 * Wraps Unity colliders as bingo-board cells and keeps them in a list that can be looked up by
 * position, pruned by collider and scanned for mouse presses. Each Cell pairs a collider with a
 * value, an id and its own BingoEvent and BingoAction. Cells.CellTraced asks each cell whether its
 * collider is the one the event reports, remembers the last match and forwards the action's
 * message name to a GameObject. Lookups cast every entry to Cell, so the list must hold only Cell
 * instances.
 */
using System.Collections.Generic; 
using UnityEngine;
namespace FenlaDex
{
	[System.Serializable]
	public class Cell : CellInterface
	{
        public PointSystem ps;
		public bool is_visited;
		public int id;
		public int cell_value;
		public Vector3 cell_position;
		public Collider cell_collider;		
		public List<int> _neighbour_cell_indexes;
		public List<Cell> _neighbour_cells;
        public bool is_color_cell;
        public BingoAction act;
        public BingoEvent evt;
		/// <summary>
		/// id is not set here and keeps the int default 0, unlike the collider-only constructor,
		/// which sets both id and value to -1.
		/// </summary>
		public Cell(Collider col, int bingonumber)
		{
			cell_collider = col;
			// The position is copied once; setPosition moves the transform but leaves this field
			// unchanged.
			cell_position = col.transform.position;
			is_visited = false;
            evt = new BingoEvent();
            act = new BingoAction();
			cell_value = bingonumber;
            ps = new BingoPoints();
            is_color_cell = false;
			_neighbour_cell_indexes = new List<int>();
		}
		public Cell(Collider col)
		{
			cell_collider = col;
			cell_position = col.transform.position;
			id = -1;
			cell_value = -1;
			is_visited = false;
            evt = new BingoEvent();
            act = new BingoAction();
            ps = new BingoPoints();
            is_color_cell = false;
            _neighbour_cell_indexes = new List<int>();
		}
        public bool CellPressed()
        {
            if (this.cell_collider != null && this.evt != null && this.evt.MouseTriggeredDown() != null)
            {
                // Compares hash codes rather than references, so the match follows the hash the
                // collider type provides.
                return this.cell_collider.GetHashCode() == evt.MouseTriggeredDown().GetHashCode() ? true : false;
            }
            return false;
        }
        public bool CellReleased()
        {
            if (this.cell_collider != null && this.evt != null && this.evt.MouseTriggeredUp() != null)
            {
                return this.cell_collider.GetHashCode() == evt.MouseTriggeredUp().GetHashCode() ? true : false;
            }
            return false;
        }
		public Cell getCell()
		{
			return this;
		}

		public void setPosition(Vector3 position)
		{
			this.cell_collider.transform.position = position;
		}

		public void setID(int givenid)
		{
			id = givenid;
		}
		public void setCellValue(int number)
		{
			cell_value = number;
		}
		public int getCellID()
		{
			return id;
		}
		public int getCellValue()
		{
			return cell_value;
		}
	}

	[System.Serializable]
	public class Cells
	{
		public List<CellInterface> celllist;
        private bool is_down;
        private bool is_up;
		private Cell _cellpressed;
		private Cell _cellreleased;
		public Cells(List<Collider> colliders)
		{
			this.celllist = new List<CellInterface>();	
            for (int i = 0; i < colliders.Count; i++)  
            {
				this.celllist.Add(new Cell(colliders[i]));
			}
		}
        public Cells(List<BingoAction> bingoactions)
        {
            this.celllist = new List<CellInterface>(); 
            for (int i = 0; i < bingoactions.Count; i++)
            {                
                // The collider comes from the action's button, and the given action replaces the
                // default one so CellTraced can read its mouse type and message name.
                Cell b = new Cell(bingoactions[i].button);
                b.act = bingoactions[i];
                this.celllist.Add(b);
            } 
        }
		public Cells()
		{
			this.celllist = new List<CellInterface>();
		}
		public void AddCell(Collider colider)
		{
			this.celllist.Add(new Cell(colider));
		}
		public void RemoveCell(Collider cell)
		{
			for (int i = 0; i < celllist.Count; i++)
			{
				if (cell != null && ((Cell)celllist[i]).cell_collider != null && ((Cell)celllist[i]).cell_collider.GetHashCode() == cell.GetHashCode())
				{
                    // The collider's GameObject is destroyed before the entry is dropped.
                    GameObject.Destroy(((Cell)celllist[i]).cell_collider.gameObject);
					celllist.Remove(celllist[i]);
					// Stepping back keeps the entry that shifted into slot i from being skipped,
					// so every matching entry is removed.
					i--;
				}
			}
		}

        public void CellTraced(GameObject obj)
        {
            for (int i = 0; i < celllist.Count; i++)
            {
                // A cell only reacts to the mouse type its action names: MOUSE_DOWN cells check
                // presses, MOUSE_UP cells check releases.
                if (((Cell)celllist[i]).act.mousetype == MouseEvent.MOUSE_DOWN && ((Cell)celllist[i]).CellPressed())
                {
                    _cellpressed = ((Cell)celllist[i]);
                    is_down = true;
                    is_up = false;
                    obj.SendMessage(((Cell)celllist[i]).act.messagename);
                }
                if (((Cell)celllist[i]).act.mousetype == MouseEvent.MOUSE_UP && ((Cell)celllist[i]).CellReleased())
                {
                    _cellreleased = ((Cell)celllist[i]);
                    is_down = false;
                    is_up = true;
                    obj.SendMessage(((Cell)celllist[i]).act.messagename);
                }
                // Runs at the end of every iteration, so after a non-empty list both query flags
                // read false; _cellpressed and _cellreleased keep the last match.
                is_up = is_down = false;
            }
        }
        public List<Cell> getautomaticCellTraced()
        {
            List<Cell> cells = new List<Cell>();
            for (int i = 0; i < celllist.Count; i++)
            {
                cells.Add(((Cell)celllist[i]));
            }
            return cells;
        }
		public Cell getCellPressed()
		{
			return _cellpressed;
		}
		public Cell getCellReleased()
		{
			return _cellreleased;
		}
        public bool isCellPressed()
        {
            return is_down;
        }
        public bool isCellReleased()
        {
            return is_up;
        }
		public Cell getCellbyIndex(int index)
		{
			// A null entry is caught, its index logged, and null returned; an out-of-range index
			// is logged and then throws again on the return line.
			try
			{
				if (celllist[index] == null)
				{
					throw new System.Exception("Invalid Index or Null CELL[INDEX]");
				}
			}
			catch (System.Exception)
			{
                MyDebug.LogError("Index ==> " + index);
			}
			return (Cell)celllist[index];

		}
		public List<Cell> getCellList()
		{
			
			List<Cell> cells = new List<Cell>();
			for (int i = 0; i < celllist.Count; i++)
			{
				cells.Add(((Cell)celllist[i]));
			}
			return cells;
		}
		public List<int> getCellIndexes()
		{
			List<int> cellindexes = new List<int>();
			for (int i = 0; i < celllist.Count; i++)
			{
				cellindexes.Add(((Cell)celllist[i]).id);
			}
			return cellindexes;
		}
		/// <summary>
		/// These are list positions, not cell ids: [2, 0] returns the third cell, then the first.
		/// </summary>
		public List<Cell> getCellListbyIndexList(List<int> cellindex)
		{
			List<Cell> cells = new List<Cell>();
			for (int i = 0; i < cellindex.Count; i++)
			{
				cells.Add( this.getCellbyIndex(cellindex[i]));
			}
			return cells;
		}
	}
}
