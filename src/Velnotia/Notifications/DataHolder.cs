using UnityEngine;
using System;
using System.Collections.Generic;

namespace Velnotia.Notifications
{
	/// <summary>
	/// An instance of this class stores notification 
	/// data created in editor.
	/// </summary>
	[Serializable]
	public class DataHolder : ScriptableObject 
	{
		// Stores all notifications for this project
		public List<NotificationInstance> notifications = new List<NotificationInstance>();
		
		// Unity Class, used only on Android
		// For Unity 5 use com.unity3d.player.UnityPlayerNativeActivity
		// For old Unity please use com.unity3d.player.UnityPlayerActivity
		public string unityClass = "com.unity3d.player.UnityPlayerNativeActivity";

		/// <summary>
		/// Logs every stored notification in list order; an empty list prints nothing.
		/// </summary>
		public void print()
		{
			foreach (NotificationInstance notification in notifications)
			{
				notification.Print();
			}
		}
	}
}
