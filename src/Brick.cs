/*
 * Runs one block in the brick rows: it loses life when balls hit it, and the damage depends on the
 * shop ball in use. When life reaches zero it removes itself through its RowObject. Start sets
 * life from the current score, or from BigBrickLife when that is set, and lifelast keeps the
 * starting value that is added to the score when the brick dies. Collision and trigger callbacks
 * route into TakeDamage. TakeDamage starts DestroyObject once, and DestroyObject picks a blast by
 * object name: big brick, long brick or ordinary. GameManager events subscribed in OnEnable switch
 * colliders for the iron ball, clear low bricks on continue and apply triple-laser damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Brick : MonoBehaviour
{
    /// <summary>
    /// Red and white blast prefabs take turns through the counter GameManager.BoomPartCount, which
    /// every brick shares.
    /// </summary>
    public GameObject RedPartObj;
    public GameObject WhitePartObj;
    /// <summary>
    /// Spawned at the brick on each gold-ball hit.
    /// </summary>
    public GameObject SingleCoinObj;

    public SpriteRenderer spriteRenderer;

	public SpriteRenderer ShineSprite;
	/// <summary>
	/// The shake coroutines scale this renderer's transform, not the brick root.
	/// </summary>
	public SpriteRenderer SpriteScale;
    public TextMesh lifeText;
    public int life;

	[HideInInspector]
	public bool IsShine;
	[HideInInspector]
	public int BigBrickLife;

	/// <summary>
	/// Starting life: it is the score reward on destruction and the 100% reference for the
	/// long-brick damage sprites.
	/// </summary>
	public int lifelast;

	/// <summary>
	/// Captured in Start so every shake scales back to the same size instead of compounding.
	/// </summary>
	Vector3 BrickOriginalScale;

	RowObject rowObject;

	public bool halfBrickLeft = false;
	public bool halfBrickRight = false;
	public bool isLargeBrick = false;
	public bool IsLongBrick = false;
    public bool IsMoving = false;
    /// <summary>
    /// For a moving brick exactly one of these is true after Start; contacts flip them.
    /// </summary>
    bool isleftmove;
    bool isrightmove;

    /// <summary>
    /// Swapped in by LongBrickImageChange: index 1 at 70% life or less, index 2 at 40% or less.
    /// </summary>
    public List<Sprite> splongbrick;


    /// <summary>
    /// Stops a new shake from starting while one is running.
    /// </summary>
    bool IsShakeRun;
	/// <summary>
	/// Makes sure destruction and scoring happen once, even if several hits land before the brick
	/// is removed.
	/// </summary>
	bool IsAlreadyBlast;
	bool IsLargeBrickBoom;
	public GameObject LargeBoom;
	Vector3 OriginalPosition;
	bool IsStickyFinish;
	/// <summary>
	/// The first sticky ball to hit sets this; later balls are sent back, and bomb triggers are
	/// ignored while it is set.
	/// </summary>
	bool IsStickyMode;


	private void Awake ()
	{
		if (BigBrickLife != 0)
		{
			life = BigBrickLife;
		}

		// Shows the number before Start runs; Start sets it again from the score.
		lifeText.text = life.ToString ();


		if (lifelast <= 0)
		{
			lifelast = life;
		}
    }

    private void Start ()
    {
		rowObject = GetComponent<RowObject> ();
		BrickOriginalScale = SpriteScale.gameObject.transform.localScale;

		// The score sets life. For example, score 150 with shooting started passes the %50 check
		// and gives 450, while score 120 stays 120.
		life = ScoreHandler.instance.score;

		if (ScoreHandler.instance.score != 10 && ScoreHandler.instance.score != 20 && ScoreHandler.instance.score % 50 == 0 && RowsManager.instance.IsShootStart)
		{
			life = ScoreHandler.instance.score * 3;
		}

		if (BigBrickLife != 0)
		{
			life = BigBrickLife;
		}

		lifeText.text = life.ToString ();

        // Only ordinary bricks take the row colour; big and long bricks keep their own sprite
        // colours.
        if (gameObject.name != Constant.NameOfBigBrick && gameObject.name != Constant.NameOfLongBrick)
        {
            spriteRenderer.color = RowsManager.instance.GlobalRowColor;
        }

		if (lifelast <= 0)
		{
			lifelast = life;
		}

		// Puts the number on the sprite's sorting layer one order above it, so it draws over the
		// brick.
		lifeText.GetComponent<MeshRenderer> ().sortingLayerName = spriteRenderer.GetComponent<Renderer> ().sortingLayerName;
		lifeText.GetComponent<MeshRenderer> ().sortingOrder = spriteRenderer.GetComponent<Renderer> ().sortingOrder + 1;

		// Zero gravity keeps it from falling, and the large mass makes ball hits barely push it.
		if (IsMoving && GameManager.instance.gameState == GameManager.GameState.game)
		{
			Rigidbody2D RB = this.gameObject.AddComponent<Rigidbody2D> ();
			RB.gravityScale = 0;
			RB.mass = 1000;
			RB.angularDrag = 0;

			transform.localRotation = Quaternion.Euler (0, 0, 0);
			transform.localPosition = new Vector3 (transform.localPosition.x, 0, 0);

			// Random.Range with ints excludes the upper bound, so the value is 1 to 99, and an
			// even value starts it moving left.
			int RandomPoint = Random.Range (1, 100);

			if (RandomPoint % 2 == 0)
			{
				isleftmove = true;
				isrightmove = false;
			} else
			{
				isleftmove = false;
				isrightmove = true;
			}
		}

		if (gameObject.name == Constant.NameOfLongBrick)
		{
			lifeText.gameObject.SetActive (false);
		}
    }

	void Update ()
	{
		if (IsShine)
		{
			// isVisible is false while the renderer is disabled, so this only switches the
			// renderer on or off when the state differs.
			if (!ShineSprite.isVisible)
			{
				ShineSprite.enabled = true;
			}
		}
		else
		{
			if (ShineSprite.isVisible)
			{
				ShineSprite.enabled = false;
			}
		}


		if (IsMoving && !RowsManager.instance.isScrollingRows)
		{

			// Rotation and local y are pinned every frame so physics contacts can't tilt or lift
			// the brick.
			transform.localRotation = Quaternion.Euler (0, 0, 0);
			transform.localPosition = new Vector3 (transform.localPosition.x, 0, 0);

			if (isleftmove)
			{
				Vector3 TempPos = new Vector3 (transform.localPosition.x - 1.0f, 0, 0);
				// Lerping toward a point one unit away at Time.deltaTime * 0.3 moves the brick
				// about 0.3 local units per second.
				transform.localPosition = Vector3.Lerp (transform.localPosition, TempPos, Time.deltaTime * 0.3f);
			} else
			{
				Vector3 TempPos = new Vector3 (transform.localPosition.x + 1.0f, 0, 0);
				transform.localPosition = Vector3.Lerp (transform.localPosition, TempPos, Time.deltaTime * 0.3f);
			}

		} else if(IsMoving && RowsManager.instance.isScrollingRows)
		{
			// While rows scroll, the brick stays pinned but doesn't drift.
			transform.localRotation = Quaternion.Euler (0, 0, 0);
			transform.localPosition = new Vector3 (transform.localPosition.x, 0, 0);
		}

    }

    void OnCollisionEnter2D (Collision2D coll)
    {
		// Ball colliders sit on a child, so the ball is recognised by the parent's tag.
		if (coll.transform.parent.tag == "Ball" && ShopHandler.instance.shopItemToUse.name != Constant.NameOfIronBall)
        {

			// The first sticky ball is stopped and a Stick prefab is attached at the contact
			// point. Its rigidBody object is hidden, and StickyEffectRun destroys the brick one
			// second later.
			if(ShopHandler.instance.shopItemToUse.name == Constant.NameOfStickyBall)
			{
				Ball ObjBall = coll.transform.parent.gameObject.GetComponent<Ball> ();

				if (ObjBall && !IsStickyMode)
				{
					IsStickyMode = true;

					coll.transform.gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;

					Vector3 TempPos = new Vector3 (coll.contacts [0].point.x, coll.contacts [0].point.y, 0);
					GameObject Go = (GameObject)Instantiate (Resources.Load ("Stick"), TempPos, Quaternion.identity);
					Go.transform.SetParent (this.transform);
					Go.transform.localScale = new Vector3 (1, 1, 1);
					StartCoroutine (StickyEffectRun (ObjBall));
					ObjBall.rigidBody.gameObject.SetActive (false);

				} else if(ObjBall && IsStickyMode)
				{
					ObjBall.returningToPointer = true;
					ObjBall.DestroyBall ();
				}
				
			} else
			{
				
				// Damage per hit is 2 for double-hit, 3 for mega, 1 plus a coin for gold, and 1
				// otherwise.
				if(ShopHandler.instance.shopItemToUse.name == Constant.NameOfDoublehitBall)
				{
					TakeDamage (2);
				} else if(ShopHandler.instance.shopItemToUse.name == Constant.NameOfMegaBall)
				{
					TakeDamage (3);
				} else if(ShopHandler.instance.shopItemToUse.name == Constant.NameOfGoldBall)
				{
					InstantiateSingleCoin ();
					TakeDamage (1);
				} else
				{
					TakeDamage (1);
				}


				BrickShake ();
                SoundsManager.instance.PlayBrickHitAudio();
			}
        }

        else if (coll.transform.parent.tag == "Ball" && ShopHandler.instance.shopItemToUse.name == Constant.NameOfIronBall)
        {
            // The iron ball reaches this branch only while the colliders are solid; as triggers it
            // goes through OnTriggerEnter2D instead.
            TakeDamage(5);
            BrickShake();
            SoundsManager.instance.PlayBrickHitAudio();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
		
		if(other.transform.parent.tag == "Ball" && ShopHandler.instance.shopItemToUse.name == Constant.NameOfIronBall)
        {
            // Damage equal to the remaining life drops it to 0, so the brick dies in one hit.
            TakeDamage(life);
            SoundsManager.instance.PlayBrickHitAudio();
        }

		else if(other.transform.tag == "Bomb" && !IsStickyMode)
        {
            TakeDamage(life);
        }
    }

	void OnCollisionStay2D (Collision2D coll)
	{
		if (IsMoving && coll.transform.parent.tag != "Ball")
		{
			// Steers away from whatever it touches: if the other object is to the right, the brick
			// moves left.
			if (this.transform.position.x < coll.transform.position.x)
			{
				isrightmove = false;
				isleftmove = true;
			} else
			{
				isleftmove = false;
				isrightmove = true;
			}
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if (IsMoving && other.transform.parent.tag != "Ball")
		{
			if (this.transform.position.x < other.transform.position.x)
			{
				isrightmove = false;
				isleftmove = true;
			} else
			{
				isleftmove = false;
				isrightmove = true;
			}
		}
		// Deals 1 damage on every physics step while the laser overlaps.
		if (other.tag == "RushLazer")
		{
			TakeDamage (1);
		}
	}

	public void TakeDamage(int ArgAmount)
    {
		// Inactive bricks ignore damage, and only the first drop to zero or below scores lifelast
		// and starts destruction.
		if (this.gameObject.activeInHierarchy) {
			life -= ArgAmount;

			if (life <= 0) {
				if (!IsAlreadyBlast) {
					StartCoroutine (DestroyObject ());
					IsAlreadyBlast = true;
                    RowsManager.instance.StartWowChecker();
					ScoreHandler.instance.increaseUserScore (lifelast);
				}
			} else {
				UpdateLifeText ();
			}
		}
    }


	void BrickShake()
	{
		// Big bricks never shake.
		if (this.gameObject.name == Constant.NameOfBigBrick)
		{
			return;
		}

		if (!IsShakeRun)
		{
			StartCoroutine (BrickShakeAnim ());
		}
	}

	IEnumerator BrickShakeAnim()
	{
		float Delay = 0.1f;
		float ReduceScale = 0.9f;

		if(this.gameObject.name == Constant.NameOfLongBrick)
		{
			ReduceScale = 0.98f;
		}

		IsShakeRun = true;
		StartCoroutine (ScaleOverTime (Delay, BrickOriginalScale * ReduceScale));
		yield return new WaitForSecondsRealtime (Delay);
		StartCoroutine (ScaleOverTime (Delay, BrickOriginalScale));
		yield return new WaitForSecondsRealtime (Delay);
		IsShakeRun = false;
	}


	IEnumerator ScaleOverTime(float ArgTime, Vector3 ArgScale)
	{
		float elapsedTime = 0f;
		while (elapsedTime < 1f)
		{
			// Adding deltaTime / ArgTime makes the loop end after about ArgTime seconds. For
			// example, ArgTime 0.1 at 60 fps adds about 0.167 per frame, so it takes about 6
			// frames. Lerping from the current scale eases in, and the final assignment snaps to
			// the exact target.
			elapsedTime += (Time.deltaTime / ArgTime);
			SpriteScale.gameObject.transform.localScale = Vector3.Lerp (SpriteScale.gameObject.transform.localScale, ArgScale, elapsedTime);
			yield return 0;

		}
		SpriteScale.gameObject.transform.localScale = ArgScale;
	}
		
	Color getTargetColorBasedOnLife()
    {
		Color maxLifeColor = ColorsManager.instance.brickColorOnMaxLife;
		Color minLifeColor = ColorsManager.instance.brickColorOnMinLife;

		int TotalLife = ScoreHandler.instance.score; 

		float t = (float)life / TotalLife;

		t = t - 1f / TotalLife;


		Color TargetColor = Color.Lerp (minLifeColor, maxLifeColor, t);
		return TargetColor;
    }

    /// <summary>
    /// Removes the brick without awarding score.
    /// </summary>
    public void DestroyByRow()
    {
		 StartCoroutine(DestroyObject());
    }


	IEnumerator DestroyObject()
	{
		// Removal waits for the end of this frame and the next fixed step, so the brick is still
		// present for the rest of the current frame.
		yield return new WaitForEndOfFrame ();
		yield return new WaitForFixedUpdate ();

		if (this.gameObject.name == Constant.NameOfBigBrick) {

			if (!IsLargeBrickBoom) {

				IsLargeBrickBoom = true;
				StartCoroutine (LargeBrickBoom ());
			}

		} else if(this.gameObject.name == Constant.NameOfLongBrick)
		{
			InstantiateDestroyParticleLongBrick ();
			SoundsManager.instance.LongBrickBlastSoundOnce ();
			rowObject.DestroySelf ();
			RowsManager.instance.BoomChecker ();
		} else
		{
			InstantiateDestroyParticle ();
			SoundsManager.instance.PlayBrickExplodeAudio ();
			rowObject.DestroySelf ();
			RowsManager.instance.BoomChecker ();

		}
	}

	/// <summary>
	/// Shakes the sprite 0.03 units right, left, right and left at 0.1 s each, then returns it. It
	/// then swaps the brick visuals for LargeBoom and removes the row object one second later.
	/// </summary>
	IEnumerator LargeBrickBoom()
	{
		float ShakeOffset = 0.03f;
		OriginalPosition = spriteRenderer.gameObject.transform.localPosition;

		Vector3 TempMovePos = OriginalPosition;
		TempMovePos.x += ShakeOffset;
		StartCoroutine (MoveOverTime (spriteRenderer.gameObject, TempMovePos, 0.1f));

		yield return new WaitForSeconds (0.1f);

		TempMovePos = OriginalPosition;
		TempMovePos.x -= ShakeOffset;
		StartCoroutine (MoveOverTime (spriteRenderer.gameObject, TempMovePos, 0.1f));

		yield return new WaitForSeconds (0.1f);

		TempMovePos = OriginalPosition;
		TempMovePos.x += ShakeOffset;
		StartCoroutine (MoveOverTime (spriteRenderer.gameObject, TempMovePos, 0.1f));

		yield return new WaitForSeconds (0.1f);

		TempMovePos = OriginalPosition;
		TempMovePos.x -= ShakeOffset;
		StartCoroutine (MoveOverTime (spriteRenderer.gameObject, TempMovePos, 0.1f));

		yield return new WaitForSeconds (0.1f);


		StartCoroutine (MoveOverTime (spriteRenderer.gameObject, OriginalPosition, 0.1f));

		yield return new WaitForSeconds (0.1f);

		if (LargeBoom)
		{
			this.spriteRenderer.enabled = false;
			this.ShineSprite.enabled = false;
			this.lifeText.gameObject.SetActive (false);
			LargeBoom.SetActive (true);
		}

		yield return new WaitForSeconds (1.0f);

		rowObject.DestroySelf ();
		RowsManager.instance.BoomChecker ();
	}

	IEnumerator MoveOverTime(GameObject ArgObj, Vector3 ArgPosition, float ArgTime)
	{
		float elapsedTime = 0f;
		while (elapsedTime < 1f)
		{
			elapsedTime += (Time.deltaTime / ArgTime);
			ArgObj.transform.localPosition = Vector3.Lerp (ArgObj.transform.localPosition, ArgPosition, elapsedTime);
			yield return 0;

		}
		ArgObj.transform.localPosition = ArgPosition;
	}


	void InstantiateDestroyParticle()
	{
		if(GameManager.instance.BoomPartCount == 1)
        {
			GameManager.instance.BoomPartCount = 0;
			Instantiate (RedPartObj, this.transform.position, Quaternion.identity);
        } else
        {
			GameManager.instance.BoomPartCount = 1;
			Instantiate (WhitePartObj, this.transform.position, Quaternion.identity);
        }
	}

	void InstantiateDestroyParticleLongBrick()
	{
		// Loaded by name from Resources and destroyed after five seconds.
		GameObject TempObj = Instantiate (Resources.Load ("BlastLongBrick"), this.transform.position, Quaternion.identity) as GameObject;
		Destroy (TempObj, 5.0f);
	}

	void InstantiateSingleCoin()
	{
		if(SingleCoinObj)
		{
			GameObject TempInstObj = Instantiate (SingleCoinObj, this.transform.position, Quaternion.identity);

			// The coin's sound is off when the Exp_status preference is 0, and GetInt also returns
			// 0 when the key is missing.
			if(PlayerPrefs.GetInt("Exp_status") == 0)
			{
				TempInstObj.GetComponent<AudioSource> ().enabled = false;
			}
		}
	}

	void InstantiateHitParticleLongBrick()
	{
		GameObject TempObj = Instantiate (Resources.Load ("HitLongBrick"), this.transform.position, Quaternion.identity) as GameObject;
		Destroy (TempObj, 5.0f);
	}

    void DisableHitParticleLongBrick()
    {
        WhitePartObj.SetActive(false);
    }


    void UpdateLifeText()
    {
		lifeText.text = life.ToString();

		LongBrickImageChange ();
    }

    void setHalfBrickRotation()
    {
        int RandomPoint = Random.Range(0, 4);

        this.transform.Rotate(0f, 0f, RandomPoint * 90);
        lifeText.transform.eulerAngles = Vector3.zero;
    }

    void OnEnable()
    {
        // Each subscription is paired with a removal in OnDisable, so disabled bricks stop
        // receiving the events.
        GameManager.del_OnBallChanged += OnBallChanged;
		GameManager.del_OnContinued += OnContinueCall;
		GameManager.del_OnTripleLasered += OnTriplelaser;
    }

    void OnDisable()
    {
        GameManager.del_OnBallChanged -= OnBallChanged;
		GameManager.del_OnContinued -= OnContinueCall;
		GameManager.del_OnTripleLasered -= OnTriplelaser;
    }

    private void OnBallChanged()
    {
		// With the iron ball, both colliders become triggers so balls pass through and kill bricks
		// in OnTriggerEnter2D. Once ShootHandler reports IsRoofHit, or with any other ball, they
		// are solid again.
		if(ShopHandler.instance.shopItemToUse.name == Constant.NameOfIronBall && !ShootHandler.instance.IsRoofHit)
        {
			this.gameObject.GetComponent<Collider2D>().isTrigger = true;

			if (spriteRenderer.gameObject.GetComponent<Collider2D>()) {
				spriteRenderer.gameObject.GetComponent<Collider2D> ().isTrigger = true;
			}
        }

        else
        {
			this.gameObject.GetComponent<Collider2D>().isTrigger = false;

			if (spriteRenderer.gameObject.GetComponent<Collider2D>()) {
				spriteRenderer.gameObject.GetComponent<Collider2D> ().isTrigger = false;
			}
        }
    }

	IEnumerator StickyEffectRun(Ball ArgBall)
	{
		yield return new WaitForSeconds (1.0f);

		// After one second, life is forced to zero. IsStickyFinish makes sure the ball return, the
		// score, the destruction and the MainBall reset happen once.
		life = 0;
		UpdateLifeText ();

		if (life <= 0 && !IsStickyFinish) {
			
			ArgBall.returningToPointer = true;
			ArgBall.DestroyBall ();

			ScoreHandler.instance.increaseUserScore (lifelast);
			StartCoroutine (DestroyObject ());

			IsStickyFinish = true;
			MainBall.instance.Reset ();
		}
	}

	void LongBrickImageChange()
	{
		if(gameObject.name == Constant.NameOfLongBrick)
		{
			lifeText.gameObject.SetActive (false);

			if (splongbrick.Count > 0) {
				
				// For example, with lifelast 100, life 65 gives 65% and sprite 1, and life 40
				// gives sprite 2. The hit particle plays only when the sprite actually changes.
				float lifePercent = (life * 100f) / lifelast;

				if (lifePercent <= 40f) {
					if (spriteRenderer.sprite != splongbrick [2]) {
						spriteRenderer.sprite = splongbrick [2];
						InstantiateHitParticleLongBrick ();
					}
				} else if (lifePercent <= 70f) {
					if (spriteRenderer.sprite != splongbrick [1]) {
						spriteRenderer.sprite = splongbrick [1];
						InstantiateHitParticleLongBrick ();
					}
				}
			}


		}
	}

	void OnContinueCall()
	{
		// On continue, bricks below Constant.LastRowPosition are removed without score.
		if(transform.position.y < Constant.LastRowPosition)
		{
			rowObject.DestroySelf ();
		}
	}

	void OnTriplelaser()
	{
		if(transform.position.y < -1f)
		{
			// When this hit will finish a brick, the first such brick in its row flags the row and
			// raises the shake bar, so the bar grows once per row.
			if(life <= 1 && !rowObject.IsLaserExplode)
			{
				rowObject.IsLaserExplode = true;
				ScoreHandler.instance.IncreaseShakeBar ();
			}

			TakeDamage (1);
		}
	}
}
