// Stand-in for the AppLovin SDK: it talks back as its native side does, by SendMessage to the listener object, on a later frame.
using UnityEngine;

public static class AppLovin
{
	static string listener;
	static bool ready;

	public static void SetUnityAdListener(string gameObjectName)
	{
		listener = gameObjectName;
	}

	public static void SetSdkKey(string sdkKey)
	{
	}

	public static void InitializeSdk()
	{
		Debug.Log("[ads] AppLovin: initialised");
	}

	public static void LoadRewardedInterstitial()
	{
		Engine.Later(() => {
			ready = Application.online;
			send(ready ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
		});
	}

	public static bool IsIncentInterstitialReady()
	{
		return ready;
	}

	public static void ShowRewardedInterstitial()
	{
		ready = false;
		Debug.Log("[ads] AppLovin: rewarded video shown");
		Engine.Later(() => {
			send("REWARDAPPROVEDINFO|10|coins");
			send("HIDDENREWARDED");
		});
	}

	static void send(string ev)
	{
		GameObject.Find(listener).SendMessage("onAppLovinEventReceived", ev);
	}
}
