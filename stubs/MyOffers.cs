// Stand-in for the MyOffers offer-wall SDK: a reward earned on the wall (AdServers) is reported through OnRewards.
using System;
using System.Linq;
using UnityEngine;

public class OfferwallRewards
{
	public int[] rewards;

	public int getSumRewards()
	{
		return rewards.Sum();
	}
}

public static class MyOffersSDK
{
	public static event Action<OfferwallRewards> OnRewards;

	public static void init(string apiKey, string userId)
	{
		Debug.Log("[ads] MyOffers: initialised");
	}

	public static void showOfferWall()
	{
		Debug.Log("[ads] MyOffers: offer wall shown");
	}

	internal static void reward(int amount)
	{
		OnRewards?.Invoke(new OfferwallRewards { rewards = new[] { amount } });
	}
}
