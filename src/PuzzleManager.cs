/*
 * Tracks jigsaw progress per room: each room name in texNames pairs by index with a PieceID of
 * nine 0/1 flags and a cached owned count in jigsawCountList. Start builds the room list from the
 * room enums, loads or recreates saved progress, and draws the list. Buying runs UnlockPiece, then
 * ShowPiece, which sets the flag, updates counts, grants rewards on the ninth piece and refreshes
 * open views, then MarkAsChanged to save and sync. OpenPuzzle and SetProfilePuzzle draw one room
 * in the shop and profile views, with arrows stepping the index. Lookups assume texNames, pieceIDs
 * and jigsawCountList share order.
 */
using UnityEngine;
using System.Collections.Generic;
using TordeRex;
using FenlaDex;
using Extension;
using System.Linq;
using System;


/// <summary>
/// Progress of one jigsaw: idList holds one entry per piece, 1 for owned and 0 for missing, and
/// isCompleted is set once all nine are owned.
/// </summary>
[System.Serializable]
public class PieceID 
{
    public bool isCompleted=false;
    public List<int> idList = new List<int>();

}


public class PuzzleManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake so other objects reach the manager without a reference; holds the last instance
	/// awakened.
	/// </summary>
	public static PuzzleManager instance;
	public int currentRoomIndex;
	public bool IsJigsawRewardAvailable=false;
	public int JigsawRewardID=0;

	public UITexture[] profilePuzzle;
	public UILabel profilePuzzleName;
	/// <summary>
	/// Count of NORMALROOM names kept in texNames; indices below it are normal rooms and the rest
	/// special rooms, which picks the enum used to parse a display name.
	/// </summary>
	private int markIndex;
	public int totalPuzzleCollected;
	public int completedPuzzles;
	public GameObject profilePuzzleCompleted;
	public UISlider profilePuzzleSlider;
	public UILabel lbl_profilePiecesCollected;

	public List<Puzzles> puzzles = new List<Puzzles>();
	public List<PieceID> pieceIDs = new List<PieceID>();

	public List<PieceID> profilePieceIDs = new List<PieceID>();

	public float scrollOffset = 2f;
	public Pieces selectedPuzzle;
	public Texture2D blankTex;
    public List<string> texNames = new List<string>();
	public GameObject leftArrow;
	public GameObject rightArrow;
	/// <summary>
	/// Owned-piece count per room, rebuilt in Start from pieceIDs and raised by ShowPiece, which
	/// stops raising it at 9.
	/// </summary>
	public List<int> jigsawCountList = new List<int>();
	public string puzzle_room_name;
	public void Awake()
	{
		instance = this;
	}

	public void Start (){

		MyDebug.Log ("PUZZLE MANAGER START CALLED...");

		int RoomCount = 0;
		texNames.Clear ();
		jigsawCountList.Clear ();

		// The order built here defines every room index: normal room names minus the first, then
		// special room names minus three named ones and minus the entry then at RoomCount, the
		// first remaining special name.
		texNames.AddRange (System.Enum.GetNames (typeof(NORMALROOM)));
		texNames.RemoveAt (0); 	//to remove mini random bingo
		markIndex = texNames.Count;
		RoomCount = markIndex;
		texNames.AddRange (System.Enum.GetNames(typeof(SPECIALROOM)));
		texNames.Remove (SPECIALROOM.BetBingo.ToString ());
		texNames.Remove (SPECIALROOM.Reverse_Bingo.ToString ());
		texNames.Remove (SPECIALROOM.TreasureHunt_Bingo.ToString ());

		texNames.RemoveAt(RoomCount); // to remove mini random bingo

		pieceIDs = MyPrefs.Load<List<PieceID>>("PieceID");

		ProfileManager.PuzzleCompleted = 0;
		for (int i = 0; i < texNames.Count; i++) {
			jigsawCountList.Add(0);
		}

		// Saved progress is kept only if it has one entry per room; a missing save or a changed
		// room count replaces it with nine empty flags per room and saves that.
		if (pieceIDs == null || pieceIDs.Count != texNames.Count) {
			if (pieceIDs != null)
				pieceIDs.Clear ();
			else
				pieceIDs = new List<PieceID> ();
			for (int i = 0; i < texNames.Count; i++) {
				pieceIDs.Add (new PieceID{
					idList = new int[9]{0,0,0,0,0,0,0,0,0}.ToList()
				});;
			}


			MyPrefs.Save<List<PieceID>>(pieceIDs,"PieceID");
			
		} else {
			// Counts come from the save: a completed jigsaw counts 9 and adds to PuzzleCompleted,
			// otherwise each flag of 1 adds one, so flags 1,0,1,0,0,0,0,0,1 start the room at 3.
			int index=0;
			foreach(var item in pieceIDs)
			{
				if(item.isCompleted)
				{
					MyDebug.Log("IGSAW COMPLETED XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX                      AFLKLKDFLAK");
					jigsawCountList[index]=9;
					ProfileManager.PuzzleCompleted++;
				}
				else
				{
					foreach(var piece in item.idList)
					{
						if (piece == 1)  jigsawCountList[index]++;
					}
				}
				index++;
			}
           
        }

		ProfileManager.PuzzleCollected = completedPuzzles;
        // LockedRoomsList becomes the same list object as texNames, so the tournament names
        // appended below, skipping the first enum name and any already present, also extend
        // texNames.
        ObjManager.LockedRoomsList = texNames;

        int cnt = 0;
        string[] rooms = System.Enum.GetNames(typeof(TordeRex.TOURNAMENTROOM));

        foreach (string s in rooms)
        {
            if (cnt != 0)
            {
                if(!ObjManager.LockedRoomsList.Contains(s))
                ObjManager.LockedRoomsList.Add(s);
            }
            cnt++;
        }

        ProfileManager.Level = ProfileManager.Level;
		Initialize();

	}

	[ContextMenu("Initialize")]
	public void Initialize()
	{
        SetPuzzleTexture ();
	}

	/// <summary>
	/// Saves pieceIDs under the "PieceID" key, then, only when the game API instance exists, asks
	/// the server stats object to send the puzzle data.
	/// </summary>
	[ContextMenu("MarkAsChanged")]
	public void MarkAsChanged()
	{
		
		
		MyPrefs.Save<List<PieceID>>(pieceIDs,"PieceID");


		if(TordeRex.GameAPI.instance!=null)
		{
			PuzzleJson puzzlejson = new PuzzleJson ();

			for(int i=0;i<puzzles.Count;i++)
			{
				PieceIDJ pieceID = new PieceIDJ(i,pieceIDs[i].idList,pieceIDs[i].isCompleted);
				puzzlejson.Add(pieceID);
 
			}

			Profiling._serverstats.SendPuzzleManagerData();
		}
	}

	/// <summary>
	/// Grants the reward for a finished jigsaw: the reward built from the loaded pattern, room
	/// index and name sets coins, tickets and power-ups, which are added to the session totals and
	/// copied to ProfileManager for the reward screen.
	/// </summary>
	public void JigSawComplete(int index,string roomname)
	{

			ProfileManager.PuzzleCollected++;

			Defined._jigsawreward =null;
			Defined._jigsawreward=new JigSawReward (LoadFile.instance.pattern_string,index,roomname);

			PlayerSession.setCoins(PlayerSession.getCoins() + Defined._jigsawreward.Coins); 
			PlayerSession.setBingoTickets(PlayerSession.getBingoTickets() + Defined._jigsawreward.Tickets);
			PlayerSession.setProfileBingoPowerUps(PlayerSession.getBingoPowerUps() + Defined._jigsawreward.Powerups);
			ObjManager.ShowJigsawCompleteRewards=true;
			
			ProfileManager.JigsawCompleteCoins=Defined._jigsawreward.Coins;
			ProfileManager.JigsawCompleteTickets=Defined._jigsawreward.Tickets;
			ProfileManager.JigsawCompletePowerplays=Defined._jigsawreward.Powerups;
	}

	/// <summary>
	/// Ignored while a piece-unlock animation runs. The piece number is the button name after its
	/// first five characters and is one-based, so "3" there means cost index 2; the purchase
	/// happens only if that cost does not exceed the coins, which are then reduced and the profile
	/// sent.
	/// </summary>
	public void UnlockPiece(GameObject go)
	{
		if(ObjAnimator.instance.shopMenuAnimator.shopAnimState == ShopAnimState.PieceUnlock) return;
		int pieceNum = int.Parse (go.name.Substring (5));
		int coins = PlayerSession.getCoins ();
		if (selectedPuzzle.GetPieceCost (pieceNum - 1) <= coins) {
			ShowPiece(pieceNum-1,texNames[currentRoomIndex]);
			coins = PlayerSession.getCoins () - selectedPuzzle.GetPieceCost (pieceNum - 1);
			PlayerSession.setCoins (coins);
			ProfileManager.TotalCoins=coins;
			LoadFile.instance.SendUserProfiledata ();

		} else {
			ScreenHandler.instance.OpenDialogOnClick(ObjManager.NoticeList.NotEnoughCoins);
		}
	}

	/// <summary>
	/// Shows room index in the profile panel: owned pieces get the room's full background texture
	/// and missing ones blankTex, and nine owned pieces swap the slider for the completed marker.
	/// The texture lookup takes the first background named after the room and throws if none
	/// matches.
	/// </summary>
	public void SetProfilePuzzle(int index)
	{
		currentRoomIndex = index;
		
		if (index < markIndex) {
			
			profilePuzzleName.text=((NORMALROOM)Enum.Parse(typeof(NORMALROOM),texNames[index])).EnumValue();
		}
		else{
			profilePuzzleName.text=((SPECIALROOM)Enum.Parse(typeof(SPECIALROOM),texNames[index])).EnumValue();
		}
		
		Texture2D completeTex = (from t in ObjManager.BackGroundTex
		                         where t.name == texNames[index] 
		                         select t).ToArray()[0];
		
		ObjManager.ProfileLeftArrow.SetActive(true);
		ObjManager.ProfileRightArrow.SetActive(true);
		
		// The left arrow hides at the first room and the right at the last; otherwise both stay
		// shown.
		if (index == 0) {
				ObjManager.ProfileLeftArrow.SetActive(false);
		}
		else if (index == texNames.Count - 1) {
			ObjManager.ProfileRightArrow.SetActive(false);
		}
		else if(index == 1) {
				ObjManager.ProfileLeftArrow.SetActive(true);
		}
		else if(index == texNames.Count-2) {
			ObjManager.ProfileRightArrow.SetActive(true);
		}
		
		// Reads profilePieceIDs rather than pieceIDs, and loops over selectedPuzzle.texList's
		// count, so profilePuzzle and the room's idList need at least that many entries.
		for (int i = 0; i < selectedPuzzle.texList.Count; i++) {
			if (profilePieceIDs[index].idList[i] == 1)
				profilePuzzle[i].mainTexture = completeTex;
			else
				profilePuzzle[i].mainTexture = blankTex;
		}

		int filledList = 0;
		foreach (int pId in profilePieceIDs[index].idList) {
			if (pId == 1)
				filledList++;
		}
		
		if(filledList==9)
		{
			profilePuzzleCompleted.SetActive(true);
			profilePuzzleSlider.gameObject.SetActive(false);
		}
		else{
			
			if(!profilePuzzleSlider.gameObject.activeInHierarchy) profilePuzzleSlider.gameObject.SetActive(true);
			
			profilePuzzleCompleted.SetActive(false);
			// For example, 4 owned pieces give a slider value of 4/9, about 0.44, and the label
			// "4/9".
			profilePuzzleSlider.value = filledList / 9f;
			lbl_profilePiecesCollected.text = filledList + "/9";
		}
	}

	/// <summary>
	/// Paints the reward view for the room named in Defined.roomname from pieceIDs; a name absent
	/// from texNames gives index -1 and the lookup throws.
	/// </summary>
	public void SetRewardPuzzle (){

		int index =texNames.FindIndex(t=>t==Defined.roomname);

		Texture2D completeTex = (from t in ObjManager.BackGroundTex
		                         where t.name == texNames[index] 
		                         select t).ToArray()[0];
		if (index < markIndex) {
			
			ProfileManager.RewardPuzzleName=((NORMALROOM)Enum.Parse(typeof(NORMALROOM),texNames[index])).EnumValue();
		}
		else{
			ProfileManager.RewardPuzzleName=((SPECIALROOM)Enum.Parse(typeof(SPECIALROOM),texNames[index])).EnumValue();
		}
		for (int i = 0; i < ObjManager.RewardPuzzleTexArr.Length; i++) {
			if (pieceIDs[index].idList[i] == 1)
				ObjManager.RewardPuzzleTexArr[i].mainTexture = completeTex;
			else
				ObjManager.RewardPuzzleTexArr[i].mainTexture = blankTex;
		}
		
	}

	public void InitializeProfilePuzzle()
	{
		SetProfilePuzzle(0);
	}

	/// <summary>
	/// Steps one room with no bounds check; it relies on SetProfilePuzzle hiding the arrow at
	/// either end.
	/// </summary>
	public void ProfileLeftArrow()
	{
		SetProfilePuzzle(currentRoomIndex - 1);
	}

	public void ProfileRightArrow()
	{
		SetProfilePuzzle(currentRoomIndex + 1);
	}


	/// <summary>
	/// Redraws the room list when the toggle turns off.
	/// </summary>
	public void OnTabSwitch(UIToggle tab)
	{
		if(!tab.value) SetPuzzleTexture();
	}

	/// <summary>
	/// Redraws each list tile i from texNames[i], so puzzles must not outnumber texNames. Locked
	/// rooms show only a lock; others show the completed marker at nine pieces, or else a slider
	/// and "n/9" label from the cached count.
	/// </summary>
	public void SetPuzzleTexture()
    {
		int collected;
		for (int i = 0; i < puzzles.Count; i++) {
			Puzzles p = puzzles [i];
			string val = texNames [i];

			puzzles [i].image.spriteName = val;
			p.Title = val;
			if(ObjManager.LockedRoomsList.Contains(texNames[i])){
				puzzles[i].lockSprite.SetActive(true);
				puzzles[i].collection.SetActive(false);
			}else{
				collected = CountPiecesCollected(i);
			

				puzzles [i].collection.SetActive (true);
				puzzles[i].lockSprite.SetActive(false);
				if (collected == 9) {
					puzzles [i].completed.SetActive (true);
					puzzles [i].slider.gameObject.SetActive (false);
				} else {
					if (!puzzles [i].slider.gameObject.activeInHierarchy)
						puzzles [i].slider.gameObject.SetActive (true);
					puzzles [i].completed.SetActive (false);
					puzzles [i].slider.value = collected / 9f;
					puzzles [i].PiecesCollected = collected;
				}
			}
		}
	}

    /// <summary>
    /// Returns the cached count from jigsawCountList, not a recount of the flags.
    /// </summary>
    public int CountPiecesCollected(int index)
    {
		return jigsawCountList[index];
	}


	/// <summary>
	/// An unknown room name gives index -1 and an out-of-range exception.
	/// </summary>
	public int CountPiecesCollected(string roomName)
	{
		int index = texNames.FindIndex (t => t == roomName);

        return CountPiecesCollected(index);

    }

	/// <summary>
	/// Marks piece pieceNum of roomName as owned and spreads the change. The body runs in a try, so
	/// any failure is only logged, and MarkAsChanged saves and syncs whatever changed either way.
	/// Reaching nine owned pieces counts the completion, grants the reward and sets isCompleted
	/// before the views refresh.
	/// </summary>
	public void ShowPiece(int pieceNum, string roomName)
	{	
		int index =texNames.FindIndex(t=>t==roomName);
		try{
			pieceIDs[index].idList[pieceNum] = 1;

			//Storing Jigsaw Piece Count for each room.
			if(jigsawCountList[index] <9)
			jigsawCountList[index]++;


			int filledList = CountPiecesCollected(index);

			if(filledList == 9) {
				MyDebug.Log("IGSAW COMPLETED XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX                      AFLKLKDFLAK");
				ProfileManager.PuzzleCompleted++;
				JigSawComplete(index,roomName);
				pieceIDs[index].isCompleted=true;
			}
			
			// Mirrors the count into the profile when this room is the one centred in the theme
			// rotator.
			if(ThemeRotator.instance.GetRoomName(ThemeRotator.instance.MCenter) == texNames[index]){
				ProfileManager.JigsawCollectedInRoom=jigsawCountList[index];
			}
			

			// In the shop view the piece is revealed; outside the shop animation the buy button
			// and progress update directly, while inside it the animator gets the piece and count
			// instead.
			if (ObjManager.ShowPuzzleShopMenu) {
				
				selectedPuzzle.completedPieces [pieceNum].SetActive (true);
				selectedPuzzle.previewTexList [pieceNum].mainTexture = (from t in ObjManager.BackGroundTex
				                                                        where t.name == texNames[index] 
				                                                        select t).ToArray () [0];
				
				if (ObjAnimator.animType != AnimType.Shop) {
					selectedPuzzle.BuyPieces [pieceNum].SetActive (false);
					
					if (filledList == 9) {
						selectedPuzzle.slider.gameObject.SetActive (false);
						selectedPuzzle.completedPreview.SetActive (true);
					} else {
						selectedPuzzle.PiecesCollected = filledList;
					}
				} else {
					ObjAnimator.instance.shopMenuAnimator.PieceUnlock (pieceNum, filledList);
				}
			}
			// In the reward view the piece is painted and the reward flag cleared, and the ninth
			// piece starts the completion rewards animation.
			if (ObjManager.ShowRewardPuzzle) {
				ObjManager.RewardPuzzleTexArr [pieceNum].mainTexture = (from t in ObjManager.BackGroundTex
				                                                        where t.name == texNames[index] 
				                                                        select t).ToArray()[0];
				
				ProfileManager.JigsawPiecesCollected++;
				IsJigsawRewardAvailable=false;
				
				if (filledList == 9) {
					ObjAnimator.instance.jigsawCompleteAnimator.ShowRewards ();
				}
			}
		}catch(Exception e)
		{
			MyDebug.Log("Exceptions "+e.Message);
		}
		MarkAsChanged ();
	}

	/// <summary>
	/// Returns zero-based indices of missing pieces, empty for an unknown room or while a
	/// tournament room is set; flags 1,1,0,1,1,1,1,1,0 give 2 and 8.
	/// </summary>
	public List<int> GetUnfilledPieces(string roomName)
	{
		List<int> unfilled = new List<int>();
		int index = texNames.FindIndex (t => t == roomName);
		if (index != -1 && Defined.TournamentRoom == 0) {
			int pieceNum = 0;
			foreach (int pId in pieceIDs[index].idList) {
				if (pId == 0)
					unfilled.Add (pieceNum);
				pieceNum++;
			}
		}
		return unfilled;
	}

	/// <summary>
	/// Sums owned flags over all rooms, and returns 0 whenever a tournament room is set.
	/// </summary>
	public int GetTotalFilledPieces(){
		int count = 0;
		for (int i = 0; i < texNames.Count ; i++) {
			if (Defined.TournamentRoom == 0) {
				foreach (int pId in pieceIDs[i].idList) {
					if (pId == 1)
						count++;
				}
			}
		}

		return count;
	}

	/// <summary>
	/// Returns indices of owned pieces; unlike GetUnfilledPieces it has no unknown-room or
	/// tournament check, so an unknown name throws.
	/// </summary>
	public List<int> GetfilledPieces(string roomName)
	{
		List<int> filled = new List<int>();
		int index = texNames.FindIndex (t => t == roomName);
			int pieceNum = 0;
			foreach (int pId in pieceIDs[index].idList) {
				if (pId == 1)
					filled.Add (pieceNum);
				pieceNum++;
			}
		return filled;
	}

	/// <summary>
	/// Opens a room's detail view from its tile, whose sprite name is the room name; clicks are
	/// ignored during the select and back animations and on locked rooms.
	/// </summary>
	public void PuzzleOnClick(UISprite image)
	{
        string roomName = image.spriteName;

        if (ObjAnimator.instance.shopMenuAnimator.shopAnimState == ShopAnimState.PuzzleSelect ||
			ObjAnimator.instance.shopMenuAnimator.shopAnimState == ShopAnimState.PuzzleBack ||
			ObjManager.LockedRoomsList.Contains(roomName)) return;
     
		
        int index = texNames.FindIndex(t => t == roomName);
        puzzle_room_name = roomName;
        OpenPuzzle (index);
		ObjManager.ShowPuzzleShopMenu = true;
		
		if (ObjAnimator.animType != AnimType.Shop)
			ObjManager.ShowJigsawShopMenu = false;
		else {
			ObjAnimator.instance.shopMenuAnimator.PuzzleSelect (image.transform.parent.gameObject);
		}
	}
	
	/// <summary>
	/// Clears the shop animation state and detaches a ResetPieceUnlock finish callback from the
	/// object's TweenScale, from mTemp when that is set, otherwise from onFinished.
	/// </summary>
	public void ResetPieceUnlock(GameObject go)
	{
		EventDelegate onComplete = new EventDelegate (this, "ResetPieceUnlock");
		ObjAnimator.instance.shopMenuAnimator.shopAnimState = ShopAnimState.None;
		TweenScale ts = go.GetComponent<TweenScale> ();
		if (ts != null && ts.mTemp != null) {
			ts.mTemp.Remove(onComplete);
		} else if (ts != null && ts.onFinished.Count > 0) {
			ts.RemoveOnFinished (onComplete);
		}
	} 

	/// <summary>
	/// Fills selectedPuzzle for room index: each piece shows a buy button and blank preview when
	/// its flag is 0, or the full texture when 1, while texList always gets the full image.
	/// Progress then shows as completed at nine, or as slider and count.
	/// </summary>
	public void OpenPuzzle(int index)
	{
        ResetObjs.Reset("PuzzleUnlock",true);
		
		currentRoomIndex = index;
				
		Texture2D completeTex = (from t in ObjManager.BackGroundTex
		                         where t.name == texNames[index] 
		                         select t).ToArray()[0];
        
		if (index < markIndex) {
			selectedPuzzle.Title  = ((NORMALROOM)Enum.Parse(typeof(NORMALROOM),texNames[index])).EnumValue();
		}
		else{
			selectedPuzzle.Title  = ((SPECIALROOM)Enum.Parse(typeof(SPECIALROOM),texNames[index])).EnumValue();
		}

		int pieceNum = 0;
		int filledList = 0;
		foreach (int pId in pieceIDs[index].idList) {
			if(pId == 0){
				selectedPuzzle.BuyPieces[pieceNum].SetActive(true);
				selectedPuzzle.completedPieces [pieceNum].SetActive (false);
				selectedPuzzle.previewTexList[pieceNum].mainTexture = blankTex;
			}
			else
			{
				filledList++;
				selectedPuzzle.BuyPieces[pieceNum].SetActive(false);
				selectedPuzzle.completedPieces [pieceNum].SetActive (true);
				selectedPuzzle.previewTexList[pieceNum].mainTexture = completeTex;
			}

			selectedPuzzle.texList[pieceNum].mainTexture = completeTex;
			
			pieceNum++;
		}

		if (filledList == 9) {
			selectedPuzzle.completedPreview.SetActive (true);
			selectedPuzzle.slider.gameObject.SetActive (false);
		} else {
			if (!selectedPuzzle.slider.gameObject.activeInHierarchy)
				selectedPuzzle.slider.gameObject.SetActive (true);
			selectedPuzzle.completedPreview.SetActive (false);
			selectedPuzzle.slider.value = filledList / 9f;
			selectedPuzzle.PiecesCollected = filledList;
		}

		leftArrow.SetActive (true);
		rightArrow.SetActive (true);

		if (index == 0) {
			leftArrow.SetActive(false);
		} else if (index == texNames.Count - 1) {
			rightArrow.SetActive (false);
		} else if (index == 1) {
			leftArrow.SetActive(true);
		} else if (index == texNames.Count-2) {
			rightArrow.SetActive (true);
		}

		// Beyond the end checks, an arrow also hides when the neighbouring room is locked, so
		// arrow navigation never lands on a locked room.
		if (index < texNames.Count - 1 && ObjManager.LockedRoomsList.Contains (texNames [index + 1])) {	
			rightArrow.SetActive(false);
		}
		if (index > 0 && ObjManager.LockedRoomsList.Contains (texNames [index - 1])) {	
			leftArrow.SetActive(false);
		}
	}

	/// <summary>
	/// Steps one room with no bounds check; OpenPuzzle hides the arrow at either end and beside
	/// locked rooms.
	/// </summary>
	public void LeftArrowOnClick()
	{
		OpenPuzzle (currentRoomIndex - 1);
	}

	public void RightArrowOnClick()
	{
		OpenPuzzle (currentRoomIndex + 1);
	}

	/// <summary>
	/// Returns from a room to the list and redraws the tiles; in the shop animation it first
	/// scrolls the list to the current room's tile, then animates back.
	/// </summary>
	public void BackBtnOnClick()
	{
		if (ObjAnimator.instance.shopMenuAnimator.shopAnimState == ShopAnimState.PuzzleSelect ||
		    ObjAnimator.instance.shopMenuAnimator.shopAnimState == ShopAnimState.PuzzleBack) return;
		ObjManager.ShowJigsawShopMenu = true;
		SetPuzzleTexture ();
		if (ObjAnimator.animType != AnimType.Shop) {
			ObjManager.ShowPuzzleShopMenu = false;
		} else {
			GameObject go = puzzles[currentRoomIndex].image.transform.parent.gameObject;
			ObjectRefs.instance.shopMenuRefs.jigsawScroll.MoveAbsolute (-1f * Vector3.up * go.transform.position.y);
			ObjectRefs.instance.shopMenuRefs.jigsawScroll.RestrictWithinBounds (true);
			ObjAnimator.instance.shopMenuAnimator.PuzzleBack (go);
		}
	}

	/// <summary>
	/// Blanks the saved "PieceID" entry; the in-memory pieceIDs stay unchanged until Start loads
	/// again.
	/// </summary>
	[ContextMenu ("Reset Jigsaw")]
	public void ResetJigsaw(){
		MyPrefs.SetString ("PieceID",string.Empty);
	}
}
