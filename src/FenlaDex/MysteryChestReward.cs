using UnityEngine;
using System.Collections.Generic;

namespace FenlaDex
{
	/// <summary>
	/// The prize of a mystery chest: a jigsaw piece of the room not yet owned, coins, tickets or power-ups.
	/// The prize is rolled when the cards are dealt and rolled again before each opening.
	/// </summary>
	public class MysteryChestReward
	{
		List<int> _unfilled_pieces;
		int _cell_coin;
		int _purchase_ticket;
		MYSTERYREWARD _reward = MYSTERYREWARD.NONE;
		int _reward_value;		//the piece, or the number of coins, tickets or power-ups

		public MysteryChestReward(List<int> unfilledPieces, int cellCoin, int purchaseTicket)
		{
			_unfilled_pieces = new List<int>(unfilledPieces);
			_cell_coin = cellCoin;
			_purchase_ticket = purchaseTicket;
			AgainMysteryOperation();
		}

		//rolls the prize
		public void AgainMysteryOperation()
		{
			List<MYSTERYREWARD> prizes = new List<MYSTERYREWARD>() { MYSTERYREWARD.COIN, MYSTERYREWARD.TICKET, MYSTERYREWARD.POWERUP };
			if (_unfilled_pieces.Count > 0)
			{
				prizes.Add(MYSTERYREWARD.JIGSAWPIECE);
			}
			_reward = prizes[Random.Range(0, prizes.Count)];

			switch (_reward)
			{
			case MYSTERYREWARD.JIGSAWPIECE:
				_reward_value = _unfilled_pieces[Random.Range(0, _unfilled_pieces.Count)];
				break;
			case MYSTERYREWARD.COIN:
				_reward_value = _cell_coin * Random.Range(10, 21);
				break;
			case MYSTERYREWARD.TICKET:
				_reward_value = _purchase_ticket * Random.Range(1, 4);
				break;
			case MYSTERYREWARD.POWERUP:
				_reward_value = Random.Range(1, 4);
				break;
			}
		}

		//opens a chest with a key: gives the prize to the profile and sets what the reward screen shows
		public void MysteryOperation(Profile profile, int keys, int mysteryChest)
		{
			ProfileManager.CoinsReward = 0;
			ProfileManager.TicketsReward = 0;
			ProfileManager.PowerUpReward = 0;
			if (keys <= 0 || mysteryChest <= 0)
			{
				return;
			}

			PlayerSession.setTotalMysteryChestOpened(PlayerSession.getTotalMysteryChestOpened() + 1);
			PlayerSession.setTotalMysteryKeyOpened(PlayerSession.getTotalMysteryKeyOpened() + 1);
			switch (_reward)
			{
			case MYSTERYREWARD.JIGSAWPIECE:
				_unfilled_pieces.Remove(_reward_value);
				ObjManager.JigsawRewardID = _reward_value;
				break;
			case MYSTERYREWARD.COIN:
				profile.cell_coin += _reward_value;
				ProfileManager.CoinsReward = _reward_value;
				break;
			case MYSTERYREWARD.TICKET:
				profile.bingoTickets += _reward_value;
				ProfileManager.TicketsReward = _reward_value;
				break;
			case MYSTERYREWARD.POWERUP:
				profile.powerUps += _reward_value;
				ProfileManager.PowerUpReward = _reward_value;
				break;
			}
		}
	}
}
