using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public enum GameState{menu, game, gameover, shop}
	public int hideHelpLineAfterXScore = 4900;

	[HideInInspector]
	public bool IsBoomAllow = true;
	public GameState gameState = GameState.menu;
	public bool oneMoreChanceUsed = false;
	public int BoomPartCount;

	public GameObject InAppObj;
	public GameObject opsyObj;
	public GameObject TutorialObj;
	public GameObject PauseObj;
	public GameObject TripleLazerObj;
	public GameObject RateusObj;
	public GameObject gameadsobj;
	public GameObject BoomieSelectObj;
	public Animator GameoverObj;
	public bool IsHighscoreAllow = false;

	[HideInInspector]
	public string AdsType = "";
	[HideInInspector]
	public bool IsGiftTurnRuning=false;
	[HideInInspector]
	public bool IsGoldenRowRunning=false;
	[HideInInspector]
	public bool IsContinueNormal=false;

	public List<Sprite> BommiesList;
	[SerializeField] private List<Sprite> Arr_Body;
	[SerializeField] private List<Sprite> Arr_Head;
	[SerializeField] private List<Sprite> Arr_LeftHand;
	[SerializeField] private List<Sprite> Arr_RightHand;
	[SerializeField] private List<Sprite> Arr_Cannon;

   public int SelectedBoomie;

   public GameObject FirstTapGuideObj;
   public SpriteRenderer OriginalCanon;
   private bool IsTripleLaserRun;
   private const string tutorialShownPlayerPrefsString = "TUTORIALSHOWN";
   string resumeGamePlayTime = "ResumePlayTime";

   public	GameObject RushLazerObj;
   public	GameObject RushHandObj;
   [HideInInspector]
   public bool RushLazerRun;
   bool IsRushLazer;

   void Awake()
    {
		instance = this;
   }

    // Use this for initialization
    protected void Start()
    {
        if (PlayerPrefs.GetInt("One_Time_Call") == 0)
        {
            PlayerPrefs.SetInt("One_Time_Call", 100);
            PlayerPrefs.SetString (Constant.AppsflyeShare, "No");
            PlayerPrefs.SetString (Constant.AppsflyerRate, "No");
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;

        SelectedBoomie = PlayerPrefs.GetInt(Constant.Prefs_BOOMIE_CURENT,0);

        Debug.Log("PlayerPrefs.GetInt (Constant.Prefs_BOOMIE_CURENT) => " +PlayerPrefs.GetInt (Constant.Prefs_BOOMIE_CURENT));

        if (PlayerPrefs.GetInt(tutorialShownPlayerPrefsString, 0) == 0)
            {
            PlayerPrefs.SetInt(tutorialShownPlayerPrefsString, 100);

            TapGuideFirst();
				MainMenuGUI.instance.OnPlayButtonClick ();
                        IsHighscoreAllow = false;
                    }

    }
	void TapGuideFirst()
	{
		OriginalCanon.enabled = false;
		FirstTapGuideObj.SetActive (true);
	}

    // Update is called once per frame
    protected void Update()
    {
        if (MainBall.instance.SpriteObj)
        {
            MainBall.instance.SpriteObj.GetComponent<SpriteRenderer>().sortingOrder = -1;
        }

    }

    public void LoadBoomie()
    {
        int index = SelectedBoomie;
        Character.instance.Boomie_Head.sprite = Arr_Head[index];
        Character.instance.Boomie_Body.sprite = Arr_Body[index];
        Character.instance.Boomie_lefthand.sprite = Arr_LeftHand[index];
        Character.instance.Boomie_righthand.sprite = Arr_RightHand[index];

        Character.instance.Boomie_Cannon.sprite = Arr_Cannon[index];
    }

	public void GameOver (bool IsDelay)
    {
        PlayerPrefs.SetInt(Constant.ResumeGame, 0);

        MatrixManager.Instance.totalCoins = PlayerPrefs.GetInt("SPECIALPOINTS");
        MatrixManager.Instance.finalStage = ScoreHandler.instance.score;
		gameState = GameState.gameover;

		ShootHandler.instance.ResetRushAuto ();
		ScoreHandler.instance.scoreReached = true;

	    if (oneMoreChanceUsed == true)
	    {
	        instance.gameState = GameManager.GameState.menu;
	        if (IsDelay)
	        {
	            GameoverObj.gameObject.SetActive(true);
	            GameoverObj.SetTrigger("Anim");
	            Invoke("ActiveLoobyNow", 2f);
	            if (PlayerPrefs.GetInt(MatrixManager.Instance.GameOverSendDate) == 0)
	            {
	                PlayerPrefs.SetInt(MatrixManager.Instance.GameOverSendDate, 100);
	                MatrixManager.Instance.MatrixDataSave();
	            }
	        }
	        else
	        {
	            Invoke("ActiveLoobyNow", 0.5f);
	        }
	    }
	    else
	    {
	        GUIManager.instance.ShowOneMoreChanceGUI();
	    }
	}

	void ActiveLoobyNow()
	{
		RowsManager.instance.OnResetPause ();
		GameoverObj.gameObject.SetActive(false);
		GUIManager.instance.ShowMainMenuGUI();
		ScoreHandler.instance.incrementNumberOfGames();
	}

	void GameOverAdsVisibility()
	{
		if (instance.IsContinueNormal == true) {
			ActiveLobbyGameADS ();
		} else 
		{
			instance.AdsType = Constant.AdsNormal;
#if UNITY_ANDROID
			IronSourceAdsDemo.Instance.ShowRewardedVideoButtonClicked ();
#endif
		}
	}

	void ActiveLobbyGameADS()
	{
#if UNITY_ANDROID
		IronSourceAdsDemo.Instance.ShowInterstitialButtonClicked ();
#endif

	}

	public void StartGame ()
    {
		ResetGame ();
		gameState = GameState.game;
	}

	public void ResetGame ()
    {
        IsGiftTurnRuning=false;
        oneMoreChanceUsed = false;
        IsGoldenRowRunning=false; 

        IsBoomAllow = true;
        ScoreHandler.instance.reset ();
		RowsManager.instance.Reset ();
		ShootHandler.instance.Reset ();
		BallsContainer.instance.Reset ();
		GraphicEffectsContainer.instance.Reset ();
		MainBall.instance.Reset ();
		LoadBoomie ();
    }

	public delegate void Del_OnBallChange();
	public static event Del_OnBallChange del_OnBallChanged;
	public static void FireBallChange()
    {
		if (del_OnBallChanged != null)
		{
			del_OnBallChanged();
        }
    }

	public delegate void Del_OnRowNumberUpdate ();
	public static event Del_OnRowNumberUpdate del_OnRowNumberUpdated;
	public static void FireRowNumberUpdate()
    {
		if (del_OnRowNumberUpdated != null)
		{
			del_OnRowNumberUpdated();
		}
	}

    public delegate void Del_OnContinue();
    public static event Del_OnContinue del_OnContinued;
	public static void FireOnContinue()
    {
		if (del_OnContinued != null)
		{
			del_OnContinued();
		}
    }
	public delegate void Del_OnTripleLaser();
    public static event Del_OnTripleLaser del_OnTripleLasered;
	public static void FireOnTripleLaser()
    {
		if (del_OnTripleLasered != null)
		{
			del_OnTripleLasered();
		}
    }
	public void TripleLazerHit()
	{
		if (IsTripleLaserRun == false) {
			IsTripleLaserRun = true;
			StartCoroutine (DisableTripleLazer ());
		}
	}
	IEnumerator DisableTripleLazer()
	{
		TripleLazerObj.SetActive (true);
		yield return new WaitForSecondsRealtime (0.1f);
		TripleLazerObj.SetActive (false);
		IsTripleLaserRun = false;

	}



	public void RushLazerStart()
	{
		StartCoroutine ("RushLazerEffect");
		IsRushLazer = true;
	}
	IEnumerator RushLazerEffect()
	{
		while (true)
		{
			while (ShootHandler.instance.isShooting == true)
			{
				
				yield return new WaitForEndOfFrame ();

			}
			IsRushLazer = false;
			RushLazerRun = true;

			RushLazerObj.SetActive (true);
			Handheld.Vibrate (); 
			GameBar.Instance.ElectroAnim.gameObject.SetActive (true);
			GameBar.Instance.ElectroAnim.SetTrigger("Anim");
			if (ScoreHandler.instance.score < 102) {
				Invoke ("RushLazerStop", 8.0f);
			} else {
				
				Invoke ("RushLazerStop", 10.0f);
			}
			SoundsManager.instance.CanonLaserStartSound ();
			if (PlayerPrefs.GetInt ("RUSH_HAND_FIRST", 0) == 0) {
				RushHandObj.SetActive (true);
				PlayerPrefs.SetInt ("RUSH_HAND_FIRST", 100);

			}
			yield return new WaitForSeconds (2.5f);
			GameBar.Instance.ElectroAnim.gameObject.SetActive (false);
			StopCoroutine ("RushLazerEffect");
			yield return new WaitForEndOfFrame ();

		}

	}
	public void RushLazerStop()
	{
		if (IsRushLazer == true) {
			StopCoroutine ("RushLazerEffect");
		}
		RushLazerRun = false;
		IsRushLazer = false;
		RushLazerObj.SetActive (false);
		SoundsManager.instance.CanonLaserStopSound ();
	}


}
