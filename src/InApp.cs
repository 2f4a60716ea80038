/*
 * Shop panel that plays its opening animation on enable and, if opened during gameplay, freezes
 * time 0.75 seconds later. Closing restores timeScale to 1 and hides the panel. Each buy button
 * plays a click and passes the purchase to MainInApp.
 */
using UnityEngine;
using UnityEngine.UI;

public class InApp : MonoBehaviour {
    public static InApp Instance;
    public Animator ShopAnim;
    public Transform MainObj;

    void Awake () {
        Instance = this;
    }
    void OnEnable () {
        ShopAnim.SetTrigger ("Anim");
        if (GameManager.instance.gameState == GameManager.GameState.game) {
            // The delay runs on scaled time, so it elapses while the game still runs and lets the
            // opening animation play first.
            Invoke ("StopTime", 0.75f);
        }
    }

    void StopTime () {
        Time.timeScale = 0f;
    }
    void OnDisable () {
        // Closing before the pause is due drops it, so play is not frozen behind a closed screen.
        CancelInvoke ("StopTime");
    }
    public void Activate () { gameObject.SetActive (true); }
    public void Deactivate () { gameObject.SetActive (false); }

    public void OnCloseButtonClick () {
        // The check leaves timeScale alone when the pending freeze never fired, such as when the
        // panel closes within 0.75 seconds.
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
        SoundsManager.instance.PlayButtonAudio ();
        Deactivate ();
    }
    public void Buy1DollarCoin () {
        SoundsManager.instance.PlayButtonAudio ();
        MainInApp.Instance.Buy1DollarCoin ();
    }
    public void Buy3DollarCoin () {
        SoundsManager.instance.PlayButtonAudio ();
        MainInApp.Instance.Buy3DollarCoin ();
    }
    public void Buy5DollarCoin () {
        SoundsManager.instance.PlayButtonAudio ();
        MainInApp.Instance.Buy5DollarCoin ();
    }
}
