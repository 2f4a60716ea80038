// Stand-in for the AppsFlyer analytics SDK: events are only logged.
using UnityEngine;

public class AppsFlyerDemo
{
	public static readonly AppsFlyerDemo Instance = new AppsFlyerDemo();

	public void RateeeByAppsflyer()
	{
		Debug.Log("Analytics event: rate");
	}
}
