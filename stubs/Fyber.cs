// Stand-in for the Fyber SDK and its currency server: requests fill on a later frame (none while offline); a finished rewarded video earns 500 coins.
using System;
using UnityEngine;

namespace FyberPlugin
{
	public enum AdFormat { OFFER_WALL, REWARDED_VIDEO }

	public class Fyber
	{
		public static Fyber With(string appId)
		{
			return new Fyber();
		}

		public Fyber WithSecurityToken(string securityToken)
		{
			return this;
		}

		public void Start()
		{
			Debug.Log("[ads] Fyber: started");
		}
	}

	public class Ad
	{
		public AdFormat AdFormat;

		/// <summary>
		/// No ad is shown here: AdStarted and AdFinished fire together on the next frame, always
		/// with status CLOSE_FINISHED, whereas the SDK plays the ad and reports how it ended.
		/// </summary>
		public void Start()
		{
			Debug.Log("[ads] Fyber: " + AdFormat + " shown");
			FyberCallback.Play(this);
		}
	}

	public class AdResult
	{
		public AdFormat AdFormat;
		public string Status;
		public string Message;
	}

	public class RequestError
	{
	}

	public class VirtualCurrencyResponse
	{
		public double DeltaOfCoins;
		public string LatestTransactionId;
		public string CurrencyId;
		public string CurrencyName;
	}

	public class VirtualCurrencyErrorResponse
	{
		public string Type;
		public string Code;
		public string Message;
	}

	public class OfferWallRequester
	{
		public static OfferWallRequester Create()
		{
			return new OfferWallRequester();
		}

		public void Request()
		{
			FyberCallback.Request(AdFormat.OFFER_WALL);
		}
	}

	public class RewardedVideoRequester
	{
		public static RewardedVideoRequester Create()
		{
			return new RewardedVideoRequester();
		}

		/// <summary>
		/// The flag is ignored here; in the SDK, true has the user notified when the video
		/// completes.
		/// </summary>
		public RewardedVideoRequester NotifyUserOnCompletion(bool notifyUser)
		{
			return this;
		}

		public void Request()
		{
			FyberCallback.Request(AdFormat.REWARDED_VIDEO);
		}
	}

	public class VirtualCurrencyRequester
	{
		public static VirtualCurrencyRequester Create()
		{
			return new VirtualCurrencyRequester();
		}

		public VirtualCurrencyRequester NotifyUserOnReward(bool notifyUser)
		{
			return this;
		}

		public void Request()
		{
			FyberCallback.Currency();
		}
	}

	public static class FyberCallback
	{
		public static event Action<string> NativeError;
		public static event Action<Ad> AdAvailable;
		public static event Action<AdFormat> AdNotAvailable;
		public static event Action<RequestError> RequestFail;
		public static event Action<VirtualCurrencyResponse> VirtualCurrencySuccess;
		public static event Action<VirtualCurrencyErrorResponse> VirtualCurrencyError;
		public static event Action<Ad> AdStarted;
		public static event Action<AdResult> AdFinished;
		/// <summary>The currency server's coins earned since the last currency request.</summary>
		internal static int earned;
		static int transactions;

		internal static void Request(AdFormat format)
		{
			Engine.Later(() => {
				if (Application.online)
					AdAvailable?.Invoke(new Ad { AdFormat = format });
				else
					AdNotAvailable?.Invoke(format);
			});
		}

		internal static void Play(Ad ad)
		{
			Engine.Later(() => {
				AdStarted?.Invoke(ad);
				if (ad.AdFormat == AdFormat.REWARDED_VIDEO)
					earned += 500;
				AdFinished?.Invoke(new AdResult { AdFormat = ad.AdFormat, Status = "CLOSE_FINISHED", Message = "finished" });
			});
		}

		internal static void Currency()
		{
			Engine.Later(() => {
				VirtualCurrencyResponse response = new VirtualCurrencyResponse {
					DeltaOfCoins = earned, LatestTransactionId = "T" + ++transactions, CurrencyId = "coins", CurrencyName = "Coins" };
				earned = 0;
				VirtualCurrencySuccess?.Invoke(response);
			});
		}
	}
}
