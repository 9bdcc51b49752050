using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static readonly string SOUNDS_TAG= "sounds";
	public AudioClip showVideoOffer;

	private static AudioManager _instance;
	public static AudioManager Instance {
		get { return _instance; }
	}

	void Awake () {
		_instance = this;
	}

	/// <summary>
	/// Plays only while sound is on: a stored 1, which is also the default, as Settings reads it.
	/// </summary>
	public void playShowVideoOffer () {
		if (EncryptedPlayerPrefs.GetInt (SOUNDS_TAG, 1) == 1) {
			GetComponent<AudioSource> ().PlayOneShot (showVideoOffer);
		}
	}
}
