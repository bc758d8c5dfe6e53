// The start's scenes: the game's own scripts on the named objects the code expects (the boot scene with _ScriptObj,
// and BingoLive with Camera), and the game's server settings pointed at the stand-in server on this machine.
using System;
using UnityEngine;
using TordeRex;

namespace Host
{
	public static class Scenes
	{
		public const string Boot = "Boot";
		public const string BingoLive = "BingoLive";

		public static void Start(int gamePort, int httpPort)
		{
			string api = "http://127.0.0.1:" + httpPort;
			foreach (string name in new[] { "api.bingo-server.example", "maintenance.bingo-server.example", "api.game-server.example" })
				HTTP.Request.HostMap[name] = api;
			BingoServerProfile._bingoApi_for_Bots = BingoServerProfile._bingoApi_for_noBots = api + "/api/v1/";

			PlayerLoop.RegisterScene(Boot, () =>
				Scripts("_ScriptObj", typeof(SceneLoader), typeof(UserLogin), typeof(LoadFile), typeof(InAppScript), typeof(MyDebug),
					typeof(UnityAnalyticsIntegration), typeof(GetCountryCode), typeof(FacebookBinding)));

			PlayerLoop.RegisterScene(BingoLive, () =>
			{
				Scripts("ObjectRefs", typeof(ObjectRefs));
				Scripts("Camera", typeof(ScreenHandler), typeof(CardSelection), typeof(Camera));
				GameObject messages = Scripts("Messages", typeof(Messages));
				Scripts("GameLogic", typeof(GameLogic)).GetComponent<GameLogic>().bingoButtonMessenger = messages.transform;
				foreach (Type script in new[] { typeof(RoomMenuHandler), typeof(ObjAnimator), typeof(RewardAnimator), typeof(NumberDisplay),
					typeof(ChartDisplay), typeof(PuzzleManager), typeof(TutorialManager), typeof(AudioManager), typeof(LayoutManager),
					typeof(ShopManager), typeof(ScratchCardController), typeof(AutoScratcher), typeof(WheelSpin), typeof(Profiling),
					typeof(AnimCurves), typeof(BingoEventHandler), typeof(AchievementManager), typeof(ThemeRotator), typeof(CheckDailyBonus),
					typeof(PFXManager), typeof(PatternAnim), typeof(AdandSDKManager) })
					Scripts(script.Name, script);
			});

			PlayerLoop.LoadScene(Boot);
			// GameAPI is made by UserLogin.Awake; its hosts, which a scene would set, point at the stand-in server.
			GameAPI.instance.ProductionHost = GameAPI.instance.LocalHost_with_BOTS = GameAPI.instance.LocalHost_without_BOTS = "127.0.0.1";
			GameAPI.instance.ProductionPort = GameAPI.instance.LocalPort_with_BOTS = GameAPI.instance.LocalPort_without_BOTS = gamePort.ToString();
		}

		static GameObject Scripts(string name, params Type[] scripts)
		{
			GameObject go = new GameObject(name);
			foreach (Type script in scripts) go.AddComponent(script);
			return go;
		}
	}
}
