// Stand-in for the Android device behind Unity's Java bridge: each object made and each call is printed and recorded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		public static readonly List<string> calls = new List<string>();
		/// <summary>android.os.Build of a physical phone; each field can be set by ANDROID_BUILD_&lt;FIELD&gt;.</summary>
		static readonly Dictionary<string, string> phone = new Dictionary<string, string> {
			{ "MODEL", "Pixel 7" }, { "FINGERPRINT", "google/panther/panther:14/UQ1A.240105.004/11206848:user/release-keys" },
			{ "DEVICE", "panther" }, { "BRAND", "google" }, { "HARDWARE", "panther" }, { "SERIAL", "unknown" } };
		static readonly Dictionary<string, int> constants = new Dictionary<string, int> { { "LENGTH_SHORT", 0 }, { "BOTTOM", 80 } };
		readonly string className;
		readonly object[] args;

		protected AndroidJavaObject(string className, object[] args, bool created)
		{
			this.className = className;
			this.args = args;
			if (created)
				Record("new " + className, args);
		}

		public AndroidJavaObject(string className, params object[] args) : this(className, args, true)
		{
		}

		/// <summary>A string or boolean shows its value, any other object its class.</summary>
		public override string ToString() => args.Length == 1 ? args[0].ToString() : className;

		static void Record(string call, object[] args)
		{
			string line = call + "(" + string.Join(", ", args.Select(a => a is AndroidJavaRunnable ? "runnable" : a)) + ")";
			calls.Add(line);
			Debug.Log("[android] " + line);
		}

		public void Call(string methodName, params object[] args)
		{
			Record(className + "." + methodName, args);
			// The runnable runs at once on the caller's thread, whereas Unity's call hands it to
			// the Android UI thread.
			if (methodName == "runOnUiThread")
				((AndroidJavaRunnable)args[0])();
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Record(className + "." + methodName, args);
			// Whatever T is, an empty object of the same class comes back, whereas Unity returns
			// the Java method's result.
			return (T)(object)new AndroidJavaObject(className, new object[0], false);
		}

		public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(string))
				return (T)(object)(Environment.GetEnvironmentVariable("ANDROID_BUILD_" + fieldName) ?? phone[fieldName]);
			if (typeof(T) == typeof(int))
				return (T)(object)constants[fieldName];
			return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity", new object[0], false);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, new object[0], false)
		{
		}
	}
}
