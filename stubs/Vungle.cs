// Stand-in for the Vungle SDK: a new handler hears that an ad is cached; a played ad is a completed view, then another is cached.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs
{
	public bool IsCompletedView;
}

public static class Vungle
{
	static Action<bool> playable;

	public static event Action<bool> adPlayableEvent {
		add {
			playable += value;
			Engine.Later(() => value(true));
		}
		remove {
			playable -= value;
		}
	}

	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	public static void playAdWithOptions(Dictionary<string, object> options)
	{
		Debug.Log("[ads] Vungle: video shown");
		playable?.Invoke(false);
		Engine.Later(() => {
			onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { IsCompletedView = true });
			playable?.Invoke(true);
		});
	}
}
