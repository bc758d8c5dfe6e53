using UnityEngine;
using System.Collections.Generic;
using System;

namespace FenlaDex
{
	[System.Serializable]
	public class Quad{

		//Store Total number of cell Daub.
		public int total_daub_count;
		public bool isMaxDaubAchieve; // cell max daub achive
		public bool IsPowerPlay; // enable disable power play
		public bool is_LockQuadButton; // will avoid intreaction with this card
		public bool is_LockByTime;
		public List<List<int>> _multiple_bingo_rules;
		public List<int> _special_bingo_list;
		public Color _cells_color;
		public List<List<int>> bingomatches;
		public PointSystem ps;
		public PowerPlays powerups;

		public bool is_quad_bingo;
		public Cells bingocells;
		public List<BingoAction> cell_bingo_actions;
		public List<UILabel> labels;
		public Cells cells;

		public string actionmatchname;
		public BingoAction quad_button_action;
		public Cells bingo_button_cell;

		public List<int> markedcells;
		
		public GameObject _center_cell;
		
		//constructor where the quad is initialized//
		public Quad(Transform parentcells,
		            Transform button,
		            string _message_name,
		            string button_action_name)
		{
			actionmatchname = _message_name;

			cell_bingo_actions = getBingoActionList(parentcells);			//Intialize ans instantiate bingo cell 2D collider  - onclick interaction
			labels = getBingoCellLabel(parentcells);						// get all individual bingo cell label

			bingocells = new Cells(cell_bingo_actions);						//Initialize and instantiate bingo cells class(here all bingo cell instances are stores) 

			bingo_button_cell = new Cells(getQuadButtonAction(button,button_action_name));	//Initialize and instantiate Quad button instatnce  
			markedcells = new List<int>();									// create list for store marked cells
			is_quad_bingo = false;
			isMaxDaubAchieve = false;
			is_LockQuadButton = false;
			IsPowerPlay = true;
			total_daub_count = 0;
		}


		//get total the  all 2D cell bingo button collider. 
  		public List<BingoAction> getBingoActionList(Transform parentcell)
		{
			List<BingoAction> qcell = new List<BingoAction>();

			for(int i=0;i<parentcell.childCount;i++)
			{
				BingoAction qCell_react = new BingoAction();
				qCell_react.button = parentcell.GetChild(i).transform.collider;
				qCell_react.messagename = actionmatchname;
				
				qcell.Add(qCell_react);
			}			
			return qcell;
		}

		//after bingo match reset the cell color to initial condition
		public void resetCellColor()
		{	
			for(int i=0;i<cell_bingo_actions.Count;i++)
			{
				BingoAction actioncell = cell_bingo_actions[i];
				ScreenHandler.instance.ResetSpriteOnCell();
				actioncell.button.transform.gameObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
			}
		}

		//get the all the game gameobject
		public List<GameObject> getCellGameObjects(){

			List<GameObject> cellgameobjects = new List<GameObject>();

			for(int i=0;i<cell_bingo_actions.Count;i++)
			{
				BingoAction actioncell = cell_bingo_actions[i];
				cellgameobjects.Add(actioncell.button.gameObject);
			}
			return cellgameobjects;
		}

		//get the Bingo cell label when creating new ticket.
		public  List<UILabel> getBingoCellLabel(Transform parentcell)
		{
			List<UILabel> labels = new List<UILabel>();

			for(int i=0;i<parentcell.childCount;i++)
			{	
				Transform child = parentcell.GetChild(i);
				UILabel celllab = child.GetChild(0).gameObject.GetComponent<UILabel>();
				labels.Add(celllab);
			}

			return labels;
		}

		public List<List<int>> getBingosNumbers(){
			if(bingomatches != null && bingomatches.Count > 0 ){
				return bingomatches;
			}
			return null;
		}

		public List<BingoAction> getQuadButtonAction(Transform buttonchild,string _button_acion_name){
			List<BingoAction> _quad_bingo_action = new List<BingoAction>();
			BingoAction _action_to_trigger = new BingoAction();
			_action_to_trigger.button = buttonchild.transform.collider;
			_action_to_trigger.messagename = _button_acion_name;
			_quad_bingo_action.Add(_action_to_trigger);
			return _quad_bingo_action;
		}
		public List<int> getBingoCellsValues(){
			List<int> matches =  new List<int>();	
			for(int a=0;a<bingocells.celllist.Count;a++){
				Cell _value = (Cell)bingocells.celllist[a];
				matches.Add(_value.getCellValue());
			}	
			return matches;
		}
		
		public List<int> getBingoCellsValuesbyIndex(List<int> indexvalues){
			List<int> matches =  new List<int>();	
			foreach (int m in indexvalues){
				Cell _value = bingocells.getCellbyIndex(m);
				matches.Add(_value.getCellValue());
			}	
			return matches;
		}
		public void TriggerPowerPlayOperation(POWERPLAYTYPES power_type,Quad qd)
		{
			if(powerups != null){
				if(qd.IsPowerPlay)
					powerups.FilledQuadCell(power_type,qd);
			}
			else{
				MyDebug.Log("Power Up at 'TriggerPowerPlayOperation()' is NULL..!!");
			}
		}
	}






}
