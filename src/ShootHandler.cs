/*
 * Fires a volley of balls when a drag ends and moves the rows down once the whole volley has come
 * back. Update notices the release and starts ShootBalls, which clones the main ball's first child
 * into BallsContainer every 0.1 s. IsShotInPlay connects the two parts: ShootBalls sets it, and
 * Update clears it and calls MoveRowsDown, so the rows step down once for each volley. Reset stops
 * a running volley and clears every shot flag.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Shoots the balls when a drag is released, and steps the rows down once they are all back.
/// </summary>
public class ShootHandler : MonoBehaviour
{
	public static ShootHandler instance;

	/// <summary>
	/// Balls per volley. Reset sets it to 1 for a normal continue and to Constant.RushBalls
	/// otherwise.
	/// </summary>
	public int ammos = 1;
	public int BallLoopAmount;
	public bool isShooting;
	public bool IsRoofHit;
	public bool IsFastForward;
	public float Fastvelocity = 16f;
	public float Normalvelocity = 8f;

	float shootInterval = 0.1f;
	/// <summary>
	/// Seconds after the last ball leaves before IsFastForward turns on, unless ResetRushAuto
	/// cancels it first.
	/// </summary>
	float fastForwardDelay = 6f;
	bool wasDragging;
	bool IsShotInPlay;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		// Leaving the game state drops any pending volley, so the rows do not step down after the
		// game has ended.
		if (GameManager.instance.gameState != GameManager.GameState.game)
		{
			IsShotInPlay = false;
			wasDragging = false;
			return;
		}

		// DragHandler may already have seen the release this frame, so last frame's drag counts too.
		// No shot while the rows step down.
		if (Input.GetMouseButtonUp(0) && (DragHandler.instance.isDragging || wasDragging) && !RowsManager.instance.isScrollingRows)
		{
			// A laser shot starts no volley, so IsShotInPlay stays false and this branch never
			// moves the rows.
			if (GameManager.instance.RushLazerRun)
			{
				GameManager.instance.TripleLazerHit();
				GameManager.FireOnTripleLaser();
			}
			else
			{
				StartCoroutine(ShootBalls(Pointer.instance.TargetPosition));
			}
		}
		wasDragging = DragHandler.instance.isDragging;

		// Both checks are needed: the first ball can return and empty the container while later
		// balls are still waiting to launch. IsShotInPlay is cleared here, so the step runs once.
		if (IsShotInPlay && !isShooting && BallsContainer.instance.childCount() == 0)
		{
			IsShotInPlay = false;
			ResetRushAuto();
			RowsManager.instance.MoveRowsDown();
		}
	}

	IEnumerator ShootBalls(Vector2 target)
	{
		isShooting = true;
		IsShotInPlay = true;
		IsRoofHit = false;
		RowsManager.instance.IsShootStart = true;
		CanonClock.Instance.EmptyCanonClock();
		GameManager.FireBallChange();
		// The loop counts against this copy, so changing ammos during the volley does not change
		// the count.
		BallLoopAmount = ammos;
		GameObject ball = MainBall.instance.transform.GetChild(0).gameObject;
		for (int i = 0; i < BallLoopAmount && GameManager.instance.gameState == GameManager.GameState.game; i++)
		{
			GameObject newBall = Instantiate(ball, ball.transform.position, Quaternion.identity);
			newBall.transform.SetParent(BallsContainer.instance.transform);
			newBall.GetComponent<Ball>().Shoot(target);
			// Shows the balls still to launch: with 3 ammos it shows 2, then 1, then 0.
			AvailableBallsText.instance.SetBallsText(BallLoopAmount - i - 1);
			yield return new WaitForSeconds(shootInterval);
		}
		isShooting = false;
		Invoke("StartFastForward", fastForwardDelay);
	}

	void StartFastForward()
	{
		IsFastForward = true;
	}

	public void ResetRushAuto()
	{
		CancelInvoke("StartFastForward");
		IsFastForward = false;
	}

	public void Reset()
	{
		StopAllCoroutines();
		ResetRushAuto();
		ammos = GameManager.instance.IsContinueNormal ? 1 : Constant.RushBalls;
		isShooting = false;
		IsRoofHit = false;
		IsShotInPlay = false;
		CanonClock.Instance.ResetCanonClock();
	}
}
