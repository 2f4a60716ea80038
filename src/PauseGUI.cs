/*
 * Pause overlay. Enabling it plays the In animation, syncs the music and Exp toggle icons with
 * PlayerPrefs, and freezes the game 0.5 s later by setting Time.timeScale to 0. Close and Home
 * both set timeScale back to 1 and cancel a freeze still pending. Close plays the Out animation
 * before hiding, while Home returns to the main menu and resets state at once. The toggles write
 * the same music_status and Exp_status keys the main menu reads.
 */
using UnityEngine;

public class PauseGUI : MonoBehaviour
{
    public GameObject music_on, music_off, exp_on, exp_off;
    public static PauseGUI Instance;

    public TutorialGUI tutorialGUI;
    public GameObject SoundOnObj, SoundOffObj;
    Animator AnimatorInOut;

    void Awake()
    {
        Instance = this;
        AnimatorInOut = this.gameObject.GetComponent<Animator>();
    }

    void OnEnable()
    {
        AnimatorInOut.SetTrigger("In");
        
        if (PlayerPrefs.GetInt("music_status") == 1)
        {
            music_on.SetActive(true);
            music_off.SetActive (false);
        }
        else {
            music_on.SetActive(false);
            music_off.SetActive(true );
        }

        if (PlayerPrefs.GetInt("Exp_status") == 1)
        {
            exp_on.SetActive(true);
            exp_off.SetActive(false);
        }
        else
        {
            exp_on.SetActive(false);
            exp_off.SetActive(true);
        }

        // Invoke runs on scaled time, so the freeze fires once the In animation has played for 0.5
        // s. Closing sooner cancels it.
        Invoke("StopTime",0.5f);
    }

    void StopTime()
    {
        Time.timeScale = 0;
    }

    void Update()
    {	
        
    }
    /// <summary>
    /// timeScale is restored first because Invoke runs on scaled time. At zero, the Deactivate call
    /// 0.7 s later would never fire. A StopTime still pending from opening is dropped.
    /// </summary>
    public void OnCloseButtonClick ()
    {
        Time.timeScale = 1;
        CancelInvoke("StopTime");
        SoundsManager.instance.PlayButtonAudio ();
        AnimatorInOut.SetTrigger("Out");
        Invoke("Deactivate",0.7f);
        MatrixManager.Instance.countTimeBool = true;
    }

    public void Activate()
    {
        this.gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        this.gameObject.SetActive(false);
    }

    public void onHomeButtonClick ()
    {
        // Normal speed is restored before leaving so the menu and the next game are not frozen.
        // StopTime is cancelled in case Home is tapped within the first 0.5 s.
        Time.timeScale = 1;
        CancelInvoke("StopTime");
        SoundsManager.instance.PlayButtonAudio();
        PlayerPrefs.SetInt(Constant.ResumeGame, 0);
        GUIManager.instance.ShowMainMenuGUI();
        Deactivate();
        MarkovCollectingDataManager.Instance.ResetMarkovValue();
        RowsManager.instance.OnResetPause();

    }
    public void TutorailClick()
    {
        SoundsManager.instance.PlayButtonAudio();
        tutorialGUI.Activate();
    }
	/// <summary>
	/// Handlers are named for the icon tapped: the "onn" one writes 0 and shows the off icon, and
	/// the "off" one writes 1.
	/// </summary>
	public void Exp_bt_onn(){
		PlayerPrefs.SetInt("Exp_status",0);
        exp_on.SetActive(false);
        exp_off.SetActive(true);
    }

	public void Exp_bt_off(){
		PlayerPrefs.SetInt("Exp_status",1);
        exp_on.SetActive(true);
        exp_off.SetActive(false);
    }

    public void Music_bt_onn()
    {
        PlayerPrefs.SetInt("music_status", 0);
        music_on.SetActive(false);
        music_off.SetActive(true);
        // Music stops at once here, while its partner below starts the lobby sound again.
        SoundsManager.instance.StopLoobySound();
        MatrixManager.Instance.soundStatus = "OFF";
    }

    public void Music_bt_off()
    {
        PlayerPrefs.SetInt("music_status", 1);
        music_on.SetActive(true);
        music_off.SetActive(false);
        SoundsManager.instance.PlayLoobySound();
        MatrixManager.Instance.soundStatus = "ON";
    }
}
