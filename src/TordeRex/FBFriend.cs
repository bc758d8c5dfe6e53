/*
 * Holds a user's device, application, user and token identifiers and saves them as four MyPrefs
 * strings under fixed keys. A second class is a plain record of a friend's name, id, picture URL
 * and load state.
 */
using UnityEngine;
using System;

namespace TordeRex
{
	[Serializable]
	public class FBUserData
	{
		public string DeviceID;
		public string UserID, ApplicationID,AccessToken;
		
		
		/// <summary>
		/// Starts every field as an empty string and, unlike the four-argument constructor, writes
		/// nothing to MyPrefs.
		/// </summary>
		public FBUserData() {
			UserID = string.Empty;
			DeviceID = string.Empty;
			ApplicationID = string.Empty;
			AccessToken = string.Empty;
		}
		
		public FBUserData(string _deviceID, string _applicationID, string _userID, string _accessToken) {
			
			DeviceID = _deviceID;
			ApplicationID = _applicationID;
			UserID = _userID;		
			AccessToken = _accessToken;
			// Saves as soon as the fields are set, so constructing with arguments overwrites any
			// values already stored.
			SaveFBUserData ();
		}
		
		public void SaveFBUserData() {
			// These key strings must match the ones in LoadFBUserData exactly, or the loaded
			// values fall back to null.
			MyPrefs.SetString ("UserID", UserID);
			MyPrefs.SetString ("ApplicationID", ApplicationID);
			MyPrefs.SetString ("DeviceID", DeviceID);
			MyPrefs.SetString ("AccessToken", AccessToken);


		}
		
		public void	LoadFBUserData() {
			// A missing key comes back as null, not an empty string, so a loaded object can hold
			// nulls where the parameterless constructor would give empty strings.
			UserID = MyPrefs.GetString ("UserID", null);
			ApplicationID = MyPrefs.GetString ("ApplicationID", null);
			DeviceID = MyPrefs.GetString ("DeviceID", null);
			AccessToken = MyPrefs.GetString ("AccessToken",null);

		}
		
	}
	
	[Serializable]
	public class Friend
	{
		public string _first_name;
		public Texture _user_image;	
		public string user_image_url;
		public string _last_name;
		public string user_id;


		/// <summary>
		/// Tracks whether _user_image has already been filled from user_image_url.
		/// </summary>
		public bool is_picture_loaded;


	}
}
