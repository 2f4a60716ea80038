/*
 * Pickup that adds five balls when the first ball passes through it. Ammo and CanonClock.ExtraAdd
 * each rise by 5, CanonClock's displays refresh, a text appears and the pickup removes itself
 * after a short delay. It is also removed on the 10th row update after enabling, since the count
 * must exceed MaxTurn 9, and on continue when below Constant.LastRowPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pluse5Bonous : MonoBehaviour
{
    RowObject rowObject;
    int CurrentTurn;
    bool IsTaken;
    int MaxTurn = 9;
    // Use this for initialization
    void Start()
    {
        rowObject = GetComponent<RowObject>();
    }

    void OnEnable()
    {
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
        if (CurrentTurn > MaxTurn)
            StartCoroutine(DestroyObject());
    }


    void OnTriggerEnter2D(Collider2D coll)
    {
        // Only the first ball through takes the pickup; it stays until the delayed destroy.
        if (coll.transform.parent.tag == "Ball" && !IsTaken)
        {
            IsTaken = true;
            // Both counters move by the same 5 before the CanonClock refresh calls.
            ShootHandler.instance.ammos += 5;
            CanonClock.Instance.ExtraAdd += 5;
            CanonClock.Instance.UpdateCanonTopBalls();
            CanonClock.Instance.UpdateCanonClock();
            StartCoroutine(DestroyObject());
            InstantiatePlusOneText();
            SoundsManager.instance.PlayPlusOneAudio();
        }
    }

    IEnumerator DestroyObject()
    {
        // Removal waits until the end of the frame and then the following physics step.
        yield return new WaitForEndOfFrame();
        yield return new WaitForFixedUpdate();
        rowObject.DestroySelf();
    }

    void InstantiatePlusOneText()
    {
        Instantiate(Resources.Load("BallPlus1"), transform.position, Quaternion.identity);
    }

    void OnContinueCall()
    {
        if (transform.position.y < Constant.LastRowPosition)
        {
            rowObject.DestroySelf();
        }
    }

}
