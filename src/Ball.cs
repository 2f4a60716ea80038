/*
 * Moves one shot ball: this component sits on a parent object whose child carries the Rigidbody2D,
 * collider and sprite, and BallCollisionListener passes the child's collisions into
 * OnChildCollisionEnter2D. Shoot launches the ball, Update holds its speed near ShootHandler's
 * fast or normal speed and kicks slow balls that hang above the pointer, and collisions add small
 * nudges to the velocity. For balls not under "MainBall", a coroutine started in Start waits for
 * the ball to fall below the pointer after a hit, then moveToPointer slides it onto the pointer
 * and destroys it. OnHyperBall and OnTurboBall clone the ball and launch each clone in a random
 * direction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Ball : MonoBehaviour
{
    // to be attached on the rigid body component
    public Rigidbody2D rigidBody;

    // collider will be attached to the parent of the game object
    // because we will move the parent game object
    // instead of this child game object
    public Collider2D childCollider;

    /// <summary>
    /// Flag to check if the ball has collided with anything so far.
    /// </summary>
    public bool collidedWithSomething = false;

    /// <summary>
    /// Force magnitude passed to AddForce by Shoot and by every random kick, both here and in
    /// BounceBonus; clones copy it.
    /// </summary>
    public float velocity = 400f;
    /// <summary>
    /// Distance per second for MoveTowards in moveToPointer: at 60 fps, 8 / 60 is about 0.13 units
    /// per frame.
    /// </summary>
    private float pointerReturnVelocity = 8f;

    /// <summary>
    /// Compared with the shop selection every frame; a mismatch rebuilds the sprite child.
    /// </summary>
    public string currentBallSpriteName;

    /// <summary>
    /// Once true, Update stops adjusting speed, and HandleReturnToPointer and JumpingBallManager
    /// will not start a second return.
    /// </summary>
    public bool returningToPointer;

    /// <summary>
    /// Set by FloorBugHandle on the second lower-bound exit; BottomBound reads it to force a return
    /// for the floor ball.
    /// </summary>
    public bool IsFloorExit;
    /// <summary>
    /// While true, the ball cannot start its return; it is cleared after the floor ball's one
    /// upward nudge, or at once for any other shop item.
    /// </summary>
    private bool IsSpecialBounceUse = true;
    /// <summary>
    /// True when the last hit was the lower bound; an upper-bound hit leaves it unchanged.
    /// </summary>
    private bool IsLowerBound;

    private void Awake ()
    {
        // The search starts at this object and goes down, so it finds the child's body; moves are
        // made on rigidBody rather than this transform.
        rigidBody = GetComponentInChildren<Rigidbody2D> ();
        childCollider = GetComponentInChildren<Collider2D> ();
    }

    /// <summary>
    /// Half-angles that split contact directions into top and side cones; they are set in Start
    /// from the ball's size.
    /// </summary>
    float topAngle;
    float sideAngle;

    void Start ()
    {
        // The main ball keeps its sorting order and never returns to the pointer on its own.
        if (transform.parent.name != "MainBall") {

            StartCoroutine (HandleReturnToPointer ());
            if (rigidBody.gameObject.GetComponent<SpriteRenderer> ()) {
                rigidBody.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 0;
            }
        }

        Vector2 ballSize = rigidBody.gameObject.GetComponent<CircleCollider2D> ().bounds.size;
        ballSize = Vector2.Scale (ballSize, transform.localScale);

        // Example: bounds 0.2 by 0.2 give atan(1) = 45°, so both cones are 45°; bounds 0.4 by 0.2
        // give a 63.4° top cone and 26.6° side cones.
        topAngle = Mathf.Atan (ballSize.x / ballSize.y) * Mathf.Rad2Deg;
        sideAngle = 90 - topAngle;

        // The slow-ball kick in Update is blocked for the first 0.5 s after spawn.
        Invoke ("ZeroGravityChecker", 0.5f);
        isGravityCheck = true;
    }

    public GameObject ironballobj;

    private bool IsAllowZeroGravity;
    private bool isGravityCheck;

    void ZeroGravityChecker ()
    {
        IsAllowZeroGravity = true;
    }

    /// <summary>
    /// Blocks the slow-ball kick for 0.5 s; calls made inside that window do not restart the timer.
    /// </summary>
    public void DisableGravityEffect ()
    {
        if (isGravityCheck) {
            isGravityCheck = false;
            Invoke ("EnableGravityEffect", 0.5f);
        }
    }

    void EnableGravityEffect ()
    {
        isGravityCheck = true;
    }

    private void RemoveZeroGravity ()
    {
        // Range(0, 5) gives 0 to 4, one of five directions. The diagonals are divided by 1.5:
        // (1,1) * 400 / 1.5 is about (267, 267), a length near 377. The sideways kicks tilt
        // slightly down: (-1, -0.1) * 400 = (-400, -40).
        int randomPick = UnityEngine.Random.Range (0, 5);

        if (randomPick == 0) {

            rigidBody.AddForce (Vector2.up * velocity);
        } else if (randomPick == 1) {

            rigidBody.AddForce ((Vector2.up + Vector2.right) * velocity / 1.5f);
        } else if (randomPick == 2) {

            rigidBody.AddForce ((Vector2.up + Vector2.left) * velocity / 1.5f);
        } else if (randomPick == 3) {

            rigidBody.AddForce ((Vector2.left + Vector2.down * 0.1f) * velocity);
        } else {
            rigidBody.AddForce ((Vector2.right + Vector2.down * 0.1f) * velocity);
        }
    }

    void Update ()
    {
        // Runs on the first frame the shop selection differs from the sprite that is shown.
        if (currentBallSpriteName != ShopHandler.instance.shopItemToUse.name) {
            SetBallSpriteFromShop ();
        }

        // In fast-forward the speed grows by 10% per frame until it reaches Fastvelocity, then it
        // is clamped to exactly that. Example: with 5 and a limit of 10 it goes 5.5, 6.05 and so
        // on, then 10. A stopped ball stays stopped.
        if (ShootHandler.instance.IsFastForward && rigidBody && !returningToPointer) {

            if (rigidBody.velocity.magnitude < ShootHandler.instance.Fastvelocity) {
                rigidBody.velocity = rigidBody.velocity * 1.1f;
            } else {
                rigidBody.velocity = rigidBody.velocity.normalized * ShootHandler.instance.Fastvelocity;
            }

        } else if (!ShootHandler.instance.IsFastForward && rigidBody && !returningToPointer) {

            // In normal mode the speed decays by 10% per frame while above Normalvelocity. There
            // is no floor, so 10.5 with a limit of 10 ends at 9.45.
            if (rigidBody.velocity.magnitude > ShootHandler.instance.Normalvelocity) {
                rigidBody.velocity = rigidBody.velocity * 0.9f;
            }
        }

        if (!returningToPointer && transform.parent.name != "MainBall") {

            // A ball slower than 4 that sits above the pointer gets a random kick on every frame
            // this holds, once the start delay and any DisableGravityEffect window have passed.
            if (rigidBody.velocity.magnitude < 4) {
                if (rigidBody.transform.position.y > Pointer.instance.transform.position.y && IsAllowZeroGravity && isGravityCheck) {

                    RemoveZeroGravity ();
                }
            }
        }

    }

    public void Shoot (Vector2 ArgTarget)
    {
        Vector2 myPos = new Vector2 (transform.position.x, transform.position.y);
        // The direction is normalized, so the launch force always has length velocity whatever the
        // target distance; a target at the ball's own position gives a zero force.
        Vector2 force = (ArgTarget - myPos).normalized;
        rigidBody.AddForce (force * velocity);
    }

    #region FIRST BALL TO POINTER

    /// <summary>
    /// Moves the ball back to the pointer, then destroys it.
    /// </summary>
    public IEnumerator moveToPointer ()
    {
        // Velocity is zeroed each frame so physics does not fight the scripted slide; the loop
        // ends when MoveTowards lands on the pointer.
        while (rigidBody.gameObject.transform.position != Pointer.instance.transform.position) {

            rigidBody.velocity = Vector2.zero;
            rigidBody.gameObject.transform.position = Vector2.MoveTowards (rigidBody.gameObject.transform.position, 
                                                                      Pointer.instance.transform.position, 
                                                                      pointerReturnVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame ();
        }
        // Destroying this parent also removes the child body before the cannon clock is updated.
        Destroy (this.gameObject);
        CanonClock.Instance.UpdateCanonClock ();
        yield return null;
    }

    /// <summary>
    /// Destroys the ball.
    /// </summary>
    public void DestroyBall ()
    {
        Destroy (this.gameObject);
        CanonClock.Instance.UpdateCanonClock ();
    }
    #endregion

	/// <summary>
	/// Called by BallCollisionListener on the child for each new collision.
	/// </summary>
	public void OnChildCollisionEnter2D (Collision2D coll)
    {
		
        collidedWithSomething = true;

        if (coll.gameObject.name == Constant.NameOfLowerBound) {
            IsLowerBound = true;
        } else if (coll.gameObject.name == Constant.NameOfUpperBound) {
            // Only the iron ball acts on the roof, and IsRoofHit makes FireBallChange fire once
            // until something else clears it.
            if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfIronBall)
                if (!ShootHandler.instance.IsRoofHit) {
                    ShootHandler.instance.IsRoofHit = true;

                    GameManager.FireBallChange ();
                }
        } else {
            IsLowerBound = false;
        }

        // The vector from the ball's centre to the first contact point is compared with the cones.
        // With 45° cones, a hit from above gets an x jitter of up to ±0.03, a hit from either side
        // lowers y velocity by 0.02, and a hit from below matches no branch.
        Vector3 newForce = (Vector3)coll.contacts [0].point - rigidBody.transform.position;

        if (Vector3.Angle (newForce, transform.up) <= topAngle) {

            rigidBody.velocity = new Vector2 (rigidBody.velocity.x + UnityEngine.Random.Range (-0.03f, 0.03f), rigidBody.velocity.y);

        } else if (Vector3.Angle (newForce, transform.right) <= sideAngle) {

            rigidBody.velocity = new Vector2 (rigidBody.velocity.x, rigidBody.velocity.y - 0.02f);

        } else if (Vector3.Angle (newForce, -transform.right) <= sideAngle) {

            rigidBody.velocity = new Vector2 (rigidBody.velocity.x, rigidBody.velocity.y - 0.02f);

        }
    }

    public void SetBallSpriteFromShop ()
    {
        // Finds the BallSprite child, destroys it, and puts a fresh copy of the shop item at the
        // same world position under this object.
        GameObject originalball = GetComponentInChildren<BallSprite> ().gameObject;
        Vector3 ballPosition = originalball.transform.position;
        Destroy (originalball);

        GameObject newBall = Instantiate (ShopHandler.instance.shopItemToUse.gameObject);
        newBall.transform.SetParent (gameObject.transform);
        newBall.transform.position = ballPosition;
        newBall.transform.localScale = ShopHandler.instance.shopItemToUse.originalScale;
        newBall.name = ShopHandler.instance.shopItemToUse.name;
        currentBallSpriteName = newBall.gameObject.name;
    }

    /// <summary>
    /// Runs every frame until the object is destroyed. A floor ball that is below the pointer after
    /// hitting the lower bound gets one small upward force, takes the first shop item's sprite and
    /// pauses 0.5 s.
    /// </summary>
    public IEnumerator HandleReturnToPointer ()
    {
        // should run until this object is destroyed
        while (true) {

            if (!returningToPointer) {
                if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfFloorBall) {
                    if (rigidBody.transform.position.y < Pointer.instance.transform.position.y && IsSpecialBounceUse && IsLowerBound) {
                        rigidBody.AddForce (Vector2.up);
                        rigidBody.gameObject.GetComponent<SpriteRenderer> ().sprite = ShopHandler.instance.shopItems [0].sprite.sprite;
                        IsSpecialBounceUse = false;
                        yield return new WaitForSeconds (0.5f);
                    }
                }

                if (ShopHandler.instance.shopItemToUse.name != Constant.NameOfFloorBall) {
                    IsSpecialBounceUse = false;
                }
                    
                // A ball that is below the pointer only returns after it has hit something, so a
                // new shot that starts low is not pulled back.
                if (rigidBody.transform.position.y < Pointer.instance.transform.position.y && !IsSpecialBounceUse) {
                    if (collidedWithSomething) {

                        BoomieMoverPosition ();
                        returningToPointer = true;
                        StartCoroutine (moveToPointer ());
                    }             
                }
            }
            yield return new WaitForEndOfFrame ();
        }
    }

    /// <summary>
    /// Starts the same return from outside the coroutine; the guard stops a second start.
    /// </summary>
    public void JumpingBallManager ()
    {
        if (!returningToPointer) {
            BoomieMoverPosition ();
            returningToPointer = true;
            StartCoroutine (moveToPointer ());

        }
    }

    /// <summary>
    /// Records the x position of the first ball to begin returning in a volley; BallsContainer
    /// clears the flag when no balls are left.
    /// </summary>
    private void BoomieMoverPosition ()
    {
        if (!BottomBound.instance.firstBallpositionToPointer) {
            BottomBound.instance.firstBallpositionXX = rigidBody.transform.position.x;
            BottomBound.instance.firstBallpositionToPointer = true;
        }
    }

    [HideInInspector]
    public bool IsHyperFinish = false;

    public void OnHyperBall ()
    {
        // The flag is set before cloning, so the clone copies it and can never spawn clones
        // itself; hyper and turbo share it, so only one of them ever fires per ball.
        if (rigidBody && !IsHyperFinish) {

            IsHyperFinish = true;
            if (GameManager.instance.gameState == GameManager.GameState.game) {
                GameObject newBall = Instantiate (gameObject, transform.position, Quaternion.identity);
                Ball nBall = newBall.GetComponent<Ball> ();
                nBall.IsHyperFinish = true;
                // Reparenting moves the clone off "MainBall", so its Start begins the return
                // coroutine.
                nBall.transform.SetParent (BallsContainer.instance.transform);

                if (nBall.rigidBody.GetComponent<SpriteRenderer> ()) {
                    float cR = 20f / 255;
                    float cG = 147f / 255;
                    nBall.rigidBody.GetComponent<SpriteRenderer> ().color = new Color (255, cR, cG, 255);
                }

                // Same five random directions as RemoveZeroGravity, using the clone's velocity.
                int randomPick = UnityEngine.Random.Range (0, 5);

                if (randomPick == 0) {

                    nBall.rigidBody.AddForce (Vector2.up * nBall.velocity);
                } else if (randomPick == 1) {

                    nBall.rigidBody.AddForce ((Vector2.up + Vector2.right) * nBall.velocity / 1.5f);
                } else if (randomPick == 2) {

                    nBall.rigidBody.AddForce ((Vector2.up + Vector2.left) * nBall.velocity / 1.5f);
                } else if (randomPick == 3) {

                    nBall.rigidBody.AddForce ((Vector2.left + Vector2.down * 0.1f) * nBall.velocity);
                } else {
                    nBall.rigidBody.AddForce ((Vector2.right + Vector2.down * 0.1f) * nBall.velocity);
                }
            }
        }
    }

    public void OnTurboBall ()
    {
        if (rigidBody && !IsHyperFinish) {
            IsHyperFinish = true;
            if (GameManager.instance.gameState == GameManager.GameState.game) {
                // Three clones; index 0 gets the same tint as a hyper clone, index 1 blue and
                // index 2 yellow.
                for (int i = 0; i < 3; i++) {
                    GameObject newBall = Instantiate (gameObject, transform.position, Quaternion.identity);
                    Ball nBall = newBall.GetComponent<Ball> ();
                    nBall.IsHyperFinish = true;
                    nBall.transform.SetParent (BallsContainer.instance.transform);

                    if (nBall.rigidBody.GetComponent<SpriteRenderer> ()) {
                        if (i == 1) {
                            nBall.rigidBody.GetComponent<SpriteRenderer> ().color = Color.blue;    
                        } else if (i == 2) {
                            nBall.rigidBody.GetComponent<SpriteRenderer> ().color = Color.yellow;    
                        } else {
                            nBall.rigidBody.GetComponent<SpriteRenderer> ().color = new Color (255, 20f / 255, 147f / 255, 255);    
                        }
                    }

                    int randomPick = UnityEngine.Random.Range (0, 5);

                    if (randomPick == 0) {

                        nBall.rigidBody.AddForce (Vector2.up * nBall.velocity);
                    } else if (randomPick == 1) {

                        nBall.rigidBody.AddForce ((Vector2.up + Vector2.right) * nBall.velocity / 1.5f);
                    } else if (randomPick == 2) {

                        nBall.rigidBody.AddForce ((Vector2.up + Vector2.left) * nBall.velocity / 1.5f);
                    } else if (randomPick == 3) {

                        nBall.rigidBody.AddForce ((Vector2.left + Vector2.down * 0.1f) * nBall.velocity);
                    } else {
                        nBall.rigidBody.AddForce ((Vector2.right + Vector2.down * 0.1f) * nBall.velocity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Forces a return with no guard and no first-position record; BottomBound calls it while a
    /// ball stays in its trigger.
    /// </summary>
    public void LowerBoundsBugHandle ()
    {
        returningToPointer = true;
        StartCoroutine (moveToPointer ());
    }

    /// <summary>
    /// Counts lower-bound exits for the floor ball; the second exit sets IsFloorExit.
    /// </summary>
    int ExitCounter;

    public void FloorBugHandle ()
    {
        ExitCounter++;
        if (ExitCounter >= 2) {
            IsFloorExit = true;
        }
    }

    public void MeTriggerEnter ()
    {
        // A ball still inside the bottom trigger 3 s after entering is destroyed. Each entry
        // schedules another call, and CancelInvoke by name removes all of them.
        Invoke ("CheckIfStuck", 3);
    }

    public void MeTriggerExit ()
    {
        CancelInvoke ("CheckIfStuck");
    }

    void CheckIfStuck ()
    {
        // Skips the slide back, but the cannon clock is still updated.
        DestroyBall ();
    }

}
