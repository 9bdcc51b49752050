/*
 * Turns each ad or ribbon event into one line on the Unity log. The values print by enum name,
 * joined by spaces. For example, addInterstitialEvent with a call point and Click logs
 * "[analytics] interstitial", then the point's name, then "Click". Instance is set in Awake.
 */
using UnityEngine;

public class Analytics : MonoBehaviour {

	public enum AnalyticsValue { Impression, Click, Complete }

	private static Analytics _instance;
	public static Analytics Instance {
		get { return _instance; }
	}

	void Awake () {
		_instance = this;
	}

	public void addRibbonEvent (AnalyticsValue value) {
		logEvent ("ribbon", value);
	}

	public void addVideoEvent (AdsController.CallPoint point, AdsController.AdProviders provider) {
		logEvent ("video", point, provider);
	}

	public void addInterstitialEvent (AdsController.CallPoint point, AnalyticsValue value) {
		logEvent ("interstitial", point, value);
	}

	public void offerwallEvent (AdsController.CallPoint point, AnalyticsValue value) {
		logEvent ("offerwall", point, value);
	}

	// No analytics service is named, so each event goes to the log.
	void logEvent (string name, params object[] values) {
		Debug.Log ("[analytics] " + name + " " + string.Join (" ", values));
	}
}
