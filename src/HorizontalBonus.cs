/*
 * Drives a row item that, when a ball enters it, damages each active brick and coin in its row by
 * one, shows its laser, plays a sound and marks itself for removal at the next row move-down.
 * While enabled it also listens for the continue event and removes itself if it lies below
 * LastRowPosition.
 */
using UnityEngine;

#pragma warning disable 0618, 0649

public class HorizontalBonus : MonoBehaviour {

    RowObject rowObject;
    LaserEffect laserEffect;
	// Use this for initialization
    void Awake()
    {
        rowObject = GetComponent<RowObject>();
        laserEffect = GetComponent<LaserEffect>();

    }
    void OnEnable()
    {
		GameManager.del_OnContinued += new GameManager.Del_OnContinue(OnContinueCall);
    }

	void OnDisable()
    {
		GameManager.del_OnContinued -= new GameManager.Del_OnContinue(OnContinueCall);
    }


	void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            DamageAllBricksInRow();
            laserEffect.TriggerLaserEffect();
            // The item is not destroyed here; removal waits for the next row move-down.
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
			SoundsManager.instance.PlayLaserAudio();
        }
    }
    void DamageAllBricksInRow()
    {
        Row row = GetComponentInParent<Row>();

        foreach (RowObject currentRowObject in row.rowObjects)
        {
			if ((currentRowObject.objectType == RowObject.ObjectType.BRICK) && currentRowObject.gameObject.activeInHierarchy == true)
            {
				// A brick with one life or less raises the shake bar. IsLaserExplode stops later
				// laser hits from counting that brick again.
				if (currentRowObject.brickComponent.life <= 1 && !currentRowObject.IsLaserExplode)
				{
					currentRowObject.IsLaserExplode = true;
					ScoreHandler.instance.IncreaseShakeBar ();
				}

				currentRowObject.brickComponent.TakeDamage (1);
			} else if ((currentRowObject.objectType == RowObject.ObjectType.COIN) && currentRowObject.gameObject.activeInHierarchy == true)
            {
				currentRowObject.coinComponent.TakeDamage (1);
			}
			else if ((currentRowObject.objectType == RowObject.ObjectType.SINGLECOIN) && currentRowObject.gameObject.activeInHierarchy == true)
			{
				currentRowObject.singlecoinComponent.TakeDamage();
			}
        }
    }

	void OnContinueCall()
	{
		if (transform.position.y < Constant.LastRowPosition) {
			rowObject.DestroySelf ();
		}
	}
}
