/*
 * Saves a screenshot named by the seconds since startup when Right Control is released. The 6
 * passed to CaptureScreenshot is the supersize factor.
 */
using UnityEngine;

public class Screenshot : MonoBehaviour
{
	
	float nameCount;

	void Start ()
	{
	}

	void OnGUI ()
	{
		if (Input.GetKeyUp (KeyCode.RightControl))
		{
			Shot ();
		}
	}
	
	public void Shot ()
	{
		nameCount = Time.realtimeSinceStartup;
		string photoName = "Screenshot №" + nameCount.ToString () + ".png";
		
		Application.CaptureScreenshot (photoName, 6);
	}

}
