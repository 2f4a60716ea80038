/*
 * An empty row slot that removes itself through RowObject.DestroySelf, after a frame and
 * physics-step delay, once it drops below world y -1.5, or immediately on continue if it is below
 * LastRowPosition.
 */
using System.Collections;
using UnityEngine;

public class Empty_block : MonoBehaviour
{
    private RowObject rowObject;

    bool Isremoved;

    private void Awake()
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
        // Isremoved keeps FixedUpdate from starting a second removal while the delayed coroutine
        // is pending.
        if (!Isremoved)
        {
            if (this.transform.position.y < -1.5f)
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


    void OnContinueCall()
    {
        if (transform.position.y < Constant.LastRowPosition)
        {
            rowObject.DestroySelf();
        }
    }
}
