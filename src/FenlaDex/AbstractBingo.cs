using UnityEngine;
using System.Collections.Generic;
using TordeRex;

namespace FenlaDex
{
	/// <summary>
	/// The base of a bingo match: the player's profile, the rules of the room, the called tokens
	/// and the power-play meter, which every correct daub fills by a third.
	/// </summary>
	public abstract class AbstractBingo
	{
		public Profile _user_profile;			//counters of the player and of this match
		public BingoRules bingo;
		public List<List<int>> bingo_rule;		//winning patterns of the room, as cell indexes
		public List<int> bingo_tokens;			//numbers of the round in calling order
		public bool is_token_generated;			//cards are numbered and can be daubed
		public ThemePlayUI themeui;
		public RoomLogic _rl;					//power-ups of the room and their odds
		public int number_of_bingo_tickets;
		public PointSystem global_point_system;
		public POWERPLAYTYPES _powerPlayType;	//power-up picked in the cheat menu, NONE draws one

		const int MAX_POWER_PLAY_COUNT = 3;	//daubs that fill the meter

		public abstract bool BingoMatch(List<List<int>> rules, Quad qd);

		//one more correct daub towards the power-up; the meter counts only while it is not being emptied
		public void IncrementGlobalPowerPlay()
		{
			if (Defined.GLOBAL_POWER_PLAY_COUNT < MAX_POWER_PLAY_COUNT && ScreenHandler.instance._isSliderReset)
			{
				Defined.GLOBAL_POWER_PLAY_COUNT++;
				ScreenHandler.instance.SetPowerSlider(Defined.GLOBAL_POWER_PLAY_COUNT);
			}
		}

		//the meter is full
		public bool isPowerPlayActivate()
		{
			return Defined.GLOBAL_POWER_PLAY_COUNT >= MAX_POWER_PLAY_COUNT;
		}

		public void resetPowerPlay()
		{
			Defined.GLOBAL_POWER_PLAY_COUNT = 0;
		}

		//draws the power-up of the room by the odds of RoomLogic
		public POWERPLAYTYPES getRandomPower()
		{
			if (_powerPlayType != POWERPLAYTYPES.NONE)
			{
				return _powerPlayType;
			}

			List<POWERPLAYTYPES> types = _rl.getPowerPlayProbabilityOperation();
			if (types == null || _rl.power_up_probability == null)
			{
				return POWERPLAYTYPES.NONE;	//the room has no power-ups
			}

			float draw = Random.value;
			float sum = 0f;
			for (int i = 0; i < types.Count; i++)
			{
				sum += _rl.power_up_probability[i];
				if (draw < sum)
				{
					return types[i];
				}
			}
			return types[types.Count - 1];
		}
	}
}
