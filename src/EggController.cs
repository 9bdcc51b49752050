/*
 * Turns rewards into calls to Account.takeClicks, which lowers the clicks left. Ad videos and
 * offers arrive through AdsController's static events, which are subscribed only while this script
 * is enabled, so a disabled egg takes nothing. Rate-us and prize rewards come as direct calls.
 */
using UnityEngine;

public class EggController : MonoBehaviour {

	public const int PERIODICAL_VIDEO_REWARD = 1000;
	public const int RATE_US_REWARD = 5000;
	public const int PRIZE_REWARD = 2000;

	void OnEnable () {
		AdsController.videoViewed += videoViewed;
		AdsController.offersComplete += offersComplete;
	}

	void OnDisable () {
		AdsController.videoViewed -= videoViewed;
		AdsController.offersComplete -= offersComplete;
	}

	/// <summary>
	/// Only a completed view earns its reward.
	/// </summary>
	void videoViewed (AdsController.CallPoint point, int reward, bool complete) {
		if (complete) {
			Account.Instance.takeClicks (reward);
		}
	}

	void offersComplete (AdsController.AdType type, int amount) {
		Account.Instance.takeClicks (amount);
	}

	public void rateUsComplete () {
		Account.Instance.takeClicks (RATE_US_REWARD);
	}

	public void givePrize () {
		Account.Instance.takeClicks (PRIZE_REWARD);
	}
}
