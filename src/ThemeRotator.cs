/*
 * The lobby's room carousel. It holds the rooms of the chosen category (Defined._gameroom: the
 * normal rooms, the special rooms or the tournaments) and shows them on its tiles, the centred
 * tile tweenObj[MCenter] carrying the centred room in its RoomData. Swipes and the arrow buttons
 * turn the carousel, the play button enters the centred room through RoomMenuHandler. The
 * wallpaper behind it cross-fades to the centred room, and the labels show the room's title,
 * rules, lock, jigsaw pieces, players online, tournament rank and entry fee.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FenlaDex;
using TordeRex;
using Extension;

public class ThemeRotator : MonoBehaviour
{
	public static ThemeRotator instance;

	// the room tiles, each with a UITexture and a RoomData; tweenObj[MCenter] is the centred one
	public List<GameObject> tweenObj = new List<GameObject>();
	public int MCenter;

	// the centred room's number in its room enum (tournaments: 1 daily, 2 weekly, 3 monthly)
	public int index;

	// set while a dialog covers the carousel: swipes and buttons do nothing
	public bool isPlaying;

	// whether the entry fee of the centred tournament could be paid
	public bool isTournamentRoomEnterbyCost;

	// the friend whose room is joined, in Defined.ProfileFriendList._facebook_friends
	public int loginIndex;

	// the two wallpapers that cross-fade behind the carousel
	public UITexture tex1;
	public UITexture tex2;

	[SerializeField]
	float tweenTime = 0.3f;
	[SerializeField]
	float tileSpacing = 400f;
	[SerializeField]
	float sideScale = 0.8f;
	[SerializeField]
	float swipeDistance = 50f;

	// width / height of the room pictures
	[SerializeField]
	float pictureAspect = 16f / 9f;

	List<string> rooms = new List<string>();
	int current;
	int slide;
	int movement;

	void Awake()
	{
		instance = this;
		rooms = RoomsOf(Defined._gameroom);
	}

	void Start()
	{
		// without the scene's tiles the carousel makes its own three: left, centre and right
		if (tweenObj.Count == 0)
		{
			for (int i = 0; i < 3; i++)
			{
				tweenObj.Add(NewTile("Theme" + i));
			}
			MCenter = 1;
		}
	}

	/// <summary>
	/// Shows the rooms of the current category, centred on the room last shown if it is one of
	/// them, with every tile turned to its front, and asks the server for the players online (and
	/// the tournament ranks).
	/// </summary>
	public void Reset()
	{
		isPlaying = false;
		rooms = RoomsOf(Defined._gameroom);
		current = Mathf.Max(0, rooms.IndexOf(Defined.activeRoomAtCarousel));
		foreach (ThemeData theme in ObjManager.GetThemeData)
		{
			theme.theme.transform.localRotation = Quaternion.identity;
			theme.back.transform.localRotation = Quaternion.identity;
			theme.back.SetActive(false);
			theme.info.SetActive(true);
		}
		slide = 0;
		PlayTween();
		if (GameAPI.POMELO_CLIENT != null)
		{
			switch (Defined._gameroom)
			{
			case GAMEROOM.SPECIAL_ROOM:
				GameAPI_ResponseHandler.GetOnlinePLayers(Rooms.Special);
				break;
			case GAMEROOM.TOURNAMENT_ROOM:
				GameAPI_ResponseHandler.GetOnlinePLayers(Rooms.Tournament);
				new BingoServerProfile().GetTournamentRanks();
				break;
			default:
				GameAPI_ResponseHandler.GetOnlinePLayers(Rooms.Normal);
				break;
			}
		}
	}

	/// <summary>
	/// Watches for swipes while the carousel is shown; started and stopped by name.
	/// </summary>
	IEnumerator DetectMovement()
	{
		// a newer start of this routine ends the older one
		int id = ++movement;
		bool pressed = false;
		float startX = 0f;
		while (id == movement)
		{
			if (Input.GetMouseButtonDown(0))
			{
				pressed = true;
				startX = Input.mousePosition.x;
			}
			if (pressed && Input.GetMouseButtonUp(0))
			{
				pressed = false;
				float distance = Input.mousePosition.x - startX;
				if (Mathf.Abs(distance) > swipeDistance)
				{
					Move(distance < 0f ? 1 : -1);
				}
			}
			yield return null;
		}
	}

	public void LeftArrowOnClick()
	{
		Move(-1);
	}

	public void RightArrowOnClick()
	{
		Move(1);
	}

	/// <summary>
	/// The play button: enters the centred room.
	/// </summary>
	public void EnterRoomOnClick()
	{
		if (!isPlaying)
		{
			EnterRoom(-1);
		}
	}

	void Move(int step)
	{
		if (isPlaying)
		{
			return;
		}
		current = Wrap(current + step);
		slide = step;
		// a room showing its rules turns back first; the end of that flip plays the slide
		CarouselAnimState state = ObjAnimator.instance.carouselAnimator.carouselAnimState;
		if (state == CarouselAnimState.Idle)
		{
			PlayTween();
		}
		else
		{
			ObjAnimator.instance.carouselAnimator.isSlide = true;
			if (state == CarouselAnimState.Flipped)
			{
				ObjAnimator.instance.carouselAnimator.FlipTheme();
			}
		}
	}

	/// <summary>
	/// Puts the rooms on the tiles around the centred room and slides the tiles into place.
	/// </summary>
	public void PlayTween()
	{
		for (int i = 0; i < tweenObj.Count; i++)
		{
			GameObject tile = tweenObj[i];
			int offset = i - MCenter;
			string room = GetRoomName(i);
			RoomData data = tile.GetComponent<RoomData>();
			data.gameRoom = Defined._gameroom;
			data.SetRoomName(room);
			tile.GetComponent<UITexture>().mainTexture = RoomPicture(room);
			tile.transform.localPosition = new Vector3((offset + slide) * tileSpacing, 0f, 0f);
			TweenPosition.Begin(tile, tweenTime, new Vector3(offset * tileSpacing, 0f, 0f));
			TweenScale.Begin(tile, tweenTime, Vector3.one * (offset == 0 ? 1f : sideScale));
		}
		slide = 0;
		ShowCenterRoom();
	}

	/// <summary>
	/// The room shown on tile tileIndex.
	/// </summary>
	public string GetRoomName(int tileIndex)
	{
		return rooms[Wrap(current + tileIndex - MCenter)];
	}

	/// <summary>
	/// Turns the carousel to the room and enters it. With a friend's index (the friends list row)
	/// the friend's own room is joined.
	/// </summary>
	public void CenterOnClick(string roomName, int columnIndex = -1)
	{
		Defined._gameroom = RoomsOf(GAMEROOM.SPECIAL_ROOM).Contains(roomName) ? GAMEROOM.SPECIAL_ROOM
			: RoomsOf(GAMEROOM.TOURNAMENT_ROOM).Contains(roomName) ? GAMEROOM.TOURNAMENT_ROOM : GAMEROOM.NORMAL_ROOM;
		Defined.activeRoomAtCarousel = roomName;
		ScreenHandler.instance.SetScreen(UIScreen.Regular);
		if (GetRoomName(MCenter) == roomName)
		{
			EnterRoom(columnIndex);
		}
	}

	void EnterRoom(int friend)
	{
		if (ObjManager.LockedRoomsList.Contains(GetRoomName(MCenter)))
		{
			return;
		}
		bool isTournament = Defined._gameroom == GAMEROOM.TOURNAMENT_ROOM;
		if (isTournament && !IsFeePaid())
		{
			Messages.instance.TournamentCoinChanges();
			if (!isTournamentRoomEnterbyCost)
			{
				ScreenHandler.instance.OpenDialogOnClick(ObjManager.NoticeList.NotEnoughCoins);
				return;
			}
			SetFeePaid();
		}
		if (friend >= 0)
		{
			loginIndex = friend;
		}
		// a friend is joined in a room with rounds of its own; tournaments are entered alone
		Defined.IsJoiningFriendsRoom = friend >= 0 && !isTournament;
		RoomMenuHandler.instance.RoomsOnClick(tweenObj[MCenter].GetComponent<RoomData>());
	}

	void ShowCenterRoom()
	{
		string room = GetRoomName(MCenter);
		Defined.activeRoomAtCarousel = room;
		RoomData data = tweenObj[MCenter].GetComponent<RoomData>();
		index = data.gameRoom == GAMEROOM.SPECIAL_ROOM ? (int)data.specialRoom
			: data.gameRoom == GAMEROOM.TOURNAMENT_ROOM ? (int)data.tournamentRoom : (int)data.normalRoom;
		ProfileManager.RoomTitle = room.FormatRoom();
		bool locked = ObjManager.LockedRoomsList.Contains(room);
		ObjManager.LockRoom = locked;
		if (locked)
		{
			ObjManager.SetThemeUnlockLevel = room;
		}
		ObjManager.SetThemeRules = room;
		if (PuzzleManager.instance.texNames.Contains(room))
		{
			ProfileManager.JigsawCollectedInRoom = PuzzleManager.instance.CountPiecesCollected(room);
		}
		bool isTournament = data.gameRoom == GAMEROOM.TOURNAMENT_ROOM;
		ObjManager.CarouselRefs.feeBanner.SetActive(isTournament);
		if (isTournament)
		{
			int cost = EntryCost();
			bool free = cost == 0 || IsFeePaid();
			ObjManager.CarouselRefs.feeFree.SetActive(free);
			ObjManager.CarouselRefs.feeCost.SetActive(!free);
			ObjManager.CarouselRefs.lbl_fee.text = cost.ToString();
		}
		ShowOnlinePlayers();
		ShowPlayerRank();
		ChangeWallpaper(room);
	}

	public void ShowOnlinePlayers()
	{
		int id = RoomId(GetRoomName(MCenter));
		OnlineData online = Defined.onlinedata.Find(t => t.RoomID == id);
		ProfileManager.PlayerInRoom = online == null ? 0 : online.PlayersInRoom;
	}

	public void ShowPlayerRank()
	{
		if (Defined._gameroom != GAMEROOM.TOURNAMENT_ROOM)
		{
			return;
		}
		int id = RoomId(GetRoomName(MCenter));
		OnlineRankData rank = Defined.onlineRankdata.Find(t => t.RoomID == id);
		if (rank != null)
		{
			ProfileManager.PlayerRankInRoom = rank.PlayersRank;
		}
	}

	/// <summary>
	/// Fades the hidden wallpaper in with the centred room's picture and the shown one out.
	/// </summary>
	void ChangeWallpaper(string room)
	{
		UITexture shown = (tex1.alpha <= 0f) ? tex2 : tex1;
		UITexture next = (shown != tex2) ? tex2 : tex1;
		next.enabled = true;
		next.mainTexture = RoomPicture(room);
		SetUVs(next);
		TweenAlpha.Begin(next.gameObject, tweenTime, 1f);
		TweenAlpha.Begin(shown.gameObject, tweenTime, 0f);
	}

	/// <summary>
	/// Hides both wallpapers, as the lobby has its own background.
	/// </summary>
	public void ResetWallpaper()
	{
		tex1.alpha = 0f;
		tex2.alpha = 0f;
		tex1.enabled = false;
		tex2.enabled = false;
	}

	/// <summary>
	/// Crops a room picture to the shape of the texture widget, keeping its middle.
	/// </summary>
	public void SetUVs(UITexture tex)
	{
		float aspect = (float)tex.width / tex.height;
		ThemeUVs uv = new ThemeUVs();
		if (aspect < pictureAspect)
		{
			uv.dimension.x = aspect / pictureAspect;
			uv.UVs.x = (1f - uv.dimension.x) / 2f;
		}
		else
		{
			uv.dimension.y = pictureAspect / aspect;
			uv.UVs.y = (1f - uv.dimension.y) / 2f;
		}
		tex.uvRect = new Rect(uv.UVs.x, uv.UVs.y, uv.dimension.x, uv.dimension.y);
	}

	/// <summary>
	/// The rooms of a category: every normal room, the special and tournament rooms that have
	/// rules in ThemeRules.
	/// </summary>
	List<string> RoomsOf(GAMEROOM gameRoom)
	{
		if (ThemeRules.specialList.Count == 0)
		{
			ThemeRules.FillList();
		}
		switch (gameRoom)
		{
		case GAMEROOM.SPECIAL_ROOM:
			return ThemeRules.specialList.Select(t => t[0]).ToList();
		case GAMEROOM.TOURNAMENT_ROOM:
			return ThemeRules.tournamentList.Select(t => t[0]).ToList();
		default:
			return System.Enum.GetNames(typeof(NORMALROOM)).Where(t => t != NORMALROOM.none.ToString()).ToList();
		}
	}

	int Wrap(int position)
	{
		return ((position % rooms.Count) + rooms.Count) % rooms.Count;
	}

	Texture2D RoomPicture(string room)
	{
		return ObjManager.BackGroundTex.FirstOrDefault(t => t.name == room);
	}

	int RoomId(string room)
	{
		return Defined._room_data == null ? 0 : Defined._room_data.getRoomIDbyName(room);
	}

	int EntryCost()
	{
		switch (index)
		{
		case 1:
			return Messages.instance._LevelAwardData._daily.EntryCost;
		case 2:
			return Messages.instance._LevelAwardData._weekly.EntryCost;
		default:
			return Messages.instance._LevelAwardData._monthly.EntryCost;
		}
	}

	bool IsFeePaid()
	{
		switch (index)
		{
		case 1:
			return BingoServerProfile.IsDailyTournamentFeePaid;
		case 2:
			return BingoServerProfile.IsWeeklyTournamentFeePaid;
		default:
			return BingoServerProfile.IsMonthlyTournamentFeePaid;
		}
	}

	void SetFeePaid()
	{
		switch (index)
		{
		case 1:
			BingoServerProfile.IsDailyTournamentFeePaid = true;
			break;
		case 2:
			BingoServerProfile.IsWeeklyTournamentFeePaid = true;
			break;
		default:
			BingoServerProfile.IsMonthlyTournamentFeePaid = true;
			break;
		}
	}

	// a tile as the scene has it: the room picture and RoomData, the info side and the rules side
	GameObject NewTile(string tileName)
	{
		GameObject tile = new GameObject(tileName);
		tile.transform.parent = transform;
		tile.AddComponent<UITexture>();
		tile.AddComponent<RoomData>();
		ThemeData theme = new ThemeData() { theme = tile, back = NewChild(tile, "Back"), info = NewChild(tile, "Info"), rules = new List<UILabel>() };
		for (int i = 0; i < 5; i++)
		{
			theme.rules.Add(NewChild(NewChild(theme.back, "Rule" + i), "lbl_rule").AddComponent<UILabel>());
		}
		theme.back.SetActive(false);
		ObjManager.GetThemeData.Add(theme);
		return tile;
	}

	GameObject NewChild(GameObject parent, string childName)
	{
		GameObject child = new GameObject(childName);
		child.transform.parent = parent.transform;
		return child;
	}
}
