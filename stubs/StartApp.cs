// Stand-in for the StartApp ad service (an ad service is not rebuilt here): it readies one ad at a
// time and "shows" it by printing a line. No network.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static bool adReady;

		public static void loadAd()
		{
			adReady = true;
		}

		public static void showAd()
		{
			Debug.Log(adReady ? "StartApp: ad shown" : "StartApp: no ad is ready");
			adReady = false;
		}
	}
}
