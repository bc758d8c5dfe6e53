/*
 * Runs shop purchases and fills the shop and special-offer buttons from parsed in-app price data.
 * BuyItem and BuySpecialOfferItem find the clicked button through UICamera.hoveredObject and read
 * cost and reward back from its labels, so those labels must already hold numbers, for example as
 * written by SetItems or SetSpecialOfferItems. Keys and power-ups in the normal shop are paid for
 * with coins on the spot. Coins, tickets and every special offer go through
 * InAppScript.PurchaseButtonCheck with a product index built from the button's position. Awake
 * must run before SetSpecialOfferItems, which reads scaleList through the static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FenlaDex;

using TordeRex;

	public class ShopManager : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake; the static SetSpecialOfferItems reads scaleList through it.
		/// </summary>
		public static ShopManager instance;
		/// <summary>
		/// One scale per button order value, indexed by order - 1, so only orders 1 to 5 map to an
		/// entry.
		/// </summary>
		public List<Vector3> scaleList = new List<Vector3>() { Vector3.one, Vector3.one, Vector3.one, Vector3.one, Vector3.one };
		/// <summary>
		/// Scratch list shared by SetItems and SetSpecialOfferItems; each of them reassigns it
		/// before use.
		/// </summary>
		static List<InAppBtn> tempInAppList = null;
		void Awake ()
		{
			instance = this;
		}
		public void BuyItem ()
		{		

			// The list is reassigned in order sequence, so the per-category positions found below
			// follow each button's order.
			ObjManager.ShopBtns = ObjManager.ShopBtns.OrderBy (t => t.order).ToList ();
			// The hovered object must be one of the shop buttons; a result of -1 makes the indexer
			// below throw.
			int btnIndex = ObjManager.ShopBtns.FindIndex (t => t.btn == UICamera.hoveredObject);

			// Takes the first run of digits in the cost label, so a label of "{$}120" gives 120
			// because the currency token has no digits.
			int cost = int.Parse (Regex.Match (ObjManager.ShopBtns [btnIndex].lbl_cost.text, @"\d+").Value);
			// The reward label must hold a plain integer, or int.Parse throws.
			int reward = int.Parse (ObjManager.ShopBtns [btnIndex].lbl_reward.text);
			// Cleared only when coins run short, and it decides whether the purchase sound plays.
			bool isBought = true;

			switch (ObjManager.ShopBtns [btnIndex].rewardType) {
			case RewardType.Key:
				// Keys are bought with coins. ProfileManager and PlayerSession both get the new
				// key and coin totals.
				if (PlayerSession.getCoins () >= cost) {
					ProfileManager.TotalKeys += reward;
					PlayerSession.setTotalKeys (ProfileManager.TotalKeys);
					ProfileManager.TotalCoins -= cost;
					PlayerSession.setCoins (ProfileManager.TotalCoins);

					MyDebug.Log ("Total Keys #######################  " + PlayerSession.getTotalKeys ());
				} else {
					isBought = false;
					ScreenHandler.instance.OpenDialogOnClick (ObjManager.NoticeList.NotEnoughCoins);
					MyDebug.Log ("No Sufficent Coins to purchase Keys..!!");
				}
				// The in-game profile copy and the profile upload are refreshed even when the
				// purchase failed.
				if (ObjAnimator.instance.inGameState) {
					ObjManager.gameLogic.theme._user_profile.original_coin = PlayerSession.getCoins ();
					ObjManager.gameLogic.theme._user_profile.current_keys = PlayerSession.getTotalKeys ();
				}
				TordeRex.LoadFile.instance.SendUserProfiledata ();
				break;
			case RewardType.Coin:

				NGUIDebug.Log ("Coins (before) ===========>>>>>>>> ");
				// The position among coin buttons alone becomes the product index; for example,
				// the third coin button gives 0-based index 2.
				int index = ObjManager.ShopBtns.Where (t => t.rewardType == RewardType.Coin).ToList ().FindIndex (
					            t => t.btn == ObjManager.ShopBtns [btnIndex].btn);
				NGUIDebug.Log ("Coins (after) ===========>>>>>>>> " + index);
				if (index != -1) {
					TordeRex.InAppScript.instance.PurchaseButtonCheck (index, reward, RewardType.Coin);
					TordeRex.LoadFile.instance.SendUserProfiledata ();
				}
				break;
			case RewardType.Ticket:
				NGUIDebug.Log ("Tickets (before) ===========>>>>>>>> ");
				int index2 = ObjManager.ShopBtns.Where (t => t.rewardType == RewardType.Ticket).ToList ().FindIndex (
					             t => t.btn == ObjManager.ShopBtns [btnIndex].btn);
				NGUIDebug.Log ("Coins =========== (after) >>>>>>>> " + index2);
				if (index2 != -1) {
					// Ticket product indices come after the coin ones at offset 5, so the second
					// ticket button gives 6.
					TordeRex.InAppScript.instance.PurchaseButtonCheck (index2 + 5, reward, RewardType.Ticket);
					TordeRex.LoadFile.instance.SendUserProfiledata ();
				}
				break;
			case RewardType.PowerUp:
				if (PlayerSession.getCoins () >= cost) {
					ProfileManager.TotalPowerPlaysLeft += reward;
					PlayerSession.setProfileBingoPowerUps (ProfileManager.TotalPowerPlaysLeft);
					ProfileManager.TotalCoins -= cost;
					PlayerSession.setCoins (ProfileManager.TotalCoins);
				} else {
					isBought = false;
					ScreenHandler.instance.OpenDialogOnClick (ObjManager.NoticeList.NotEnoughCoins);
					MyDebug.Log ("No Sufficent Coins to purchase PowerUps..!!");
				}
				if (ObjAnimator.instance.inGameState) {
					ObjManager.gameLogic.theme._user_profile.powerUps = PlayerSession.getBingoPowerUps ();
					ObjManager.gameLogic.theme._user_profile.original_coin = PlayerSession.getCoins ();
				}
				TordeRex.LoadFile.instance.SendUserProfiledata ();
				break;
			}
			// Stays true for the coin and ticket cases, so the sound plays for them before any
			// store result.
			if (isBought)
				AudioManager.instance.PlaySFX (SFXType.ItemPurchased);
		}

		public void BuySpecialOfferItem ()
		{		
			int btnIndex = ObjManager.SpecialOfferBtns.FindIndex (t => t.btn == UICamera.hoveredObject);

			int cost = int.Parse (Regex.Match (ObjManager.SpecialOfferBtns [btnIndex].lbl_cost.text, @"\d+").Value);
			int reward = int.Parse (ObjManager.SpecialOfferBtns [btnIndex].lbl_reward.text);

			switch (ObjManager.SpecialOfferBtns [btnIndex].rewardType) {
			case RewardType.Key:
				// Special-offer product indices are the button position plus 10, 11 or 12 by
				// reward type; for example, a key offer at position 0 gives 10.
				TordeRex.InAppScript.instance.PurchaseButtonCheck (btnIndex + 10, reward, RewardType.Key);
				TordeRex.LoadFile.instance.SendUserProfiledata ();
				break;
			case RewardType.Ticket:
				TordeRex.InAppScript.instance.PurchaseButtonCheck (btnIndex + 11, reward, RewardType.Ticket);
				TordeRex.LoadFile.instance.SendUserProfiledata ();
				break;
			case RewardType.PowerUp:
				TordeRex.InAppScript.instance.PurchaseButtonCheck (btnIndex + 12, reward, RewardType.PowerUp);
				TordeRex.LoadFile.instance.SendUserProfiledata ();
				break;
			}
			// Plays for every special-offer click.
			AudioManager.instance.PlaySFX (SFXType.ItemPurchased);
		}

		/// <summary>
		/// Maps the currency code to a label token; any code not listed falls to "{$}", and where
		/// default sits in the switch does not change that.
		/// </summary>
		public static void GetCurrencySymbol (out string currency)
		{
			switch (Defined.CurrencyCode) {
			case "INR":
				currency = "{&}";
				break;
			default:
				currency = "{$}";
				break;
			case "EUR":
				currency = "{@}";
				break;
			}
		}

		public static void SetItems ()
		{
			string currency;
			GetCurrencySymbol (out currency);
			// With no parsed data, the labels keep their current text.
			if (Defined.normaldynamicInappParser == null || Defined.normaldynamicInappParser.inappdatas.Count == 0) {
				return;
			}
			List<NormalInAppData> offeringList = null;
			int index = 0;
			// The nth "Coins" entry fills the nth coin button in its current list order; more
			// entries than buttons would index past the list.
			tempInAppList = ObjManager.ShopBtns.Where (t => t.rewardType == RewardType.Coin).ToList ();
			offeringList = Defined.normaldynamicInappParser.inappdatas.Where (t => t.deal_value == "Coins").ToList ();
			foreach (NormalInAppData item in offeringList) {
				tempInAppList [index].lbl_cost.text = currency + item.new_pricing;
				tempInAppList [index].lbl_reward.text = item.new_value + "";
				tempInAppList [index].banner.SetActive (item.offer);
				if (item.offer) {
					// For example, more = 20 shows "20%" and "more" on two lines.
					tempInAppList [index].lbl_off.text = item.more + "%\nmore";
				}
				index++;
			}
			index = 0;
			tempInAppList = ObjManager.ShopBtns.Where (t => t.rewardType == RewardType.Ticket).ToList ();
			offeringList = Defined.normaldynamicInappParser.inappdatas.Where (t => t.deal_value == "Tickets").ToList ();     
			foreach (NormalInAppData item in offeringList) {
				tempInAppList [index].lbl_cost.text = currency + item.new_pricing;
				tempInAppList [index].lbl_reward.text = item.new_value + "";
				tempInAppList [index].banner.SetActive (item.offer);
				if (item.offer) {
					tempInAppList [index].lbl_off.text = item.more + "%\nmore";
				}
				index++;
			}
		}

		public static void SetSpecialOfferItems ()
		{	
			// Unlike SetItems, an empty list just loops zero times and leaves the buttons
			// untouched.
			if (Defined.specialdynamicInappParser == null || Defined.specialdynamicInappParser.inappdatas == null) {
				return;
			}
			string currency;
			GetCurrencySymbol (out currency);
			List<NormalInAppData> offeringList = Defined.specialdynamicInappParser.inappdatas;
			List<InAppBtn> tempInAppListbck = null;
			InAppBtn res = null; 
			GameObject item_tempObj = null;
			int index = 0;
			// The nth offer entry fills the nth special-offer button by order value.
			tempInAppList = ObjManager.SpecialOfferBtns.OrderBy (t => t.order).ToList ();
			foreach (InAppBtn item in tempInAppList) {
				// Previous offer visuals are destroyed before new ones are cloned in; Destroy
				// takes effect at frame end.
				for (int i = 0; i < item.content.transform.childCount; i++) {
					Destroy (item.content.transform.GetChild (i).gameObject);
				}
			}
			foreach (NormalInAppData item in offeringList) {

				tempInAppList [index].banner.SetActive (item.offer);
				if (item.offer) {
					tempInAppList [index].lbl_off.text = item.more + "%\nmore";
				}
				tempInAppList [index].lbl_cost.text = currency + item.new_pricing;
				tempInAppList [index].lbl_oldCost.text = currency + item.old_pricing;
				tempInAppList [index].lbl_reward.text = item.new_value + "";
				tempInAppList [index].lbl_offerType.text = item.deal_value;
				// The deal type picks which normal-shop category supplies the visual. Any other
				// value keeps the category chosen for the previous entry.
				switch (item.deal_value) {
				case "Coins":
					tempInAppListbck = ObjManager.ShopBtns.Where (t => t.rewardType == RewardType.Coin).ToList ();
					break;
				case "Tickets":
					tempInAppListbck = ObjManager.ShopBtns.Where (t => t.rewardType == RewardType.Ticket).ToList ();
					break;
				case "Powerups":
					tempInAppListbck = ObjManager.ShopBtns.Where (t => t.rewardType == RewardType.PowerUp).ToList ();
					break;
				case "Keys":
					tempInAppListbck = ObjManager.ShopBtns.Where (t => t.rewardType == RewardType.Key).ToList ();
					break;
				}
				// Picks the shop button whose reward is closest to the offer's value. With rewards
				// 100, 500 and 1000 and an offer of 600, 500 wins. On a tie the later button wins,
				// because the comparison is strict.
				res = tempInAppListbck.Aggregate ((x, y) => Mathf.Abs (x.lbl_reward.text.ToNullableInt32 () - item.new_value)
					< Mathf.Abs (y.lbl_reward.text.ToNullableInt32 () - item.new_value) ? x : y);
				// Clones the chosen button's content visual at the offer slot's position, then
				// nests it under that slot.
				item_tempObj = Instantiate (res.content, tempInAppList [index].content.transform.position, Quaternion.identity) as GameObject;
				item_tempObj.transform.parent = tempInAppList [index].content.transform;
				// The scale comes from the source button's order, so that order must be 1 to 5.
				item_tempObj.transform.localScale = instance.scaleList [res.order - 1];
				index++;
			}
		}
	}

	/// <summary>
	/// Inspector-set description of one shop button; order drives sorting and the scaleList lookup,
	/// and rewardType picks its purchase path.
	/// </summary>
	[System.Serializable]
	public class InAppBtn
	{
		public int order;
		public GameObject btn;
		public UILabel lbl_cost;
		public UILabel lbl_reward;
		public UILabel lbl_offerType;
		public RewardType rewardType;
		public GameObject banner;
		public GameObject content;
		public UILabel lbl_oldCost;
		public UILabel lbl_off;
	}
