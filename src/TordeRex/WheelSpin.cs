/*
 * Runs a prize wheel. A button press spends one free spin; the wheel speeds up, turns for a random
 * time, slows, creeps to one of eight stop angles and then pays the prize for the sector it
 * stopped in. Update drives the motion each frame, choosing between the speed-up step and the
 * slow-down step from IsSpin and IsStartRotation. StopSpin moves between phases and, once
 * SmoothStart is zero, starts the AwardBonus coroutine. SetDefault must run before each spin,
 * because it fills the sprite names and reward strings that AwardBonus parses and fixes the base
 * turn RotateZ.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;



namespace TordeRex
{
    public class WheelSpin : MonoBehaviour
	{
		Transform Wheel;
		public UISprite GetAtlasForSprite;
		string CoinTexture;
		string PowerUpTexture;
		string KeyTexture;
		string TicketTexture;
		string ChestTexture;
		string Reward1Value;
		string Reward2Value;
		string Reward3Value;
		string Reward4Value;
		string Reward5Value;
		string Reward6Value;
		string Reward7Value;
		string Reward8Value;

		public UILabel lbl_SpinCost;
		public UILabel lbl_Reward;
		public UILabel lbl_SpinMessage;
		public UISprite RewardSprite;

		public RewardType WheelSpinReward;

		bool IsSpin;
		bool IsStartRotation;
		bool IsStopRotation;
		bool IsStopAngleSetted;
		bool CanSlowDownSpin;

		/// <summary>
		/// Static, so it is shared by all instances. Each change is mirrored to
		/// FenlaDex.PlayerSession and to ObjManager.FreeSpinCount.
		/// </summary>
		public static int FreeSpinCounts;

		/// <summary>
		/// Base per-frame turn: Time.deltaTime times SpeedMultiplier, captured once in SetDefault.
		/// It does not follow later frame-time changes during a spin.
		/// </summary>
		float RotateZ;
		public float Speed = 0.5f;
		/// <summary>
		/// Extra degrees added each frame. It ramps up to Speed, falls back to 0.45 and is set to 0
		/// at the stop; StopSpin reads 0 as finished.
		/// </summary>
		public float SmoothStart;
		public float SpeedMultiplier = 1f;
		public float SpinTime = 1f;
		float SpinDuration;
		public int RewardValue;

		/// <summary>
		/// Whole-degree angle from GetStoppingAngle that the slow-down phase waits for.
		/// </summary>
		public int StopAngle;

		void OnEnable ()
		{
			MyDebug.Log("Wheel Spin ENABLE.....................");

			// Reloads both the spin and scratcher counts each time the panel is enabled, then
			// picks the button label from whether any spin is left.
			FreeSpinCounts = FenlaDex.PlayerSession.getWheelSpinCount ();
			ObjManager.FreeSpinCount = FreeSpinCounts.ToString();


			ScratchCardController.FreeScratcherCounts = FenlaDex.PlayerSession.getScratcherCount();
			ObjManager.FreeScratcherCount = ScratchCardController.FreeScratcherCounts.ToString ();
			if (FreeSpinCounts > 0) {
				ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.SpinIt;
			} else {
				ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.GetSpin;
			}
			ObjManager.ToggleWOFSpinBtn = true;
			ObjManager.ToggleMiniGameBtn = true;
			ObjManager.SetMiniGameMessage = new RewardInfo()
			{
				miniGameMsgType = MiniGameMsgType.WinRewards,
			};

		}


		// Use this for initialization
		void Start ()
		{
			// Expects a child named "Wheel"; if it is missing, FindChild returns null and
			// GetComponent throws.
			Wheel = transform.FindChild ("Wheel").GetComponent<Transform> ();
			ResetWheelSpin();
		}

		// Update is called once per frame
		void Update ()
		{
			// IsSpin gates all motion. IsStartRotation picks the phase: true to speed up and hold,
			// false to slow down and stop.
			if (IsSpin && IsStartRotation) {
				StartRotateWheel ();
			} else if (IsSpin && !IsStartRotation) {
				StopRotateWheel ();
			}

		}

		IEnumerator StopRotation (float _wait)
		{
			yield return new WaitForSeconds (_wait);
			StopSpin ();

		}

		/// <summary>
		/// Rotates the wheel.
		/// </summary>
		void StartRotateWheel ()
		{
			// The ramp adds 0.075 per frame. With the default Speed of 0.5 it reaches about 0.525
			// on the seventh frame (0.45 after six is still below 0.5).
			if (SmoothStart < Speed) {
				SmoothStart += 0.075f;
			}
			Wheel.Rotate (0, 0, -RotateZ + SmoothStart);

			// IsStopRotation makes sure the timer coroutine starts only once per spin. StopSpin
			// clears it when the wheel has finished.
			if (!IsStopRotation && SmoothStart >= Speed) {
				IsStopRotation = true;
				StartCoroutine ("StopRotation", SpinDuration);
			
			}

		}

		/// <summary>
		/// Stops the rotating.
		/// </summary>
		void StopRotateWheel ()
		{
			// Slowing runs in two rates: 0.025 per frame above 1.25 and 0.015 per frame down to
			// 0.45. After that the wheel turns at a fixed pace until it reaches StopAngle.
			if (!CanSlowDownSpin) {
				if (SmoothStart > 0.45f && SmoothStart <= 1.25f) {
					SmoothStart -= 0.015f;
				} else if (SmoothStart > 1.25f) {
					SmoothStart -= 0.025f;
				} else {
					// Runs once per spin. It pins the pace at 0.45 and picks the stop angle from
					// where the wheel is at that moment.
					if (!IsStopAngleSetted) {
						SmoothStart = 0.45f;
						IsStopAngleSetted = true;
						StopAngle = GetStoppingAngle ();
						CanSlowDownSpin = true;

					}
				}
			} else {
				// Compares the truncated angle, so a z of 136.4 matches a StopAngle of 136.
				if ((int)(Wheel.transform.eulerAngles.z) == StopAngle) {
					SmoothStart = 0;
					StopSpin ();


				}
					
			}

			// The turn is applied after the state changes in the same frame, including on the
			// frame SmoothStart is set to 0.
			Wheel.Rotate (0, 0, -RotateZ + SmoothStart);
		}

		public void StartSpin ()
		{
			// Refuses while a spin is running or when no spins are left; in those cases no count
			// or state changes.
			if (FreeSpinCounts > 0 && !IsSpin) {
				ObjManager.SetMiniGameMessage = new RewardInfo ()
				{
					miniGameMsgType = MiniGameMsgType.WinRewards
				};
				SetDefault();
				ObjAnimator.instance.LockTab();
				// The spin is paid for and saved before the wheel starts to move.
				FreeSpinCounts--;
				FenlaDex.PlayerSession.setWheelSpinCount (FreeSpinCounts);
				ObjManager.FreeSpinCount = FreeSpinCounts.ToString ();
				MyDebug.Log ("WheelSpin Started..!!");
				// Float Random.Range includes both ends, so with SpinTime 1 the hold phase lasts
				// between 1 and 2 seconds.
				SpinDuration = Random.Range (SpinTime, SpinTime + 1f);
				IsSpin = true;
				IsStartRotation = true;
				ObjManager.SetMiniGameMessage = new RewardInfo()
				{
					miniGameMsgType = MiniGameMsgType.WinRewards
				};
				AudioManager.instance.PlaySFX (SFXType.WheelOfFortuneSpin);
			} else if (!IsSpin) {
				MyDebug.Log ("No more Spins, Buy more Spins");
			}
		}

		void StopSpin ()
		{
			// The first call, from the timer, finds SmoothStart above 0 and only switches to the
			// slow-down phase. The call from StopRotateWheel, after SmoothStart is set to 0, pays
			// the reward.
			if (SmoothStart <= 0f) {
				MyDebug.Log ("WheelSpin Stopped..!! --> " + Wheel.transform.eulerAngles.z);

				IsStopRotation = false;
				StartCoroutine ("AwardBonus");
			} else {
				IsStartRotation = false;
			}
		}

		public void GetMoreSpin ()
		{
			// In the editor, 5 spins are granted and saved directly. On a device, the same 5 spins
			// go through an in-app purchase.
			if (Application.isEditor) {
				FreeSpinCounts += 5;
				ObjManager.FreeSpinCount = FreeSpinCounts+string.Empty;

				FenlaDex.PlayerSession.setWheelSpinCount(FreeSpinCounts);
				ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.SpinIt;
				LoadFile.instance.SendUserProfiledata();
			} else {

				InAppScript.instance.PurchaseOtherInApp (GameConstants.FreeSpinPurchase_Id, 5, RewardType.FreeSpin);
			}

		}

		public void MiniGameButton ()
		{
			MyDebug.Log ("MiniGameBtnLabels : " + FenlaDex.Defined.Action.ToString ());
			// Both spin cases hide the wheel and mini-game buttons before starting. AwardBonus
			// shows them again after the reward is paid.
			switch (FenlaDex.Defined.Action) {
			case MiniGameBtnLabels.BuyScratch:
				ScratchCardController.instance.BuyScratchers ();
				break;
			case MiniGameBtnLabels.GetSpin:
				GetMoreSpin ();
				break;
			case MiniGameBtnLabels.ScratchAgain:
			case MiniGameBtnLabels.ScratchAll:
			
				MyDebug.Log ("Scratch card now..!!!");
				ScratchCardController.instance.ScratchAllButton ();
				ObjManager.ToggleMiniGameBtn = false;
				break;
			case MiniGameBtnLabels.SpinAgain:
			case MiniGameBtnLabels.SpinIt:
				ObjManager.ToggleWOFSpinBtn = false;
				ObjManager.ToggleMiniGameBtn = false;
				StartSpin ();
				break;
			case MiniGameBtnLabels.None:
				break;

			}
		}

		/// <summary>
		/// Maps a reward type to one of the sprite names set in SetDefault; Scratcher uses the
		/// chest sprite. Any other type returns an empty string.
		/// </summary>
		string getRewardName (RewardType reward)
		{
			string spriteName = string.Empty;

			UISprite rewardSprite = GetAtlasForSprite;
			switch (reward) {
			case RewardType.Coin:

				spriteName = CoinTexture;
				break;
			case RewardType.Scratcher:

				spriteName = ChestTexture;
				break;
			case RewardType.Key:

				spriteName = KeyTexture;
				break;
			case RewardType.PowerUp:

				spriteName = PowerUpTexture;
				break;
			case RewardType.Ticket:

				spriteName = TicketTexture;
				break;
			default:

				return spriteName;

			}
			return spriteName;
		}

		IEnumerator AwardBonus ()
		{
			Vector3 EulerAngle = Wheel.transform.eulerAngles;
			float angle = EulerAngle.z;
			// Each 45-degree sector is shifted back by 20 degrees, so the bands start at 25, 70,
			// 115 and so on. Angles of 340 or more, or below 25, fall in the first band. Every
			// angle GetStoppingAngle can return lands inside one band: for example, 136 falls in
			// [115,160) and pays Reward2Value coins.
			float errorAngle = 20f;
			// This error angle for angle error
			MyDebug.Log ("Euler Angle : " + angle);
			int PrivaterewardValue= 0;
			if ((angle >= 360 - errorAngle || angle < 45-errorAngle) || (angle >= 0 && angle < 45-errorAngle)) {
				MyDebug.Log ("You Win 5 Tickets");

				WheelSpinReward = RewardType.Ticket;
				RewardSprite.spriteName = getRewardName (WheelSpinReward);
				// int.Parse throws on a null string, so this relies on SetDefault having filled
				// the Reward values, which StartSpin does.
				PrivaterewardValue = int.Parse( Reward7Value);
				lbl_Reward.text = Reward7Value;
				ProfileManager.TotalTickets+= int.Parse(Reward7Value);
				FenlaDex.PlayerSession.setBingoTickets (ProfileManager.TotalTickets);


			} else if (angle >= 45-errorAngle && angle < 90-errorAngle) {

				MyDebug.Log ("You Win 1 Key.");
				WheelSpinReward = RewardType.Key;

				RewardSprite.spriteName = getRewardName (WheelSpinReward);
				PrivaterewardValue = int.Parse( Reward8Value);
				lbl_Reward.text = Reward8Value;
				ProfileManager.TotalKeys += int.Parse( Reward8Value);
				FenlaDex.PlayerSession.setTotalKeys (ProfileManager.TotalKeys);


			} else if (angle >= 90-errorAngle && angle < 135 -errorAngle) {

				MyDebug.Log ("You Win 15 PowerUps");

				WheelSpinReward = RewardType.PowerUp;
				RewardSprite.spriteName = getRewardName (WheelSpinReward);
				PrivaterewardValue = int.Parse( Reward1Value);
				lbl_Reward.text = Reward1Value;
				ProfileManager.TotalPowerPlaysLeft+= int.Parse(Reward1Value);
				FenlaDex.PlayerSession.setProfileBingoPowerUps (ProfileManager.TotalPowerPlaysLeft);


			} else if (angle >= 135 -errorAngle && angle < 180 -errorAngle) {

				MyDebug.Log ("You Win 1500 Coins");

				WheelSpinReward = RewardType.Coin;
				RewardSprite.spriteName = getRewardName (WheelSpinReward);
				PrivaterewardValue = int.Parse( Reward2Value);
				lbl_Reward.text = Reward2Value;
				ProfileManager.TotalCoins += int.Parse( Reward2Value);
				FenlaDex.PlayerSession.setCoins (ProfileManager.TotalCoins);
			} else if (angle >= 180 -errorAngle && angle < 225 -errorAngle) {
				MyDebug.Log ("You Win 20 Tickets");

				WheelSpinReward = RewardType.Ticket;
				RewardSprite.spriteName = getRewardName (WheelSpinReward);
				PrivaterewardValue = int.Parse( Reward3Value);
				lbl_Reward.text = Reward3Value;
				ProfileManager.TotalTickets += int.Parse( Reward3Value);
				FenlaDex.PlayerSession.setBingoTickets (ProfileManager.TotalTickets);
			} else if (angle >= 225 -errorAngle  && angle < 270 -errorAngle) {
				MyDebug.Log ("You Win 3 Keys");

				WheelSpinReward = RewardType.Key;
				RewardSprite.spriteName = getRewardName (WheelSpinReward);
				PrivaterewardValue = int.Parse( Reward4Value);
				lbl_Reward.text = Reward4Value;
				ProfileManager.TotalKeys += int.Parse( Reward4Value);
				FenlaDex.PlayerSession.setTotalKeys (ProfileManager.TotalKeys);

			} else if (angle >= 270 -errorAngle  && angle < 315 -errorAngle) {
				MyDebug.Log ("You Win 5 PowerUps");

				WheelSpinReward = RewardType.PowerUp;
				RewardSprite.spriteName = getRewardName (WheelSpinReward);
				PrivaterewardValue = int.Parse( Reward5Value);
				lbl_Reward.text = Reward5Value;
				ProfileManager.TotalPowerPlaysLeft += int.Parse( Reward5Value);
				FenlaDex.PlayerSession.setProfileBingoPowerUps (ProfileManager.TotalPowerPlaysLeft);

			} else if (angle >= 315 -errorAngle  && angle < 360 -errorAngle) {
				MyDebug.Log ("You Win 100 coins");

				WheelSpinReward = RewardType.Coin;
				RewardSprite.spriteName = getRewardName (WheelSpinReward);
				PrivaterewardValue = int.Parse( Reward6Value);
				lbl_Reward.text = Reward6Value;
				ProfileManager.TotalCoins += int.Parse( Reward6Value);
				FenlaDex.PlayerSession.setCoins (ProfileManager.TotalCoins);
			}


			MyDebug.Log ("FreeSpinCounts : " + FreeSpinCounts + "IsDailyBonusCollected ||  : " + FenlaDex.Defined.IsDailyBonusCollected);

			// Sizes the reward sprite to its atlas entry, since the sprite name changes with each
			// prize.
			RewardSprite.height = RewardSprite.GetAtlasSprite ().height;
			RewardSprite.width = RewardSprite.GetAtlasSprite ().width;

			// Cleared before the one-second wait so that Update stops turning the wheel right
			// away.
			IsSpin = false;
			yield return new WaitForSeconds (1);
			ObjManager.SetMiniGameMessage = new RewardInfo ()
			{
				miniGameMsgType = MiniGameMsgType.Rewards,
				rewardSprite = RewardSprite.spriteName,
				rewardValue = PrivaterewardValue
			};

			UnityAnalytics.CustomEvent("WheelSpin",  
				new Dictionary<string, object> {
					{ "RewardType",  WheelSpinReward},
					{ "RewardValue",  PrivaterewardValue}
				});

			ObjAnimator.instance.UnlockTab();
			// Picks the next label from the spins left after this spin's decrement in StartSpin.
			if (FreeSpinCounts > 0) {
				ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.SpinAgain;
			} else {
				ProfileManager.SetMiniGameBtnLabel = MiniGameBtnLabels.GetSpin;
			}

			ObjManager.ToggleWOFSpinBtn = true;
			ObjManager.ToggleMiniGameBtn = true;
			LoadFile.instance.SendUserProfiledata();
			AudioManager.instance.PlaySFX (SFXType.WheelOfFortuneRewardWonLoop);
		}




		/// <summary>
		/// Returns the next listed stop at or above the current angle. For example, 100 returns
		/// 136, and anything from 315 to 360 or below 3 returns 3. The returned stops are 3, 48,
		/// 92, 136, 182, 226, 271 and 317.
		/// </summary>
		public int GetStoppingAngle ()
		{
			float angle = Wheel.transform.eulerAngles.z;


			if (angle >= 315 && angle <= 360 || (angle >= 0 && angle < 3)) {
				return 3;
			} else if (angle >= 3 && angle < 48) {
				return 48;
			} else if (angle >= 48 && angle < 92) {
				return 92;
			} else if (angle >= 92 && angle < 136) {
				return 136;
			} else if (angle >= 136 && angle < 182) {
				return 182;
			} else if (angle >= 182 && angle < 226) {
				return 226;
			} else if (angle >= 226 && angle < 271) {
				return 271;
			} else if (angle >= 271 && angle < 317) {
				return 317;
			} else {
				Debug.LogWarning("False Angle");
				return (int)angle;
			}
		}

		/// <summary>
		/// Sets the default.
		/// </summary>
		public void SetDefault ()
		{
			WheelSpinReward = RewardType.None;
			// Uses the deltaTime of the frame in which the spin starts, then holds it for the
			// whole spin.
			RotateZ = Time.deltaTime * SpeedMultiplier;
			RewardSprite.spriteName = null;
			lbl_Reward.text = string.Empty;
			IsStopAngleSetted = false;
			CanSlowDownSpin = false;
			SmoothStart = 0;
			CoinTexture = "HUD_BTN_card_coin";
			PowerUpTexture = "HUD_BTN_Powerup_Icon_bolt";
			KeyTexture = "MS_BTN_Key";
			TicketTexture = "MS_BTN_ticket";
			ChestTexture = "HUD_BTN_card_treasure";
			// Kept as strings and parsed in AwardBonus, so they must stay whole numbers. The log
			// text in AwardBonus names these amounts separately.
			Reward1Value = "15";
			Reward2Value = "1500";
			Reward3Value = "20";
			Reward4Value = "3";
			Reward5Value = "5";
			Reward6Value = "100";
			Reward7Value = "5";
			Reward8Value = "1";
			lbl_SpinCost.text = "Free Spin";
		}

		/// <summary>
		/// Called once from Start. It clears the reward display and reloads the saved spin count.
		/// </summary>
		void ResetWheelSpin()
		{
			RewardSprite.spriteName=null;
			lbl_Reward.text = string.Empty;
			FreeSpinCounts = FenlaDex.PlayerSession.getWheelSpinCount ();
			ObjManager.FreeSpinCount = FreeSpinCounts.ToString();
		}
	}
}
