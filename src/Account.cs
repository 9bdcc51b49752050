using UnityEngine;
using System;

public class Account : MonoBehaviour {

	// The player starts with maxValue clicks left; SocialController's first rate-us prompt comes
	// magicNumber clicks below that.
	public const int maxValue = 1000000;
	public const int magicNumber = 10000;

	readonly string TAG_CLICK_LEFT= "click_left";

	public static event Action<int> OnBalanceChange;

	private static Account _instance;
	public static Account Instance {
		get { return _instance; }
	}

	void Awake () {
		_instance = this;
	}

	public int getClickLeft () {
		return EncryptedPlayerPrefs.GetInt (TAG_CLICK_LEFT, maxValue);
	}

	/// <summary>
	/// Takes the clicks off, not below 0, and reports the new count.
	/// </summary>
	public void takeClicks (int clicks) {
		int _left = Math.Max (getClickLeft () - clicks, 0);
		EncryptedPlayerPrefs.SetInt (TAG_CLICK_LEFT, _left);
		if (OnBalanceChange != null) {
			OnBalanceChange (_left);
		}
	}
}
