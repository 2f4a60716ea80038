/*
 * Row bonus that throws each passing ball in a random direction and marks its row object for
 * removal at the next row move down. It stays in place until then, so it can bounce several balls.
 * On the continue event it destroys itself if it lies below y = 0.
 */
using UnityEngine;

public class BounceBonus : MonoBehaviour
{
    RowObject rowObject;

    void Awake ()
    {
        rowObject = GetComponent<RowObject> ();
    }

    private void OnEnable ()
    {
        GameManager.del_OnContinued += new GameManager.Del_OnContinue (OnContinueCall);
    }

    private void OnDisable ()
    {
        GameManager.del_OnContinued -= new GameManager.Del_OnContinue (OnContinueCall);
    }

    private void OnTriggerEnter2D (Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball") { 
            // The row object is only marked here; it is destroyed later, not at once.
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
           
            Ball b = coll.transform.parent.GetComponent<Ball> ();
            // Blocks Ball's slow-ball kick for 0.5 s so that kick does not fire on top of the new
            // direction.
            b.DisableGravityEffect ();
            SetRandomBallDirection (b);

            SoundsManager.instance.PlayBounceAudio ();
        }
    }

    void SetRandomBallDirection (Ball ball)
    {

        int randomPick = Random.Range (0, 5);
        // clear velocity
        if (ball.rigidBody == null) {
            return;
        }

        // The old velocity is cleared, so the new motion comes only from the added force, using
        // the same five directions and sizes as Ball's kicks.
        ball.rigidBody.velocity = Vector2.zero;
        

        switch (randomPick) {
            case 0:
                ball.rigidBody.AddForce (Vector2.up * ball.velocity);
                break;
            case 1:
                ball.rigidBody.AddForce ((Vector2.up + Vector2.right) * ball.velocity / 1.5f);
                break;
            case 2:
                ball.rigidBody.AddForce ((Vector2.up + Vector2.left) * ball.velocity / 1.5f);
                break;
            case 3:
                ball.rigidBody.AddForce ((Vector2.left + Vector2.down * 0.1f) * ball.velocity);
                break;
            case 4:
                ball.rigidBody.AddForce ((Vector2.right + Vector2.down * 0.1f) * ball.velocity);
                break;
            // Unreachable, since Range(0, 5) only returns 0 to 4.
            default:
                break;
        }
    }

    private void OnContinueCall ()
    {
        // The limit here is y < 0, while BombBonus compares against Constant.LastRowPosition.
        if (transform.position.y < 0) {
            rowObject.DestroySelf ();
        }
    }
}
