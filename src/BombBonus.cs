/*
 * Row bonus that explodes when a ball passes through it: it hides its sprite, turns on the blast
 * and collider objects, plays a sound, and destroys its row object 0.8 s later. While enabled it
 * also listens for the game's continue event and removes itself if it sits below the last row
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombBonus : MonoBehaviour
{
    RowObject rowObject;

    public GameObject ColliderObj;
    public GameObject BlastObj;
    public SpriteRenderer MainSprite;

    bool IsUsed;

    void Start ()
    {
        rowObject = GetComponent<RowObject> ();
    }

    private void OnEnable ()
    {
        // Removing a freshly built delegate works because delegates compare equal by target and
        // method.
        GameManager.del_OnContinued += new GameManager.Del_OnContinue (OnContinueCall);
    }

    private void OnDisable ()
    {
        GameManager.del_OnContinued -= new GameManager.Del_OnContinue (OnContinueCall);
    }

    private void OnTriggerEnter2D (Collider2D coll)
    {
        // The collider's parent carries the Ball tag; IsUsed makes the blast fire only once.
        if (coll.transform.parent.tag == "Ball" && !IsUsed) {
            MainSprite.enabled = false;
            IsUsed = true;
            StartCoroutine (DestroyRun ());
        }
    }

    IEnumerator DestroyRun ()
    {
        BlastObj.SetActive (true);
        ColliderObj.SetActive (true);
        SoundsManager.instance.PlayBombOneAudio ();

        yield return new WaitForSeconds (0.8f);
        rowObject.DestroySelf ();
    }

    private void OnContinueCall ()
    {
        if (transform.position.y < Constant.LastRowPosition) {
            rowObject.DestroySelf ();
        }
    }


}
