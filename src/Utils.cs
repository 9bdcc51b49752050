/*
 * isOnline returns true for carrier data or local network reachability and false otherwise,
 * logging the result.
 */
using UnityEngine;

public class Utils
{
	public static bool isOnline() {
		bool isOnline= false;
		switch (Application.internetReachability) {
			case NetworkReachability.ReachableViaCarrierDataNetwork: isOnline= true; break;
			case NetworkReachability.ReachableViaLocalAreaNetwork: isOnline= true; break;
		}
		Debug.Log("Online: "+isOnline);
		return isOnline;
	}
}
