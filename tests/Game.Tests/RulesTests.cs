// The rules a round rests on: the cards' numbers, the bingo patterns, the power-ups, on cards the game numbers itself.
using FenlaDex;
using TordeRex;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// Each test here builds its round directly on cards made in code, without entering a room, so
	/// a rule can be checked cell by cell against known card indices; every test but the
	/// automatic-daub one only boots the game.
	/// </summary>
	public class RulesTests
	{
		/// <summary>A round's cards as the game makes them (Messages.BingosCardsActivate) from card objects as a scene's
		/// tickets hold them: a CellGrid of cells (collider; number label, daub and power-up sprites), a bingo button, the
		/// card's appear tween.</summary>
		static ThemePlay Round(BingoThemes room, int cards, out GameObject[] tickets)
		{
			// Speed Bingo has 3×3 cards over a 30-number deck; every other room here uses 5×5
			// cards over 75 numbers.
			int size = room == BingoThemes.Speed_Bingo ? 3 : 5;
			ObjManager.gameLogic._gametheme = room;
			// The points set a cell's xp to 10, which the double-payout check below doubles to 20.
			ThemePlay round = new ThemePlay(cards, new BingoPoints { xp = 10, cell_coin = 2 });
			round.number_of_bingo_tickets = cards;
			round._bingo_computation = new BingoComputation(cards, Enumerable.Range(1, size == 3 ? 30 : 75).ToList());
			// AIMath's shared pattern list gets the same rules as the round, and storePatternIndex
			// runs only after that assignment.
			round.bingo_rule = AIMath._patterns = new BingoRules().LoadRuleFile(LoadFile.instance.pattern_string, room);
			AIMath.storePatternIndex();
			// Four ticket objects are always made, as a scene holds them, but only the first
			// `cards` of them become playable Quads.
			tickets = new GameObject[4];
			for (int t = 0; t < tickets.Length; t++)
			{
				tickets[t] = new GameObject("Ticket" + t);
				tickets[t].AddComponent<TweenRotation>();
				GameObject grid = Child(tickets[t], "CellGrid");
				for (int i = 0; i < size * size; i++)
				{
					GameObject cell = Child(grid, "Cell" + i);
					cell.AddComponent<BoxCollider>();
					// Tickets sit 10 units apart on x, so no two cells share a position; for
					// example, ticket 1, cell 7 of a 5×5 card is at (11, 2, 0).
					cell.transform.position = new Vector3(10 * t + i / size, i % size, 0);
					Child(cell, "lbl_Number").AddComponent<UILabel>();
					Child(cell, "Sprite_CellDaub").AddComponent<UISprite>();
					Child(cell, "Sprite_PowerPlay").AddComponent<UISprite>();
				}
				Child(Child(tickets[t], "BingoBtnPanel"), "BingoBtn_Tab").AddComponent<BoxCollider>();
				if (t < cards)
				{
					// The two names are the Messages methods that a cell tap and a bingo-button
					// tap reach.
					Quad card = new Quad(grid.transform, tickets[t].transform.Find("BingoBtnPanel").Find("BingoBtn_Tab"), "CellMarked", "QuadButtonPressed");
					round.quad_bingo.Add(card);
					round.total_quad_cells.AddRange(card.getCellGameObjects());
				}
			}
			// Numbers the cells of every Quad from the round's BingoComputation; the 3×3 rooms
			// need their own step.
			if (size == 5) round.UpdateCells(); else round.UpdateCells3by3();
			// Messages works on the game's current theme, so QuadButtonPressed and AutomaticDaub
			// below act on this round.
			ObjManager.gameLogic.theme = round;
			return round;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.parent = parent.transform;
			return child;
		}

		[Fact]
		public void CardsKeepTheirColumnsRangesAndAFreeCentre()
		{
			using (Play play = new Play())
			{
				play.Booted();
				foreach (BingoThemes room in new[] { BingoThemes.Statue_of_Liberty_USA, BingoThemes.Speed_Bingo })
				{
					// Each run of `size` cells takes its numbers from its own band of `range`
					// numbers.
					int size = room == BingoThemes.Speed_Bingo ? 3 : 5, range = size == 3 ? 10 : 15;
					ObjManager.gameLogic._gametheme = room;
					// The deck is reversed to show that card numbering does not depend on the
					// deck's order.
					BingoComputation cards = new BingoComputation(4, Enumerable.Range(1, size * range).Reverse().ToList());
					for (int card = 0; card < 4; card++)
					{
						int[] numbers = ((BingoCard)cards.getBingo(card)).bingocellmatrix;
						Assert.Equal(size * size, numbers.Length);
						// The centre index is 12 on a 5×5 card and 4 on a 3×3 one, and it always
						// holds 0.
						Assert.Equal(0, numbers[size * size / 2]);
						Assert.Equal(size * size - 1, numbers.Where(n => n != 0).Distinct().Count());
						for (int cell = 0; cell < numbers.Length; cell++)
							if (cell != size * size / 2)
								Assert.InRange(numbers[cell], cell / size * range + 1, cell / size * range + range);
					}
				}
			}
		}

		[Fact]
		public void BingoMatchTakesCompleteLinesOnly()
		{
			using (Play play = new Play())
			{
				play.Booted();
				GameObject[] tickets;
				ThemePlay round = Round(BingoThemes.Statue_of_Liberty_USA, 1, out tickets);
				Quad card = round.quad_bingo[0];
				// A new card starts with only its free centre marked.
				Assert.Equal(new List<int> { 12 }, card.markedcells);   // the free centre
				Assert.True(Match(round, card, PATTERNS.VERTICAL, 0, 1, 2, 3, 4));
				// With centre 12 added, these are the cells where index % 5 == 2.
				Assert.True(Match(round, card, PATTERNS.HORIZONTAL, 2, 7, 17, 22));
				Assert.True(Match(round, card, PATTERNS.DIAGONAL, 4, 8, 16, 20));
				Assert.True(Match(round, card, PATTERNS.CORNER, 0, 4, 20, 24));
				// Cells 0, 5, 10 and 15 are one short of a line, and 21 and 3 complete nothing
				// either, so no pattern is found.
				Assert.False(Match(round, card, PATTERNS.NONE, 0, 5, 10, 15, 21, 3));
				round = Round(BingoThemes.Speed_Bingo, 1, out tickets);
				card = round.quad_bingo[0];
				// On a 3×3 card the centre is 4, so 1, 4 and 7 make the line where index % 3 == 1.
				Assert.True(Match(round, card, PATTERNS.HORIZONTAL, 1, 7));
				Assert.True(Match(round, card, PATTERNS.VERTICAL, 6, 7, 8));
				Assert.False(Match(round, card, PATTERNS.NONE, 0, 5, 7));
				round = Round(BingoThemes.BlackOut_Bingo, 1, out tickets);
				card = round.quad_bingo[0];
				// Blackout needs all 25 cells: here only cell 0 is left undaubed, and that is
				// enough to give no bingo.
				Assert.False(Match(round, card, PATTERNS.NONE, Enumerable.Range(1, 24).ToArray()));
				Assert.True(Match(round, card, PATTERNS.NONE, Enumerable.Range(0, 25).ToArray()));
			}
		}

		[Fact]
		public void AWrongClaimFreezesTheCardAndCountsNoBingo()
		{
			using (Play play = new Play())
			{
				play.Booted();
				GameObject[] tickets;
				ThemePlay round = Round(BingoThemes.Statue_of_Liberty_USA, 1, out tickets);
				Quad card = round.quad_bingo[0];
				card.markedcells = new List<int> { 12, 0, 1, 2 };   // a column short of one cell
				// the tap on the card's bingo button, as the cell raycast marks it (Cells.CellTraced)
				typeof(Cells).GetField("is_down", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(card.bingo_button_cell, true);
				// Reads the card whose bingo button is down, found through the field set above.
				Messages.instance.QuadButtonPressed();
				// A false claim locks the card for a time but leaves its bingo button usable, and
				// counts no bingo.
				Assert.True(card.is_LockByTime);
				Assert.False(card.is_LockQuadButton);
				Assert.Equal(0, round._user_profile.current_number_of_bingos);
				Assert.Equal(0, PlayerSession.getTotalBingo());
			}
		}

		[Fact]
		public void AutomaticDaubOfAnInstantBingoCellCountsTheBingoAndEndsTheRoundOfOneCard()
		{
			using (Play play = RoomPlay.Lobby())
			{
				GameObject[] tickets;
				ThemePlay round = Round(BingoThemes.Statue_of_Liberty_USA, 1, out tickets);
				// The bingo path shows this banner, so it must exist before the daub.
				ObjectRefs.instance.gameScreenRefs.bingoComplete5x5 = new[] { new GameObject("BingoComplete") };   // the scene's card banner
				Defined.CURRENT_CARDS_COUNT = 1;
				ScreenHandler.instance._isGameScreenOn = true;
				// Cell 3 is just one undaubed cell, not the centre.
				Cell instant = round.quad_bingo[0].bingocells.getCellbyIndex(3);
				instant.ps.is_bingo_cell = true;   // an instant-bingo power-up on it
				// AutomaticDaub only daubs cells whose numbers are in the reveal list.
				NumberDisplay.instance._revealList = new List<int> { instant.cell_value };   // its number called
				Messages.instance.AutomaticDaub();
				// The daub completes over frames, so the test waits up to 5 seconds.
				Assert.True(play.Until(() => instant.is_visited, 5), "daubed");
				Assert.Equal(1, round._user_profile.current_number_of_bingos);
				Assert.Equal(1, PlayerSession.getTotalBingo());
				// With one card bought, its single bingo ends the round for the player.
				Assert.True(ScreenHandler.instance.IsGameOverByUser);
			}
		}

		// The card with the free centre and the given cells daubed, claimed.
		static bool Match(ThemePlay round, Quad card, PATTERNS pattern, params int[] daubed)
		{
			// celllist.Count / 2 is the free centre: 25 / 2 = 12 and 9 / 2 = 4; Distinct drops a
			// daubed cell that repeats the centre.
			card.markedcells = new[] { card.bingocells.celllist.Count / 2 }.Concat(daubed).Distinct().ToList();
			round.punchpatterns = PATTERNS.NONE;
			bool bingo = round.BingoMatch(round.bingo_rule, card);
			Assert.Equal(pattern, round.punchpatterns);
			return bingo;
		}

		[Fact]
		public void PowerUpsComeFromTheRoomsListAndFillUndaubedCells()
		{
			using (Play play = new Play())
			{
				play.Booted();
				GameObject[] tickets;
				ThemePlay round = Round(BingoThemes.BlackOut_Bingo, 1, out tickets);
				ScreenHandler.instance.FillCells(round.total_quad_cells);   // the cells' sprites, as the cards' display takes them
				round._rl = new RoomLogic();
				// With no normal room set, the special room decides the power-up list.
				Defined.CurrentNormalRoom = NORMALROOM.none;
				foreach (SPECIALROOM room in new[] { SPECIALROOM.BlackOut_Bingo, SPECIALROOM.Pure_Bingo })
				{
					Defined.CurrentSpecialRoom = room;
					// 400 draws are enough for each listed type to appear, so the set equals the
					// room's whole list.
					HashSet<POWERPLAYTYPES> drawn = new HashSet<POWERPLAYTYPES>(Enumerable.Range(0, 400).Select(i => round.getRandomPower()));
					Assert.Equal(new RoomLogic().getPowerPlaybySpecialRoomMode(room).OrderBy(t => t), drawn.OrderBy(t => t));
				}
				// A chosen type overrides the random draw.
				round._powerPlayType = POWERPLAYTYPES.INSTANTBINGO;   // the cheat menu's pick
				Assert.Equal(POWERPLAYTYPES.INSTANTBINGO, round.getRandomPower());

				// Three daubs fill the meter, a fourth does not go past it.
				round.resetPowerPlay();
				ScreenHandler.instance._isSliderReset = true;
				// The fourth increment finds the meter full, so the count stays at 3.
				for (int daub = 0; daub < 4; daub++) round.IncrementGlobalPowerPlay();
				Assert.Equal(3, Defined.GLOBAL_POWER_PLAY_COUNT);
				Assert.True(round.isPowerPlayActivate());

				// Free cells land on the card's undaubed cells, each once, until none is left.
				Quad card = round.quad_bingo[0];
				Cell daubed = card.bingocells.getCellbyIndex(3);
				daubed.is_visited = true;   // as Messages.CellMarked daubs it
				card.markedcells.Add(3);
				// The daubed cell leaves the pool of cells a power-up may fill.
				card.powerups.RemoveUnfillCells(3);
				Defined.powerupplacedlists = new List<GameObject>();
				card.powerups.FilledQuadCell(POWERPLAYTYPES.DOUBLEPAYOUT, card);
				// A double payout skips the daubed cell, so its xp stays at 10 while undaubed cell
				// 0 goes from 10 to 20.
				Assert.Equal(10, daubed.ps.xp);
				Assert.Equal(20, card.bingocells.getCellbyIndex(0).ps.xp);
				for (int i = 0; i < 24; i++) card.powerups.FilledQuadCell(POWERPLAYTYPES.FREECELL, card);
				// The 25 cells minus the centre and cell 3 leave 23 to fill, so the 24th call
				// places nothing, and markedcells ends up in index order.
				Assert.Equal(Enumerable.Range(0, 25), card.markedcells);
				Assert.Equal(23, Defined.powerupplacedlists.Count);
				Assert.Equal(23, Defined.powerupplacedlists.Distinct().Count());
				Assert.False(card.IsPowerPlay);
				// All 25 cells are now marked, which is the blackout pattern.
				Assert.True(round.BingoMatch(round.bingo_rule, card));
			}
		}

		[Fact]
		public void TreasureHuntPlacesEachCardsTreasureOnThatCard()
		{
			using (Play play = new Play())
			{
				play.Booted();
				GameObject[] tickets;
				ThemePlay round = Round(BingoThemes.TreasureHunt_Bingo, 2, out tickets);
				// What a scene holds and these lines need: the four card objects and a hidden treasure for each.
				ScreenHandler.instance.tickets = tickets;
				// One hidden treasure per ticket, all four of them, so the test can check that the
				// unused ones stay hidden.
				ScreenHandler.instance.treasureAnim = tickets.Select(t => new GameObject("Treasure")).ToArray();
				foreach (GameObject treasure in ScreenHandler.instance.treasureAnim) treasure.SetActive(false);
				PlayerLoop.Guard(() => ScreenHandler.instance.SetScreen(UIScreen.Ticket2));
				// One hunt per bought card.
				Assert.Equal(2, ScreenHandler.instance._treasureHunts.Length);
				for (int card = 0; card < 4; card++)
				{
					GameObject treasure = ScreenHandler.instance.treasureAnim[card];
					Assert.Equal(card < 2, treasure.activeSelf);
					// Each shown treasure sits on its card's centre cell, index 12.
					if (card < 2) Assert.Equal(round.quad_bingo[card].bingocells.getCellbyIndex(12).cell_position, treasure.transform.position);
				}
			}
		}
	}
}
