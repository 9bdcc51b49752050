// Stand-in for the Appnext SDK's ads: a load answers on a later frame (none while offline), and a shown video plays to the end.
using System;
using UnityEngine;

namespace appnext
{
	public class Ad
	{
		public event Action<Ad> onAdLoadedDelegate;
		protected bool loaded;

		public void loadAd()
		{
			Engine.Later(() => {
				loaded = Application.online;
				onAdLoadedDelegate?.Invoke(this);
			});
		}

		public bool isAdLoaded()
		{
			return loaded;
		}
	}

	public class Video : Ad
	{
		public event Action<Video> onVideoEndedDelegate;

		public void showAd()
		{
			loaded = false;
			Debug.Log("[ads] Appnext: rewarded video shown");
			Engine.Later(() => onVideoEndedDelegate?.Invoke(this));
		}
	}

	public class RewardedVideo : Video
	{
		public RewardedVideo(string placementId)
		{
		}
	}

	public class Interstitial : Ad
	{
	}
}
