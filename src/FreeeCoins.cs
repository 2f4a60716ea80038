/*
 * Runs a free-coins panel whose rewarded video has a 30-minute cooldown. While the panel is
 * enabled, a call repeating once per second reads a stored timestamp from PlayerPrefs and shows
 * either "AVAILABLE" or the time left. That call also sets the flag OnVideoClick checks before it
 * starts the video. Enabling the panel clears the flag, so the video button does nothing until the
 * first tick one second later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FreeeCoins : MonoBehaviour {


	Animator AnimatorInOut;
	public Text TXTtime;
	private bool IsUserWatchVideo = false;
	private string PrefasOfVideoWatch = "VIDEO_WATCH";
	private DateTime currentDateupdate;

	/// <summary>
	/// Set in Awake, so it refers to the most recently awoken panel.
	/// </summary>
	public static FreeeCoins Instance = null;
	void Awake () {
		Instance = this;
		AnimatorInOut = this.gameObject.GetComponent<Animator>();
	}

	void OnEnable(){
		IsUserWatchVideo = false;
		AnimatorInOut.SetTrigger ("In");
		InvokeRepeating ("VideoAdsClockRun", 1f, 1f);
	}

	void OnDisable(){
		CancelInvoke ("VideoAdsClockRun");
	}

	void Activate(){
		this.gameObject.SetActive (true);
	}

	void Deactivate(){
		this.gameObject.SetActive(false);
	}

	public void OnCloseButtonClick(){
		SoundsManager.instance.PlayButtonAudio();
		AnimatorInOut.SetTrigger ("Out");
		Invoke("Deactivate",0.7F);
	}

	public void OnOfferWallClick(){
		SoundsManager.instance.PlayButtonAudio();
		IronSourceAdsDemo.Instance.ShowOfferwallButtonClicked ();
	}

	public void OnVideoClick(){
		SoundsManager.instance.PlayButtonAudio();
		if (IsUserWatchVideo) {
			GameManager.instance.AdsType = Constant.AdsCoin;
			IronSourceAdsDemo.Instance.ShowRewardedVideoButtonClicked ();
		}
	}

	void VideoAdsClockRun(){
		// A missing or empty key means no video has been watched yet, so the reward is open.
		if (PlayerPrefs.GetString (PrefasOfVideoWatch, string.Empty) == string.Empty) {
			TXTtime.text = "AVAILABLE";
			IsUserWatchVideo = true;
		} else {
			// The text is parsed as a long and rebuilt with DateTime.FromBinary, so the key must
			// hold ToBinary output as digits, and a non-numeric value throws here.
			long tempFromTime = Convert.ToInt64 (PlayerPrefs.GetString (PrefasOfVideoWatch));
			DateTime oldDate = DateTime.FromBinary (tempFromTime);
			DateTime newDate = oldDate.AddMinutes (30);
			currentDateupdate = DateTime.Now;
			TimeSpan difference = currentDateupdate.Subtract (newDate);
			// Only the hours, minutes and seconds parts are tested. For example, 10 minutes after
			// a watch the difference is -20 minutes, m is -20, and after the signs are flipped the
			// label reads 00:20:00.
			int h = difference.Hours;
			int m = difference.Minutes;
			int s = difference.Seconds;
			if (h >= 0 && m >= 0 && s >= 0) {
				TXTtime.text = "AVAILABLE";
				IsUserWatchVideo = true;
			} else {
				IsUserWatchVideo = false;
				if(h<0)h*=-1;
				if(m<0)m*=-1;
				if(s<0)s*=-1;
				TXTtime.text = h.ToString("00") + ":" + m.ToString("00")+":"+s.ToString("00");
			}
		}
	}


}
