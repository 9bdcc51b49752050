/*
 * Settings panel that toggles the sound preference and edits a saved email. Start loads both from
 * encrypted prefs. close puts the last saved email back in the field, so edits that were not saved
 * are dropped. save stores the text only when WinAlert.IsEmail accepts it, and shows a popup
 * either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

	public static readonly string EMAIL_TAG= "email";
	public GameObject tst;
	public Image sounds;
	public InputField inputText;
	public Sprite soundOn;
	public Sprite soundOff;

	string currentEmail;

	void Start () {
		sounds.overrideSprite = EncryptedPlayerPrefs.GetInt (AudioManager.SOUNDS_TAG, 1)==1? soundOn: soundOff;
		currentEmail= EncryptedPlayerPrefs.GetString (EMAIL_TAG, string.Empty);
		inputText.text= currentEmail;
	}

	public void close() {
		inputText.text = currentEmail;
		gameObject.SetActive (false);
	}

	public void sound() {
		// Sound counts as on (1) when nothing has been saved yet.
		bool _soundState= EncryptedPlayerPrefs.GetInt (AudioManager.SOUNDS_TAG, 1)==1;
		EncryptedPlayerPrefs.SetInt (AudioManager.SOUNDS_TAG, !_soundState?1:0);
		sounds.overrideSprite= !_soundState? soundOn: soundOff;
	}
	
	public void save() {
		// In debug builds only, entering this exact text reveals the tst object.
		if (Debug.isDebugBuild && inputText.text=="superMegaTester@email") {
			tst.SetActive(true);
		}
		if (WinAlert.IsEmail(inputText.text)) {
			currentEmail = inputText.text;
			EncryptedPlayerPrefs.SetString(EMAIL_TAG, currentEmail);
			SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.ShowNotificationPoup(string.Empty, "Your email address saved");
		} else {
			SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.ShowNotificationPoup(string.Empty, "Incorrect email address!");
		}
	}
}
