/*
 * Records a debug trail of currency and item changes: GetData snapshots coin, ticket, key and
 * power-up totals from PlayerSession, and the Add methods append a "Direct" or "Indirect" entry
 * with the new value to a per-item list. PlayerSession's setters call these Add methods whenever
 * MyDebug.instance.bingopoints is non-null. They pass true from their int overloads and false from
 * the overloads that copy from the shared profile. callmethods builds a readable call path from
 * the current stack trace, outermost caller first.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

[System.Serializable]
public class BingoPointProgressShow   {

	/// <summary>
	/// Snapshot values filled only by GetData; the Add methods do not update them.
	/// </summary>
	public int coins;
	public int tickets;
	public int keys;
	public int powerups;

	public List<string> coinstacks;
	public List<string> coinmethods;

	public List<string> ticketstacks;
	public List<string> ticketmethods;

	public List<string> powerupstacks;
	public List<string> powerupmethods;

	public List<string> keystacks;
	public List<string> keymethods;

	public BingoPointProgressShow()
	{
		coinstacks = new List<string> ();
		coinmethods = new List<string> ();

		ticketstacks = new List<string> ();
		ticketmethods = new List<string> ();

		powerupstacks = new List<string> ();
		powerupmethods = new List<string> ();

		keystacks = new List<string> ();
		keymethods = new List<string> ();

	}


	public List<string> callmethods()
	{
		// Passing true asks for file and line information; frames with no file name are skipped
		// below.
		StackTrace st = new StackTrace (true);
		List<string> methodlist = new List<string> ();

		string aapnimethod = string.Empty;

		for (int i = 0; i < st.FrameCount; i++) {

			StackFrame sf = st.GetFrame (i);




			if (!string.IsNullOrEmpty (sf.GetFileName ())) {

				// Splits on both separators so only the bare file name remains, whether the path
				// uses Windows or Unix separators.
				string[] stringtokens = sf.GetFileName ().Split ('\\', '/');



				string methodname = st.GetFrame (i).GetMethod ().Name;


				// Drops UI dispatch and helper frames, including this method itself, so the list
				// shows only game-level callers.
				if (methodname != "OnClick" && methodname != "Execute" && methodname != "Notify" && methodname != "callmethods" && methodname != "AddMethodValues"
					&& methodname != "Invoke" && methodname != "ProcessMouse" && methodname != "ProcessTouches") {

					methodlist.Add (methodname + " , File " + stringtokens [stringtokens.Length - 1]);

				}
			}

		}

		// Stack frames come innermost first; reversing puts the outermost caller at index 0.
		methodlist.Reverse ();

		return methodlist;
	}

	public void AddMethodValues(string value , List<string> targetmethodstacks)
	{
	}

	public void GetData()
	{
		coins = FenlaDex.PlayerSession.getCoins ();
		tickets = FenlaDex.PlayerSession.getBingoTickets ();
		keys = FenlaDex.PlayerSession.getTotalKeys ();
		powerups = FenlaDex.PlayerSession.getBingoPowerUps ();
	}


	public void AddCoin(int coinvalue, bool playerprefs =false)
	{
		
		// true comes from PlayerSession's explicit-value setters, false from the ones that copy
		// the shared profile.
		if (playerprefs) {

			coinstacks.Add ("Direct " + coinvalue);
			AddMethodValues ("Direct " + coinvalue , coinmethods);
	
		} else {

			coinstacks.Add ("Indirect " + coinvalue);
			AddMethodValues ("Indirect " + coinvalue , coinmethods);

		}
	}


	public void AddKey(int coinvalue, bool playerprefs =false)
	{

		if (playerprefs) {

			keystacks.Add ("Direct " + coinvalue);
			AddMethodValues ("Direct " + coinvalue , keymethods);

		} else {

			keystacks.Add ("Indirect " + coinvalue);
			AddMethodValues ("Indirect " + coinvalue , keymethods);

		}
	}

	public void AddTicket(int coinvalue, bool playerprefs =false)
	{

		if (playerprefs) {

			ticketstacks.Add ("Direct " + coinvalue);
			AddMethodValues ("Direct " + coinvalue , ticketmethods);

		} else {

			ticketstacks.Add ("Indirect " + coinvalue);
			AddMethodValues ("Indirect " + coinvalue , ticketmethods);

		}
	}

	public void AddPowerup(int coinvalue, bool playerprefs =false)
	{

		if (playerprefs) {

			powerupstacks.Add ("Direct " + coinvalue);
			AddMethodValues ("Direct " + coinvalue , powerupmethods);

		} else {

			powerupstacks.Add ("Indirect " + coinvalue);
			AddMethodValues ("Indirect " + coinvalue , powerupmethods);

		}
	}


}
