/*
 * The scene's entry to outside services. Of them only the support contact is used: the help desk
 * SDK is not part of the game, so contacting support opens the game's community page.
 */
using UnityEngine;
using TordeRex;

public class AdandSDKManager : MonoBehaviour
{
	public static AdandSDKManager manager;

	void Awake()
	{
		manager = this;
	}

	public void onClickHelpShiftContactUs()
	{
		MyDebug.Log("Contact us : " + GameConstants.JoinCommunityLink);
		Application.OpenURL(GameConstants.JoinCommunityLink);
	}
}
