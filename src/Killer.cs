/*
 * Row obstacle that destroys a ball touching it and resets MainBall when BallsContainer then
 * reports no children. A hit also flags the obstacle for removal at the row's next move-down. It
 * removes itself once it falls below y = -1.5, and on continue when it is under
 * Constant.LastRowPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Killer : MonoBehaviour
{

    RowObject rowObject;
    bool Isremoved;

    void Awake()
    {
        rowObject = GetComponent<RowObject>();
    }

    void OnEnable()
    {
        GameManager.del_OnContinued += OnContinueCall;
    }
    void OnDisable()
    {
        GameManager.del_OnContinued -= OnContinueCall;
    }

    void FixedUpdate()
    {
        // Isremoved makes the fall-out check start the delayed removal only once, instead of on
        // every physics tick.
        if (!Isremoved)
        {
            if (transform.position.y < -1.5f)
            {
                Isremoved = true;
                OnRemoveMe();
            }
        }
    }
    void OnRemoveMe()
    {
        StartCoroutine(DestroyObject());
    }
    IEnumerator DestroyObject()
    {

        yield return new WaitForEndOfFrame();
        yield return new WaitForFixedUpdate();
        rowObject.DestroySelf();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            if (coll.transform.parent.GetComponent<Ball>())
            {
                Ball BallHit = coll.transform.parent.GetComponent<Ball>();
                KillTheBall(BallHit);
            }
            // The flag and the skull sound apply to any Ball-tagged parent, even one without a
            // Ball component.
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
            SoundsManager.instance.PlaySkullHitAudio();
        }
    }
    void KillTheBall(Ball ArgBall)
    {
        ArgBall.returningToPointer = true;
        ArgBall.DestroyBall();
        if (BallsContainer.instance.childCount() == 0)
            MainBall.instance.Reset();

    }



    void OnContinueCall()
    {
        if (transform.position.y < Constant.LastRowPosition)
        {
            rowObject.DestroySelf();
        }
    }

}
