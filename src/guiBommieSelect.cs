/*
 * Character picker that plays its open animation on enable, freezes time 0.75 seconds later if
 * opened in game, and shows the sprite at GameManager's SelectedBoomie index. Next and previous
 * step that index with wraparound, swap the sprite, save the index to PlayerPrefs and re-enable
 * the opposite arrow button. Closing restores time, and the buy buttons play a click and forward
 * to MainInApp.
 */
using UnityEngine;
using UnityEngine.UI;

public class guiBommieSelect : MonoBehaviour {
    public static guiBommieSelect Instance;
    public Animator ShopAnim;
    public Transform MainObj;
    public Image Bommie;
    public Button Button_Next;
    public Button Button_Previous;

    void Awake () {
        Instance = this;
    }
    void OnEnable () {
        ShopAnim.SetTrigger ("Anim");
        if (GameManager.instance.gameState == GameManager.GameState.game) {
            Invoke ("StopTime", 0.75f);
        }
        // SelectedBoomie must already lie within BommiesList, or this lookup throws.
        Bommie.sprite = GameManager.instance.BommiesList[GameManager.instance.SelectedBoomie];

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

    /// <summary>
    /// timeScale is reset only if the freeze already fired, and OnDisable cancels one still
    /// pending.
    /// </summary>
    public void OnCloseButtonClick () {
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
        SoundsManager.instance.PlayButtonAudio ();
        Deactivate ();
    }

    public void NextBtnClick () {
        SoundsManager.instance.PlayButtonAudio ();
        // Wraps from the last entry back to the first; with three sprites, index 2 becomes 0 and
        // index 1 becomes 2.
        if (GameManager.instance.SelectedBoomie.Equals (GameManager.instance.BommiesList.Count - 1)) {
            GameManager.instance.SelectedBoomie = 0;
        } else {
            GameManager.instance.SelectedBoomie = GameManager.instance.SelectedBoomie + 1;
        }
        Bommie.sprite = GameManager.instance.BommiesList[GameManager.instance.SelectedBoomie];
        // Saving the index here keeps the choice in PlayerPrefs, so it outlasts the session.
        PlayerPrefs.SetInt (Constant.Prefs_BOOMIE_CURENT, GameManager.instance.SelectedBoomie);
        Debug.Log ("PlayerPrefs.GetInt (Constant.Prefs_BOOMIE_CURENT) => " + PlayerPrefs.GetInt (Constant.Prefs_BOOMIE_CURENT));
        // These handlers only ever turn the arrow buttons on, never off.
        if (!Button_Previous.interactable)
            Button_Previous.interactable = true;

    }
    public void PreviousBtnClick () {
        SoundsManager.instance.PlayButtonAudio ();
        // Wraps from the first entry to the last; with three sprites, index 0 becomes 2.
        if (GameManager.instance.SelectedBoomie.Equals (0)) {
            GameManager.instance.SelectedBoomie = GameManager.instance.BommiesList.Count - 1;
        } else {
            GameManager.instance.SelectedBoomie = GameManager.instance.SelectedBoomie - 1;
        }
        Bommie.sprite = GameManager.instance.BommiesList[GameManager.instance.SelectedBoomie];
        PlayerPrefs.SetInt (Constant.Prefs_BOOMIE_CURENT, GameManager.instance.SelectedBoomie);
        Debug.Log ("PlayerPrefs.GetInt (Constant.Prefs_BOOMIE_CURENT) => " + PlayerPrefs.GetInt (Constant.Prefs_BOOMIE_CURENT));
        if (!Button_Next.interactable)
            Button_Next.interactable = true;

    }

    /// <summary>
    /// The purchase goes through MainInApp, and this panel changes no coin value itself.
    /// </summary>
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
