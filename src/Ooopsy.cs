/*
 * Popup that animates in on enable and, during gameplay, freezes time after 0.5 seconds. Close
 * plays the out animation and hides the popup 0.7 seconds later. Buy hides it at once and opens
 * GameManager's in-app object.
 */
using UnityEngine;

public class Ooopsy : MonoBehaviour {
    public static Ooopsy Instance;
    private Animator AnimatorInOut;
    void Awake () {
        Instance = this;
        AnimatorInOut = gameObject.GetComponent<Animator> ();
    }
    void OnEnable () {
        AnimatorInOut.SetTrigger ("In");
        if (GameManager.instance.gameState == GameManager.GameState.game) {
            Invoke ("StopTime", 0.5f);
        }
    }

    void StopTime () {
        Time.timeScale = 0f;
    }

    public void Activate () { gameObject.SetActive (true); }
    public void Deactivate () { gameObject.SetActive (false); }
    public void OnCloseButtonClick () {
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
        // Without this cancel, a close within the first 0.5 seconds would freeze time again after
        // it was restored.
        CancelInvoke ("StopTime");
        SoundsManager.instance.PlayButtonAudio ();
        AnimatorInOut.SetTrigger ("Out");
        // Time was just set running, so this scaled delay elapses and leaves the out animation
        // room to play.
        Invoke ("Deactivate", 0.7f);
    }
    public void OnBuyButtonClick () {
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
        CancelInvoke ("StopTime");
        SoundsManager.instance.PlayButtonAudio ();
        Deactivate ();
        GameManager.instance.InAppObj.SetActive (true);
    }
}
