/*
 * Rating prompt that animates in on enable. Rate opens the store rating page, reports the event
 * and hides the prompt at once. Later animates it out and hides it after 0.7 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUs : MonoBehaviour {
    private Animator AnimatorInOut;
    private string gameLink_boombricksRush = "market://details?id=com.quadaro.boombricksrush";
    void Awake () {
        AnimatorInOut = gameObject.GetComponent<Animator> ();
    }
    void OnEnable () {
        AnimatorInOut.SetTrigger ("In");
    }
    void Deactivate () { gameObject.SetActive (false); }
    public void OnRateButtonClick () {
        SoundsManager.instance.PlayButtonAudio ();
        AndroidNative.RedirectToAppStoreRatingPage (gameLink_boombricksRush);
        // The counter starts at 4 when unset and both buttons add 4, so the first press stores 8
        // and the next stores 12.
        int tempRateus = PlayerPrefs.GetInt (Constant.RateusPrefas, 4);
        tempRateus += 4;
        PlayerPrefs.SetInt (Constant.RateusPrefas, tempRateus);
        Deactivate ();
        AppsFlyerDemo.Instance.RateeeByAppsflyer ();
    }
    public void OnLaterButtonClick () {
        SoundsManager.instance.PlayButtonAudio ();
        AnimatorInOut.SetTrigger ("Out");
        Invoke ("Deactivate", 0.7f);
        int tempRateus = PlayerPrefs.GetInt (Constant.RateusPrefas, 4);
        tempRateus += 4;
        PlayerPrefs.SetInt (Constant.RateusPrefas, tempRateus);
    }
}
