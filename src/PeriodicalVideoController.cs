/*
 * Drives an Animator's "activated" flag once a second so a video offer appears only when an ad
 * video is available and enough time has passed. The wait is 45 seconds after Start if no video
 * has been watched yet, otherwise 45 seconds after the last video time. Each hidden-to-shown
 * change logs an impression and plays a sound. The polling coroutine is stopped on pause and
 * restarted on resume.
 */
using UnityEngine;
using System.Collections;
using System;


public class PeriodicalVideoController : MonoBehaviour
{

	DateTime _startDate;

	TimeSpan startDelay= new TimeSpan (0, 0, 45);
	TimeSpan afterVideoDelay= new TimeSpan (0, 0, 45);

	Animator _animator;

	void Start ()
	{
		_startDate = DateTime.Now;
		_animator = GetComponent<Animator> ();
		StartCoroutine (updateButtonState ());
	}

	void OnApplicationPause (bool pause) {
		if (pause) {
			StopAllCoroutines ();
		} else {
			StartCoroutine (updateButtonState ());
		}
	}
		
	void Destroy() {
		StopAllCoroutines ();
	}
	
	IEnumerator updateButtonState() {
		bool isShowing= false;

		while (true) {
			if (AdsController.Instance.isVideoAvailable ()) {
				// DateTime.MinValue marks that no video has been shown yet, so the wait counts
				// from Start instead.
				if (AdsController.Instance.LastVideoTime== DateTime.MinValue) {
					// CompareTo returns 1 only when strictly greater, so at exactly 45 seconds the
					// offer stays hidden.
					if (DateTime.Now.Subtract(_startDate).CompareTo(startDelay)==1) {
						isShowing= true;
					} else {
						isShowing= false;
					}
				} else {
					if (DateTime.Now.Subtract(AdsController.Instance.LastVideoTime).CompareTo(afterVideoDelay)==1) {
						isShowing= true;
					} else {
						isShowing= false;
					}
				}
			} else {
				isShowing= false;
			}

			if (_animator!=null) {
				// The flag is read before it is overwritten, so only the change from hidden to
				// shown counts.
				if (isShowing && !_animator.GetBool("activated")) {
					Analytics.Instance.addRibbonEvent(Analytics.AnalyticsValue.Impression);
					AudioManager.Instance.playShowVideoOffer();
				}
				_animator.SetBool("activated",isShowing);
			}

			yield return new WaitForSeconds (1.0F);
		}
	}
}
