/*
 * A rush-ball slot panel: the Go button plays an animation, cycles random digits for three
 * seconds, then picks and shows the real ball count and opens the super-rush offer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GUIrush : MonoBehaviour
{
    public Text TXTballs;
    public Text TXTballs2;

    public Animator AnimHandle;
    public Button BTgo;

    void OnEnable()
    {
        TXTballs.text = "0";
        TXTballs2.text = "0";
    }

    public void GoButtonClick()
    {
        AnimHandle.SetTrigger("Anim");
        StartCoroutine(StartMachine());
    }

    IEnumerator StartMachine()
    {
        SoundsManager.instance.PlayRushSlot();
        yield return new WaitForSeconds(2f);
        // Started by name so StopCoroutine with the same string can stop it three seconds later.
        StartCoroutine("DummyBallView");

        yield return new WaitForSeconds(3f);
        StopCoroutine("DummyBallView");
        // The int overload excludes its upper bound, so this yields 20 to 50; for 37, tens is 3
        // and units (3.7 − 3) × 10 is about 7, which the "0" format rounds to 7.
        Constant.RushBalls = Random.Range(20, 50 + 1);
        int tens = Constant.RushBalls / 10;
        float units = (Constant.RushBalls / 10f - tens) * 10f;
        TXTballs.text = tens.ToString();
        TXTballs2.text = units.ToString("0");
        yield return new WaitForSeconds(1f);
        MainMenuGUI.instance.ActiveSuperRushOnAds();
    }

    IEnumerator DummyBallView()
    {
        while (true)
        {
            // Fake digits show values from 20 to 59, changing every 0.1 seconds.
            int TempTens = Random.Range(2, 5 + 1);
            int TempUnits = Random.Range(0, 9 + 1);
            TXTballs.text = TempTens.ToString();
            TXTballs2.text = TempUnits.ToString();
            yield return new WaitForSeconds(0.1f);
        }
    }
}
