using UnityEngine;

public class Toast : MonoBehaviour
{
	private AndroidJavaObject currentActivity;
	
	public enum GravityPosition 
	{
		TOP, 
		CENTER, 
		BOTTOM
	}

	private static Toast _instance = null;
	private string toastMessage;

	public static Toast Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(_instance);
		}
		else
		{
			Destroy(this);
		}
	}

	/// <summary>
	/// The message is kept in a field because the runnable takes no arguments; each runnable sets
	/// it on the UI thread just before showToast reads it, so a later Show can't replace it first.
	/// </summary>
	public void Show(string toastString)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		this.currentActivity  = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// Android toasts must be created on the UI thread, so showToast is posted there.
		this.currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
			this.toastMessage = toastString;
			showToast();
		}));
	}

	private void showToast()
	{
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaClass Gravity = new AndroidJavaClass ("android.view.Gravity");
		AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastMessage);
		AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
		// The toast is lifted by one ninth of the screen height above the bottom. Example: a
		// screen 1920 pixels high gives 213 pixels.
		toast.Call("setGravity", Gravity.GetStatic<int>("BOTTOM"), 0, Screen.height/9);
		toast.Call("show");
	}
}
