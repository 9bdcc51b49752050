/*
 * Shows and hides the game's alert objects and keeps the rate-us alert's two callbacks until one
 * of its buttons runs. The static Instance is set in Awake. The wait alert hides itself after
 * WAIT_DELAY seconds, through a coroutine, and then runs the given action.
 */
using UnityEngine;
using System;
using System.Collections;

public class AlertsController : MonoBehaviour {

	public GameObject rateUsAlert;
	public GameObject noInternetAlert;
	public GameObject waitAlert;
	public Settings settings;

	readonly float WAIT_DELAY= 2;
	Action onRate;
	Action onLater;

	private static AlertsController _instance;
	public static AlertsController Instance {
		get { return _instance; }
	}

	void Awake () {
		_instance = this;
	}

	/// <summary>
	/// Calling this again before a button is pressed replaces the earlier callbacks.
	/// </summary>
	public void showRateUsAlert (Action onRate, Action onLater) {
		this.onRate = onRate;
		this.onLater = onLater;
		rateUsAlert.SetActive (true);
	}

	// The rate-us alert's two buttons.
	public void rate () {
		rateUsAlert.SetActive (false);
		onRate ();
	}

	public void later () {
		rateUsAlert.SetActive (false);
		onLater ();
	}

	public void showNoInternetAlert () {
		noInternetAlert.SetActive (true);
	}

	public void showSettings () {
		settings.gameObject.SetActive (true);
	}

	public void showWaitAlert (Action then) {
		waitAlert.SetActive (true);
		StartCoroutine (hideWaitAlert (then));
	}

	IEnumerator hideWaitAlert (Action then) {
		yield return new WaitForSeconds (WAIT_DELAY);
		waitAlert.SetActive (false);
		then ();
	}
}
