// Stand-in for the ad networks' and push service's servers: what a player earns outside the app reaches the stand-ins here.
using FyberPlugin;
using NativeX.UnityPlugin;
using UnityEngine;

public class AdServers : MonoBehaviour
{
	/// <summary>Reported by Fyber's next currency request.</summary>
	public void earnFyberCoins(int coins)
	{
		Debug.Log("[servers] Fyber: " + coins + " coins earned");
		FyberCallback.earned += coins;
	}

	/// <summary>Collected by the game's next NativeX reward check.</summary>
	public void earnNativeXReward(double amount)
	{
		Debug.Log("[servers] NativeX: " + amount + " earned");
		NativeXPlugin.rewards.Add(new NativeXReward { Amount = amount });
	}

	public void earnMyOffersReward(int amount)
	{
		Debug.Log("[servers] MyOffers: " + amount + " earned");
		MyOffersSDK.reward(amount);
	}

	public void push(string message)
	{
		OneSignal.push(message);
	}
}
