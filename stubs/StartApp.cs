// Stand-in for the StartApp SDK: it is only started.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void init()
		{
			Debug.Log("[ads] StartApp: initialised");
		}
	}
}
