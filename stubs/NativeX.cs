// Stand-in for the NativeX SDK: a fetch fills on a later frame (none while offline); rewards wait until the game collects them.
using System.Collections.Generic;
using UnityEngine;

namespace NativeX.UnityPlugin
{
	public enum NativeXAdPlacement { STOREOPEN }

	public class NativeXReward
	{
		public double Amount;
	}

	public class NativeXAndroid
	{
		public NativeXAndroid(string appId)
		{
		}
	}

	public static class NativeXPlugin
	{
		internal static readonly List<NativeXReward> rewards = new List<NativeXReward>();
		static bool fetched;

		public static void Initialize(NativeXAndroid platform, object listener)
		{
			Debug.Log("[ads] NativeX: initialised");
		}

		public static void FetchAd(NativeXAdPlacement placement)
		{
			Engine.Later(() => fetched = Application.online);
		}

		public static bool ShowAd(NativeXAdPlacement placement, bool showLoadingScreen)
		{
			if (fetched)
				Debug.Log("[ads] NativeX: " + placement + " offer wall shown");
			return fetched;
		}

		public static bool IsRewardAvailable()
		{
			return rewards.Count > 0;
		}

		public static NativeXReward[] GetRewards()
		{
			NativeXReward[] earned = rewards.ToArray();
			rewards.Clear();
			return earned;
		}
	}
}
