/*
 * Runs the lobby screen: it starts normal or rush games, toggles music, opens popups and tracks a
 * timed bonus kept in PlayerPrefs. The bonus is a small state machine on the key "First Time Bomus
 * give". It is 0 on a fresh install, 1 after the first check (bonus offered), and 10 once claimed,
 * which starts a two-hour wait from the stored TICK_TIME. OnEnable seeds defaults and runs
 * LobbyBonusChecker to create or read TICK_TIME. It then starts GetPerfectClock every second and
 * the RefreshBonusEverySecond coroutine, which keep the buttons, sprite and timer text in step.
 * The static instance points to the last menu that ran Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class MainMenuGUI : MonoBehaviour
{
    public GameObject superStartTutorial;
    public Animator Looby_Anim;
    public static MainMenuGUI instance;
    public GameObject SoundOnObj;
    public GameObject SoundOffObj;
    public GameObject FreeCoinspopupObj;
    public GameObject RushGUIobj;
    public Text Timer;
    private float timer;
    private float TimeCount;
    public Sprite bonus_y;
    public Sprite bonus_n;
    public Image change_bonusImage;
    /// <summary>
    /// True while the bonus can be claimed. GetPerfectClock and the first-time path set it and
    /// OnLobbyBonusClick clears it. Update reads it every frame and the coroutine reads it once a
    /// second.
    /// </summary>
    bool IsBonusAvailableYes = false;
    public GameObject Bonus_obj;
    public GameObject FirstTapGuideObj;
    public SpriteRenderer OriginalCanon;
    public GUIslot SlotScript;
    public GameObject BTFreeCoins, BTBonus;
    public Animator AnimBonus;
    public Text TextBonus, TXTRushbalance;

    private DateTime currentDate;
    private DateTime oldDate;
    private DateTime currentDateupdate;
    void Awake()
    {
        Looby_Anim.SetTrigger("Anim");
        instance = this;
    }
    void OnEnable()
    {
        // Once the tutorial key is nonzero, the first-tap guide is hidden and the cannon sprite is
        // shown in its place.
        if (PlayerPrefs.GetInt("TUTORIALSHOWN") != 0)
        {
            FirstTapGuideObj.SetActive(false);
            OriginalCanon.enabled = true;
        }
        // SoundDefaultsSet works as a one-time flag. The first enable stores 100 there and turns
        // music and Exp on, so SoundCheck below reads a set music_status. Later enables leave the
        // player's choices alone.
        if (PlayerPrefs.GetInt("SoundDefaultsSet", 0) == 0)
        {
            PlayerPrefs.SetInt("SoundDefaultsSet", 100);
            PlayerPrefs.SetInt("Exp_status", 1);
            PlayerPrefs.SetInt("music_status", 1);
        }

        // LobbyBonusChecker must run before GetPerfectClock because its first-run branch writes
        // TICK_TIME, which GetPerfectClock parses. The repeating call also waits one second before
        // its first run.
        StartCoroutine("RefreshBonusEverySecond");
        SoundCheck();
        this.Invoke("OnAddScoreToLeaderBorad", 1f);
        LobbyBonusChecker();
        InvokeRepeating("GetPerfectClock", 1f, 1f);
    }
    void OnDisable()
    {
        // OnEnable starts a new repeating call each time the menu is shown, so cancelling here
        // keeps only one running.
        CancelInvoke("GetPerfectClock");
    }
    void Start()
    {
    }
    void Update()
    {
        // This is checked every frame, so the tutorial keeps reopening until ActiveSuperRushOnAds
        // stores 100 under superstart_first_time.
        if (PlayerPrefs.GetInt("superstart_first_time") == 0 && Constant.Ball10x_Prize >= 500)
        {
            superStartTutorial.SetActive(true);
        }

        // Only the available state is enforced here. Switching back to the unavailable look is
        // left to the coroutine.
        if (IsBonusAvailableYes)
        {
            this.Bonus_obj.SetActive(false);
            this.change_bonusImage.sprite = bonus_y;
        }

       
    }
    public void OnShopButtonClick()
    {
        this.gameObject.SetActive(false);
        GUIManager.instance.ShowShopGUI();
    }

    public void OnPlayButtonClick()
    {
        // Normal run: rows move at normal speed, the resume-row flag is cleared and the count
        // under Constant.gameoverCount is raised by one before StartGame; the menu then hides
        // itself.
        GameManager.instance.IsContinueNormal = true;
        RowsManager.instance.RowsMoveSpeed = Constant.NormalRowSpeed;
        MatrixManager.Instance.ResetMatrixManager();
        PlayerPrefs.SetInt(MatrixManager.Instance.GameOverSendDate, 0);
        PlayerPrefs.SetInt(Constant.gameoverCount, PlayerPrefs.GetInt(Constant.gameoverCount) + 1);
        Debug.Log(PlayerPrefs.GetInt(Constant.gameoverCount));
        SoundsManager.instance.PlayButtonAudio();
        PlayerPrefs.SetInt(Constant.GenerateResumeRow, 0);
        MatrixManager.Instance.countTimeBool = true;
        GameManager.instance.StartGame();

        MarkovCollectingDataManager.Instance.UpdateMarkovStartTime();
        this.gameObject.SetActive(false);
        GameManager.instance.IsHighscoreAllow = true;
    }

    public void OnRateButtonClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.quadaro.boombricksrush");
    }

    public void ActiveSuperRushOnAds()
    {
        // Rush variant of OnPlayButtonClick. It uses the rush row speed, marks the game as a super
        // rush, raises superstartedd by one and records that super start was used.
        GameManager.instance.IsContinueNormal = false;
        RowsManager.instance.RowsMoveSpeed = Constant.RushRowSpeed;
        GameManager.instance.StartGame();
        this.gameObject.SetActive(false);

        MatrixManager.Instance.ResetMatrixManager();
        PlayerPrefs.SetInt(MatrixManager.Instance.GameOverSendDate, 0);
        MatrixManager.Instance.GenerateRandomString();
        MatrixManager.Instance.CurrentGameTimeSave();
        MatrixManager.Instance.countTimeBool = true;
        MatrixManager.Instance.superRushgame = true;
        MatrixManager.Instance.superstartedd++;
        PlayerPrefs.SetString(MatrixManager.Instance.saveSuperStartUsed, "true");
        // The first-time flag is stored only while the tutorial is visible, so Update stops
        // showing it after the first rush started from it.
        if (superStartTutorial.activeSelf)
        {
            superStartTutorial.SetActive(false);
            PlayerPrefs.SetInt("superstart_first_time", 100);
        }

        GameManager.instance.IsHighscoreAllow = true;
    }

    public void OnBuyCoin()
    {
        SoundsManager.instance.PlayButtonAudio();
        GameManager.instance.InAppObj.SetActive(true);
    }

    public void OnLeaderBoard()
    {
        SoundsManager.instance.PlayButtonAudio();
        Leaderboard.instance.OnshowLeaderboard();
        MatrixManager.Instance.checkedLeaderboard = "true";
    }

    public void OnBoomBricksBtnTap()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.quadaro.boombricks");
    }
    public void OnSevenOutBtnTap()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.quadaro.sevenout");
    }
    public void OnInnBtnTap()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.quadaro.innn");
    }

    private void OnAddScoreToLeaderBorad()
    {
        Leaderboard.instance.OnReportScore();

        // LastUpdatedScore only grows. For example, with 120 stored, a high score of 150 stores
        // 150, while 90 leaves 120 in place.
        if (ScoreHandler.instance.highScore > LastUpdatedScore)
        {
            
            LastUpdatedScore = ScoreHandler.instance.highScore;
           
        }

        TXTRushbalance.text = ScoreHandler.instance.RushAmount.ToString();

        if (!GameManager.instance.IsContinueNormal && PlayerPrefs.GetInt(Constant.RateusPrefas, 4) != 0 && ScoreHandler.instance.numberOfGames >= PlayerPrefs.GetInt(Constant.RateusPrefas, 4))
        {
            
        }
       


    }

    /// <summary>
    /// Backed by PlayerPrefs, so it lasts across sessions; it reads 0 until first written.
    /// </summary>
    int LastUpdatedScore
    {
        get { return PlayerPrefs.GetInt("LastUpdatedScore_MP",0); }
        set { PlayerPrefs.SetInt("LastUpdatedScore_MP", value); }
    }

    public void OnFreeCoins()
    {
        SoundsManager.instance.PlayButtonAudio();
        FreeCoinspopupObj.SetActive(true);
    }

    public void OnboomieSelectbtnTap()
    {
        SoundsManager.instance.PlayButtonAudio();
        GameManager.instance.BoomieSelectObj.SetActive(true);
    }

    public void OnShareScore()
    {
        SoundsManager.instance.PlayButtonAudio();
    }

    void SoundCheck()
    {
        if (PlayerPrefs.GetInt("music_status") == 1)
        {
            SoundOnObj.SetActive(true);
            SoundOffObj.SetActive(false);
        }
        else
        {
            SoundOnObj.SetActive(false);
            SoundOffObj.SetActive(true);
        }
    }

    /// <summary>
    /// Handles a tap on the visible "on" icon, so it turns music off: it writes 0 to both
    /// music_status and the Constant.SoundPrefsName key and swaps the icons. OnSoundOffClick
    /// mirrors it and writes 1.
    /// </summary>
    public void OnSoundOnClick()
    {
        PlayerPrefs.SetInt("music_status", 0);
        SoundsManager.instance.PlayButtonAudio();
        PlayerPrefs.SetInt(Constant.SoundPrefsName, 0);
        SoundOnObj.SetActive(false);
        SoundOffObj.SetActive(true);
        SoundsManager.instance.PlayLoobySound();
        
        MatrixManager.Instance.soundStatus = "OFF";
    }
    public void OnSoundOffClick()
    {
        PlayerPrefs.SetInt("music_status", 1);
        SoundsManager.instance.PlayButtonAudio();
        PlayerPrefs.SetInt(Constant.SoundPrefsName, 1);
        SoundOnObj.SetActive(true);
        SoundOffObj.SetActive(false);
        SoundsManager.instance.PlayLoobySound();

        MatrixManager.Instance.soundStatus = "ON";
    }

    //====================Lobby Bonus Section
    public void OnLobbyBonusClick()
    {
        // Value 10 marks the bonus as claimed. In that state GetPerfectClock shows the countdown
        // and RefreshBonusEverySecond keeps looping.
        PlayerPrefs.SetInt("First Time Bomus give", 10);
        IsBonusAvailableYes = false;
        SoundsManager.instance.PlayButtonAudio();

        // Overwriting TICK_TIME restarts the two-hour wait from this claim.
        StoreTimeNow();
        SlotScript.Active();
        // Keeps a running count of claimed bonuses under the MatrixManager key.
        PlayerPrefs.SetInt(MatrixManager.Instance.saveBonus, PlayerPrefs.GetInt(MatrixManager.Instance.saveBonus) + 1);
    }

    void LobbyBonusChecker()
    {
        
        // The free-coins look is the default until a bonus state below replaces it.
        SetFreeCoins();
        // TICKTIME_START is a one-time flag (100 once set). The first run stores the current time,
        // so the first two-hour window starts from the first time the menu is shown.
        if (PlayerPrefs.GetInt("TICKTIME_START", 0) == 0)
        {
            StoreTimeNow();
            SetFreeCoins();
            PlayerPrefs.SetInt("TICKTIME_START", 100);
        }
        else
        {
            currentDate = DateTime.Now;
            // TICK_TIME holds DateTime.ToBinary written as a decimal string, and FromBinary turns
            // it back into a DateTime.
            long temp = Convert.ToInt64(PlayerPrefs.GetString("TICK_TIME"));
            DateTime oldDate = DateTime.FromBinary(temp);
            TimeSpan difference = currentDate.Subtract(oldDate);
            timer = difference.Seconds;
            TimeCount = 0;
        }

        // State 0 becomes 1 here, so the bonus is offered from the next time the menu is shown.
        if (PlayerPrefs.GetInt("First Time Bomus give") == 0)
        {
            PlayerPrefs.SetInt("First Time Bomus give", 1);
        }
        else if (PlayerPrefs.GetInt("First Time Bomus give") == 1)
        {
            // State 1 means the bonus is offered before any claim, so the claim button is shown at
            // once without waiting two hours.
            IsBonusAvailableYes = true;
            this.Bonus_obj.SetActive(false);
            this.change_bonusImage.sprite = bonus_y;
            SetLobbyBonus();
            FirstTimeBonusAvailableClick();
        }
        else
        {

        }
    }

    /// <summary>
    /// Sets the same three animator flags as GetPerfectClock's ready branch: idle off, available
    /// on, turn off.
    /// </summary>
    public void FirstTimeBonusAvailableClick()
    {
        IsBonusAvailableYes = true;
        AnimBonus.SetBool("b_idel", false);
        AnimBonus.SetBool("b_avail", true);
        AnimBonus.SetBool("b_turn", false);
    }

    void StoreTimeNow()
    {
        // ToBinary keeps the DateTime kind, so the local time comes back unchanged when the string
        // is parsed back.
        PlayerPrefs.SetString("TICK_TIME", DateTime.Now.ToBinary().ToString());
    }

    /// <summary>
    /// SetLobbyBonus and SetFreeCoins are exact opposites: each shows one of the two buttons and
    /// hides the other.
    /// </summary>
    void SetLobbyBonus()
    {
        TextBonus.text = "BONUS GAME";
        BTFreeCoins.SetActive(false);
        BTBonus.SetActive(true);
    }
    public void SetFreeCoins()
    {
        TextBonus.text = "FREE RUSH";
        BTFreeCoins.SetActive(true);
        BTBonus.SetActive(false);
    }

    /// <summary>
    /// Compares now with TICK_TIME plus two hours. Once the ready time has passed, the span is zero
    /// or positive and all its parts are zero or above. Before that, all its parts are zero or
    /// negative.
    /// </summary>
    void GetPerfectClock()
    {
        long temp = Convert.ToInt64(PlayerPrefs.GetString("TICK_TIME"));
        DateTime oldDate = DateTime.FromBinary(temp);
        DateTime ReadyDate = oldDate.AddHours(2);
        currentDateupdate = DateTime.Now;
        TimeSpan difference = currentDateupdate.Subtract(ReadyDate);
        int hh = difference.Hours;
        int mm = difference.Minutes;
        int ss = difference.Seconds;

        // Example: TICK_TIME at 10:00:00 gives a ready time of 12:00:00. At 11:15:30 the span is
        // -0:44:30, so mm is -44 and this branch is skipped. At 12:00:05 all parts are zero or
        // above and the bonus opens.
        if (hh >= 0 && mm >= 0 && ss >= 0)
        {
            IsBonusAvailableYes = true;
            SetLobbyBonus();
            this.Bonus_obj.SetActive(false);
            this.change_bonusImage.sprite = bonus_y;
            AnimBonus.SetBool("b_idel", false);
            AnimBonus.SetBool("b_avail", true);
            AnimBonus.SetBool("b_turn", false);
        }
       else if (PlayerPrefs.GetInt("First Time Bomus give") == 10)
        {
            // The countdown is shown only in the claimed state. Before the first claim, the panel
            // keeps whatever LobbyBonusChecker set.
            IsBonusAvailableYes = false;
            AnimBonus.SetBool("b_idel", false);
            AnimBonus.SetBool("b_avail", false);
            AnimBonus.SetBool("b_turn", true);
            // Negating each part turns the span -0:44:30 into hh 0, mm 44, ss 30, shown as
            // "00:44:30".
            if (hh < 0)
            {
                hh *= -1;
            }
            if (mm < 0)
            {
                mm *= -1;
            }
            if (ss < 0)
            {
                ss *= -1;
            }
            Timer.text = hh.ToString("00") + ":" + mm.ToString("00") + ":" + ss.ToString("00");
        }



    }




    public void sevenOutgamelink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.quadaro.sevenout&hl=en");
    }



    /// <summary>
    /// Re-checks every second by starting a fresh copy of itself. The loop only runs while the
    /// bonus is in the claimed state, and it ends when the object is deactivated.
    /// </summary>
    IEnumerator RefreshBonusEverySecond()
    {
        if (PlayerPrefs.GetInt("First Time Bomus give") == 10)
        {


            // Unlike Update, this branch also restores the unavailable look and the free-coins
            // button while the flag is false.
            if (IsBonusAvailableYes)
            {
 
                Bonus_obj.SetActive(false);
                this.change_bonusImage.sprite = bonus_y;
                SetLobbyBonus();
            }
            else
            {
             
                Bonus_obj.SetActive(true);
                this.change_bonusImage.sprite = bonus_n;
                SetFreeCoins();
            }
            yield return new WaitForSeconds(1f);
            StartCoroutine("RefreshBonusEverySecond");
        }
    }
}
