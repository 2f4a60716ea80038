/*
 * Drives a gift row item: a ball hit plays a sound, asks RowsGenerator once to add a gift for the
 * parent row, and removes the item after a short delay with a particle effect. While enabled it
 * listens for the ball-change event and turns its collider into a trigger for the iron ball before
 * a roof hit, so that ball passes through.
 */
using UnityEngine;
using System.Collections;

public class Gift : MonoBehaviour {

    public GameObject RedPartObj;
    public GameObject WhitePartObj;

    RowObject rowObject;

    bool IsGiftDone;
    bool IsDestroyStarted;

    // Use this for initialization
    protected void Start () {
        rowObject = GetComponent<RowObject> (); 	
	}
	void OnEnable()
    {
		// Subscribes only while enabled, and OnDisable removes the same handler, so a disabled
		// gift ignores ball changes.
		GameManager.del_OnBallChanged += new GameManager.Del_OnBallChange(OnBallChanged);
    }

	void OnDisable()
    {
		GameManager.del_OnBallChanged -= new GameManager.Del_OnBallChange(OnBallChanged);
    }

	void OnBallChanged()
	{
		// With the iron ball before a roof hit, the collider becomes a trigger, so
		// OnTriggerEnter2D handles the hit instead of OnCollisionEnter2D.
		if ((ShopHandler.instance.shopItemToUse.name == Constant.NameOfIronBall) && ShootHandler.instance.IsRoofHit == false) {
			transform.gameObject.GetComponent<Collider2D> ().isTrigger = true;
			if(transform.gameObject.GetComponent<Collider2D> ())
			{
				transform.gameObject.GetComponent<Collider2D> ().isTrigger = true;
			}
		} else 
		{
			if(transform.gameObject.GetComponent<Collider2D> ())
			{
				transform.gameObject.GetComponent<Collider2D> ().isTrigger = false;
			}
		}
	}

	void OnCollisionEnter2D (Collision2D coll)
    {
		if (coll.transform.parent.tag == "Ball")
        {
			SoundsManager.instance.PlayBrickHitAudio();
			StartCoroutine(DestroyObject());
            RushGiftProvider();
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
        {
		if (coll.transform.parent.tag == "Ball")
            {
			SoundsManager.instance.PlayBrickHitAudio();
			StartCoroutine(DestroyObject());
            RushGiftProvider();
            }
        }

    void RushGiftProvider()
    {
        if(IsGiftDone==false)
        {
            Row Tmp_GiftRow = transform.parent.GetComponent<Row>();
            if (Tmp_GiftRow)
            {
                // Set before AddGiftItem, so hits from other balls never add a second gift for
                // this item.
                IsGiftDone = true;
                RowsGenerator.instance.AddGiftItem(Tmp_GiftRow, transform.position);
            }
        }
    }

	IEnumerator DestroyObject()
    {
		// Several balls can hit before removal; only the first hit removes the gift.
		if (IsDestroyStarted)
			yield break;
		IsDestroyStarted = true;
		yield return new WaitForEndOfFrame();
		yield return new WaitForFixedUpdate();
        InstantiateDestroyParticle();
        rowObject.DestroySelf();
	}
    void InstantiateDestroyParticle()
    {
        // BoomPartCount on the shared GameManager switches between 0 and 1, so destroyed gifts
        // alternate particles. When it is 1, red is used and the count resets to 0. Any other
        // value gives white and sets the count to 1.
        if (GameManager.instance.BoomPartCount == 1)
        {
            GameManager.instance.BoomPartCount = 0;
            Instantiate(RedPartObj, transform.position, Quaternion.identity);
        }
        else
        {
            GameManager.instance.BoomPartCount = 1;
            Instantiate(WhitePartObj, transform.position, Quaternion.identity);
        }
    }
	void saveDataInFile()
	{
		if (PlayerPrefs.GetInt (Constant.ResumeGame) == 1) {
			RowsManager.instance.StartCoroutine ("DelayForGetData");
			PlayerPrefs.SetInt (Constant.saveAllGift, 1);
		}

	}
}
