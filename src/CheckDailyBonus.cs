/*
 * The daily bonus of the lobby. The login tells whether today's bonus is collected
 * (Defined.IsDailyBonusCollected) and the seconds to the next one (Defined.DailyBonusTimeLeft);
 * the checker counts that time down each second and offers the bonus while it is not collected
 * or once the time is up. Collecting pays the coins and tickets of the player's level and tells
 * the server.
 */
using System.Collections;
using UnityEngine;
using FenlaDex;
using TordeRex;

public class CheckDailyBonus : MonoBehaviour
{
	public static CheckDailyBonus instance;

	// the reward of the player's level, set by Messages after the login
	public string DailyTicketRewardValue = "0";
	public string DailyCoinRewardValue = "0";

	// seconds from one collected bonus to the next
	[SerializeField]
	int bonusInterval = 24 * 3600;

	bool wasAvailable;

	void Awake()
	{
		instance = this;
	}

	bool IsBonusAvailable
	{
		get { return !Defined.IsDailyBonusCollected || Defined.DailyBonusTimeLeft <= 0; }
	}

	public void StartDailyBonusChecker()
	{
		wasAvailable = IsBonusAvailable;
		StopCoroutine("DailyBonusTimer");
		StartCoroutine("DailyBonusTimer");
	}

	IEnumerator DailyBonusTimer()
	{
		while (true)
		{
			ShowDailyBonus();
			yield return new WaitForSeconds(1f);
			if (Defined.DailyBonusTimeLeft > 0)
			{
				Defined.DailyBonusTimeLeft--;
			}
		}
	}

	void ShowDailyBonus()
	{
		bool available = IsBonusAvailable;
		ObjManager.IsDailyBonusAvailable = available;
		ProfileManager.DailyBonusRemainingTime = available ? 0 : Defined.DailyBonusTimeLeft;
		ObjectRefs.instance.miniGamesRefs.Label_TicketsDailyReward.text = DailyTicketRewardValue;
		ObjectRefs.instance.miniGamesRefs.Label_CoinsDailyReward.text = DailyCoinRewardValue;
		// the time ran out while the lobby is shown: offer the bonus there as the lobby does on entry
		if (available && !wasAvailable && ScreenHandler.instance._currentScreen == UIScreen.Main && !TutorialManager.IsActive)
		{
			ObjectRefs.instance.miniGamesRefs.dailyBonusPanel_obj.SetActive(true);
			ObjectRefs.instance.mainMenuRefs.promoBtn.SetActive(false);
		}
		wasAvailable = available;
	}

	/// <summary>
	/// The collect button of the daily bonus panel: pays the bonus once and starts the wait for
	/// the next one.
	/// </summary>
	public void CollectDailyBonus()
	{
		if (!IsBonusAvailable)
		{
			return;
		}
		PlayerSession.setCoins(PlayerSession.getCoins() + int.Parse(DailyCoinRewardValue));
		ProfileManager.TotalCoins = PlayerSession.getCoins();
		PlayerSession.setBingoTickets(PlayerSession.getBingoTickets() + int.Parse(DailyTicketRewardValue));
		ProfileManager.TotalTickets = PlayerSession.getBingoTickets();
		Defined.IsDailyBonusCollected = true;
		Defined.DailyBonusTimeLeft = bonusInterval;
		AudioManager.instance.PlaySFX(SFXType.Coins);
		ObjectRefs.instance.miniGamesRefs.dailyBonusPanel_obj.SetActive(false);
		LoadFile.instance.SendUserProfiledata(true);
		LoadFile.instance.SendUserProfiledata();
		ShowDailyBonus();
	}
}
