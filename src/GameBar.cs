/*
 * Checks whether ScoreHandler's shake bar has reached Constant.MAX_SHAKE_BAR and, if so, resets
 * it. It plays a speech sound when Exp_status is 1. After 1.5 seconds it shakes the camera and
 * starts the rush laser.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameBar : MonoBehaviour {
    public static GameBar Instance;
    public Animator ElectroAnim;
    void Awake () {
        Instance = this;
    }
    public void UpdateShakeBar () {
        ShakeBarUsed_Click ();
    }
    void ShakeBarUsed_Click () {
        if (ScoreHandler.instance.ShakeBarAmount >= Constant.MAX_SHAKE_BAR) {
            if (PlayerPrefs.GetInt ("Exp_status") == 1) {
                SoundsManager.instance.SpeechOfElectroAudio.Play ();
            }
            ScoreHandler.instance.ResetShakeBar ();
            StartCoroutine ("FireShake");
        }
    }
    IEnumerator FireShake () {
        // This wait runs on scaled time, so while timeScale is 0 the shake and laser don't start.
        yield return new WaitForSeconds (1.5f);
        CameraShake.instance.ShakeCamera (0.9f, 0.4f);
        GameManager.instance.RushLazerStart ();
    }
}
