using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using TordeRex;
/// <summary>
/// My debug class that prints log and report exceptions
/// This is to keep track of applications being used
/// </summary>
public class MyDebug : MonoBehaviour {
	// check if the log is being stored in the list
	private static bool mStoreLog;

	// the current instance of MyDebug
	public static MyDebug instance;

	// if the exception should display or not
	public static bool isReport;

	// checks if the dialog is shown on screen
	private static bool isDialog = true;

	// the private switch that used to toggle an object
	private bool mToggle = true;

	// gets the bingo points gained in a single session
	public BingoPointProgressShow bingopoints;

	// pass the achievement data
	public List<AchievementManager.AchievementData> sendAchievementData;

	// receive the loaded achievement data
	public List<AchievementManager.AchievementData> loadAchievementData;

	/// <summary>
	/// IsNGUIDebug: if set, NGUI shows all tooltips to tap on
	/// </summary>
	/// <value><c>true</c> if this instance is NGUI debug; otherwise, <c>false</c>.</value>
	public static bool IsNGUIDebug {
		get {
						try {
								return instance.isNGUIDebug;
						} catch {
						}
						return true;
				} set {
						instance.isNGUIDebug = value;
				}
	}

	/// <summary>
	/// IsMailBug: if set, one can send reports by mail. Found in MyDeveloper window.
	/// </summary>
	/// <value><c>true</c> if this instance is mail bug; otherwise, <c>false</c>.</value>
	public static bool IsMailBug {
		get {
						try {
								return instance.isMailBug;
						} catch {
						}
						return true;
				} set {
						instance.isMailBug = value;
				}
	}

	/// <summary>
	/// IsLocal: if set, game will interact with local server else it will interact with cloud server.
	/// </summary>
	/// <value><c>true</c> if this instance is local; otherwise, <c>false</c>.</value>
	public static bool IsLocal {
		get {
						try {
								return instance.isLocal;
						} catch {
						}
						return true;
				} set {
						instance.isLocal = value;
				}
	}

	/// <summary>
	/// IsTestMode: if set, log is printed on all console. MyDebug will record and check reports.
	/// </summary>
	/// <value><c>true</c> if this instance is test mode; otherwise, <c>false</c>.</value>
	public static bool IsTestMode {
		get {
						try {
								return instance.isTestMode;
						} catch {
						}
						return true;
				} set {
						instance.isTestMode = value;
				}
	}

	/// <summary>
	/// IsCheat: if set, can use cheats.
	/// </summary>
	/// <value><c>true</c> if this instance is cheat; otherwise, <c>false</c>.</value>
	public static bool IsCheat {
		get {
						try {
								return instance.isCheat;
						} catch {
						}
						return true;
				} set {
					instance.isCheat = value;
				}
			}

	/// <summary>
	/// log list data stored step by step
	/// </summary>
    public List<string> logList = new List<string>();

	/// <summary>
	/// is Cheat should be true for developing the game
	/// </summary>
	public bool isCheat = true;

	/// <summary>
	/// is Test Mode should be true for developing the game
	/// </summary>
	public bool isTestMode = true;

	/// <summary>
	/// is Mail Bug should be true for developing the game
	/// </summary>
	public bool isMailBug = true;

	/// <summary>
	/// is NGUI Debug should be true for developing the game
	/// </summary>
	public bool isNGUIDebug = true;

	/// <summary>
	/// is Local should be true if you dont interact with the server and use the
	/// saved PlayerPrefs instead
	/// </summary>
	public bool isLocal = true;

	/// <summary>
	/// Awake this instance with settings of testing
    /// Only one instance of MyDebug exists
	/// </summary>
	void Awake() {

		// save the instance
		instance = this;

		// mark the log as being stored
		mStoreLog = true;
	}

	/// <summary>
	/// OnEnable this instance, used to print and debug logs
	/// </summary>
	void OnEnable() {

		// if istestMode is true
		if(IsTestMode) {

			// log data in console
			Application.RegisterLogCallback(HandleLogEntry);
		}
	}

	/// <summary>
	/// Logs the object to the console in test mode
	/// </summary>
	public static void Log(object _obj) {
	    if(IsTestMode) {
			UnityEngine.Debug.Log(_obj);	
		}
    }

	/// <summary>
	/// Logs the error condition and records the details in console
	/// </summary>
	/// <param name="_obj">Object.</param>
    public static void LogError (object _obj) {
  
		// print to console if isTestMode is true
	    if (IsTestMode) {

				// display the exception
				isReport = true;
				UnityEngine.Debug.Log (_obj);
		}

		// a note of exceptions at the cloud
		CrittercismAndroid.LogHandledException(new System.Exception(_obj.ToString()));
    }

	/// <summary>
	/// Logs the warning.
	/// </summary>
	/// <param name="_obj">Object.</param>
    public static void LogWarning (object _obj) {
	  
		// print testmodes
	    if (IsTestMode) {
				UnityEngine.Debug.LogWarning (_obj);
		}
    }

	/// <summary>
	/// Handles the log entry
	/// </summary>
	/// <param name="logEntry">Log entry.</param>
	/// <param name="stackTrace">Stack trace.</param>
	/// <param name="logType">Log type.</param>
	private void HandleLogEntry(string logEntry, string stackTrace, LogType logType)
	{
		switch (logType)
		{
		case LogType.Error:
		case LogType.Exception:
		case LogType.Assert:   

				if(ObjectRefs.instance == null) {
					isDialog = false;
				} else  {
					isDialog = true;
				}

				if(isDialog) {
					ObjManager.ExceptionRefs.lbl_exception.text = "logentry : " + logEntry + " stackTrace" + stackTrace;
					logList.Reverse();
					ObjManager.ExceptionRefs.lbl_log.text = string.Join("\n", logList.ToArray());

					// show the exception
					if (IsCheat)
					{
						StartCoroutine("OpenException");
					}
				}
                logList.Clear();
				break;
		case LogType.Log:
				if(isReport) {

					if(ObjectRefs.instance == null) {
						isDialog = false;
					} else {
							isDialog = true;
						}

					if(isDialog) {
						isReport = false;
						ObjManager.ExceptionRefs.lbl_exception.text = "logentry : " + logEntry + " stackTrace" + stackTrace;
						logList.Reverse();
						ObjManager.ExceptionRefs.lbl_log.text = string.Join("\n", logList.ToArray());

						if(IsCheat)
						{
							StartCoroutine("OpenException");
						}
					}
					logList.Clear();
				} else {
					logList.Add("logentry : " + logEntry + " stackTrace" + stackTrace );
				}
				break;
		}
	}

	/// <summary>
	/// Opens the exception
	/// </summary>
	/// <returns>The coroutine</returns>
	IEnumerator OpenException() {
		yield return new WaitForSeconds(5);
	}


	/// <summary>
	/// OnDisable this instance removes the log callback
	/// </summary>
	void OnDisable() {
		
		// remove this instance from logging
		Application.RegisterLogCallback(null);
	}

	/// <summary>
	/// Playerprefses the delete all.
	/// </summary>
	[ContextMenu("PlayerPrefsDeleteAll")]
	public void PlayerPrefsDeleteAll()
	{
		MyPrefs.DeleteAll();
	}
}
