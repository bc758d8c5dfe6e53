/*
 * Runs one scratch-card round. ResetScratchCard clears the counters, draws win or lose with 55/45
 * weights, and fills every child card of ScratchCardContainer with a weighted random reward icon
 * from getRandomPower. In a win round a type may reach three matches, which sets Reward; in a lose
 * round the cap is two, so Reward stays None. GameOver pays the Reward using level-based amounts
 * from ScratchCardReward and logs an analytics event, then resetScracherGame spends one free
 * scratcher and lays out the next round. Card weights, counters and the cap are instance state
 * shared by these methods, while the free-scratcher count is static and mirrored to PlayerSession
 * and ObjManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TordeRex;
using FenlaDex;
using UnityEngine.Cloud.Analytics;

/// <summary>
/// Reward paid by GameOver. Its switch has no case for FreeSpin or RetryTournament, so those values
/// pay nothing there and report 0.
/// </summary>
public enum RewardType
{
	None,
	Coin,
	PowerUp,
	Key,
	Ticket,
	Scratcher,
	FreeSpin,
	RetryTournament
}

public class ScratchCardController : MonoBehaviour 
{
	public static ScratchCardController instance;

	/// <summary>
	/// Set by ResetScratchCard from the win/lose draw. While it is true and the cap is 3,
	/// RemoveProbability drops any type already at two cards.
	/// </summary>
	public bool IsWinState = false;

	/// <summary>
	/// Cards filled in the current round; ResetScratchCard replaces the list before SetScratchCards
	/// appends to it.
	/// </summary>
	public List<GameObject> ScratchCards = new List<GameObject>();
	
	public UITexture ScratchFoil;

	public UILabel GameMessage;
	public GameObject ScratchCardContainer;
	public RewardType Reward;
	/// <summary>
	/// Two weights read by IsThereRewardInScratchCard: index 0 is win and index 1 is lose.
	/// </summary>
	public List<float> WinProbability = new List<float>();
	/// <summary>
	/// Per-type weights indexed 0 coin, 1 power-up, 2 key, 3 ticket, 4 scratcher, matching the
	/// cases in getRandomPower.
	/// </summary>
	public List<float> CardsProbability = new List<float>();

	float WinProb;
	float LoseProb;

	/// <summary>
	/// Current weight of each card type; SetCardProbability reads the old value of a dropped type
	/// to share it out, then writes the new weights back.
	/// </summary>
	float CoinProb;
	float PowerUpProb;
	float KeyProb;
	float TicketProb;
	float ScratcherProb;

	/// <summary>
	/// Single sprite whose spriteName getRandomPower overwrites and returns on each call, so a
	/// caller must read the name before the next draw.
	/// </summary>
	public UISprite GetAtlasForSprite;

	public string CoinTexture;
	public string PowerUpTexture;
	public string KeyTexture;
	public string TicketTexture;
	public string ScratcherTexture;

	/// <summary>
	/// Number of cards of each type placed this round; compared with MaxCount to detect a pair or
	/// triple.
	/// </summary>
	public int CoinCount = 0;
	public int PowerUpCount = 0;
	public int KeyCount = 0;
	public int TicketCount = 0;
	public int ScratcherCount = 0;

	/// <summary>
	/// Set when a type hits the cap, or by RemoveProbability; the get...Probability methods then
	/// report that type's weight as 0.
	/// </summary>
	bool CoinFull = false;
	bool PowerUpFull = false;
	bool KeyFull = false;
	bool TicketFull = false;
	bool ScratcherFull = false;

	/// <summary>
	/// Match cap: 3 in a win round until the first type fills, then 2; always 2 in a lose round.
	/// </summary>
	int MaxCount = 3;

	int ProbabilityOutCome = 0;

	/// <summary>
	/// Shared by all instances and saved through PlayerSession.setScratcherCount whenever it
	/// changes.
	/// </summary>
	public static int FreeScratcherCounts;

	string ScratchCard_json_string;

	/// <summary>
	/// Lets OnEnable lay out a board only when none is pending; resetScracherGame clears it again.
	/// </summary>
	bool onlyOnce=false;
	/// <summary>
	/// Last drawn type index. ResetScratchCard doesn't reset it, so even the first card of a new
	/// round differs from the last card of the previous one.
	/// </summary>
	int previousOutCome = -1;
	int currentOutcome = -1;
	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		// Reloads the saved scratcher and wheel-spin counts on every enable, then sets the button
		// to scratch or buy depending on whether any scratcher remains.
		FreeScratcherCounts = FenlaDex.PlayerSession.getScratcherCount ();
		ObjManager.FreeScratcherCount = FreeScratcherCounts.ToString ();

		WheelSpin.FreeSpinCounts = FenlaDex.PlayerSession.getWheelSpinCount ();
		ObjManager.FreeSpinCount = WheelSpin.FreeSpinCounts.ToString ();

		MyDebug.Log ("Scratch Card ENABLE.....................");

		if (FreeScratcherCounts > 0)
		{
			ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.ScratchAll;
			ObjManager.IsScratchCardDisable = false;
		}
		else
		{
			ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.BuyScratch;
			ObjManager.IsScratchCardDisable = true;
		}

		ObjManager.SetMiniGameMessage = new RewardInfo () { miniGameMsgType = MiniGameMsgType.WinUpto, rewardValue = 50000 };

		if (onlyOnce == false)
		{
			onlyOnce = true;
			ResetScratchCard ();
		}
	}

	ScratchCardReward _sr;
	/// <summary>
	/// Refreshes the shared reward object from the loaded JSON for the player's level; this throws
	/// if the JSON is empty or the level is not positive.
	/// </summary>
	public ScratchCardReward getScratchByLevels()
	{
		ScratchCard_json_string = TordeRex.LoadFile.instance.scratchjsonstring;
		_sr.ScratchCardRewardOperation(ScratchCard_json_string, PlayerSession.getLevels());
		return _sr;
	}
	
	// Use this for initialization
	void Start () 
	{
	       // _sr is created only here, so the ScratchCardRewardOperation calls in GameOver and
	       // getScratchByLevels depend on Start having run.
	       _sr = new ScratchCardReward();
	}

	public void BuyScratchers()
	{
		// A purchase is offered only once free scratchers are used up. In the editor the three
		// scratchers are granted directly instead of going through the store.
		if (FreeScratcherCounts <= 0)
		{
			if (!Application.isEditor)
			{
				InAppScript.instance.PurchaseOtherInApp(GameConstants.ScratcherPurchase_Id, 3, RewardType.Scratcher);
			}
			else
			{
				FreeScratcherCounts += 3;
				PlayerSession.setScratcherCount(FreeScratcherCounts);
				ObjManager.FreeScratcherCount = FreeScratcherCounts.ToString();
				ObjManager.IsScratchCardDisable = false;
				ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.ScratchAll;
			}
		}
	}
	public void ScratchAllButton()
	{
			AutoScratcher.instance.ScratchAll();
	}
	private void SetScratchCards()
	{
		ObjManager.SetMiniGameMessage = new RewardInfo () { miniGameMsgType = MiniGameMsgType.WinUpto, rewardValue = 50000 };

		// Every child of the container is treated as a card and must carry a UISprite. Each card
		// gets its icon from getRandomPower and is resized to that atlas sprite.
		int _cardCount = ScratchCardContainer.transform.childCount;

		MyDebug.Log("###################   Cards Count " + _cardCount);
		for (int i = 0; i < _cardCount; i++)
		{
			GameObject _card = ScratchCardContainer.transform.GetChild(i).gameObject;
			UISprite cardSprite = _card.GetComponent<UISprite>();
			// Only the name is copied from the shared sprite that getRandomPower returns.
			cardSprite.spriteName = this.getRandomPower().spriteName;
			MyDebug.Log("getRandomPower Called : "+cardSprite.spriteName);
			cardSprite.width = cardSprite.GetAtlasSprite().width;
			cardSprite.height = cardSprite.GetAtlasSprite().height;
			ScratchCards.Add(_card);
		}
	}

	public void GameOver()
	{
		int val = 0;
		// Amounts are reloaded for the current level before paying. This throws when the JSON is
		// empty or the level is below 1, which stops the payout.
		_sr.ScratchCardRewardOperation(TordeRex.LoadFile.instance.scratchjsonstring, PlayerSession.getLevels());
		// val records the paid amount for the analytics event: None reports 0 and a Scratcher win
		// reports 1.
		switch (Reward)
		{
		case RewardType.None:
			ObjManager.SetMiniGameMessage = new RewardInfo() { miniGameMsgType = MiniGameMsgType.TryAgain };
			val = 0;
			break;
		case RewardType.Coin:
			ObjManager.SetMiniGameMessage = new RewardInfo() { miniGameMsgType = MiniGameMsgType.Rewards, rewardSprite = CoinTexture, rewardValue = (val = _sr.CoinsValue) };
			PlayerSession.setCoins(PlayerSession.getCoins()+_sr.CoinsValue);
			ProfileManager.TotalCoins = PlayerSession.getCoins();
			LoadFile.instance.SendUserProfiledata();
			break;
		case RewardType.PowerUp:
			ObjManager.SetMiniGameMessage = new RewardInfo() { miniGameMsgType = MiniGameMsgType.Rewards, rewardSprite = PowerUpTexture, rewardValue = (val = _sr.PowerUpsValue) };
			PlayerSession.setProfileBingoPowerUps(PlayerSession.getBingoPowerUps()+_sr.PowerUpsValue);
			ProfileManager.TotalPowerPlaysLeft = PlayerSession.getBingoPowerUps();
			LoadFile.instance.SendUserProfiledata();
			break;
		case RewardType.Key:
			ObjManager.SetMiniGameMessage = new RewardInfo() { miniGameMsgType = MiniGameMsgType.Rewards, rewardSprite = KeyTexture, rewardValue = (val = _sr.KeysValue) };
			PlayerSession.setTotalKeys(PlayerSession.getTotalKeys()+_sr.KeysValue);
			ProfileManager.TotalKeys = PlayerSession.getTotalKeys();
			LoadFile.instance.SendUserProfiledata();
			break;
		case RewardType.Ticket:
			ObjManager.SetMiniGameMessage = new RewardInfo() { miniGameMsgType = MiniGameMsgType.Rewards, rewardSprite = TicketTexture, rewardValue = (val = _sr.TicketsValue) };
			PlayerSession.setBingoTickets(PlayerSession.getBingoTickets()+_sr.TicketsValue);
			ProfileManager.TotalTickets = PlayerSession.getBingoTickets();
			LoadFile.instance.SendUserProfiledata();
			break;
		case RewardType.Scratcher:
			ObjManager.SetMiniGameMessage = new RewardInfo() { miniGameMsgType = MiniGameMsgType.Rewards, rewardSprite = ScratcherTexture, rewardValue = (val = 1) };
			// The won scratcher is added here, and resetScracherGame then subtracts one for the
			// card just played, e.g. 1 → 2 → 1.
			FreeScratcherCounts ++;

			ObjManager.FreeScratcherCount = FreeScratcherCounts.ToString();
			PlayerSession.setScratcherCount(FreeScratcherCounts);
		    LoadFile.instance.SendUserProfiledata();
			break;
		}

		Dictionary<string, System.Object> parameters = new Dictionary<string, System.Object>() { 
			{ "RewardType",Reward },
			{ "RewardValue",val}
		};

		UnityAnalytics.CustomEvent("ScratchCard",parameters);

		ObjAnimator.instance.miniGameAnimator.ShowScratchPattern(null);

		StartCoroutine("resetScracherGame");
	}

	IEnumerator resetScracherGame()
	{
		yield return new WaitForSeconds(1.5f);
		ObjManager.SetMiniGameMessage = new RewardInfo () { miniGameMsgType = MiniGameMsgType.WinUpto, rewardValue = 50000 };

			// Spends one free scratcher on the next card. When this brings the count to 0, the
			// button switches to buying and the card is disabled.
			if (FreeScratcherCounts > 0)
			{
				onlyOnce = false;
				FreeScratcherCounts--;
                PlayerSession.setScratcherCount(FreeScratcherCounts);
				ObjManager.FreeScratcherCount = FreeScratcherCounts.ToString();
				ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.ScratchAgain;
				if (FreeScratcherCounts == 0)
				{
					ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.BuyScratch;
					
					ObjManager.IsScratchCardDisable = true;
				}


			}
			else
			{
				MyDebug.Log("________________FreeScratcherCounts : " + FreeScratcherCounts);
				MyDebug.Log("No more scratch cards to scatch , byu more to play...!!!");
				
				ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.BuyScratch;
				ObjManager.IsScratchCardDisable = true;
			}

		// The board is rebuilt whether or not any scratchers remain.
		ResetScratchCard ();
		
		ObjAnimator.instance.UnlockTab();
		AutoScratcher.instance.Initialize();
	}
	
	UISprite getRandomPower()
	{
		// Returns the shared GetAtlasForSprite with a new spriteName rather than a new sprite.
		UISprite _sprite = GetAtlasForSprite;

		// Redraws until the type differs from the previous card, so neighbouring cards never
		// repeat a type.
		do 
		{
			ProbabilityOutCome = ChooseProbability (CardsProbability);
			currentOutcome=ProbabilityOutCome;
			
		}while(currentOutcome == previousOutCome);
		
		previousOutCome = currentOutcome;

		// Each case counts the card. Reaching the cap marks the type full, recomputes the weights
		// and lowers the cap to 2. Only a count of 3 sets Reward, and that can happen only while
		// the cap is 3 in a win round, so the first triple is the prize.
		switch (ProbabilityOutCome)
		{
		case 0:
			if (CoinCount < MaxCount)
			{
				CoinCount++;
				if (CoinCount == MaxCount)
				{
					if (CoinCount == 3)
					{
						Reward = RewardType.Coin;
					}
					CoinFull = true;
					// Weights are rebuilt while MaxCount is still 3, so in a win round
					// RemoveProbability also drops any other type already at two before the cap
					// falls to 2.
					CardsProbability = SetCardProbability (getCoinProbability (), getPowerUpProbability (), getKeyProbability (), getTicketProbability (), getScratcherProbability ());
					MaxCount = 2;
				}
				_sprite.spriteName = CoinTexture;
			}
			else
			{
				CoinCount++;
				_sprite.spriteName = CoinTexture;
			}
			return _sprite;

		case 1:
			if (PowerUpCount < MaxCount)
			{
				PowerUpCount++;

				if (PowerUpCount == MaxCount)
				{
					if (PowerUpCount == 3)
					{
						Reward = RewardType.PowerUp;
					}
					PowerUpFull = true;
					CardsProbability = SetCardProbability (getCoinProbability (), getPowerUpProbability (), getKeyProbability (), getTicketProbability (), getScratcherProbability ());
					MaxCount = 2;
				}
				_sprite.spriteName = PowerUpTexture;
			}
			else
			{
				PowerUpCount++;
				_sprite.spriteName = PowerUpTexture;
			}
			return _sprite;

		case 2:
			if (KeyCount < MaxCount)
			{
				KeyCount++;
				if (KeyCount == MaxCount)
				{
					if (KeyCount == 3)
					{
						Reward = RewardType.Key;
					}
					KeyFull = true;
					CardsProbability = SetCardProbability (getCoinProbability (), getPowerUpProbability (), getKeyProbability (), getTicketProbability (), getScratcherProbability ());
					MaxCount = 2;
				}
				_sprite.spriteName = KeyTexture;
			}
			else
			{
				KeyCount++;
				_sprite.spriteName = KeyTexture;
			}
			return _sprite;

		case 3:
			if (TicketCount < MaxCount)
			{
				TicketCount++;
				if (TicketCount == MaxCount)
				{
					if (TicketCount == 3)
					{
						Reward = RewardType.Ticket;
					}
					TicketFull = true;
					CardsProbability = SetCardProbability (getCoinProbability (), getPowerUpProbability (), getKeyProbability (), getTicketProbability (), getScratcherProbability ());
					MaxCount = 2;
				}
				_sprite.spriteName = TicketTexture;
			}
			else
			{
				TicketCount++;
				_sprite.spriteName = TicketTexture;
			}
			return _sprite;

		case 4:
			if (ScratcherCount < MaxCount)
			{
				ScratcherCount++;
				if (ScratcherCount == MaxCount)
				{
					if (ScratcherCount == 3)
					{
						Reward = RewardType.Scratcher;
					}

					ScratcherFull = true;

					CardsProbability = SetCardProbability (getCoinProbability (), getPowerUpProbability (), getKeyProbability (), getTicketProbability (), getScratcherProbability ());
					MaxCount = 2;
				}
				_sprite.spriteName = ScratcherTexture;
			}
			else
			{
                    ScratcherCount++;
                    _sprite.spriteName = ScratcherTexture;
			}
			return _sprite;

		// Reached only for an index outside 0–4, such as -1 from an empty weight list; it shows
		// the scratcher icon.
		default:
			Debug.LogWarning ("Texture type not valid..!!");
                _sprite.spriteName = ScratcherTexture;
			return _sprite;
		}
	}

	/// <summary>
	/// Weighted pick: it scales a random value by the rounded total, then walks the list
	/// subtracting each weight until the point falls inside one. With {0.55, 0.45} and a random
	/// 0.7: 0.7 ≥ 0.55 leaves 0.15, which is below 0.45, so the result is index 1. If the point
	/// runs past the end, the last index is returned; an empty list gives -1.
	/// </summary>
	int ChooseProbability(List<float> probabilityArray)
	{
		float total = 0f;

		foreach (float ele in probabilityArray)
		{
			total += ele;
		}

		float randomPoint = (UnityEngine.Random.value) * Mathf.RoundToInt(total);

		for (int i=0; i< probabilityArray.Count; i++)
		{
			if (randomPoint < probabilityArray[i])
			{
				return i;
			}
			else
			{
				randomPoint -= probabilityArray[i];
			}
		}

		return probabilityArray.Count-1;
	}

	/// <summary>
	/// Takes the five weights in type order. Unless they already sum to at least 1, it zeroes types
	/// at the cap, splits the stored weight of every zero-weight type evenly among the rest, then
	/// saves and returns the result. E.g. after coins fill from the start weights, 0.25 is shared
	/// over 4 types at +0.0625 each, giving 0, 0.2625, 0.2625, 0.1625, 0.3125.
	/// </summary>
	List<float> SetCardProbability(float _val1,
	                                       float _val2,
	                                       float _val3,
	                                       float _val4, 
	                                       float _val5)
	{
		float val1 = _val1;
		float val2 = _val2;
		float val3 = _val3;
		float val4 = _val4;
		float val5 = _val5;

		bool isCoinMaxCountReached = false;
		bool isPowerUpMaxCountReached = false;
		bool isKeyMaxCountReached = false;
		bool isTicketMaxCountReached = false;
		bool isScratcherMaxCountReached = false;

		if (IsMaxCountReached (CoinCount))
		{
			isCoinMaxCountReached = true;
		}
		if (IsMaxCountReached (PowerUpCount))
		{
			isPowerUpMaxCountReached = true;
		}
		if (IsMaxCountReached (KeyCount))
		{
			isKeyMaxCountReached = true;
		}
		if (IsMaxCountReached (TicketCount))
		{
			isTicketMaxCountReached = true;
		}
		if (IsMaxCountReached (ScratcherCount))
		{
			isScratcherMaxCountReached = true;
		}

		// A full set of weights is returned as passed, without touching the stored fields.
		float total = val1 + val2 + val3 + val4 + val5;
		if(total >= 1f)
		{
			List<float> probs = new List<float>();
			probs.Add(val1); probs.Add(val2); probs.Add(val3); probs.Add(val4); probs.Add(val5);
			return probs;
		}

		if (isCoinMaxCountReached)
		{
			val1 = 0f;
		}
		if (isPowerUpMaxCountReached)
		{
			val2 = 0f;
		}
		if (isKeyMaxCountReached)
		{
			val3 = 0f;
		}
		if (isTicketMaxCountReached)
		{
			val4 = 0f;
		}
		if (isScratcherMaxCountReached)
		{
			val5 = 0f;
		}

		float x = 0f;
		float z = 5f;

		if (val1 == 0f)
		{
			x += CoinProb;
			z -= 1;
		}
		if (val2 == 0f)
		{
			x += PowerUpProb;
			z -= 1;
		}
		if (val3 == 0f)
		{
			x += KeyProb;
			z -= 1;
		}
		if (val4 == 0f)
		{
			x += TicketProb;
			z -= 1;
		}
		if (val5 == 0f)
		{
			x += ScratcherProb;
			z -= 1;
		}

		float y = x / z;

		if (val1 > 0)
		{
			val1 += y;
		}
		if (val2 > 0)
		{
			val2 += y;
		}
		if (val3 > 0)
		{
			val3 += y;
		}
		if (val4 > 0)
		{
			val4 += y;
		}
		if (val5 > 0)
		{
			val5 += y;
		}


		// Stored so that the next redistribution knows what each dropped type held.
		CoinProb = val1;
		PowerUpProb = val2;
		KeyProb = val3;
		TicketProb = val4;
		ScratcherProb = val5;

		List<float> IndvProb = new List<float> ();
		IndvProb.Add (CoinProb);
		IndvProb.Add (PowerUpProb);
		IndvProb.Add (KeyProb);
		IndvProb.Add (TicketProb);
		IndvProb.Add (ScratcherProb);

		return IndvProb;
	}

	//TO CHECK WETHER SCRATCH CARD IS WIN OR LOSE
	bool IsThereRewardInScratchCard()
	{
		// Index 0 of WinProbability is the win weight, so with the reset values a round is a win
		// about 55% of the time.
		int outCome = ChooseProbability (WinProbability);
		if (outCome == 0)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// True once count is at or above the current cap; with the cap at 2, a count of 2 or 3
	/// qualifies.
	/// </summary>
	bool IsMaxCountReached(int count)
	{
		if (MaxCount > count)
			return false;
		
		return true;
	}

	/// <summary>
	/// Acts only in a win round before any triple. It marks every type already holding two cards as
	/// full, so that type's weight is 0 at the next recompute.
	/// </summary>
	void RemoveProbability()
	{
		if(IsWinState && MaxCount==3)
		{
			if (CoinCount == MaxCount - 1)
			{
				CoinFull = true;
			}
			if (PowerUpCount == MaxCount - 1)
			{
				PowerUpFull = true;
			}
			if (KeyCount == MaxCount - 1)
			{
				KeyFull = true;
			}
			if (TicketCount == MaxCount - 1)
			{
				TicketFull = true;
			}
			if (ScratcherCount == MaxCount - 1)
			{
				ScratcherFull = true;
			}
		}
	}

	/// <summary>
	/// Each getter runs RemoveProbability first, so the Full flags are current before the weight is
	/// read.
	/// </summary>
	float getCoinProbability()
	{
		RemoveProbability ();
		return (CoinFull) ? 0f: CoinProb;
		
	}
	float getPowerUpProbability()
	{
		RemoveProbability ();
		return (PowerUpFull) ? 0f: PowerUpProb;
	}
	float getKeyProbability()
	{
		RemoveProbability ();
		return (KeyFull) ? 0f: KeyProb;
	}
	float getTicketProbability()
	{
		RemoveProbability ();
		return (TicketFull) ? 0f: TicketProb;
	}
	float getScratcherProbability()
	{
		RemoveProbability ();
		return (ScratcherFull) ? 0f: ScratcherProb;
	}

	public void ResetScratchCard()
	{
        Debug.LogWarning("ResetScratchCard called");

		GameMessage.text = string.Empty;
		Reward = RewardType.None;
		// Icon names are reassigned every round, replacing any values set in the inspector.
		CoinTexture = "HUD_BTN_card_coin";
		PowerUpTexture = "HUD_BTN_Powerup_Icon_bolt";
		KeyTexture = "MS_BTN_Key";
		TicketTexture = "MS_BTN_ticket";
		ScratcherTexture = "MG_ScratchCardScratchIcon_Img";

        ScratchCards = new List<GameObject>();


		CoinCount = 0;
		PowerUpCount = 0;
		KeyCount = 0;
		TicketCount = 0;
		ScratcherCount = 0;

		CoinFull = false;
		PowerUpFull = false;
		KeyFull = false;
		TicketFull = false;
		ScratcherFull = false;
		MaxCount = 3;

		IsWinState = false;

		// Win and card weights are restored to their starting values every round, undoing earlier
		// redistributions.
		WinProb = 0.55f;
		LoseProb = 0.45f;
		// --- OUT OF 1f
		CoinProb = 0.25f;
		PowerUpProb = 0.20f;
		KeyProb = 0.20f;
		TicketProb = 0.10f;
		ScratcherProb = 0.25f;

		WinProbability = new List<float>() {WinProb, LoseProb};

		// IsWinState is still false and no type is full, so RemoveProbability does nothing and the
		// weights come back unchanged.
		CardsProbability = SetCardProbability (getCoinProbability (),
		                                       getPowerUpProbability (),
		                                       getKeyProbability (),
		                                       getTicketProbability (), 
		                                       getScratcherProbability ());

		// The win draw sets the cap: 3 lets one type make a triple, while 2 limits every type to
		// pairs.
		if (IsThereRewardInScratchCard ())
		{
			IsWinState = true;
			MaxCount = 3;
		}
		else
		{
			MaxCount = 2;
		}

		// Cards are filled last, after the cap and weights are set.
		SetScratchCards ();
	}
}
