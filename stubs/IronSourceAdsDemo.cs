// Stand-in for the ironSource ads SDK (rewarded video, interstitial, offerwall): no ad is ever available.
using UnityEngine;

public class IronSourceAdsDemo
{
	public static readonly IronSourceAdsDemo Instance = new IronSourceAdsDemo();

	public void ShowRewardedVideoButtonClicked()
	{
		Debug.Log("Ads: no rewarded video available");
	}

	public void ShowInterstitialButtonClicked()
	{
		Debug.Log("Ads: no interstitial available");
	}

	public void ShowOfferwallButtonClicked()
	{
		Debug.Log("Ads: no offerwall available");
	}
}
