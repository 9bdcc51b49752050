/*
 * Shows a blocking alert and stays on the splash scene when the Android build properties look like
 * an emulator. Otherwise it loads the main scene asynchronously after one frame. isEmulator reads
 * six android.os.Build fields, lowercases them and matches them against known emulator substrings
 * and prefixes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class SplashScreen : MonoBehaviour {

	public GameObject _blockAlert;

	void Start () {
		if (isEmulator()) {
			_blockAlert.SetActive(true);
		} else {
			StartCoroutine(close());
		}
	}

	void Update () {
		
	}
	
	public IEnumerator close () {
		yield return null;
		SceneManager.LoadSceneAsync ("main");
	}

	bool isEmulator() {
		AndroidJavaClass build = new AndroidJavaClass ("android.os.Build");

		// Lowercasing makes every later Contains and StartsWith check ignore case.
		string MODEL   = build.GetStatic<string>("MODEL").ToLower();
		string FINGERPRINT = build.GetStatic<string>("FINGERPRINT").ToLower();
		string DEVICE = build.GetStatic<string>("DEVICE").ToLower();
		string BRAND = build.GetStatic<string>("BRAND").ToLower();
		string HARDWARE = build.GetStatic<string>("HARDWARE").ToLower();
		string SERIAL = build.GetStatic<string>("SERIAL").ToLower();
		
		bool _case1=	   MODEL.Contains("google_sdk")
			|| MODEL.Contains("emulator")
				|| MODEL.Contains("android sdk")
				|| MODEL.Contains("genymotion")
				|| MODEL.Contains("bluestack")
				|| MODEL.Contains("generic")
				|| FINGERPRINT.StartsWith("generic")
				|| FINGERPRINT.Contains("vbox")
				|| FINGERPRINT.Contains("leapdroid")
				|| FINGERPRINT.Contains("bluestacks")
				|| FINGERPRINT.StartsWith("unknown")
				|| SERIAL.Contains("android")
				|| HARDWARE.Contains("unknown")
				|| HARDWARE.StartsWith("vbox");
		// This case needs both brand and device to start with "generic"; one alone does not match.
		bool _case2= BRAND.StartsWith("generic") && DEVICE.StartsWith("generic");

		return _case1 || _case2;
	}
}
