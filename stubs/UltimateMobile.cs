// Stand-in for the Ultimate Mobile plugin: its singletons, native popups, the share sheet and AdMob ads (UM_AdManager).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T _instance;

		/// <summary>Made on a new GameObject when there is none, and kept across scene loads.</summary>
		public static T Instance {
			get {
				if (_instance == null) {
					_instance = (T)new GameObject(typeof(T).Name).AddComponent(typeof(T));
					DontDestroyOnLoad(_instance);
				}
				return _instance;
			}
		}
	}
}

public class UM_NotificationController : SA.Common.Pattern.Singleton<UM_NotificationController>
{
	public static readonly List<string> popups = new List<string>();

	public void ShowNotificationPoup(string title, string message)
	{
		popups.Add(message);
		Debug.Log("[popup] " + title + ": " + message);
	}
}

public static class UM_ShareUtility
{
	public static readonly List<string> shared = new List<string>();

	public static void ShareMedia(string caption, string message)
	{
		shared.Add(message);
		Debug.Log("[share] " + caption + ": " + message);
	}
}

public enum GADBannerSize { SMART_BANNER }

public static class UM_AdManager
{
	public static readonly List<string> banners = new List<string>();
	public static readonly List<string> shownBanners = new List<string>();
	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialLoadFail;
	public static event Action OnInterstitialClosed;

	public static bool IsInited { get; private set; }

	public static void Init()
	{
		IsInited = true;
		Debug.Log("[ads] AdMob: initialised");
	}

	public static void LoadInterstitialAd()
	{
		Engine.Later(() => {
			if (Application.online)
				OnInterstitialLoaded?.Invoke();
			else
				OnInterstitialLoadFail?.Invoke();
		});
	}

	/// <summary>
	/// No ad is displayed here: OnInterstitialClosed just fires on the next frame, whereas the real
	/// plugin shows a loaded interstitial first.
	/// </summary>
	public static void ShowInterstitialAd()
	{
		Debug.Log("[ads] AdMob: interstitial shown");
		Engine.Later(() => OnInterstitialClosed?.Invoke());
	}

	/// <summary>Returns the new banner's id.</summary>
	public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		banners.Add(anchor + " " + size);
		return banners.Count;
	}

	public static void ShowBanner(int id)
	{
		shownBanners.Add(banners[id - 1]);
		Debug.Log("[ads] AdMob: banner #" + id + " shown, " + banners[id - 1]);
	}
}
