// Stand-in for the ad network: it shows no ad, it only says that one was asked for.
using UnityEngine;

public static class AdMediator
{
	public static void showInterstitial()
	{
		Debug.Log("interstitial ad asked for");
	}
}
