/*
 * Row obstacle that splits a ball passing through it. The hit ball and a clone spawned at the
 * obstacle are both marked so neither splits again, and the clone is pushed in one of five random
 * directions. A hit also flags the sibling RowObject for removal at the row's next move-down.
 * While enabled it follows GameManager's row and continue events: it spawns RedPartObj and removes
 * itself once its turn count runs out, and on continue it removes itself without effect when below
 * Constant.LastRowPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Iron_ball : MonoBehaviour
{
    RowObject rowObject;
    int CurrentTurn;
    /// <summary>
    /// Checked with a strict greater-than, so with 11 the obstacle is removed on the 12th row
    /// update after it is enabled.
    /// </summary>
    int MaxTurn = 11;
    public GameObject RedPartObj;
    GameObject ironballobj;

    void Awake ()
    {
        rowObject = GetComponent<RowObject>();
    }
    private void Start()
    {
        ironballobj = (GameObject)Resources.Load("Iron");        
    }

    void OnEnable ()
    {
        GameManager.del_OnContinued += OnContinueCall;
        GameManager.del_OnRowNumberUpdated += OnUpdateRow;
    }

    void OnDisable()
    {
        GameManager.del_OnRowNumberUpdated -= OnUpdateRow;
        GameManager.del_OnContinued -= OnContinueCall;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            DoubleTheBall(coll.transform.parent.gameObject);
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
            SoundsManager.instance.PlayHyperHitSoundOnce();
        }
    }



    void OnUpdateRow()
    {
        CurrentTurn++;

        if (CurrentTurn > MaxTurn)
            StartCoroutine(DestroyObject());
    }

    void DoubleTheBall(GameObject ArgObj)
    {
        // Splits only during play and only for balls not yet marked, so each ball can trigger at
        // most one split here.
        if (GameManager.instance.gameState == GameManager.GameState.game &&
            ArgObj.GetComponent<Ball>() != null && !ArgObj.GetComponent<Ball>().IsHyperFinish)
        {
            ArgObj.GetComponent<Ball>().IsHyperFinish = true;
            GameObject ball_gameobject = GameObject.Instantiate(GameObject.Find("Ball"), this.transform.position, Quaternion.identity);
            Ball ball = ball_gameobject.GetComponent<Ball>();
            ball.transform.SetParent(BallsContainer.instance.transform);
            ball.IsHyperFinish = true;
            // Integer Range excludes 5, giving 0 to 4. The diagonal vectors are not normalised, so
            // up plus right pushes about 1.41 times as hard as straight up, while case 3 pushes
            // along (-1, -0.1).
            int RandNumber = UnityEngine.Random.Range(0, 5);
            if (RandNumber == 0)
                ball.rigidBody.AddForce(Vector2.up* ball.velocity);
            else if (RandNumber == 1)
                ball.rigidBody.AddForce((Vector2.up + Vector2.right) * ball.velocity);
            else if (RandNumber == 2)
                ball.rigidBody.AddForce((Vector2.up + Vector2.left) * ball.velocity);
            else if (RandNumber == 3)
                ball.rigidBody.AddForce((Vector2.left + Vector2.down * 0.1f) * ball.velocity);
            else if (RandNumber == 4)
                ball.rigidBody.AddForce((Vector2.right + Vector2.down * 0.1f) * ball.velocity);
        }
    }

    void OnContinueCall()
    {
        if (transform.position.y < Constant.LastRowPosition)
        {
            rowObject.DestroySelf();
        }
    }

    IEnumerator DestroyObject()
    {
        // Removal waits for the end of the frame and then for the next physics step.
        yield return new WaitForEndOfFrame();
        yield return new WaitForFixedUpdate();
        InstantiateDestroyParticle();
        rowObject.DestroySelf();
    }
    private void InstantiateDestroyParticle()
    {

        GameManager.instance.BoomPartCount = 0;
        GameObject.Instantiate(RedPartObj, transform.position, Quaternion.identity);
    }
}
