// Stand-in for the ad service's SDK. It shows no ad and only prints what it is asked to do. A rewarded
// video counts as watched to its end, so it raises the rewarded event at once.
using System;

public class ConsoliAds {

	public static event Action onRewardedVideoAdShownEvent;

	public static ConsoliAds Instance { get; } = new ConsoliAds ();

	/// <summary>
	/// A placeholder store page; the service reads the real one from its settings.
	/// </summary>
	public string RateUsURL ()
	{
		return "market://details?id=placeholder";
	}

	internal static void RewardedVideoShown ()
	{
		onRewardedVideoAdShownEvent?.Invoke ();
	}
}

public static class ConsoliGSSUtills {

	public static void logScreen (string screen)
	{
		Console.WriteLine ("Ads: logScreen " + screen);
	}

	public static void hideBanner ()
	{
		Console.WriteLine ("Ads: hideBanner");
	}

	public static void showAd (int slot)
	{
		Console.WriteLine ("Ads: showAd " + slot);
	}

	public static void sendFeedbackEmail ()
	{
		Console.WriteLine ("Ads: sendFeedbackEmail");
	}

	public static void showRewardedVideo ()
	{
		Console.WriteLine ("Ads: showRewardedVideo");
		ConsoliAds.RewardedVideoShown ();
	}
}
