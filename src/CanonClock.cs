/*
 * Drives the cannon's radial fill image and its ball-count labels. UpdateCanonClock schedules
 * DelayCanon 0.1 s later. DelayCanon counts the balls in BallsContainer whose sprite is white,
 * turns the count into FillTarget and sets IsFire when FillTarget reaches 1. FixedUpdate eases
 * fillAmount toward FillTarget and resets to full when the container is empty during play.
 * EmptyCanonClock and ResetCanonClock set the empty and full ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanonClock : MonoBehaviour
{
    public static CanonClock Instance;
    public Image ImageClock;

	[HideInInspector]
	public bool IsFire;

	float FillTarget;

	public Text TXTCanonBall;
	public GameObject BlinkObj;

	[HideInInspector]
	public int ExtraAdd;

    void Awake()
    {
        Instance = this;
		IsFire = true;
    }

    void FixedUpdate()
    {
		if(GameManager.instance.gameState == GameManager.GameState.game && !IsFire && BallsContainer.instance.transform.childCount == 0)
        {
			ResetCanonClock ();
			TXTCanonBall.text = "Shot";
        }

		if (ImageClock.fillAmount != FillTarget)
		{
			// Closes about 5 × deltaTime of the remaining gap on each fixed step.
			ImageClock.fillAmount = Mathf.Lerp (ImageClock.fillAmount, FillTarget, Time.deltaTime * 5.0f);
		}

    }

	public void UpdateCanonClock()
	{
		Invoke ("DelayCanon", 0.1f);
	}

	void DelayCanon()
	{
		int BallReturnCount = 0;
		foreach (Transform item in BallsContainer.instance.transform)
		{
			if(item.gameObject.GetComponent<Ball> ().rigidBody.GetComponent<SpriteRenderer> () && item.gameObject.GetComponent<Ball> ().rigidBody.GetComponent<SpriteRenderer> ().color == Color.white)
			{
				BallReturnCount += 1;
			}
		}

		// Caps the count at ammos.
		if(BallReturnCount > ShootHandler.instance.ammos)
		{
			BallReturnCount = ShootHandler.instance.ammos;
		}
		
		float FilledPart = ((float)BallReturnCount * 100) / ShootHandler.instance.ammos;
		float EmptyPart = 100 - FilledPart;


		if(!ShootHandler.instance.isShooting)
		{
			// For example, with ammos 10 and 8 white balls the empty part is 20%, giving 0.4; with
			// 5 white balls it gives 1.0, which allows firing.
			FillTarget = EmptyPart * 0.02f;


			int RemainingBalls = (ShootHandler.instance.BallLoopAmount - BallReturnCount);
			AvailableBallsText.instance.SetBallsText (RemainingBalls + ExtraAdd);
		
        }

		if(FillTarget >= 1 && !ShootHandler.instance.isShooting)
		{
			IsFire = true;
			UpdateCanonTopBalls();
            BlinkObj.SetActive(true);
			AvailableBallsText.instance.text.color = Color.green;

			if (ImageClock.fillAmount > 0.87f) {
		        TXTCanonBall.text = "Shot";
			}
		} else
		{
			IsFire = false;
			UpdateCanonTopBalls();

		}

	}

	public void ResetCanonClock()
	{
		FillTarget = 1;
		IsFire = true;
		AvailableBallsText.instance.SetBallsText (ShootHandler.instance.ammos);
		AvailableBallsText.instance.text.color = Color.green;

		UpdateCanonTopBalls ();
		BlinkObj.SetActive (true);
	}

	public void EmptyCanonClock()
	{
		FillTarget = 0;
		IsFire = false;
		ExtraAdd = 0;

		BlinkObj.SetActive (false);

		AvailableBallsText.instance.text.color = Color.white;
	}

	public void UpdateCanonTopBalls()
	{
		TXTCanonBall.text = ShootHandler.instance.ammos.ToString ();
	}


}
