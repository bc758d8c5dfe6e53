/*
 * Runs a themed bingo session over a set of card quads. The constructor sets up the rules, the
 * points and the saved profile, and UpdateCells or UpdateCells3by3 then fill each card from the
 * computed tickets, mark its free cell and attach power plays. During play, pressed cells and
 * buttons are found through the quads. BingoMatch compares each card's marked cell ids with rule
 * lines by theme, and isMatchNumberInDisplayChart checks the lines it found against the theme UI.
 * Rewards flow into the profile, which SavePlayerProfile stores and levels up.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TordeRex;
namespace FenlaDex
{
    public class ThemePlay : AbstractBingo,IDisposable
	{
		public MysteryChestReward mysterychestreward;
		public List<GameObject> total_quad_cells = new List<GameObject>();
		public Color bingo_cell_color;
		public BingoComputation _bingo_computation;
		public List<Quad> quad_bingo;
		public List<Transform> bingogroups;	//Store reference of all intialize Quad refercnce
		public List<QuadCellButton> _buttoncells; //Store reference of all the intialize Quad Buttons
		public Transform bingoButtonMessenger;
		public Cells buttoncells;
		public List<int> playerpositions;
		public Dictionary<int, string> PlayerRank;


		// important object declaration			//
		public static BingoQueue _queue;
		public PATTERNS punchpatterns;
		public POWERPLAYTYPES powertype;
		
		/// <summary>
		/// Resets the shared power-play counter for each new session and loads the saved profile
		/// before any card is filled.
		/// </summary>
		public ThemePlay(int number_of_tickets,PointSystem pt){
			bingo = new BingoRules(); //Intialize bingo class 
			quad_bingo = new List<Quad>();
			global_point_system = pt; //Intialize point system
			Defined.GLOBAL_POWER_PLAY_COUNT = 0;
			 
			InitializePointSystem();
			MyDebug.Log("<b>Theme Play Player position called</b>");
			playerpositions = new List<int>();

			PlayerRank = new Dictionary<int, string>();
		}
		
		//INIT POINT SYSTEM
		public void InitializePointSystem() {
#pragma warning disable
			
			// The profile starts from its stored values, but its games-played count comes from the
			// player session.
			_user_profile = new Profile();
			_user_profile.getProfileValues();
			_user_profile.totalgamesplayed = PlayerSession.getTotalGamesPlayed();
#pragma warning restore
		}


		public void UpdateBingoTime()
		{
			// Any exception ends the pass silently, so quads after the one that threw are not
			// traced in that call.
			try{
				if(quad_bingo != null && quad_bingo.Count > 0 ){
					foreach (Quad quad in quad_bingo) {
						quad.bingocells.CellTraced(bingoButtonMessenger.gameObject);
						quad.bingo_button_cell.CellTraced(bingoButtonMessenger.gameObject);
					}
				}
			}
			catch{
			}
		}

		//Bingo match Operations
		public override bool BingoMatch(List<List<int>> rules,Quad qd)
		{			
			// Collects every rule line the current theme accepts as complete and stores them on
			// the quad; returns true when any line is found.
			List<List<int>> bingo_matches = new List<List<int>>();
			
			for (int i = 0; i < rules.Count; i++) {
				// m_match keeps the rule's cells that appear in markedcells, in rule order.
				// Example: rule {0,5,10,15,20} with marked {0,5,10,12,15,20} gives five hits.
				List<int> m_match = new List<int>();
				for (int j = 0; j < rules[i].Count; j++) {
					for (int k = 0; k < qd.markedcells.Count; k++) {
						if (rules[i][j] == qd.markedcells[k]) {
							m_match.Add(rules[i][j]);
						}
					}
				}
				// Default themes need all five cells of a line, and punchpatterns records the
				// shape of the last one matched; the excluded themes have their own branches
				// below.
				if (m_match.Count == 5 
				    && ScreenHandler.instance.GetTheme() != BingoThemes.Speed_Bingo 
				    && ScreenHandler.instance.GetTheme() != BingoThemes.Crazy_Bingo
				    && ScreenHandler.instance.GetTheme() != BingoThemes.Solid_Bingo
				    && ScreenHandler.instance.GetTheme() != BingoThemes.BlackOut_Bingo
				    && ScreenHandler.instance.GetTheme() != BingoThemes.Multiple_Bingo) {
					
					bingo_matches.Add (m_match);
					punchpatterns = getPatternsMatch(m_match,5);
				}
				// Speed_Bingo counts a line complete at three hits.
				if (m_match.Count == 3 
				    && ScreenHandler.instance.GetTheme() == BingoThemes.Speed_Bingo) {
					bingo_matches.Add (m_match);
					punchpatterns = getPatternsMatch(m_match,3);
				}
				if(ScreenHandler.instance.GetTheme() == BingoThemes.Crazy_Bingo){
					// Crazy and Solid themes accept only the pattern in _special_bingo_list,
					// compared as a set.
					if(m_match.Count == qd._special_bingo_list.Count && isBingoPatternMatch(m_match,qd._special_bingo_list)){
						bingo_matches.Add(m_match);
					}
				}
				// Blackout needs 25 hits, every cell of a 5x5 card.
				if(m_match.Count >= 25 
				   && ScreenHandler.instance.GetTheme() == BingoThemes.BlackOut_Bingo){
					bingo_matches.Add(m_match);
				}	
				if(ScreenHandler.instance.GetTheme() == BingoThemes.Solid_Bingo){
					if(m_match.Count == qd._special_bingo_list.Count && isBingoPatternMatch(m_match,qd._special_bingo_list)){
						bingo_matches.Add(m_match);
					}
				}			
				if(ScreenHandler.instance.GetTheme() == BingoThemes.Multiple_Bingo){			
					// Each matching multiple-bingo pattern is removed from the quad's list, so a
					// later call cannot count it again.
					if(m_match.Count == 5 && qd._multiple_bingo_rules.Count > 0){
						for(int a=0;a<qd._multiple_bingo_rules.Count;a++)
						{
							if(isBingoPatternMatch(qd._multiple_bingo_rules[a],m_match)){
								qd._multiple_bingo_rules.RemoveAt(a);
								bingo_matches.Add (m_match);
								punchpatterns = getPatternsMatch(m_match,5);
							}
						}
					}
				}
			}

			if(ScreenHandler.instance.GetTheme() == BingoThemes.Multiple_Bingo)
			{
				// Thirteen lines end the card: patterns cleared, card flagged as won and its
				// button locked; on this path bingomatches is not updated.
				if(bingo_matches.Count == 13)
				{
					qd._multiple_bingo_rules.Clear();
					qd.is_quad_bingo = true;
					qd.is_LockQuadButton = true;
					return true;
				}
			}

			qd.bingomatches = bingo_matches;

			if (bingo_matches.Count > 0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Names a line's shape by its position in AIMath._patterns. For mode 5, entries 0-4 give
		/// VERTICAL, 5-9 HORIZONTAL, 10-11 DIAGONAL and 12 CORNER. For mode 3, entries 0-2, 3-5 and
		/// 6-7 give the first three shapes. Anything else yields NONE.
		/// </summary>
		private PATTERNS getPatternsMatch(List<int> rule,int mode)
		{
			switch(mode)
			{
			case 5:
				
				for(int a=0;a<5;a++)
				{
					if(isBingoPatternMatch(rule,AIMath._patterns[a]))
						return PATTERNS.VERTICAL;
				}
				
				for(int b=5;b<10;b++)
				{
					if(isBingoPatternMatch(rule,AIMath._patterns[b]))
						return PATTERNS.HORIZONTAL;
					
				}
				
				for(int c=10;c<12;c++)
				{
					if(isBingoPatternMatch(rule,AIMath._patterns[c]))
						return PATTERNS.DIAGONAL;
				}
				
				for(int d=12;d<13;d++)
				{
					if(isBingoPatternMatch(rule,AIMath._patterns[d]))
						return PATTERNS.CORNER;
				}
				
				break;
				
			case 3:
				
				for(int e=0;e<3;e++)
				{
					if(isBingoPatternMatch(rule,AIMath._patterns[e]))
						return PATTERNS.VERTICAL;
				}
				
				for(int f=3;f<6;f++)
				{
					if(isBingoPatternMatch(rule,AIMath._patterns[f]))
						return PATTERNS.HORIZONTAL;	
				}
				
				for(int g=6;g<8;g++)
				{
					if(isBingoPatternMatch(rule,AIMath._patterns[g]))
						return PATTERNS.DIAGONAL;
				}
				
				break;
				
			case 0:
				
				return PATTERNS.NONE;
			}
			
			return PATTERNS.NONE;
			
		}
		/// <summary>
		/// Set equality ignores order and repeats: {3,1,2} against {1,2,3,3} is true.
		/// </summary>
		public bool isBingoPatternMatch(List<int> _source_list,List<int> _target_list){
			HashSet<int> hashset = new HashSet<int>(_source_list);
			return hashset.SetEquals(_target_list);
		}
		
		/// <summary>
		/// Fills each 5x5 card from its computed ticket; index i must exist in both
		/// _bingo_computation and quad_bingo.
		/// </summary>
		public void UpdateCells()
		{
			//initialize card 5by5
			for (int i = 0; i < number_of_bingo_tickets; i++) {
				
				BingoImp bimp = (BingoImp)_bingo_computation.getBingo(i);
				Quad qd = quad_bingo [i];
				for (int j =0; j < quad_bingo [i].labels.Count; j++) {
					
					Cell value = qd.bingocells.getCellbyIndex(j);
					
					//set cell id j
					value.setID(j);
					// initialize cell cordinates structure
					value._neighbour_cell_indexes = Defined.HARD_NEIGHBOUR_CELL_INDEXES[j];
					value.ps.xp = global_point_system.xp;
					
					// The number goes into the label text and is parsed back, so the cell value
					// and the shown text agree.
					string numberstritem = string.Empty + bimp.bingocellmatrix [j];
					quad_bingo [i].labels [j].text = numberstritem;
					
					value.setCellValue(int.Parse (quad_bingo [i].labels [j].text));
					
#region SKIP CELL INITIALIZIATION
					// A zero entry is the free cell: its label is blanked, it starts visited and
					// marked, and it becomes the card's center cell.
					if(numberstritem == "0"){
						quad_bingo[i].labels[j].text = string.Empty;
						value.is_visited = true;
						qd.markedcells.Add(value.getCellID());
						qd._center_cell = value.cell_collider.gameObject;
					}
#endregion
				}
				
				//Intialize Cell and 
				RemoveCellNeighbours(qd,BingoImp.FREE_CELL);
				
				//intialize powerplays in the card.
				qd.powerups = new PowerPlays(qd);
				
				InitializeQuadPointSystem(qd);
			}
			// Counted once per call, however many tickets are filled.
			_user_profile.totalgamesplayed++;
		}
		
		/// <summary>
		/// Same steps as UpdateCells, but it reads BingoTriCard tickets and uses that type's free
		/// cell index.
		/// </summary>
		public void UpdateCells3by3()
		{
			//initialize card 3by3
			for (int i = 0; i < number_of_bingo_tickets; i++) {
				
				BingoTriCard bimp = (BingoTriCard)_bingo_computation.getBingo(i);
				Quad qd = quad_bingo[i];
				for (int j =0; j < quad_bingo[i].labels.Count; j++) {
					
					Cell value = qd.bingocells.getCellbyIndex(j);
					
					//set cell id j
					value.setID(j);
					// initialize cell cordinates structure
					value._neighbour_cell_indexes = Defined.HARD_NEIGHBOUR_CELL_INDEXES [j];
					value.ps.xp = global_point_system.xp;
					
					string numberstritem = string.Empty + bimp.bingocellmatrix [j];
					quad_bingo [i].labels [j].text = numberstritem;
					
					value.setCellValue(int.Parse (quad_bingo[i].labels [j].text));
					
#region SKIP CELL INITIALIZIATION
					if(numberstritem == "0"){
						quad_bingo[i].labels[j].text = string.Empty;
						value.is_visited = true;
						qd.markedcells.Add(value.getCellID());
						qd._center_cell = value.cell_collider.gameObject;
					}
#endregion
				}

			
				//Intialize Cell and 
				RemoveCellNeighbours(quad_bingo[i],BingoTriCard.FREE_CELL);
				
				//intialize powerplays in the card.
				qd.powerups = new PowerPlays(qd);
				
				InitializeQuadPointSystem(qd);
			}
			_user_profile.totalgamesplayed++;
		}
		
		/// <summary>
		/// Cuts the free cell out of the grid: its own neighbour list is emptied and its index is
		/// removed from every other cell's list.
		/// </summary>
		public void RemoveCellNeighbours(Quad qd,int _removing_index){
			for(int j=0;j<qd.bingocells.celllist.Count;j++)
			{
				Cell value = (Cell) qd.bingocells.celllist[j];
				if(value.id == _removing_index)
				{
					value._neighbour_cell_indexes.Clear();
				}
				else
				{
					for(int i=0;i<value._neighbour_cell_indexes.Count;i++)
					{
						Defined.RemoveIntData(_removing_index,value._neighbour_cell_indexes);
					}
				}
			}
			DebugCellNeighbours(qd);
		}
		public void DebugCellNeighbours(Quad qd){
			for(int j=0;j<qd.bingocells.celllist.Count;j++)
			{
				Cell value = (Cell) qd.bingocells.celllist[j];
			}
		}
		/// <summary>
		/// Turns each cell's index list into Cell references on the same card; run it after
		/// RemoveCellNeighbours, or the free cell will appear as a neighbour. Cells with no indexes
		/// keep their previous list.
		/// </summary>
		public void UpdateQuadNeighbourCells(Quad qd){
			//mark selected cell as visited
			for(int j=0;j<qd.bingocells.celllist.Count;j++)
			{
				Cell value = qd.bingocells.getCellbyIndex(j);
				
				//initialize neighbour for each cell 
				
				if(value._neighbour_cell_indexes.Count>0){
					value._neighbour_cells = new List<Cell>();
					for(int w=0;w<value._neighbour_cell_indexes.Count;w++)
					{
						value._neighbour_cells.Add(qd.bingocells.getCellbyIndex(value._neighbour_cell_indexes[w]));
					}
				}
			}
		}
		
		
		//get current pressed quad cell.//
		public Quad getQuadCellPressed(){
			// Returns the first quad, in list order, that has a pressed cell, or null when none
			// has.
			foreach (Quad q in quad_bingo) {
				if(q.bingocells.isCellPressed()){
					return q;
				}
			}
			return null;
		}
		//get current released quad cell//
		public Quad getQuadCellReleased(){
			foreach (Quad q in quad_bingo) {
				if(q.bingocells.isCellReleased()){
					return q;
				}
			}
			return null;
		}
		//get the cells with message action.//
		public Cell getCellPressed(){
			// Expects some quad to have a pressed cell when called.
			return getQuadCellPressed().bingocells.getCellPressed();
		}
		//get the cells with message action.//
		public Cell getCellReleased(){
			return getQuadCellReleased().bingocells.getCellReleased();
		}
		//get the Quad whose quad button is pressed//
		public Quad getQuadButtonPressed(){
			foreach (Quad q in quad_bingo) {
				if(q.bingo_button_cell.isCellPressed()){
					return q;
				}
			}
			return null;
		}
		
		//Operation after every daub
		public bool isMatchNumberInDisplayChart(Quad qd)
		{
#pragma warning disable
			// Once BingoMatch has stored lines, this is true when any line's cell numbers are all
			// matched by the theme UI. Before that, it returns true just once, when 24 daubs are
			// reached, guarded by isMaxDaubAchieve.
			if( qd.bingomatches != null){
				if(qd.bingomatches.Count > 0){
					for(int i=0;i< qd.bingomatches.Count;i++ ){
						List<int> _cell_values = qd.getBingoCellsValuesbyIndex(qd.bingomatches[i]);
						if(themeui.isValuesMatch (_cell_values)){
							return true;
						}
					}
				}
			}
			else{
				if(!qd.isMaxDaubAchieve){
					if(qd.total_daub_count == 24){
						
						qd.isMaxDaubAchieve = true;
						return true;
					}
				}
			}
#pragma warning restore
			return false;
		}
		
		public POWERPLAYTYPES getPlayType()
		{
			if(isPowerPlayActivate())
			{
				// The drawn power is also kept in powertype.
				return  powertype = getRandomPower();
			}
			return POWERPLAYTYPES.NONE;
		}
		
		public void UserProfileOperation(PointSystem pt , Quad qd){
			
			// Each reward is added to the lifetime totals here and to the current-game totals
			// below.
			_user_profile.bingoTickets += pt.bingoTickets;
			_user_profile.cell_coin += pt.cell_coin;
			_user_profile.xp += pt.xp;
			_user_profile._mystery_chest += pt._mystery_chest;
			_user_profile._keys += pt._keys;
			
			int index = AchievementManager.instance.achievementData.FindIndex(t => t.AchieveID == 26);
			// The achievement with ID 26 gains cell_coin minus one: 3 coins add 2.
			AchievementManager.instance.achievementData[index].AchiementCompletedCount += pt.cell_coin - 1;
			AchievementManager.instance.SetAchievementAsCompleted(AchievementType.Coin_Collector);
			
			_user_profile.current_coin += pt.cell_coin;
			_user_profile.current_xp += pt.xp;
			_user_profile.current_bingo_tickets += pt.bingoTickets;
			_user_profile.current_mystery_chest += pt._mystery_chest;
			_user_profile.current_keys += pt._keys;
			
			
			if(pt._keys > 0){
				AchievementManager.instance.
					SetAchievementAsCompleted(AchievementType.Keys_Fest);
			}
		}
		
		public void InitializeQuadPointSystem(Quad qd)
		{
			qd.ps = global_point_system;
		}
		
		//PERFORM LEVEL INCREMENT
		public void LevelIncrementOperation(){
			PlayerSession.profile = _user_profile;
			Levels.getManualLevelCalculation(this);
		}
		//PERFORM ALL SAVING OF INFORMATION
		public void SavePlayerProfile()
		{
			// Publishes and writes the profile, recomputes the level from it, then sends the
			// profile data.
			PlayerSession.profile = _user_profile;
			PlayerSession.PlayerSaveOperation();
			LevelIncrementOperation();
			TordeRex.LoadFile.instance.SendUserProfiledata();
		}
		
		//CLEAN UP 
		~ThemePlay(){
			Dispose();
		}
		
		public void Dispose(){
			GC.SuppressFinalize(this);
		}


		//Lock Bingo Cards
		public void LockAllCards(){
#pragma warning disable
			if(quad_bingo != null && quad_bingo.Count > 0){

				foreach(Quad qd in quad_bingo){
						qd.is_LockQuadButton = true;
				}
			}
#pragma warning restore
		}

	};
}
//END	
