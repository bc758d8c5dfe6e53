using UnityEngine;
using UnityEngine.Cloud.Analytics;

/// <summary>
/// Unity analytics integration. A very simple class to demonstrate 
/// how you could integrate Unity Analytics into your Unity games.
/// </summary>
public class UnityAnalyticsIntegration : MonoBehaviour 
{
	void Start() {
		UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_PROJECT_ID");
	}

	void Awake(){
		CrittercismAndroid.Init ("YOUR_CRITTERCISM_APP_ID");
	}
}
