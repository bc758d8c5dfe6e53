/*
 * Maps a chosen card count to its ticket wait screen and keeps the result in uiScreen on the
 * shared instance.
 */
using UnityEngine;

public class CardSelection : MonoBehaviour {

	public UIScreen uiScreen;
	public static CardSelection instance;

	void Awake() {
		instance = this;
	}

	#region User Defined Methods
	public void ActivateWaitScreen(int cards) {
		// Counts outside 1 to 4 leave uiScreen at its previous value.
		switch (cards) {
			case 1: {						
						uiScreen = UIScreen.Ticket1;
						break;
					}
			case 2: {
						uiScreen = UIScreen.Ticket2;						
						break;
					}
			case 3: {
						uiScreen = UIScreen.Ticket3;						
						break;
					}
			case 4: {
						uiScreen = UIScreen.Ticket4;						
						break;
					}
			default:
				break;
		}
	}
	#endregion
}
