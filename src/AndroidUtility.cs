/*
 * Device checks the game asks of the phone.
 */
using UnityEngine;

public static class AndroidUtility
{
	/// <summary>
	/// True while the device has a network it can reach the internet through.
	/// </summary>
	public static bool CheckInternetConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
