/*
 * Chooses which power-ups a room offers and their weights. getPowerPlayProbabilityOperation checks
 * room kinds in the order normal, special, tournament. The getter it picks returns a list of
 * POWERPLAYTYPES and also overwrites the power_up_probability field as a side effect, so callers
 * read that field after the call. The weights and types are parallel by position, and every weight
 * table shown sums to 1.00.
 */
using UnityEngine;
using System.Collections.Generic;
using FenlaDex;
namespace TordeRex
{
	public class RoomLogic
	{
		/// <summary>
		/// Weights matching, by position, the list from the most recent getter that assigned them.
		/// The field is null until one of those getters runs.
		/// </summary>
		public  List<float> power_up_probability;
		
		/// <summary>
		/// Gets the power play probability.
		/// </summary>
		/// <returns>The power play probability.</returns>
		public List<POWERPLAYTYPES> getPowerPlayProbabilityOperation()
		{
			MyDebug.Log ("Tournamert curent room name :: " + Defined.TournamentRoom);
			// Order matters. If a normal room and a tournament are both set, the normal branch
			// wins; tournaments use the same table anyway.
			if (Defined.CurrentNormalRoom != NORMALROOM.none)
			{
				return getPowerPlaybyNormalRoomMode ();
			}
			else if(Defined.CurrentSpecialRoom != SPECIALROOM.none)
			{
				return getPowerPlaybySpecialRoomMode (Defined.CurrentSpecialRoom);
			}
			else if(Defined.TournamentRoom != TOURNAMENTROOM.none)
			{
				return getPowerPlaybyNormalRoomMode ();
			}
			else
			{
				// With no room kind set, this returns null and leaves power_up_probability
				// unchanged, so callers must handle null.
				MyDebug.Log ("Invalid Operation : Current Room is not defined..!!");
				return null;
			}
		}

		/// <summary>
		/// Gets the power play by normal room mode.
		/// </summary>
		/// <returns>The power play by normal room mode.</returns>
		public List<POWERPLAYTYPES> getPowerPlaybyNormalRoomMode ()
		{
			// Six weights for six types: FREECELL 0.25, REVEALDAUB 0.15, FREECOINS 0.25,
			// MYSTERYCHEST 0.17, DOUBLEPAYOUT 0.13, INSTANTBINGO 0.05; the total is
			// 0.25+0.15+0.25+0.17+0.13+0.05 = 1.00.
			power_up_probability = new List<float>(){0.25f,0.15f,0.25f,0.17f,0.13f,0.05f};
			List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
			typeacceptable.Add (POWERPLAYTYPES.FREECELL);
			typeacceptable.Add (POWERPLAYTYPES.REVEALDAUB);
			typeacceptable.Add (POWERPLAYTYPES.FREECOINS);
			typeacceptable.Add (POWERPLAYTYPES.MYSTERYCHEST);
			typeacceptable.Add (POWERPLAYTYPES.DOUBLEPAYOUT);
			typeacceptable.Add (POWERPLAYTYPES.INSTANTBINGO);
			return typeacceptable;
		}

		/// <summary>
		/// Gets the power playby special room mode.
		/// </summary>
		/// <returns>The power playby special room mode.</returns>
		/// <param name="_special_room_mode">Special room mode.</param>
		public List<POWERPLAYTYPES> getPowerPlaybySpecialRoomMode (SPECIALROOM _special_room_mode)
		{
			switch(_special_room_mode)
			{
			// Speed_Bingo repeats the normal-room table exactly.
			case SPECIALROOM.Speed_Bingo:
			{
				power_up_probability = new List<float>(){0.25f,0.15f,0.25f,0.17f,0.13f,0.05f};
				List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
				typeacceptable.Add (POWERPLAYTYPES.FREECELL);
				typeacceptable.Add (POWERPLAYTYPES.REVEALDAUB);
				typeacceptable.Add (POWERPLAYTYPES.FREECOINS);
				typeacceptable.Add (POWERPLAYTYPES.MYSTERYCHEST);
				typeacceptable.Add (POWERPLAYTYPES.DOUBLEPAYOUT);
				typeacceptable.Add (POWERPLAYTYPES.INSTANTBINGO);
				return typeacceptable;
			}

			// REVEALDAUB is left out, so the five weights are redistributed: FREECELL 0.3,
			// FREECOINS 0.25, MYSTERYCHEST 0.22, DOUBLEPAYOUT 0.13, INSTANTBINGO 0.1.
			case SPECIALROOM.QuickShot_Bingo:
			{
				power_up_probability = new List<float>(){0.3f,0.25f,0.22f,0.13f,0.1f};
				List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
				typeacceptable.Add (POWERPLAYTYPES.FREECELL);
				typeacceptable.Add (POWERPLAYTYPES.FREECOINS);
				typeacceptable.Add (POWERPLAYTYPES.MYSTERYCHEST);
				typeacceptable.Add (POWERPLAYTYPES.DOUBLEPAYOUT);
				typeacceptable.Add (POWERPLAYTYPES.INSTANTBINGO);
				return typeacceptable;
			}

			// INSTANTBINGO is left out, and its 0.05 moves onto FREECELL (0.25 + 0.05 = 0.3); the
			// other weights match the normal table.
			case SPECIALROOM.Reverse_Bingo:
			{
				power_up_probability = new List<float>(){0.3f,0.15f,0.25f,0.17f,0.13f};
				List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
				typeacceptable.Add (POWERPLAYTYPES.FREECELL);
				typeacceptable.Add (POWERPLAYTYPES.REVEALDAUB);
				typeacceptable.Add (POWERPLAYTYPES.FREECOINS);
				typeacceptable.Add (POWERPLAYTYPES.MYSTERYCHEST);
				typeacceptable.Add (POWERPLAYTYPES.DOUBLEPAYOUT);
				return typeacceptable;
			}

			// The list holds a single NONE entry. power_up_probability is not assigned here, so it
			// keeps whatever an earlier call left, or null.
			case SPECIALROOM.Pure_Bingo:
			{
				List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
				typeacceptable.Add (POWERPLAYTYPES.NONE);
				return typeacceptable;
			}

			// BetBingo, Multiple_Bingo, Crazy_Bingo and Solid_Bingo all repeat the normal-room
			// table exactly.
			case SPECIALROOM.BetBingo:
			{
				power_up_probability = new List<float>(){0.25f,0.15f,0.25f,0.17f,0.13f,0.05f};
				List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
				typeacceptable.Add (POWERPLAYTYPES.FREECELL);
				typeacceptable.Add (POWERPLAYTYPES.REVEALDAUB);
				typeacceptable.Add (POWERPLAYTYPES.FREECOINS);
				typeacceptable.Add (POWERPLAYTYPES.MYSTERYCHEST);
				typeacceptable.Add (POWERPLAYTYPES.DOUBLEPAYOUT);
				typeacceptable.Add (POWERPLAYTYPES.INSTANTBINGO);
				return typeacceptable;
			}

			case SPECIALROOM.Multiple_Bingo:
			{
				power_up_probability = new List<float>(){0.25f,0.15f,0.25f,0.17f,0.13f,0.05f};
				List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
				typeacceptable.Add (POWERPLAYTYPES.FREECELL);
				typeacceptable.Add (POWERPLAYTYPES.REVEALDAUB);
				typeacceptable.Add (POWERPLAYTYPES.FREECOINS);
				typeacceptable.Add (POWERPLAYTYPES.MYSTERYCHEST);
				typeacceptable.Add (POWERPLAYTYPES.DOUBLEPAYOUT);
				typeacceptable.Add (POWERPLAYTYPES.INSTANTBINGO);
				return typeacceptable;
			}

			// FREECELL is left out. REVEALDAUB gets 0.25 and FREECOINS 0.3, then 0.22, 0.13 and
			// 0.1 follow.
			case SPECIALROOM.TreasureHunt_Bingo:
			{
				power_up_probability = new List<float>(){0.25f,0.3f,0.22f,0.13f,0.1f};
				List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
				typeacceptable.Add (POWERPLAYTYPES.REVEALDAUB);
				typeacceptable.Add (POWERPLAYTYPES.FREECOINS);
				typeacceptable.Add (POWERPLAYTYPES.MYSTERYCHEST);
				typeacceptable.Add (POWERPLAYTYPES.DOUBLEPAYOUT);
				typeacceptable.Add (POWERPLAYTYPES.INSTANTBINGO);
				return typeacceptable;
			}

			case SPECIALROOM.Crazy_Bingo:
			{
				power_up_probability = new List<float>(){0.25f,0.15f,0.25f,0.17f,0.13f,0.05f};
				List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
				typeacceptable.Add (POWERPLAYTYPES.FREECELL);
				typeacceptable.Add (POWERPLAYTYPES.REVEALDAUB);
				typeacceptable.Add (POWERPLAYTYPES.FREECOINS);
				typeacceptable.Add (POWERPLAYTYPES.MYSTERYCHEST);
				typeacceptable.Add (POWERPLAYTYPES.DOUBLEPAYOUT);
				typeacceptable.Add (POWERPLAYTYPES.INSTANTBINGO);
				return typeacceptable;
			}

			case SPECIALROOM.Solid_Bingo:
			{
				power_up_probability = new List<float>(){0.25f,0.15f,0.25f,0.17f,0.13f,0.05f};
				List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
				typeacceptable.Add (POWERPLAYTYPES.FREECELL);
				typeacceptable.Add (POWERPLAYTYPES.REVEALDAUB);
				typeacceptable.Add (POWERPLAYTYPES.FREECOINS);
				typeacceptable.Add (POWERPLAYTYPES.MYSTERYCHEST);
				typeacceptable.Add (POWERPLAYTYPES.DOUBLEPAYOUT);
				typeacceptable.Add (POWERPLAYTYPES.INSTANTBINGO);
				return typeacceptable;
			}

			// BlackOut_Bingo uses the same five types and weights as Reverse_Bingo.
			case SPECIALROOM.BlackOut_Bingo:
			{
				power_up_probability = new List<float>(){0.3f,0.15f,0.25f,0.17f,0.13f};
				List<POWERPLAYTYPES> typeacceptable = new List<POWERPLAYTYPES>();
				typeacceptable.Add (POWERPLAYTYPES.FREECELL);
				typeacceptable.Add (POWERPLAYTYPES.REVEALDAUB);
				typeacceptable.Add (POWERPLAYTYPES.FREECOINS);
				typeacceptable.Add (POWERPLAYTYPES.MYSTERYCHEST);
				typeacceptable.Add (POWERPLAYTYPES.DOUBLEPAYOUT);
				return typeacceptable;
			}

			// An unlisted special room returns null and leaves power_up_probability unchanged.
			default:
			{
				return null;
			}
			}
		}
	}
}
