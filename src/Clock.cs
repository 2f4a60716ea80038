/*
 * A row object with a hit counter that is destroyed by ball hits, sticky-ball captures or age.
 * Start sets its life from the current score, OnCollisionEnter2D subtracts damage chosen by the
 * equipped shop ball, and TakeDamage turns the collider into a trigger at zero life. The
 * non-sticky collision path, the trigger path, turn counting in OnUpdateRow and the sticky
 * coroutine all end in DestroyObject, which spawns particles and calls RowObject.DestroySelf. The
 * GameManager events are subscribed only while the object is enabled.
 */
using System.Collections;
using UnityEngine;

public class Clock : MonoBehaviour {
    private RowObject rowObject;
    bool IsDeath;
    public GameObject RedPartObj;
    int CurrentTurn;
    /// <summary>
    /// OnUpdateRow destroys the clock once CurrentTurn exceeds this, so it survives 11 row updates
    /// and breaks on the 12th.
    /// </summary>
    int MaxTurn = 11;
    public int lifelast;
    public int life;
    public TextMesh lifeText;
    public SpriteRenderer spriteRenderer;

    private bool IsStickyFinish;
    private bool IsStickyMode;
    bool IsShakeRun;
    bool IsAlreadyBlast;

    //--init
    void Awake()
    {
        rowObject = GetComponent<RowObject>();
        lifeText.text = life.ToString();
        // The serialized life is copied to lifelast here, before Start replaces life with a
        // score-based value, so lifelast keeps this serialized value unless it was zero or less.
        if (lifelast <= 0)
        {
            lifelast = life;
        }
    }

    // Use this for initialization
    void Start () {
        // Life starts equal to the score and is tripled on a multiple of 50 once shooting has
        // started, e.g. score 150 gives 450 while score 120 stays 120.
        life = ScoreHandler.instance.score;

        //every 50 turions coin valuse * 3 
        if (ScoreHandler.instance.score != 10 && ScoreHandler.instance.score != 20
            && ScoreHandler.instance.score % 50 == 0 && RowsManager.instance.IsShootStart)
        {
            life = (ScoreHandler.instance.score) * 3;
        }

        lifeText.text = life.ToString();
        // Awake has usually filled lifelast already, so this applies only when the serialized life
        // was zero or less.
        if (lifelast <= 0)
        {
            lifelast = life;
        }
        lifeText.GetComponent<MeshRenderer>().sortingLayerName = spriteRenderer.GetComponent<Renderer>().sortingLayerName;
        // Draws the number one sorting step above the sprite in the same layer.
        lifeText.GetComponent<MeshRenderer>().sortingOrder = spriteRenderer.GetComponent<Renderer>().sortingOrder + 1;
    }

    // Update is called once per frame
    void Update () {
		
	}
    void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so only enabled clocks react to
        // continue and row-update events.
        GameManager.del_OnContinued += OnContinueCall;
        GameManager.del_OnRowNumberUpdated += OnUpdateRow;
    }

    void OnDisable()
    {
        GameManager.del_OnRowNumberUpdated -= OnUpdateRow;
        GameManager.del_OnContinued -= OnContinueCall;
    }

    void OnUpdateRow()
    {
        CurrentTurn++;
        if (CurrentTurn > MaxTurn)
        {
            StartCoroutine(DestroyObject());
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // The iron ball is excluded here and handled by the else-if below with 5 damage; every
        // other ball name takes this branch.
        if(coll.transform.parent.tag == "Ball"  && ShopHandler.instance.shopItemToUse.name != Constant.NameOfIronBall)
        {            
            if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfStickyBall)
            {
                Ball ball = coll.transform.parent.gameObject.GetComponent<Ball>();
                if (ball && !IsStickyMode)
                {
                    // Only the first sticky ball is captured: it is stopped, its physics object
                    // disabled, a Stick prefab from Resources is parented here at the contact
                    // point, and StickyEffectRun finishes the clock after one second.
                    IsStickyMode = true;
                    coll.transform.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                    Vector3 Stickcontact = new Vector3(coll.contacts[0].point.x, coll.contacts[0].point.y, 0f);

                    //Stick
                    GameObject StickObj = (GameObject)Instantiate(Resources.Load("Stick"), Stickcontact, Quaternion.identity);
                    StickObj.transform.SetParent(this.transform);
                    StickObj.transform.localScale = new Vector3(1, 1, 1);
                    StartCoroutine(StickyEffectRun(ball));
                    ball.rigidBody.gameObject.SetActive(false);
                }
                else if (ball && IsStickyMode)
                {
                    // Further balls arriving while one is held are sent back to the pointer and
                    // destroyed without damaging the clock.
                    ball.returningToPointer = true;
                    ball.DestroyBall();
                }
                // Returning skips the sounds, ClockStart and the immediate destruction below,
                // leaving StickyEffectRun to remove the clock.
                return;
            }
            else if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfDoublehitBall)
            {
                // Damage per ball: X2 Power 2, Mega 3, Golden and any other name 1, Iron 5.
                TakeDamage(2);
            }
            else if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfMegaBall)
            {
                TakeDamage(3);
            }
            else if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfGoldBall)
            {
                TakeDamage(1);
            }
            else
            {
                TakeDamage(1);
            }

            SoundsManager.instance.PlayBrickHitAudio();
        }
        else if (coll.transform.parent.tag == "Ball" && ShopHandler.instance.shopItemToUse.name == Constant.NameOfIronBall)
        {
            TakeDamage(5);
            SoundsManager.instance.PlayBrickHitAudio();
        }
        // Every collision that did not return above reaches this point, including ones whose
        // parent is not tagged Ball, so the clock starts RowsManager's clock effect and is
        // destroyed whatever life remains.
        SoundsManager.instance.ClockHitSoundOnce();
        RowsManager.instance.ClockStart();

        StartCoroutine(DestroyObject());
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Reached once the collider has become a trigger at zero life; IsDeath keeps a second ball
        // from starting another destruction.
        if (coll.transform.parent.tag == "Ball" && life <= 0 && !IsDeath)
        {
            IsDeath = true;
            SoundsManager.instance.ClockHitSoundOnce();
            RowsManager.instance.ClockStart();
            StartCoroutine(DestroyObject());
        }

    }

    /// <summary>
    /// Damage is ignored while the object is inactive in the hierarchy; reaching zero or below
    /// leaves the displayed number unchanged and makes the collider a trigger so balls pass into
    /// OnTriggerEnter2D.
    /// </summary>
    public void TakeDamage(int ArgAmount)
    {
        if (this.gameObject.activeInHierarchy)
        {
            life -= ArgAmount;
            if (life <= 0)
            {
                this.GetComponent<Collider2D>().isTrigger = true;
            }
            else
            {
                UpdateLifeText();
            }
        }
    }

    private void InstantiateDestroyParticle()
    {
        GameManager.instance.BoomPartCount = 0;
        Instantiate(RedPartObj, transform.position, Quaternion.identity);
    }

    IEnumerator DestroyObject()
    {
        // Destruction waits for the end of the frame and then the next physics step before
        // particles are spawned and DestroySelf is called.
        yield return new WaitForEndOfFrame();
        yield return new WaitForFixedUpdate();
        InstantiateDestroyParticle();
        rowObject.DestroySelf();
    }

    void OnContinueCall()
    {
        // On continue, clocks below LastRowPosition (y 2.25) are removed at once with no
        // particles, e.g. one at y 1.0.
        if (transform.position.y < Constant.LastRowPosition)
        {
            rowObject.DestroySelf();
        }
    }

    void UpdateLifeText()
    {
        lifeText.text = life.ToString();
    }

    IEnumerator StickyEffectRun(Ball ArgBall)
    {
        yield return new WaitForSeconds(1f);
        // After the one-second hold the clock is emptied; IsStickyFinish keeps the ball release,
        // the lifelast score award and the MainBall reset to a single run.
        life = 0;
        UpdateLifeText();
        if (life <= 0 && !IsStickyFinish)
        {
            ArgBall.returningToPointer = true;
            ArgBall.DestroyBall();
            ScoreHandler.instance.increaseUserScore(lifelast);
            StartCoroutine(DestroyObject());
            IsStickyFinish = true;
            MainBall.instance.Reset();
        }
    }
}
