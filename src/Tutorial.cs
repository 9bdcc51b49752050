/*
 * Steps through three tutorial pages. Start shows the first page, and each call to next shows the
 * following one. The third call hides every page and closes the tutorial, which enables the banner
 * ad and deactivates the tutorial object.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public GameObject _tutor1;
	public GameObject _tutor2;
	public GameObject _tutor3;

	int state = 0;

	// Use this for initialization
	void Start () {
		_tutor1.SetActive (true);
		_tutor2.SetActive (false);
		_tutor3.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void next() {
		state++;

		if (state == 1) {
			_tutor1.SetActive (false);
			_tutor2.SetActive (true);
			_tutor3.SetActive (false);
		} else if (state == 2) {
			_tutor1.SetActive (false);
			_tutor2.SetActive (false);
			_tutor3.SetActive (true);
		} else {
			_tutor1.SetActive (false);
			_tutor2.SetActive (false);
			_tutor3.SetActive (false);
			close ();
		}
	}

	public void close() {
		AdsController.Instance.enableBannerAd ();
		gameObject.SetActive (false);
	}
}
