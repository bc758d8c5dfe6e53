// The game's own enums, by the names and values their callers use.

public enum PARSERTYPE
{
	/// <summary>
	/// Each member after NONE takes its place in the list as its value, so adding a name in the
	/// middle renumbers every later member.
	/// </summary>
	NONE,
	ActiveRoom,
	BingoPointJsonParser,
	BingoProfileGameData,
	ConnectToServerAsFacebook,
	ConnectToServerAsGuest,
	DynamicInAppParser,
	FacebookRequestAfterLogin,
	FriendList_JSON,
	FriendList_STRING,
	GiftProfile_ALLFRIENDS,
	GiftProfile_WITHFRIENDS,
	GiftProfile_WITHOUTFRIENDS,
	GuestRequestAfterLogin,
	JigSawReward,
	KeyFoundException,
	LeaderBoard,
	LoginParser,
	OnChatResponseParser,
	OnGameOverParser,
	OnGameProgressDataParser,
	OnGameStartData_JSON,
	OnGameStartData_STRING,
	OnPlayerUpdateDataParser,
	PlayTimeParser,
	RequestAfterLogin_JSON,
	RequestAfterLogin_STRING,
	RoomJsonData,
	RoomOnlineDataParser,
	ServerTimeParser,
	TicketRoomData,
	TournamentParser,
	TournamentParser_DATA,
	TournamentParser_SETVALUES,
	TournamentRanksParser,
	TournamentRewardParser,
	TournamentRoomData,
	UserProfileParser
}

public enum UIScreen
{
	Main,
	/// <summary>
	/// ThemeRotator.CenterOnClick switches to this screen before turning the carousel to a room.
	/// </summary>
	Regular,
	Game,
	TournamentRounds,
	CardSelection,
	Wait,
	Ticket1,
	Ticket2,
	Ticket3,
	Ticket4,
	MiniGamesMenu
}

public enum SFXType
{
	Click,
	/// <summary>
	/// Played when AchievementManager pays a completed goal's coin reward.
	/// </summary>
	Coins,
	DoublePayout,
	FreeCell,
	GiftReceive,
	GiftSend,
	InstantBingo,
	ItemPurchased,
	JigsawPuzzleFound,
	LevelUnlock,
	MysteryChest,
	MysteryChestOpen,
	NumbersDaub,
	PopUpClose,
	PopupOpen,
	PowerUpBarFill,
	PowerUpReady,
	PowerUpUsed,
	Reveal,
	RewardScreen1,
	RewardScreen2,
	RewardScreen3,
	ScratchCard,
	WheelOfFortuneRewardWonLoop,
	WheelOfFortuneSpin
}

public enum AnimType
{
	None,
	BuyCard,
	InGame,
	Reward,
	Shop
}

public enum VoiceOverType
{
	Bingo,
	CountDown1,
	CountDown2,
	CountDown3,
	LastFewBingos,
	LetsBegin,
	LevelUp,
	RoundOver
}

public enum WaitMessageType
{
	None,
	BingosLeftInGame,
	GameStartsIn,
	JoinGameIn,
	BuyCardToStartGame
}

public enum DeviceType
{
	/// <summary>
	/// Mobile, Phone and Small share the value 0, so a comparison with any one of them matches the
	/// others, and ToString of 0 may give any of the three names.
	/// </summary>
	Mobile = 0,
	Phone = 0,
	Small = 0,
	Tablet = 1
}

public enum MiniGameBtnLabels
{
	None,
	SpinIt,
	SpinAgain,
	SpinNow,
	GetSpin,
	ScratchAll,
	ScratchAgain,
	BuyScratch
}

public enum GIFTTYPE
{
	none,
	coins,
	powerups,
	tickets
}

public enum MiniGameMsgType
{
	Rewards,
	TryAgain,
	WinRewards,
	WinUpto
}

public enum PFXType
{
	/// <summary>
	/// PFXManager.GetPFX picks the prefab by this value and names each copy after it. Any value it
	/// does not match, including a new one added here, plays the puzzle-collected effect.
	/// </summary>
	Daub,
	DaubWIthItem,
	/// <summary>
	/// SetPFX does not end this type after pfxTime. It stays until StopAllPFX(PowerupBar) or
	/// ResetPFX removes it.
	/// </summary>
	PowerupBar,
	PowerupBarActivated,
	BingoComplete,
	PuzzleCollected
}

public enum PlayStyle
{
	Once,
	Loop,
	PingPong,
	Forward
}

public enum TweenType
{
	None,
	TweenAlpha,
	TweenScale,
	TweenPosition,
	TweenHop,
	TweenRotation,
	TweenHeight,
	TweenWidth,
	TweenX,
	TweenY
}

public enum Curve
{
	easeOutBack,
	easeInBack,
	easeOutCirc,
	rewardFadeOutCurve,
	shakeMoreKeysCurve,
	btnPressedCurve,
	btnReleasedCurve,
	btnSelectedCurve,
	islandPressedCurve,
	islandReleasedCurve,
	powerUpRippleCurve,
	msg1ScaleCurve,
	msg2ScaleCurve,
	msg1FadeCurve,
	msg2FadeCurve,
	mainMenuScaleCurve,
	MergeRewardCurve,
	flashFadeCurve,
	rippleCurve,
	floatingCurve,
	puzzleMoveCurve
}

public enum TutorialStates
{
	None,
	CardPurchase,
	DaubCell,
	PowerupBarFull,
	PowerupBarCooldown,
	PressBingo
}

public enum BuyCardAnimState
{
	None,
	Start,
	CardAppear,
	CardSelect,
	InGamePanels
}

public enum CarouselAnimState
{
	/// <summary>
	/// ThemeRotator.Move slides the tiles at once only in Idle. In the other states it marks the
	/// slide as pending, and in Flipped it also flips the tile back.
	/// </summary>
	Idle,
	FlipEnter,
	Flipped,
	FlipExit
}

public enum Dir
{
	Forward,
	Backward
}

public enum MiniGameAnimstate
{
	None,
	TabLock
}

public enum MiscellaneousAnimState
{
	None,
	Transition,
	FriendsOpen,
	FriendsClose
}

public enum NativeDialogType
{
	None,
	NoInternet,
	UnderMaintenance,
	Update,
	Exit
}

public enum OrderBy
{
	Name,
	Tag,
	xPos,
	yPos
}

public enum REQUESTACTION
{
	SEND,
	ASK,
	ACCEPT,
	DELETE
}

public enum Rooms
{
	/// <summary>
	/// ThemeRotator.Reset sends this member for any category that is neither special nor
	/// tournament.
	/// </summary>
	Normal,
	Special,
	Tournament
}

public enum ShopAnimState
{
	None,
	PuzzleOpen,
	PuzzleSelect,
	PuzzleBack,
	PieceUnlock,
	ResetPuzzle
}

public enum TweenStyle
{
	Normal,
	Fade,
	Reveal,
	BallMovement,
	QuickShotStart,
	QuickShotEnd,
	QuickShotStartNew,
	QuickShotEndNew
}

public enum Cards
{
	/// <summary>
	/// Each value is the number of cards, so a cast to int gives the count.
	/// </summary>
	None = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4
}

public enum InGameAnimState
{
	None,
	InGameCardsAppear
}

public enum JigsawCompleteAnimState
{
	ShowRewards,
	MoveRewards,
	FadeRewards
}

public enum SoundType
{
	Room,
	SFX,
	VoiceOvers
}
