/*
 * Paces a bingo round's ball calls from a shared server timer and replays the round for a
 * spectator. ActivateAgain builds a fresh theme and starts three coroutines. WaitAndUpdateTime
 * turns FenlaDex.Defined.server_timer into a ball count and raises _is_response_get, and
 * WaitAndUpdateTokens consumes that flag to advance game_current_ball and drop called tokens.
 * SpectatorModeBallSimulation and SpectatorModeBallUpdate form the same producer and consumer pair
 * for a watcher, and isgameplay decides which pair's loops keep running. Update polls connectivity
 * each frame, and OnApplicationPause runs a background countdown thread that disconnects after
 * roughly 600 paused seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using UnityEngine;


public class GameLogic : MonoBehaviour {

	public List<RoomCardInfo> roomscardinfo;

	public RoomMenuHandler _menu_handler_script;
	public bool is_number_started;
	public int game_current_ball = 1;
	public FenlaDex.ThemePlay theme;

	public List<FenlaDex.QuadCellButton> quadbuttons;
	//for the number of cards
	public int numberoftickets;
	public List<Transform> bingogroups;
	public List<FenlaDex.BingoAction> bingobuttonactions;
	public Transform bingoButtonMessenger;

	public static float gap_time;// This defines the gap after which the ball drop happens

	public ChartDisplay _chartdisplay;
	public FenlaDex.BingoThemes _gametheme;
	public Color bingo_cell_color;

	public GameObject token_temp_gameobject;

	public FenlaDex.Profile _profile_object;

	public FenlaDex.Cells cell_list;

	public Color chart_cell_filled_color;

	public Color quad_cell_filled_color;

	public FenlaDex.BingoPoints pt;

	/// <summary>
	/// Handshake flag: the timing coroutines set it and the token coroutines clear it, so each set
	/// produces at most one ball step.
	/// </summary>
	public bool _is_response_get;

	/// <summary>
	/// Ball count derived from the server timer, one ball per 5 timer units, clamped to
	/// TotalNumberOfBalls.
	/// </summary>
	public int current_number_of_ball;

	public int TotalNumberOfBalls;

	public bool isreveldaub;

	public int currentballindex;

	/// <summary>
	/// True while the gameplay loop runs and false during spectating; it is the loop condition for
	/// both pairs.
	/// </summary>
	public bool isgameplay;

	public string currentPauseTime;
	public string lastPausedTime;
	public string timeDifference;
	DateTime curTime;
	DateTime lstTime;

	/// <summary>
	/// Seconds counted by the pause thread; the main thread resets it on resume.
	/// </summary>
	private int threadtimedisconnectcounter;

	bool isstatepause;

	bool isquit;

	private Thread th;


    public TordeRex.FriendList friendlist;

	public int spectatorcurrentball;

	/// <summary>
	/// Wires the messenger object and UI camera, builds the cell list, keeps the screen awake and
	/// sets the CardAvailable preference to 1 when it is missing or 0.
	/// </summary>
	private void Start () {
		FenlaDex.Defined._messenger_object = bingoButtonMessenger.gameObject;
		FenlaDex.ThemeManager.uicamera = FenlaDex.ThemeManager.getCamera("Camera");
		AddCells ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if(MyPrefs.GetInt("CardAvailable",0)==0)
		{
			MyPrefs.SetInt("CardAvailable",1);
		}
	}//INIT

	/// <summary>
	/// Builds a new profile, loads its values, then copies the session totals into ProfileManager.
	/// </summary>
	public void InitializeProfile()
	{
		_profile_object = new FenlaDex.Profile();
		_profile_object.getProfileValues();
		BingoUpdateUserProfile();
	}//INIT PROFILE


	private void Update () {
		if(theme!=null)
		{
			theme.UpdateBingoTime();
		}
		if(TordeRex.GameAPI.instance != null) {

			// Once IsNetworkNotAvailable is set, neither branch runs again until the flag is
			// cleared.
			if(!FenlaDex.Defined.IsNetworkNotAvailable)
			{
				// Lost internet with no notice open: stop play, hide both loading indicators and
				// mark the notice as shown so this fires once.
				if(!TordeRex.GameAPI.instance.IsInternetAvailable()  && !ObjManager.IsNoticeMenuEnable) {
					FenlaDex.Defined.PLAYERISPLAYING=false;
					BingoMonitor.bingomonitor.AddLine("NOT INTERNET AVAILABILITY ...............");
					MyDebug.Log ("Internet connection not found  .............");

					ScreenHandler.instance.ActivateLoadingIndicator (false, null, null);
					ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
					ObjManager.IsNoticeMenuEnable = true;
					TordeRex.GameAPI.instance._firstTimeUserLoginHit =false;
					FenlaDex.Defined.IsNetworkNotAvailable = true;
				} else if (FenlaDex.Defined.IS_POMELO_SERVER_ERROR && !ObjManager.IsNoticeMenuEnable && SceneLoader.instance.closeGame ) {

					// Server error path; it clears IS_POMELO_SERVER_ERROR and closeGame so the
					// same error is reported only once.
					FenlaDex.Defined.PLAYERISPLAYING=false;
					MyDebug.Log("Connection Lost from server ............."+FenlaDex.Defined.IS_POMELO_CONNECTION_CLOSED+ FenlaDex.Defined.IS_POMELO_SERVER_ERROR);
					ScreenHandler.instance.ActivateLoadingIndicator (false, null, null);
					ScreenHandler.instance.ActivateLoadingIndicator_WithoutAnim(false);
					FenlaDex.Defined.IS_POMELO_SERVER_ERROR = false;
					SceneLoader.instance.closeGame = false;
					ObjManager.IsNoticeMenuEnable = true;
					TordeRex.GameAPI.instance._firstTimeUserLoginHit =false;
					BingoMonitor.bingomonitor.AddLine("POMELO REPORT AN INTERNET CONNETION ISSuE ...............");
					FenlaDex.Defined.ERRORSEND = true;
					FenlaDex.Defined.IsNetworkNotAvailable = true;
				}
			}
			// Drops a called-number flag raised while the card selection screen is showing.
			if (ScreenHandler.instance._currentScreen == UIScreen.CardSelection && FenlaDex.Defined.isNumberCalled) {
				FenlaDex.Defined.isNumberCalled = !FenlaDex.Defined.isNumberCalled;
			}
		}
		LeaderBoardImageOperation();

		if(Messages.instance != null)
		{
			Messages.instance.DoUpdate();
		}
	}//UPDATE
	
	/// <summary>
	/// InitialiseTheme must run first, because WaitAndLoadRule writes theme.bingo_rule and
	/// WaitAndUpdateTokens reads theme. The coroutines are started by name so StopCoroutine with
	/// the same names in Reset and the spectator code can stop them.
	/// </summary>
	public void ActivateAgain(){
		if(theme!=null)
		{
			theme=null;
		}
		InitialiseTheme (_gametheme);

		ScreenHandler.instance._powerPlayType = FenlaDex.POWERPLAYTYPES.NONE;
		base.StartCoroutine ("WaitAndLoadRule");
		base.StartCoroutine ("WaitAndUpdateTime");
		base.StartCoroutine ("WaitAndUpdateTokens");
	}

	/// <summary>
	/// Needs theme to be set, since the rules load through theme.bingo.
	/// </summary>
	public List<List<int>> BingoRulebyThemewise(FenlaDex.BingoThemes _theme)
	{
		return theme.bingo.LoadRuleFile(TordeRex.LoadFile.instance.pattern_string,_theme);
	}//BINGO RULEBYTHEMEWISE

	/// <summary>
	/// Maps the current room type to a theme by that room's name. Any other room type gives NONE.
	/// </summary>
	public FenlaDex.BingoThemes getTheme(){
	   if (FenlaDex.Defined._gameroom == TordeRex.GAMEROOM.NORMAL_ROOM) {
			return FenlaDex.Defined.getThemebyRoom(_menu_handler_script.GetRoomName());
		}
	   else if (FenlaDex.Defined._gameroom == TordeRex.GAMEROOM.SPECIAL_ROOM) {
            return FenlaDex.Defined.getThemebyRoom(_menu_handler_script.GetSpecialRoomName());
		}
	   else if (FenlaDex.Defined._gameroom == TordeRex.GAMEROOM.TOURNAMENT_ROOM) {
	       	return FenlaDex.Defined.getThemebyRoom(_menu_handler_script.GetTournamentRoom());
		}
	   return FenlaDex.BingoThemes.NONE;
	}//GET THEME
	
	/// <summary>
	/// The rule loads during the first step, then the coroutine finishes one frame later.
	/// </summary>
	IEnumerator WaitAndLoadRule() {
		theme.bingo_rule=BingoRulebyThemewise(_gametheme);
		yield return null;
	}//WAIT AND LOAD RULE

	IEnumerator WaitAndUpdateTime(){
		 _is_response_get = false;
		isgameplay = true;
		FenlaDex.Defined.isNumberCalled = false;
		FenlaDex.Defined.server_timer=0;
		// Stops the spectator pair so only one producer raises _is_response_get.
		base.StopCoroutine("SpectatorModeBallSimulation");
		base.StopCoroutine("SpectatorModeBallUpdate");

		TotalNumberOfBalls = FenlaDex.Defined.TOKENS_COUNT;
		gap_time = (5);

		while (isgameplay ) {

			#region BINGO_GAMEPLAY_FINISHED
			// Round end: game over is called once game_current_ball reaches TOKENS_COUNT.
			if(game_current_ball >= FenlaDex.Defined.TOKENS_COUNT){
				Messages.instance.CallGameOver();
				yield break;
			}//END If
			#endregion
			if(ScreenHandler.instance._isGameScreenOn && game_current_ball <= TotalNumberOfBalls){

				// Integer division: a server_timer of 23 gives 4 balls.
				current_number_of_ball = FenlaDex.Defined.server_timer/5;
				// Tokens already consumed from the display list; with TOKENS_COUNT 75 and 70 left
				// this is 5.
				int filledcellsdiff = (FenlaDex.Defined.TOKENS_COUNT-NumberDisplay.instance._tokenList.Count);

				if(current_number_of_ball >TotalNumberOfBalls)
				{
					current_number_of_ball = TotalNumberOfBalls;
				}

				// Resync after a number call: with 6 timer balls and 5 consumed, balldiff is 1, so
				// one extra step is requested.
				if(current_number_of_ball >0 && FenlaDex.Defined.CurrentSpecialRoom !=TordeRex.SPECIALROOM.QuickShot_Bingo
				   && !isreveldaub && FenlaDex.Defined.isNumberCalled)
				{
					int balldiff = Mathf.Abs(filledcellsdiff - current_number_of_ball);

					if(balldiff > 0)
					{
						_is_response_get = true;
						yield return new WaitForSeconds(0.25f);
					}
				}

				// Catch-up: a step is requested every half second while the timer is ahead; each
				// step consumed by WaitAndUpdateTokens raises game_current_ball by one and closes
				// the gap.
				if(current_number_of_ball > game_current_ball){
					_is_response_get = true;
					yield return new WaitForSeconds(0.5f);
				}//END If

				// When caught up and a number was called, requests one final step and clears the
				// call flag.
				if( FenlaDex.Defined.isNumberCalled && game_current_ball== current_number_of_ball)
				{
					_is_response_get = true;
					FenlaDex.Defined.isNumberCalled = false;
					yield return new WaitForSeconds(Time.deltaTime);
				}

			}
			
			yield return null;
		}//END While
	}//WAIT AND UPDATE TIME

	public void StopSpectatorModeSimulation()
	{
		base.StopCoroutine("SpectatorModeBallSimulation");
		base.StopCoroutine("SpectatorModeBallUpdate");
	}

	/// <summary>
	/// Spectator producer. It stops the gameplay coroutines and sets isgameplay false, which keeps
	/// this loop and SpectatorModeBallUpdate running until something sets isgameplay true.
	/// </summary>
	public IEnumerator SpectatorModeBallSimulation()
	{
		MyDebug.Log("Current Room "+ FenlaDex.Defined.CurrentSpecialRoom);
		base.StopCoroutine("WaitAndUpdateTime");
		base.StopCoroutine("WaitAndUpdateTokens");

		_is_response_get = false;
		isgameplay=false;

		FenlaDex.Defined.server_timer=0;
		isreveldaub = false;
		// Consumes the room's stored ball index: the index is read, then reset to 0 in the room
		// data.
		int ballindex = FenlaDex.Defined.currentRoomData.currentBallIndex;

		if(ballindex >0)
		{
			FenlaDex.Defined.currentRoomData.currentBallIndex = 0;
		}

		// Same list object as game_play_tokens, so removals in SpectatorModeBallUpdate shrink the
		// shared list.
		List<int> bingo_tokens = FenlaDex.Defined.game_play_tokens;
		if(FenlaDex.Defined.CurrentSpecialRoom !=TordeRex.SPECIALROOM.QuickShot_Bingo) {
						

			if(bingo_tokens.Count >0)
			{
				NumberDisplay.instance.Initialize();
				ChartDisplay.instance.ResetChart();
				
				// Seeds the display one index back when a ball index exists; spectatorcurrentball
				// becomes the number of tokens already consumed.
				if(ballindex >0)
				{
					NumberDisplay.instance.SetSpectateMode(bingo_tokens,ballindex-1);
					spectatorcurrentball = (FenlaDex.Defined.TOKENS_COUNT - 
					                        NumberDisplay.instance._tokenList.Count);
				}
				else
				{
					NumberDisplay.instance.SetSpectateMode(bingo_tokens,ballindex);
					spectatorcurrentball = (FenlaDex.Defined.TOKENS_COUNT - 
					                        NumberDisplay.instance._tokenList.Count);
				}
			}

			base.StartCoroutine ("SpectatorModeBallUpdate");
			
			game_current_ball = ballindex + 2;  // For the extra ball at start
			currentballindex = ballindex;
		}
		else
		{
			//CODE FOR SYNCING BALLS BASED ON 5 BALL CONDITION
				
			int result = (int)(ballindex * 0.2f); 
			
			// Rounds the index up to a multiple of 5 for five-ball rooms: 12 gives 2, then 3, so
			// 15; 10 stays 10.
			if(ballindex % 5 != 0)
				result++;
			
			ballindex = result * 5;

			if(bingo_tokens.Count >0)
			{
				NumberDisplay.instance.Initialize();
				ChartDisplay.instance.ResetChart();

				NumberDisplay.instance.SetSpectateMode(bingo_tokens,ballindex-1);
			}
			
			base.StartCoroutine ("SpectatorModeBallUpdate");
			
			game_current_ball = ballindex + 2;
			currentballindex = ballindex;
		}//END IF

		TotalNumberOfBalls = FenlaDex.Defined.TOKENS_COUNT;
		gap_time = (5);
		
		while (!isgameplay ) 
		{
			// During the join-game wait, mirrors the spectator ball count into
			// ProfileManager.BingoBalls.
			if(ScreenHandler.instance.waitMessageType == WaitMessageType.JoinGameIn)
			{
				ProfileManager.BingoBalls = spectatorcurrentball;
			}

			if(game_current_ball <= TotalNumberOfBalls && !isgameplay) 
			{
				current_number_of_ball = FenlaDex.Defined.server_timer/5;
			
				// Consumed tokens plus one: with 75 tokens and 70 left this is 6, so a step is
				// requested once the timer count reaches 6.
				int balldiff = Mathf.Abs(FenlaDex.Defined.TOKENS_COUNT-NumberDisplay.instance._tokenList.Count + 1);

				if(balldiff <= current_number_of_ball && current_number_of_ball >0)
				{
					_is_response_get = true;
					FenlaDex.Defined.isNumberCalled = false;
				}

				if(current_number_of_ball >TotalNumberOfBalls)
				{
					current_number_of_ball = TotalNumberOfBalls;
				}
				
				// Catch-up for rooms other than QuickShot_Bingo, one step every half second.
				if(game_current_ball < current_number_of_ball && current_number_of_ball >0 
				   && FenlaDex.Defined.CurrentSpecialRoom !=TordeRex.SPECIALROOM.QuickShot_Bingo){
					_is_response_get = true;
					yield return new WaitForSeconds(0.5f);
				}//END If
			}
			yield return null;
		}//END While

	}//SPECTATOR MODE BALL SIMULATION

	/// <summary>
	/// Spectator consumer: each raised flag advances one ball, or five tokens in QuickShot_Bingo.
	/// It stops when the token list is empty.
	/// </summary>
	private IEnumerator SpectatorModeBallUpdate() {
		
		List<int> bingo_tokens = FenlaDex.Defined.game_play_tokens;

		while (!isgameplay) 
		{
			if (bingo_tokens.Count == 0) 
			{
				yield break;
			}
			
			if(_is_response_get) {
				_is_response_get = false;
				spectatorcurrentball++;

				if(FenlaDex.Defined.CurrentSpecialRoom != TordeRex.SPECIALROOM.QuickShot_Bingo)
				{
					NumberDisplay.instance.tweenTokens.Invoke();

					// game_current_ball advances only while it is behind the timer count, so here
					// it never passes current_number_of_ball.
					if(game_current_ball < current_number_of_ball)
					{
						game_current_ball++;
					}

					if (bingo_tokens.Count > 0)
					{
						bingo_tokens.RemoveAt(0);
					}
				}
				else if(FenlaDex.Defined.CurrentSpecialRoom == TordeRex.SPECIALROOM.QuickShot_Bingo && NumberDisplay.instance.CellCount <= 75)
				{
					NumberDisplay.instance.tweenTokens.Invoke();

					if(bingo_tokens.Count > 0)
					{
						// QuickShot_Bingo consumes five tokens per step, and only while CellCount
						// is 75 or less.
						bingo_tokens.RemoveRange(0,5);
						game_current_ball+=5;
						MyDebug.Log("Spectator And Syncing Tokens ");
					}
				}
			}
			
			yield return null;
		}//END While
	}//SPECTATOR MODE BALL UPDATE


	/// <summary>
	/// Stops only the three gameplay coroutines, which were started by name; the spectator pair is
	/// stopped separately.
	/// </summary>
	public void Reset() {

		base.StopCoroutine ("WaitAndLoadRule");
		base.StopCoroutine ("WaitAndUpdateTime");
		base.StopCoroutine ("WaitAndUpdateTokens");
		
	}//RESET

	public void AddCells(){ //ADDS THE CELLS
		cell_list = new FenlaDex.Cells (bingobuttonactions);
		
	}//ADdCells

	/// <summary>
	/// The chart panel is looked up by the number's string form and coloured with
	/// chart_cell_filled_color.
	/// </summary>
	public void SetRevealedBall(int _num)//Sets The IsNum called for the particular panel inside bingo chart
	{
		theme.themeui.setMarkedPanel(_num.ToString(),chart_cell_filled_color);	
	}
	
	/// <summary>
	/// Gameplay consumer: each raised flag advances one ball, or five tokens in QuickShot_Bingo,
	/// until the timer count reaches the total.
	/// </summary>
	IEnumerator WaitAndUpdateTokens(){
		while(true){

			if(_is_response_get) {
				_is_response_get = false;

				// The match ends only if IsCurrentMatchOverAsPlayerIdeal is still set after the
				// half-second wait.
				if(current_number_of_ball==TotalNumberOfBalls){
					ScreenHandler.instance.IsCurrentMatchOverAsPlayerIdeal = true;
					FenlaDex.Defined.IsPowerPlayActive = false;
					yield return new WaitForSeconds(0.5f);    
					MyDebug.Log("Game Over after :: " + theme.bingo_tokens.Count  + " Bingo Balls.");
					if(ScreenHandler.instance.IsCurrentMatchOverAsPlayerIdeal)
					{
						ScreenHandler.instance.BingoCurrentMatchOver();
					}
					yield break;
				}
				if(theme != null){
					// The flag is already cleared here, so a step that arrives before tokens exist
					// is skipped, not retried.
					if(!theme.is_token_generated){
						yield return null;
					}else{
						// Turns the game screen on, which WaitAndUpdateTime requires before it
						// requests further steps.
						ScreenHandler.instance._isGameScreenOn = true;
						if (FenlaDex.Defined.CurrentSpecialRoom != TordeRex.SPECIALROOM.QuickShot_Bingo)
						{
							NumberDisplay.instance.tweenTokens.Invoke();
							game_current_ball++;
							
							if(theme.bingo_tokens.Count>0){
								theme.bingo_tokens.RemoveAt(0);
							}
						}
						else if (FenlaDex.Defined.CurrentSpecialRoom == TordeRex.SPECIALROOM.QuickShot_Bingo && NumberDisplay.instance.CellCount <= 75)
						{
							NumberDisplay.instance.tweenTokens.Invoke();
							
							if(theme.bingo_tokens.Count > 0)
							{
								theme.bingo_tokens.RemoveRange(0,5);
								game_current_ball+=5;
								MyDebug.Log("Wait And Update Tokens ");
							}
						}
					}
				}
			}
			yield return null;
		}
	}//WAIT AND UPDATE TOKENS
	
	
	
	/// <summary>
	/// Tournament themes first set the tournament room mode. Then the theme gets a room logic with
	/// power-play odds, shares the token list and is wired to the UI. The display list is filled
	/// only when empty, so a second activation does not add the tokens twice.
	/// </summary>
	void InitialiseTheme(FenlaDex.BingoThemes _theme){

        if (_theme == FenlaDex.BingoThemes.Daily_Free || _theme == FenlaDex.BingoThemes.Weekly || _theme == FenlaDex.BingoThemes.Monthly)
        {
			FenlaDex.Defined.TournamentRoom = FenlaDex.Defined.getTournamentRoomMode(_theme);
		}

		theme = new FenlaDex.ThemePlay (numberoftickets,pt);

		theme._rl = new TordeRex.RoomLogic();
		theme._rl.getPowerPlayProbabilityOperation();
		
		theme.bingo_tokens = FenlaDex.Defined.game_play_tokens;//Tokens;
		if(NumberDisplay.instance._tokenList.Count == 0)
		NumberDisplay.instance._tokenList.AddRange (FenlaDex.Defined.game_play_tokens);
		
		theme.bingoButtonMessenger = bingoButtonMessenger;
		theme.bingogroups = bingogroups;
		theme._buttoncells = quadbuttons;
		theme.themeui = new FenlaDex.ThemePlayUI ();
		theme.themeui.AddValues ();
		
		theme.bingo_cell_color = bingo_cell_color;
		
	}//OBTAIN THEME

	/// <summary>
	/// Toggles between manual and automatic input and updates the button label; any other mode is
	/// left as it is.
	/// </summary>
	public void ChangeUserInput () {
		if(theme.themeui.getInputMode() == FenlaDex.INPUTMODE.MANUAL){
			theme.themeui.setUserInput (FenlaDex.INPUTMODE.AUTOMATIC);

			ScreenHandler.instance.GetUserInpuObj().GetComponentInChildren<UILabel>().text="Automatic";
		}
		else if(theme.themeui.getInputMode() == FenlaDex.INPUTMODE.AUTOMATIC){
			theme.themeui.setUserInput (FenlaDex.INPUTMODE.MANUAL);

			ScreenHandler.instance.GetUserInpuObj().GetComponentInChildren<UILabel>().text="Manual";
		}
	}//CHANGE USER INPUT

	/// <summary>
	/// Needs both the theme's meter and the global power-play flag. CanUsePowerUp then spends one
	/// power-up before the effect, achievements, usage counter, meter reset and slider update run.
	/// </summary>
	public void SetPowerPlay(){
		if(theme.isPowerPlayActivate() && FenlaDex.Defined.IsPowerPlayActive){
			if(CanUsePowerUp()){
                TordeRex.AchievementManager.instance.SetAchievementAsCompleted(TordeRex.AchievementType.Powered_Up);
                TordeRex.AchievementManager.instance.SetAchievementAsCompleted(TordeRex.AchievementType.Powered_Up_II);
                TordeRex.AchievementManager.instance.SetAchievementAsCompleted(TordeRex.AchievementType.Powered_Up_III);
                FenlaDex.Defined.powerupplacedlists = new List<GameObject>();
				Messages.instance.PowerPlayOperation();
				TordeRex.UserProfile.instance.userTotalPowerupsUsed ++;
				TordeRex.UserProfile.instance.SaveUserProfile();
				theme.resetPowerPlay();

				//Effect On Power Play Slider
				PFXManager.instance.StopAllPFX(PFXType.PowerupBarActivated);
				PFXManager.instance.SetPFX(ScreenHandler.instance.pfxRefObjs._pwSprite,PFXType.PowerupBarActivated,null);

				ScreenHandler.instance.SetPowerSlider(FenlaDex.Defined.GLOBAL_POWER_PLAY_COUNT);
			}else{
				MyDebug.Log("No More PowerUps Left...!! Buy More");
			}
		}else{
			MyDebug.Log("Power Up meter is not active...");
		}
	}//SET POWER PLAY

	/// <summary>
	/// Not a pure check: it decrements the count when it succeeds. With 2 power-ups this leaves 1
	/// and returns true; with 0 it returns false and changes nothing.
	/// </summary>
	public bool CanUsePowerUp(){
		if(theme._user_profile.powerUps > 0){
			theme._user_profile.powerUps--;
			ProfileManager.TotalPowerPlaysLeft = theme._user_profile.powerUps;

			FenlaDex.PlayerSession.setProfileBingoPowerUps(theme._user_profile.powerUps);
			return true;
		}
		return false;
	}//CAN USE POWER UP

	public void BingoUpdateUserProfile()
	{
		ProfileManager.TotalCoins = FenlaDex.PlayerSession.getCoins();
		ProfileManager.Level = FenlaDex.PlayerSession.getLevels();
		ProfileManager.TotalTickets =  FenlaDex.PlayerSession.getBingoTickets();
		ProfileManager.TotalPowerPlaysLeft =   FenlaDex.PlayerSession.getBingoPowerUps();
		ProfileManager.TotalXp =  FenlaDex.PlayerSession.getXPFraction();
		ProfileManager.TotalKeys =  FenlaDex.PlayerSession.getTotalKeys();
	}
	/// <summary>
	/// Stores the in-game rewards, saves the profile and copies the theme's rank keys into
	/// ObjManager.SetCardRank.
	/// </summary>
	public void AssignProfileScore(int _xp,int _coin,int _bingos,int tickets,int _powerups,int _mysterychest,
		int keysreward,int totalkeys,bool bingoincrement)
	{
		ProfileManager.XpInGame = _xp;
		ProfileManager.CoinInGame = _coin;
		ProfileManager.KeysInGame = keysreward;
		ProfileManager.TicketInGame = tickets;
		ProfileManager.ChestsInGame = _mysterychest;
		TordeRex.UserProfile.instance.SaveUserProfile();
		MyDebug.Log("<b>ObjManager.gameLogic.theme.playerpositions</b> = "+ ObjManager.gameLogic.theme.PlayerRank.Count);
		ObjManager.SetCardRank = ObjManager.gameLogic.theme.PlayerRank.Keys.ToList();
	}

	/// <summary>
	/// Rewards scale by playerposition: a BingoReward of 100 at position 2 adds 200 to both coin
	/// totals. Tournament themes read the tournament data and other themes read the level award
	/// data, after GameRewardOperation has run.
	/// </summary>
	public void PointSaveOperation(int playerposition)
	{
		MyDebug.Log("<b>Before Condition #playerposition### = </b>"+playerposition);
            Messages.instance._LevelAwardData.GameRewardOperation(TordeRex.LoadFile.instance.pattern_string,theme._user_profile.theme_number);
			if(ScreenHandler.instance.GetTheme() == FenlaDex.BingoThemes.Daily_Free || ScreenHandler.instance.GetTheme() == FenlaDex.BingoThemes.Weekly || ScreenHandler.instance.GetTheme() == FenlaDex.BingoThemes.Monthly)
			{
				theme._user_profile.cell_coin += Messages.instance._LevelAwardData.getournamentData().BingoReward*playerposition;
				theme._user_profile.current_coin += Messages.instance._LevelAwardData.getournamentData().BingoReward*playerposition;
				theme._user_profile.bingoTickets += Messages.instance._LevelAwardData.getournamentData().BingoTicketReward*playerposition;
				theme._user_profile.current_bingo_tickets += Messages.instance._LevelAwardData.getournamentData().BingoTicketReward*playerposition;
			}
			else
			{
			MyDebug.Log("<b>#####playerposition### = </b>"+playerposition);
			theme._user_profile.cell_coin += Messages.instance._LevelAwardData._coins*playerposition;
			theme._user_profile.current_coin += Messages.instance._LevelAwardData._coins*playerposition;
			theme._user_profile.bingoTickets += Messages.instance._LevelAwardData._BingoTickets*playerposition;
			theme._user_profile.current_bingo_tickets += Messages.instance._LevelAwardData._BingoTickets*playerposition;
			}
	}//POINT SAVE OPERATION

	/// <summary>
	/// Runs on the background thread and sleeps one second per loop while paused. The counter ends
	/// at 601 after roughly 600 seconds, and only then is the client disconnected and isquit set
	/// for the resume path.
	/// </summary>
	private void TimerUpdate()
	{
		while (threadtimedisconnectcounter <= 600) {
			threadtimedisconnectcounter++;
			if (!isstatepause) {
				break;
			} else {
				Thread.Sleep (1000);
				
			}
			
			
		}
		if (threadtimedisconnectcounter > 600) {
			isquit = true;
			TordeRex.GameAPI.POMELO_CLIENT.disconnect();
		}
	}

	/// <summary>
	/// On pause: saves the profile if a game is active and freezes time. A pause time and the
	/// countdown thread are started only when a game is active or a ticket was just bought.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause) {
			if(FenlaDex.Defined.IsCurrentGameActive)
			{
				TordeRex.LoadFile.instance.SendUserProfiledata();
			}
			Time.timeScale = 0;
			isstatepause = true;
			if(FenlaDex.Defined.IsCurrentGameActive || FenlaDex.Defined.CanPausedAfterTicketPurchase)
			{
				MyPrefs.SetString("lastPausedTime",System.DateTime.Now.ToString());		
				MyDebug.Log("lastPausedTime : "+lastPausedTime);

				th = new Thread (
					() => { TimerUpdate (); }
				);
				th.Start ();
			}
		} else {
			// Resume stops the countdown thread; if it already disconnected, the connection-lost
			// notice opens.
			isstatepause = false;
			threadtimedisconnectcounter = 0;
			if (th != null) {
				th.Interrupt ();
				th.Abort ();
			}
			if (isquit) {
				isquit = false;
				ScreenHandler.instance.OpenDialogOnClick (ObjManager.NoticeList.ConnectionLost);
			}

			if(FenlaDex.Defined.IsCurrentGameActive || FenlaDex.Defined.CanPausedAfterTicketPurchase){
				// The pause time round-trips through a string, so a value that fails to parse
				// stays DateTime.MinValue and gives a very large gap. A 30-second pause gives 30 >
				// 25 and opens the notice.
				lastPausedTime = MyPrefs.GetString("lastPausedTime", System.DateTime.Now.ToString());
				currentPauseTime = System.DateTime.Now.ToString(); 
				DateTime.TryParse (currentPauseTime, out curTime);
				DateTime.TryParse (lastPausedTime, out lstTime);
				
				TimeSpan ts = curTime.Subtract(lstTime);
				threadtimedisconnectcounter = 0;
				if (ts.TotalSeconds > 25) {
					MyPrefs.DeleteKey("lastPausedTime");
					MyPrefs.DeleteKey("currentPauseTime");
					Debug.LogWarning("Connection Time OUT....!!!");
					ScreenHandler.instance.OpenDialogOnClick (ObjManager.NoticeList.ConnectionLost);
				}
			}
			Time.timeScale = 1;
		}
	}//ON APPLICATION PAUSE

	/// <summary>
	/// Runs each frame and applies each downloaded texture once, clearing its flag. Player p maps
	/// to tab p, and it is skipped when there are fewer tabs.
	/// </summary>
	void LeaderBoardImageOperation()
	{
		if (FenlaDex.Defined.inGameLeaderBoard != null) {
			if (FenlaDex.Defined.inGameLeaderBoard._ingameplayerlist.Count > 0) {
				for (int p = 0; p < FenlaDex.Defined.inGameLeaderBoard._ingameplayerlist.Count; p++) {
                    TordeRex.LeaderBoard.LeaderBoardPlayer leaderBoardPlayerObj = FenlaDex.Defined.inGameLeaderBoard._ingameplayerlist [p];
					if (leaderBoardPlayerObj != null) {
						if (leaderBoardPlayerObj.isTextureApply) {
							leaderBoardPlayerObj.isTextureApply = false;
							if(DynamicObjs.leaderBoardTabsInGame.Count > p)
							{
								if(DynamicObjs.leaderBoardTabsInGame != null && DynamicObjs.leaderBoardTabsInGame[p] != null)
								DynamicObjs.leaderBoardTabsInGame [p].Image.mainTexture =leaderBoardPlayerObj.profiletexture;

							}
						}
					}
				}
			}
		}
	}//LEADER BOARD IMAGE OPERATION OPERATION

}//CALL CLASS
