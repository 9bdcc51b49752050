// Stand-in for the OneSignal push service: a push message (from AdServers) reaches the handler it was started with.
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	static NotificationReceived received;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived notificationDelegate)
	{
		received = notificationDelegate;
		Debug.Log("[push] OneSignal: started");
	}

	internal static void push(string message)
	{
		Debug.Log("[push] " + message);
		received(message, new Dictionary<string, object>(), true);
	}
}
