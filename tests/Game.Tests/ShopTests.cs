using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	public class ShopTests
	{
		/// <summary>J20: a shop row stops at once (ShopManager.cs:24 indexes the scene's empty list of shop buttons; the key
		/// and power-up rows paid with coins, and their not-enough-coins notice, are lines of BuyItem below it). The coin
		/// and ticket rows' next step, the Google purchase of the row's server IAP id, is answered unpaid: nothing is granted.</summary>
		[Fact]
		public void CoinAndTicketRowsGoToBillingWhichAnswersUnpaidAndNothingIsGranted()
		{
			using (Play play = new Play())
			{
				play.InLobby();
				Assert.True(play.Until(() => GameConstants.Purchase_Id != null, 5), "the server's IAP list");
				Exception stop = Record.Exception(() => ShopManager.instance.BuyItem());
				Assert.Contains("ShopManager.BuyItem", stop.StackTrace);
				foreach ((int row, int reward, RewardType type, string sku) in new[] { (0, 1000, RewardType.Coin, "coins_pack_one"), (5, 10, RewardType.Ticket, "tickets_pack_one") })
				{
					Assert.Contains(sku, Steps.Unpaid(play, () => InAppScript.instance.PurchaseButtonCheck(row, reward, type)));
					Assert.Equal("100 10", ObjectRefs.instance.mainMenuRefs.lbl_coins.text + " " + ObjectRefs.instance.mainMenuRefs.lbl_tickets.text);
					Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
					Assert.Equal(10, PlayerPrefs.GetInt("BingoTickets"));
					Assert.False(ObjManager.OtherRefs.tintPanel.activeSelf);
				}
			}
		}

		/// <summary>J20, the jigsaw tab: a puzzle opened and closed again leaves the jigsaw view shown. The puzzle's tap
		/// (PuzzleManager.PuzzleOnClick) and the back button (BackBtnOnClick) stop on the scene's empty backgrounds and
		/// puzzle tiles (PuzzleManager.cs:495, 578) before their next steps, these animations.</summary>
		[Fact]
		public void PuzzleOpenedAndClosedLeavesTheJigsawViewShown()
		{
			using (Play play = new Play())
			{
				play.InLobby();
				var shop = ObjAnimator.instance.shopMenuAnimator;
				GameObject tile = new GameObject("PuzzleTile");
				ObjManager.ShowPuzzleShopMenu = true;
				shop.PuzzleSelect(tile);
				Assert.True(play.Until(() => shop.shopAnimState == ShopAnimState.PuzzleOpen, 3), "puzzle open");
				Assert.False(ObjManager.ShowJigsawShopMenu);

				ObjManager.ShowJigsawShopMenu = true;
				shop.PuzzleBack(tile);
				Assert.True(play.Until(() => shop.shopAnimState == ShopAnimState.ResetPuzzle, 3), "puzzle closed");
				play.Frames(0.2);
				Assert.Equal(ShopAnimState.ResetPuzzle, shop.shopAnimState);
				Assert.True(ObjManager.ShowJigsawShopMenu);
				Assert.False(ObjManager.ShowPuzzleShopMenu);
			}
		}
	}
}
