/*
 * Decides when to ask the player for a rating. While not rated, it listens for balance changes and
 * shows the rate-us alert whenever the balance falls to a threshold, which moves lower after each
 * prompt. Opening the store records the time. On resume, if more than 10 seconds have passed, the
 * rating counts as done: the button is hidden, the flag is saved and listening stops. A crashed
 * egg or the saved flag turns all of this off at Start.
 */
using UnityEngine;
using System;

public class SocialController : MonoBehaviour {

	public GameObject rateUsButton;
	bool rated= false;
	public EggController _eggController;
	int rateUsFirstIterator = 10000;
	int rateUsUsualIterator = 100000;
	int rateUsIterator;

	readonly String TAG_HIDE_RATEUS= "hide_rateus";
	static readonly String TAG_HIDE_RATEUS_ITERATOR= "hide_rateus_iterator";
	DateTime rateUsTime = DateTime.MinValue;
	bool isButton= true;
	static Action bo;

	void Start () {
		// The step is 10000 when clicks left are within 10000 of maxValue, otherwise 100000.
		if (Account.Instance.getClickLeft () + rateUsFirstIterator > Account.maxValue) {
			rateUsIterator= rateUsFirstIterator;
		} else {
			rateUsIterator= rateUsUsualIterator;
		}
		rated = EncryptedPlayerPrefs.GetInt(RootController.TAG_CRASHED_EGG, 0) > 0
			|| EncryptedPlayerPrefs.GetInt(TAG_HIDE_RATEUS, 0)==1;
		if (rated) {
			rateUsButton.SetActive(false);
		}
		if (!rated) {
			Account.OnBalanceChange += balanceChange;
		}
	}

	void OnDestroy () {
		Account.OnBalanceChange -= balanceChange;
	}

	void Update () {
	
	}

	void OnApplicationPause (bool pause) {
		if (!pause) {
			// Only a store visit started by rateUs or the alert sets rateUsTime.
			if (!rateUsTime.Equals(DateTime.MinValue)) {
				TimeSpan _span=DateTime.Now.Subtract(rateUsTime);
				if (_span.CompareTo(new TimeSpan(0,0,10))==1) {
					EncryptedPlayerPrefs.SetInt(TAG_HIDE_RATEUS, 1);
					rateUsButton.SetActive(false);
					rated= true;
					Account.OnBalanceChange-=balanceChange;
					// isButton is false only when the alert opened the store, so only that path
					// reports to the egg controller.
					if (!isButton) {
						_eggController.rateUsComplete();
					}
				}
			}
			// Cleared on every resume, so a later resume without a store visit is not counted.
			rateUsTime= DateTime.MinValue;
		}
	}

	public void share () {
		UM_ShareUtility.ShareMedia (string.Empty, "Everyone already there, waiting for you! \nDownload here - https://play.google.com/store/apps/details?id="
			+Application.bundleIdentifier);
	}

	public void balanceChange(int balance) {
		if (!rated) {
			// The threshold is maxValue - magicNumber - step * counter, with the counter starting
			// at 1. For example, with a step of 100000 and a counter of 2, the alert shows once
			// the balance is at most maxValue - magicNumber - 200000.
			if (balance <= Account.maxValue - Account.magicNumber - rateUsIterator * PlayerPrefs.GetInt (TAG_HIDE_RATEUS_ITERATOR, 1)
			    && Utils.isOnline() 
			    ) {
				AlertsController.Instance.showRateUsAlert(
					() => {
						Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
						rateUsTime = System.DateTime.Now;
						isButton= false;
					},
					() => {
					});
				// The counter lives in plain PlayerPrefs. Raising it after each prompt pushes the
				// next threshold one step lower.
				PlayerPrefs.SetInt (TAG_HIDE_RATEUS_ITERATOR, PlayerPrefs.GetInt (TAG_HIDE_RATEUS_ITERATOR, 1) + 1);
			}
			if (Account.Instance.getClickLeft () + rateUsFirstIterator >= Account.maxValue) {
				rateUsIterator = rateUsFirstIterator;
			} else {
				rateUsIterator = rateUsUsualIterator;
			}
		}
	}
	
	public void rateUs () {
		if (Utils.isOnline ()) {
			SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.ShowNotificationPoup (string.Empty, "Like our app? Rate your experience!");
			Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
			rateUsTime = System.DateTime.Now;
			isButton= true;
		} else {
			AlertsController.Instance.showNoInternetAlert ();
		}
	}

	public void openSettings() {
		AlertsController.Instance.showSettings ();
	}
}
