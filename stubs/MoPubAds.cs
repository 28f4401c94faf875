// Stand-in for the MoPub ad SDK: the ad service is not rebuilt, so it logs what it is asked.
using UnityEngine;

public static class MoPubAds {
	public static void hideBanner (bool hide) {
		Debug.Log ("MoPubAds.hideBanner(" + hide + ")");
	}
}
