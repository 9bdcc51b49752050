/*
 * Grants a recurring prize every 4 hours and keeps the next due time in encrypted prefs as a
 * DateTime binary value. readTime loads that time, or sets it 4 hours from now on first run.
 * checkPrize fires givePrize once when the time is due, then moves the time past now. A coroutine
 * repeats the check every 5 seconds while the app is in the foreground. On pause, a repeating
 * Android notification is scheduled for the due time; on resume it is canceled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using System;
using Velnotia.Notifications;

public class PrizeController : MonoBehaviour
{
	public UnityEvent givePrize;
	readonly String TAG_PRIZE_TIME= "prz_time";
	DateTime _prizeTime;
	readonly int PRIZE_DELAY_HOUR= 4;

	void Start ()
	{
		readTime ();
	}

	void OnApplicationPause (bool pause) {
		if (!pause) {
			// The pending reminder is dropped while the app is in the foreground.
			AndroidNotifications.cancelNotification((int)RootController.NotificationIds.Prize);
			readTime ();
			StartCoroutine (prizeChecker ());
		} else {
			setupNotification ();
			StopAllCoroutines ();
		}
	}

	void readTime() {
		if (EncryptedPlayerPrefs.HasKey (TAG_PRIZE_TIME)) {
			// The value was saved as a ToBinary string, so FromBinary restores both the ticks and
			// the DateTime kind.
			long _time= Convert.ToInt64(EncryptedPlayerPrefs.GetString (TAG_PRIZE_TIME, "0"));
			_prizeTime= System.DateTime.FromBinary(_time);
			// A stored time is checked at once, so a prize that fell due while the app was closed
			// is given on launch or resume.
			checkPrize ();
		} else {
			_prizeTime= System.DateTime.Now.AddHours (PRIZE_DELAY_HOUR);
			EncryptedPlayerPrefs.SetString (TAG_PRIZE_TIME, _prizeTime.ToBinary().ToString());
		}
	}

	IEnumerator prizeChecker() {
		while (true) {
			yield return new WaitForSeconds (5.0F);
			checkPrize ();
		}
	}

	void checkPrize() {
		if (System.DateTime.Now.CompareTo (_prizeTime) >= 0) {
			if (givePrize != null) {
				givePrize.Invoke ();
			}

			// Steps forward in whole 4-hour periods, so several missed periods still give one
			// prize. For example, with the time due at 10:00 and now 19:30, the loop gives 14:00,
			// 18:00 and then 22:00.
			while (System.DateTime.Now.CompareTo(_prizeTime)>0) {
				_prizeTime= _prizeTime.AddHours (PRIZE_DELAY_HOUR);
			}
			EncryptedPlayerPrefs.SetString (TAG_PRIZE_TIME, _prizeTime.ToBinary().ToString());
		}
	}

	void setupNotification () {
		String title = "PSN Codes";
		String text = "We have a gift for you, take it!";

		// The notification repeats on the same 4-hour period as the in-app prize.
		TimeSpan repeatInterval = new TimeSpan (PRIZE_DELAY_HOUR, 0, 0);

		TimeSpan delay= _prizeTime.Subtract(System.DateTime.Now);
		Debug.Log("setupNotification delay: "+delay.TotalMinutes);
		NotificationBuilder builder = new NotificationBuilder((int)RootController.NotificationIds.Prize, title, text);
		builder.setTicker (title).setLargeIcon("icon_psn").setSmallIcon("notification_icon").setDefaults (1)

			.setDelay (delay).setInterval (repeatInterval).setRepeating (true).setAutoCancel (true);
		AndroidNotifications.scheduleNotification (builder.build());
	}
}
