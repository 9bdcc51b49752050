// Stand-in for the Velnotia notifications plugin: the device's scheduled local notifications, kept by id.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Velnotia.Notifications
{
	[Serializable]
	public class NotificationInstance
	{
		public int id;
		public string title, text, ticker, largeIcon, smallIcon;
		public int defaults;
		public TimeSpan delay, interval;
		public bool repeating, autoCancel;

		public override string ToString()
		{
			return "#" + id + " \"" + title + ": " + text + "\" in " + delay + (repeating ? ", every " + interval : "");
		}

		public void Print()
		{
			Debug.Log("[notifications] " + this);
		}
	}

	public class NotificationBuilder
	{
		readonly NotificationInstance n;

		public NotificationBuilder(int id, string title, string text)
		{
			n = new NotificationInstance { id = id, title = title, text = text };
		}

		public NotificationBuilder setTicker(string ticker) { n.ticker = ticker; return this; }
		public NotificationBuilder setLargeIcon(string icon) { n.largeIcon = icon; return this; }
		public NotificationBuilder setSmallIcon(string icon) { n.smallIcon = icon; return this; }
		public NotificationBuilder setDefaults(int defaults) { n.defaults = defaults; return this; }
		public NotificationBuilder setDelay(TimeSpan delay) { n.delay = delay; return this; }
		public NotificationBuilder setInterval(TimeSpan interval) { n.interval = interval; return this; }
		public NotificationBuilder setRepeating(bool repeating) { n.repeating = repeating; return this; }
		public NotificationBuilder setAutoCancel(bool autoCancel) { n.autoCancel = autoCancel; return this; }

		public NotificationInstance build()
		{
			return n;
		}
	}

	public static class AndroidNotifications
	{
		public static readonly Dictionary<int, NotificationInstance> scheduled = new Dictionary<int, NotificationInstance>();

		/// <summary>A new notification replaces the one with the same id.</summary>
		public static void scheduleNotification(NotificationInstance notification)
		{
			scheduled[notification.id] = notification;
			Debug.Log("[notifications] scheduled " + notification);
		}

		public static void cancelNotification(int id)
		{
			if (scheduled.Remove(id))
				Debug.Log("[notifications] cancelled #" + id);
		}
	}
}
