/*
 * Holds the banner's UI parts for other scripts to fill in, reached through the Instance set in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppnextBaner : MonoBehaviour {

	public Image img;
	public Image ratingImg;
	public Text appName;
	public Text descr;
	public Text downloads;
	public Text installBtnText;
	public GameObject mainPanel;

	private static AppnextBaner _instance;
	public static AppnextBaner Instance {
		get { return _instance; }
	}

	void Awake () {
		_instance = this;
	}
}
