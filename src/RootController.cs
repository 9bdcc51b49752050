/*
 * On first launch, creates the tutorial and first-screen prefabs under this object and records the
 * launch in encrypted prefs. On later launches it enables the banner ad instead. Every start
 * replaces the daily Android reminder. The class also holds the notification id enum and the
 * crashed-egg prefs key used by other controllers.
 */
using UnityEngine;
using Velnotia.Notifications;
using System;

public class RootController : MonoBehaviour {

	public GameObject Tutorial;
	public GameObject FirstScreen;

	readonly string TAG_FIRST_LAUNCH= "is_first";

	public enum NotificationIds {Prize=1, Daily=2}

	public static readonly string TAG_CRASHED_EGG= "crashed_egg";

	void Start () {
		// A missing key reads as 0, so a fresh install counts as the first launch.
		if (EncryptedPlayerPrefs.GetInt (TAG_FIRST_LAUNCH, 0) == 0) {
			GameObject _tut = Instantiate (Tutorial);
			_tut.transform.SetParent (transform);
			RectTransform _tutRect = _tut.GetComponent <RectTransform> ();
			_tutRect.offsetMax = new Vector2 (0, 0);
			_tut.transform.localScale = new Vector3 (1, 1, 1);

			GameObject _first = Instantiate (FirstScreen);
			_first.transform.SetParent (transform);
			RectTransform _firstRect = _first.GetComponent <RectTransform> ();
			_firstRect.localPosition= new Vector2 (0, 0);
			_first.transform.localScale= new Vector3 (1, 1, 1);

			EncryptedPlayerPrefs.SetInt(TAG_FIRST_LAUNCH, 1);
		} else {
			AdsController.Instance.enableBannerAd();
		}
		resetNotification ();
	}
	
	void Update () {
	
	}

	void resetNotification() {
		// Cancels the daily reminder already scheduled before a new one with the same id is
		// scheduled.
		AndroidNotifications.cancelNotification((int)NotificationIds.Daily);

		String title = "PSN Codes";
		String text = "Even more surprising today! For you!";

		// Targets 13:00 tomorrow in local time, keeping the current minutes. At 09:40, adding a
		// day and then 13-9=4 hours gives 13:40 tomorrow. At 20:15, adding a day and then -7 hours
		// gives 13:15 tomorrow.
		DateTime tomorrow= DateTime.Now.AddDays (1).AddHours (13-DateTime.Now.Hour);
		// After the first reminder it repeats every 48 hours, that is, every second day.
		TimeSpan repeatInterval = new TimeSpan (48, 0, 0);
		TimeSpan delay= tomorrow.Subtract(DateTime.Now);
		NotificationBuilder builder = new NotificationBuilder((int)NotificationIds.Daily, title, text);
		builder.setTicker (title).setLargeIcon("icon_psn").setSmallIcon("notification_icon").setDefaults (1)

			.setDelay (delay).setInterval (repeatInterval).setRepeating (true).setAutoCancel (true);
		AndroidNotifications.scheduleNotification (builder.build());
	}
}
