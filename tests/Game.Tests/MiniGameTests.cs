using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class MiniGameTests
	{
		/// <summary>J21: a free spin is used, and the sector the wheel stops on pays its prize.</summary>
		[Fact]
		public void WheelSpinUsesAFreeSpinAndPaysTheSectorItStopsOn()
		{
			using (Play play = new Play())
			{
				play.InLobby();
				WheelSpin wheel = UnityEngine.Object.FindObjectOfType<WheelSpin>();
				wheel.gameObject.SetActive(false);   // the mini-game panel opens
				wheel.gameObject.SetActive(true);
				Assert.Equal(MiniGameBtnLabels.SpinIt, Defined.Action);
				Dictionary<int, (string key, int value)> sectors = new Dictionary<int, (string, int)>
				{
					[3] = ("BingoTickets", 5), [48] = ("Keys", 1), [92] = ("BingoPowerUps", 15), [136] = ("TotalCoins", 1500),
					[182] = ("BingoTickets", 20), [226] = ("Keys", 3), [271] = ("BingoPowerUps", 5), [317] = ("TotalCoins", 100),
				};
				Dictionary<string, int> before = sectors.Values.Select(s => s.key).Distinct().ToDictionary(k => k, k => PlayerPrefs.GetInt(k));

				play.Click("WheelSpin MiniGameButton");
				Assert.Equal(2, PlayerPrefs.GetInt("FreeSpinCounts"));
				Assert.Equal("2", ObjManager.FreeSpinCount);
				Assert.True(play.Until(() => Defined.Action == MiniGameBtnLabels.SpinAgain, 10), "the wheel stops");
				(string won, int value) = sectors[wheel.StopAngle];
				Assert.Equal(value.ToString(), wheel.lbl_Reward.text);
				foreach (string key in before.Keys)
					Assert.Equal(before[key] + (key == won ? value : 0), PlayerPrefs.GetInt(key));
				Assert.Equal(1f, wheel.SpinTime);   // each spin lasts 1 to 2 s; the spins after it last no longer
			}
		}

		/// <summary>J22: scratching the card ends with the prize of its three equal symbols, from MiniGames
		/// ScratchCard_Reward for the player's level, and one scratcher is used.</summary>
		[Fact]
		public void ScratchCardPaysTheLevelsPrizeAndUsesAScratcher()
		{
			using (Play play = new Play())
			{
				play.InLobby();
				ScratchCardController card = ScratchCardController.instance;
				card.gameObject.SetActive(false);   // the mini-game panel opens
				card.gameObject.SetActive(true);
				Assert.Equal(MiniGameBtnLabels.ScratchAll, Defined.Action);
				int coins = PlayerPrefs.GetInt("TotalCoins");

				play.Click("WheelSpin MiniGameButton");   // "Scratch All": stops at once, AutoScratcher.cs:41 walks the scene's empty tile list
				Assert.Empty(AutoScratcher.instance.scratchedObjs);
				card.Reward = RewardType.Coin;   // what the nine tiles' symbols decide (SetScratchCards rolls them on the scene's tiles)
				// The tiles as a scene holds them, three coins among them: the game's end shows the winning three.
				ObjectRefs.MiniGamesRefs tiles = ObjectRefs.instance.miniGamesRefs;
				string[] symbols = { "Coin", "Key", "Coin", "Ticket", "Key", "Coin", "Ticket", "PowerUp", "PowerUp" };
				tiles.scratchPieces = symbols.Select(s => { UISprite tile = new GameObject(s).AddComponent<UISprite>(); tile.spriteName = s; return tile; }).ToArray();
				tiles.spriteBase = symbols.Select(s => new GameObject("Base").AddComponent<UISprite>()).ToArray();
				tiles.scratchRays = symbols.Select(s => { GameObject ray = new GameObject("Ray"); ray.transform.parent = new GameObject("Rays").transform; return ray; }).ToArray();
				card.GameOver();                 // what the ninth scratched tile calls
				Assert.Equal(new[] { 0, 2, 5 }, Enumerable.Range(0, 9).Where(i => tiles.spriteBase[i].color == Color.red));
				Assert.Equal(coins + 500, PlayerPrefs.GetInt("TotalCoins"));
				Assert.Equal((coins + 500).ToString(), ObjectRefs.instance.mainMenuRefs.lbl_coins.text);
				Assert.Equal("500", ObjectRefs.instance.miniGamesRefs.rewardsValue.text);
				Assert.True(play.Until(() => PlayerPrefs.GetInt("FreeScratcherCounts") == 2, 3), "a scratcher used");
				Assert.True(play.Until(() => ObjManager.ToggleMiniGameBtn, 3), "the next card's button");
				Assert.Equal(MiniGameBtnLabels.ScratchAgain, Defined.Action);

				card.Reward = RewardType.Scratcher;   // the next card wins a scratcher: one more than the two left, kept and sent
				card.GameOver();
				Assert.Equal(3, PlayerPrefs.GetInt("FreeScratcherCounts"));
				Assert.Equal("3", ObjManager.FreeScratcherCount);
				Assert.True(Round.Told(play, "total_scratch_count", "3"), "the count sent");
			}
		}
	}
}
