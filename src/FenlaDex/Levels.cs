/*
 * Holds a level-to-XP pair and a small level helper whose static method hands the loaded level
 * pattern string to LevelComputation.
 */
using UnityEngine;
using WelteNix;

namespace FenlaDex
{
	[System.Serializable]
	public class LevelsXp   // this is lmao
	{
		public int level;
		public int Xps;
	}


	public class Levels  {

		public Levels()
		{
		}

		public int getLevelMode(LEVELMODE mode)
		{
			switch (mode) {

			case LEVELMODE.AUTOMATIC:

				break;

			case LEVELMODE.MANUAL:

				break;

			}

			return 0;
		}


		public int getAutomaticLevelCalculation()
		{
			return 0;
		}

		public static void getManualLevelCalculation(ThemePlay theme)  // Level Mandatory -> LmaO
		{
			// ManualLevelCompute parses this JSON and may raise the stored level.
			LevelComputation.ManualLevelCompute (TordeRex.LoadFile.instance.pattern_string , theme);  // LmaO must
			
		
		}

		
	

	}
}
