/*
 * On Start, initializes OneSignal with the Android id and GMS app id, registering a handler that
 * only logs each notification.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrossPlatformPushNotificationController : MonoBehaviour
{

public string _IOSOneSignalId;
public string _androidOneSignalId;
public string _gmsAppId;

void Start ()
{
    OneSignal.Init(_androidOneSignalId, _gmsAppId , HandleNotification);
}

private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
{
   Debug.Log("Handle push notification from One Signal");
}
}
