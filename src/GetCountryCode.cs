/*
 * Fetches the device country code through Android Java calls. Start captures the current activity
 * and a Java class. CallCheckForCountryCode restarts a coroutine that waits a second, then calls
 * two static Java methods. OnEventRecieved stores the result or falls back to "US".
 */
using UnityEngine;
using System.Collections;
public class GetCountryCode : MonoBehaviour
{
	public static AndroidJavaObject mCurrentActivity;
	public static AndroidJavaClass mShareContext;
	public static GetCountryCode instance;
	    private string DefaultCountryCode;
	    private string country_code;
		private bool isCountryCodeGet;

		void Start()
		{
			instance = this;
			DefaultCountryCode = "US";
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			mCurrentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			mShareContext = new AndroidJavaClass("com.test.countrycode.MainActivity");
		}

		/// <summary>
		/// The coroutine is stopped before it is restarted, so repeated calls keep only one pending
		/// check.
		/// </summary>
		public void CallCheckForCountryCode()
		{
			base.StopCoroutine("CheckForCountryCode");
			base.StartCoroutine("CheckForCountryCode");
		}

		IEnumerator CheckForCountryCode() 
		{
			MyDebug.Log("_________________Checking For Country Code_____________________");
			yield return new WaitForSeconds (1f);
			mShareContext.CallStatic("GetObjectName", "CountryGO");
			mShareContext.CallStatic("GetCountryCode");
		}

	/// <summary>
	/// Returns "US" until a non-empty code has been stored.
	/// </summary>
	public string CountryCode {
	    get{
			if(!string.IsNullOrEmpty(country_code))
				return country_code;
			else
				return DefaultCountryCode;
	    }
	}

	public bool IsCountryCodeGet {
	    get{
			return isCountryCodeGet;
	    }
	}

	    /// <summary>
	    /// An empty result stores the default, and in both cases the code is marked as received.
	    /// </summary>
	    private void OnEventRecieved(string str)
	    {
			if(!string.IsNullOrEmpty(str))
			{
				MyDebug.Log("Country Code recieved -- "+str);
				country_code = str;
			}
			else
			{
				MyDebug.Log(" Country Code is NULL OR EMPTY - Setting US as Default");
				country_code = DefaultCountryCode;
			}
				isCountryCodeGet = true;
		}
}
