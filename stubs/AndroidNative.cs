// Stand-in for the Android native plugin that opens the store's rating page.
using UnityEngine;

public static class AndroidNative
{
	public static void RedirectToAppStoreRatingPage(string url)
	{
		Application.OpenURL(url);
	}
}
