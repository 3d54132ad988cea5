// Stand-ins for the ad services, which are not rebuilt here and reach no ad network: Unity Ads
// (Advertisement) and the Facebook banner component (FBBannerADS).
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		internal static bool initialized;

		public static void Initialize (string gameId, bool testMode) => initialized = true;

		public static bool IsReady () => initialized;

		public static void Show () => Console.WriteLine ("Advertisement.Show: an ad is shown");
	}
}

public class FBBannerADS : MonoBehaviour
{
	// Closes the banner by hiding its object.
	public void OnCloseADs ()
	{
		gameObject.SetActive (false);
	}
}
