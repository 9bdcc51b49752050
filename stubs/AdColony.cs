// Stand-in for the AdColony SDK: every request fills on a later frame (none while offline), and a shown ad plays to the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AdColony
{
	public enum AdOrientationType { AdColonyOrientationAll }

	public enum AdsIAPEngagementType { }

	public class AppOptions
	{
		public AdOrientationType AdOrientation;
	}

	public class AdOptions
	{
	}

	public class Zone
	{
		public string Identifier;
	}

	public class InterstitialAd
	{
		public string ZoneId;
		public bool Expired;
	}

	public static class Ads
	{
		public static event Action<List<Zone>> OnConfigurationCompleted;
		public static event Action<InterstitialAd> OnRequestInterstitial;
		public static event Action OnRequestInterstitialFailed;
		public static event Action<InterstitialAd> OnOpened;
		public static event Action<InterstitialAd> OnClosed;
		public static event Action<InterstitialAd> OnExpiring;
		public static event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
		public static event Action<string, string> OnCustomMessageReceived;
		public static event Action<string, bool, string, int> OnRewardGranted;

		public static void Configure(string appId, AppOptions appOptions, string[] zoneIds)
		{
			Engine.Later(() => OnConfigurationCompleted?.Invoke(zoneIds.Select(id => new Zone { Identifier = id }).ToList()));
		}

		public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			Engine.Later(() => {
				if (Application.online)
					OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
				else
					OnRequestInterstitialFailed?.Invoke();
			});
		}

		/// <summary>
		/// No ad plays here: OnOpened, OnRewardGranted (amount 1) and OnClosed all fire on the next
		/// frame, whereas the SDK first shows the video.
		/// </summary>
		public static void ShowAd(InterstitialAd ad)
		{
			Debug.Log("[ads] AdColony: video shown");
			Engine.Later(() => {
				OnOpened?.Invoke(ad);
				OnRewardGranted?.Invoke(ad.ZoneId, true, "reward", 1);
				OnClosed?.Invoke(ad);
			});
		}
	}
}
