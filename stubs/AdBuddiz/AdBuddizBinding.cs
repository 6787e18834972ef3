// Stand-in for the AdBuddiz interstitial plug-in: prints what the ad service would do.
using System;

public static class AdBuddizBinding
{
	public static void SetAndroidPublisherKey(string key) { Console.WriteLine("[AdBuddiz] publisher key " + key); }
	public static void CacheAds() { Console.WriteLine("[AdBuddiz] cache ads"); }
	public static void ShowAd() { Console.WriteLine("[AdBuddiz] show ad"); }
}
