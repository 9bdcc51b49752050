/*
 * Wraps PlayerPrefs so that stored strings are AES-CBC encrypted with a fixed key and a fresh
 * random IV for each write. Ints go through the string methods as decimal text. A key that was
 * never set returns the default as given, without decrypting. A stored value that is not valid
 * Base64 throws.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public static class EncryptedPlayerPrefs {

	// Each value is stored as Base64 of a random IV followed by its AES cipher text.
	static readonly byte[] secret = Encoding.UTF8.GetBytes ("q7Lm2xRv9Tz4Kc8Wn1Hs6Bd3Fg5Jp0Ya");

	public static bool HasKey (string key) {
		return PlayerPrefs.HasKey (key);
	}

	public static int GetInt (string key, int defaultValue) {
		return int.Parse (GetString (key, defaultValue.ToString ()));
	}

	public static void SetInt (string key, int value) {
		SetString (key, value.ToString ());
	}

	public static string GetString (string key, string defaultValue) {
		string stored = PlayerPrefs.GetString (key, null);
		if (stored == null) {
			return defaultValue;
		}
		byte[] data = Convert.FromBase64String (stored);
		using (Aes aes = Aes.Create ()) {
			aes.Key = secret;
			// The first 16 bytes are the IV that SetString wrote, and the rest is the cipher text.
			return Encoding.UTF8.GetString (aes.DecryptCbc (data.Skip (16).ToArray (), data.Take (16).ToArray ()));
		}
	}

	public static void SetString (string key, string value) {
		using (Aes aes = Aes.Create ()) {
			aes.Key = secret;
			byte[] cipher = aes.EncryptCbc (Encoding.UTF8.GetBytes (value), aes.IV);
			PlayerPrefs.SetString (key, Convert.ToBase64String (aes.IV.Concat (cipher).ToArray ()));
		}
	}
}
