/*
 * Pickup that gives one extra ball when the first ball passes through it. It updates CanonClock's
 * counters and displays, shows a +1 text and removes itself after a short delay. It expires once a
 * row update finds it at or below world y 0.25, and on continue it is removed when below
 * Constant.LastRowPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlusBonus : MonoBehaviour
{
    RowObject rowObject;
    int CurrentTurn;
    bool IsTaken;
    int MaxTurn = 9;
    /// <summary>
    /// World y at or below which a row update removes the pickup.
    /// </summary>
    float LastPosY = 0.25F;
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
        // The lifetime here depends on position rather than on CurrentTurn.
        if (transform.position.y <= LastPosY)
            StartCoroutine(DestroyObject());
    }


    void OnTriggerEnter2D(Collider2D coll)
    {
        // Only the first ball through takes the pickup; it stays until the delayed destroy.
        if (coll.transform.parent.tag == "Ball" && !IsTaken)
        {
            IsTaken = true;
            // Ammo and ExtraAdd are both raised before the two CanonClock refresh calls.
            ShootHandler.instance.ammos++;
            CanonClock.Instance.ExtraAdd++;
            CanonClock.Instance.UpdateCanonTopBalls();
            CanonClock.Instance.UpdateCanonClock();
            StartCoroutine(DestroyObject());
            InstantiatePlusOneText();
            SoundsManager.instance.PlayPlusOneAudio();
        }
    }
    IEnumerator DestroyObject()
    {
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
