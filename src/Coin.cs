/*
 * A scored coin in a row that loses life when balls or bombs hit it and, at zero, bursts into
 * yellow particles and leaves the row. Start sizes its life from the score unless LongCoinLife
 * fixes it; collisions subtract damage chosen by the equipped shop ball, while OnBallChanged turns
 * the collider into a trigger for the iron ball so OnTriggerEnter2D removes all remaining life.
 * TakeDamage starts DestroyObject once, which may request a save, then spawns particles, calls
 * DestroySelf and asks RowsManager to run BoomChecker.
 */
using System.Collections;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public GameObject YellowPartObj;

    public AudioSource yellow_animation_sound;
    public SpriteRenderer spriteRenderer;
    public int LongCoinLife;
    public int life;
    public int lifelast;
    private RowObject rowObject;
    public TextMesh lifeText;
    public bool longFalseCoin;

    private bool IsAlreadyBlast;
    private bool IsStickyFinish;
    private bool IsStickyMode;

    // Use this for initialization
    void Awake()
    {
        // A nonzero LongCoinLife overrides the life value both here and again at the end of Start.
        if (LongCoinLife != 0)
        {
            life = LongCoinLife;
        }
        lifeText.text = life.ToString();
        lifelast = life;
    }

    void Start()
    {
        rowObject = GetComponent<RowObject>();
        // Life follows the score: multiples of 10 other than 10 and 20 double it, and multiples of
        // 50 triple it instead, e.g. 30 gives 60, 50 gives 150, 20 stays 20.
        life = ScoreHandler.instance.score;
        //jacjokpot at level 10
        if (ScoreHandler.instance.score != 10 && ScoreHandler.instance.score != 20 && ScoreHandler.instance.score % 10 == 0)
        {
            life = (ScoreHandler.instance.score) * 2;
        }

        if (ScoreHandler.instance.score % 50 == 0)
        {

            life = (ScoreHandler.instance.score) * 3;
        }


        if (LongCoinLife != 0)
        {
            life = LongCoinLife;
        }

        lifeText.text = life.ToString();
        // Unlike the Awake value, lifelast is reset here to the final starting life.
        lifelast = life;

        lifeText.GetComponent<MeshRenderer>().sortingLayerName = spriteRenderer.GetComponent<Renderer>().sortingLayerName;
        lifeText.GetComponent<MeshRenderer>().sortingOrder = spriteRenderer.GetComponent<Renderer>().sortingOrder + 1;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Same damage table as a clock without the Golden case: X2 Power 2, Mega 3, any other name
        // 1, Iron 5; the collision itself does not destroy the coin.
        if (coll.transform.parent.tag == "Ball" && ShopHandler.instance.shopItemToUse.name != Constant.NameOfIronBall)
        {
            if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfStickyBall)
            {
                Ball ball = coll.transform.parent.gameObject.GetComponent<Ball>();
                // The first sticky ball is stopped and its physics object disabled, a Stick prefab
                // is attached at the contact point, and StickyEffectRun empties the coin after one
                // second.
                if (ball && !IsStickyMode)
                {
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
                    // Later sticky balls during the hold are returned and destroyed without
                    // damage.
                    ball.returningToPointer = true;
                    ball.DestroyBall();
                }
                return;
            }
            else if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfDoublehitBall)
            {
                TakeDamage(2);
            }
            else if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfMegaBall)
            {
                TakeDamage(3);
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
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // When the collider is a trigger for the iron ball, contact removes all remaining life in
        // one call.
        if (other.transform.parent.tag == "Ball" && ShopHandler.instance.shopItemToUse.name == Constant.NameOfIronBall)
        {
            TakeDamage(life);
            SoundsManager.instance.PlayBrickHitAudio();
        }
        else if (other.transform.tag == "Bomb" && !IsStickyMode)
        {
            TakeDamage(life);
        }
    }

    public void TakeDamage(int ArgAmount)
    {
        if (this.gameObject.activeSelf)
        {
            // IsAlreadyBlast stops later hits from starting a second destruction once life has
            // reached zero or below.
            if (IsAlreadyBlast)
            { return; }

            life -= ArgAmount;
            if (life <= 0)
            {
                // StartCoroutine runs DestroyObject up to its first yield immediately, so
                // saveDataInFile has already run before the flag is set.
                StartCoroutine(DestroyObject());
                IsAlreadyBlast = true;
            }
            else
            {
                UpdateLifeText();
            }
        }
    }


    IEnumerator DestroyObject()
    {
        saveDataInFile();
        yield return new WaitForEndOfFrame();
        yield return new WaitForFixedUpdate();
        InstantiateDestroyParticle();
        rowObject.DestroySelf();
        // BoomChecker runs only after this coin has been removed from its row, while the save
        // request ran before the waits.
        RowsManager.instance.BoomChecker();
    }

    void UpdateLifeText()
    {
        lifeText.text = life.ToString();
    }

    private void InstantiateDestroyParticle()
    {
        GameObject tempParticles = Instantiate(YellowPartObj, transform.position, Quaternion.identity);
        // PlayerPrefs.GetInt returns 0 for a missing key, so the particle sound stays off unless
        // Exp_status holds another value.
        if (PlayerPrefs.GetInt("Exp_status") == 0)
        {
            tempParticles.GetComponent<AudioSource>().enabled = false;
        }
    }
    void OnEnable()
    {
        GameManager.del_OnBallChanged += OnBallChanged;
        GameManager.del_OnContinued += OnContinueCall;
    }

    void OnDisable()
    {
        GameManager.del_OnBallChanged -= OnBallChanged;
        GameManager.del_OnContinued -= OnContinueCall;
    }

    void OnBallChanged()
    {
        // The coin becomes a trigger only for the iron ball while ShootHandler reports no roof
        // hit; any other ball or a roof hit makes it solid again.
        if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfIronBall && !ShootHandler.instance.IsRoofHit)
        {
            this.gameObject.GetComponent<Collider2D>().isTrigger = true;
        }
        else
        {
            this.gameObject.GetComponent<Collider2D>().isTrigger = false;
        }
    }

    IEnumerator StickyEffectRun(Ball ArgBall)
    {
        yield return new WaitForSeconds(1f);
        // After one second the coin is emptied; IsStickyFinish keeps the ball release and MainBall
        // reset to a single run, and no score is added here, unlike the clock.
        life = 0;
        UpdateLifeText();
        if (life <= 0 && !IsStickyFinish)
        {
            ArgBall.returningToPointer = true;
            ArgBall.DestroyBall();
            StartCoroutine(DestroyObject());
            IsStickyFinish = true;
            MainBall.instance.Reset();
        }
    }

    void saveDataInFile()
    {
        if (PlayerPrefs.GetInt(Constant.ResumeGame) == 1)
        {
            // The coroutine is started by name on RowsManager, so it runs on that object and is
            // not stopped when this coin is removed.
            RowsManager.instance.StartCoroutine("DelayForGetData");
        }
    }

    void OnContinueCall()
    {
        // On continue, coins below LastRowPosition (y 2.25) are removed at once, without particles
        // or BoomChecker.
        if (transform.position.y < Constant.LastRowPosition)
        {
            rowObject.DestroySelf();
        }
    }
}
