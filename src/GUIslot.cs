/*
 * A daily bonus slot panel: StartSlotClick clears the resume flag, spins three reels with
 * staggered starts and stops, then awards 2, 5 or 10 rush points and shows the new total;
 * AllRightClick closes the panel after a delay and restores the main menu's bonus state. The two
 * buttons swap so only one is usable at a time, and OnEnable resets them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GUIslot : MonoBehaviour
{

    #region Variables

    public static GUIslot Instance;
    public SlotReel Slotreel1;
    public SlotReel Slotreel2;
    public SlotReel Slotreel3;

    public Animator AnimHandle;
    [HideInInspector]
    public int RandomRush;

    public GameObject BTslot;
    public GameObject BTallright;

    public Text TXTrush;

    #endregion

    #region BuildInMethods

    private void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        BTslot.SetActive(true);
        BTallright.SetActive(false);

    }

    #endregion

    #region ClassMethods

    public void Active()
    {
        gameObject.SetActive(true);
    }

    public void Deactive()
    {
        gameObject.SetActive(false);
    }

    #endregion

    public void StartSlotClick()
    {
        SoundsManager.instance.PlayDailyBounus();
        // Setting ResumeGame to 0 means Coin no longer requests saves until the key is set to 1
        // again.
        PlayerPrefs.SetInt(Constant.ResumeGame, 0);
        StartCoroutine(StartSlotMachine());
        // Hiding the slot button prevents a second spin while one is running.
        BTslot.SetActive(false);
        AnimHandle.SetTrigger("Anim");
    }

    public void AllRightClick()
    {     
         BTallright.SetActive(false);
        // Invoke calls Deactive by name after one second, so renaming that method requires
        // changing this string too.
        Invoke("Deactive", 1f);
        MainMenuGUI.instance.Bonus_obj.SetActive(true);
        MainMenuGUI.instance.change_bonusImage.sprite = MainMenuGUI.instance.bonus_n;
        MainMenuGUI.instance.SetFreeCoins();

        MatrixManager.Instance.BonusClickApi();
    }

    IEnumerator StartSlotMachine()
    {

        Slotreel1.StartReelAnimation(0f);
        Slotreel2.StartReelAnimation(.2f);
        Slotreel3.StartReelAnimation(.4f);

        yield return new WaitForSeconds(3f);

        // Random.value lies in [0, 1]: above 0.9 gives 10 points (about 10%), above 0.7 gives 5
        // (about 20%), otherwise 2; e.g. 0.8 gives 5.
        float TempPercentage = Random.value;
        if (TempPercentage > .9f)
        {
            RandomRush = 2;
        }
        else if (TempPercentage > .7f)
        {
            RandomRush = 1;
        }
        else
        {
            RandomRush = 0;
        }

        // Reels stop one second apart, then 2.5 seconds pass before the reward is applied.
        Slotreel1.StopReelAnimation(0f);
        Slotreel2.StopReelAnimation(1f);
        Slotreel3.StopReelAnimation(2f);

        yield return new WaitForSeconds(2.5f);

        switch (RandomRush)
        {
            case 1:
                ScoreHandler.instance.increaseRushPoints(5);
                MatrixManager.Instance.earnRushFromBonus += 5;
                break;
            case 2:
                ScoreHandler.instance.increaseRushPoints(10);
                MatrixManager.Instance.earnRushFromBonus += 10;
                break;
            default:
                ScoreHandler.instance.increaseRushPoints(2);
                MatrixManager.Instance.earnRushFromBonus += 2;
                break;
        }

        // Shows the total rush amount after the award, not only the points just won.
        TXTrush.text = ScoreHandler.instance.RushAmount.ToString();
        BTallright.SetActive(true);

    }

}
