/*
 * Penalty pickup whose strength is chosen from the score each time it is enabled, and which
 * removes ammunition from ShootHandler when a ball touches it. The tier sets the sprite, the
 * lifetime in row updates and the amount taken. After a hit it shows a floating text and removes
 * itself through RowObject.DestroySelf after a short delay. It also removes itself without text
 * when its turns run out, or on continue when below Constant.LastRowPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinusBall : MonoBehaviour
{

    RowObject rowObject;
    int CurrentTurn;
    public SpriteRenderer minusImage;
    public Sprite minus_3;
    public Sprite minus_7;
    public Sprite minus_15;
    public Sprite minus_50;
    int MaxTurn;
    int minusNo;
    // Use this for initialization
    void Start()
    {
        rowObject = GetComponent<RowObject>();
    }

    private void OnEnable()
    {
        // The thresholds are strict: a score of exactly 500 lands in the 250 tier, 250 lands in
        // the 100 tier, and 100 lands in the lowest tier, which has a three-update lifetime.
        if (ScoreHandler.instance.score > 500)
        {
            minusImage.sprite = minus_50;
            MaxTurn = 4;
            minusNo = 4;
        }
        else if (ScoreHandler.instance.score > 250)
        {
            minusImage.sprite = minus_15;
            MaxTurn = 4;
            minusNo = 3;
        }
        else if (ScoreHandler.instance.score > 100)
        {
            minusImage.sprite = minus_7;
            MaxTurn = 4;
            minusNo = 2;
        }
        else
        {
            minusImage.sprite = minus_3;
            MaxTurn = 3;
            minusNo = 1;
        }
        GameManager.del_OnRowNumberUpdated += OnUpdateRow;
        GameManager.del_OnContinued += OnContinueCall;
    }
    void OnDisable()
    {
        GameManager.del_OnRowNumberUpdated -= OnUpdateRow;
        GameManager.del_OnContinued -= OnContinueCall;
    }
    void OnUpdateRow()
    {
        CurrentTurn++;
        // No text is shown when the pickup simply expires.
        if (CurrentTurn > MaxTurn)
            StartCoroutine(DestroyObject(false));
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            // The sound plays only when the Exp_status preference is 1; the ammunition effect
            // applies either way.
            if (PlayerPrefs.GetInt("Exp_status")==1)
            {
                SoundsManager.instance.minus3Audio.Play();
            }
         

            ReduceBalls();
            StartCoroutine(DestroyObject(true));
        }
    }
    void ReduceBalls()
    {

        // Each tier subtracts its amount only when ammo exceeds it and otherwise sets ammo to 1,
        // so ammo never ends below one here. For tier 2, 10 becomes 3 while 7 becomes 1.
        switch (minusNo)
        {
            case 1:
                if (ShootHandler.instance.ammos > 3)
                    ShootHandler.instance.ammos -= 3;
                else
                    ShootHandler.instance.ammos = 1;
                break;

            case 2:
                if (ShootHandler.instance.ammos > 7)
                    ShootHandler.instance.ammos -= 7;
                else
                    ShootHandler.instance.ammos = 1;
                break;

            case 3:
                if (ShootHandler.instance.ammos > 15)
                    ShootHandler.instance.ammos -= 15;
                else
                    ShootHandler.instance.ammos = 1;
                break;

            case 4:
                if (ShootHandler.instance.ammos > 50)
                    ShootHandler.instance.ammos -= 50;
                else
                    ShootHandler.instance.ammos = 1;
                break;
        }
    }
    IEnumerator DestroyObject(bool showText)
    {
        yield return new WaitForEndOfFrame();
        // Uses the same end-of-frame and physics-step delay before removal as the other row
        // objects.
        yield return new WaitForFixedUpdate();
        if (showText)
        {
            InstantiateMinusText();
        }
        rowObject.DestroySelf();
    }
    void InstantiateMinusText()
    {

        if (minusNo == 1)
        {
            Instantiate(Resources.Load("Ballminus3"), transform.position, Quaternion.identity);
        }
        else if (minusNo == 2)
        {
            Instantiate(Resources.Load("Ballminus7"), transform.position, Quaternion.identity);
        }
        else if (minusNo == 3)
        {
            Instantiate(Resources.Load("Ballminus15"), transform.position, Quaternion.identity);
        }
    }
    void OnContinueCall()
    {
        if (transform.position.y < Constant.LastRowPosition)
        {
            rowObject.DestroySelf();
        }
    }
}
