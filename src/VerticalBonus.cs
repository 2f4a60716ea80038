/*
 * Acts as a laser bonus inside a brick row. When a collider whose parent is tagged "Ball" enters
 * its trigger, it deals one point of damage to every active brick and coin at its x position in
 * all rows, and to every active one in its own row. It then plays the laser effect and sound and
 * marks itself for removal at the next row move. While enabled, it listens for the continue event
 * and destroys itself if it sits below the last row position.
 */
using UnityEngine;
using UnityEngine.UI;

public class VerticalBonus : MonoBehaviour
{
	private RowObject rowObject;
	private LaserEffect laserEffect;
	
	void Awake (){
		rowObject	=	GetComponent<RowObject>();
		laserEffect	=	GetComponent<LaserEffect>();
	}

	void OnEnable ()
	{
		GameManager.del_OnContinued += OnContinueCall;
	}
	
	void OnDisable ()
	{
		GameManager.del_OnContinued -= OnContinueCall;
	}
	
	void OnTriggerEnter2D (Collider2D coll)
	{
		if(coll.transform.parent.tag	==	"Ball")
		{
			DamageAllBricksInColumn();
			DamageAllBricksInRow();
			
			laserEffect.TriggerLaserEffect();
			
			rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
			
			SoundsManager.instance.PlayLaserAudio();
			
		}
	}

	

	void DamageAllBricksInColumn ()
	{
		foreach (Row row in RowsManager.instance.rows) {
			foreach (RowObject rowobj in row.rowObjects) {
				if(rowobj.objectType	==	RowObject.ObjectType.BRICK)
				{
					// Exact float equality is used, so only objects at exactly the same x count as
					// being in the column.
					if(rowobj.transform.position.x == transform.position.x && rowobj.gameObject.activeInHierarchy)						// compare 2 floats
					{
						// A brick at 1 life or less breaks from this hit. The IsLaserExplode flag
						// makes the shake bar rise only once per brick, even if later lasers reach
						// it.
						if(rowobj.brickComponent.life <=1 && rowobj.IsLaserExplode== false)
						{
							rowobj.IsLaserExplode = true;
							ScoreHandler.instance.IncreaseShakeBar();
						}
	
						rowobj.brickComponent.TakeDamage(1);
					}
				}
				else if(rowobj.objectType == RowObject.ObjectType.COIN)
				{
					if(rowobj.transform.position.x == transform.position.x && rowobj.gameObject.activeInHierarchy)						// compare 2 floats
					{
						rowobj.coinComponent.TakeDamage(1);
					}
				}
				
				else if(rowobj.objectType == RowObject.ObjectType.SINGLECOIN)
				{
					if(rowobj.transform.position.x == transform.position.x && rowobj.gameObject.activeInHierarchy)						// compare 2 floats
					{
						rowobj.singlecoinComponent.TakeDamage();
					}
				}
			}
		}
	}
		void DamageAllBricksInRow ()
		{
			Row parentRow = GetComponentInParent<Row> ();
	
			foreach (RowObject rowobj in parentRow.rowObjects) {
				if(rowobj.objectType	==	RowObject.ObjectType.BRICK && rowobj.gameObject.activeInHierarchy)
				{
					if(rowobj.brickComponent.life <=1 && rowobj.IsLaserExplode== false)
					{
						rowobj.IsLaserExplode = true;
						ScoreHandler.instance.IncreaseShakeBar();
					}
					rowobj.brickComponent.TakeDamage(1);
				}
				else if(rowobj.objectType == RowObject.ObjectType.COIN && rowobj.gameObject.activeInHierarchy)
				{
					rowobj.coinComponent.TakeDamage(1);
				}
				else if(rowobj.objectType == RowObject.ObjectType.SINGLECOIN && rowobj.gameObject.activeInHierarchy)
				{
					rowobj.singlecoinComponent.TakeDamage();
				}
			}
		}
	
	void OnContinueCall ()
	{
		if(transform.position.y	<	Constant.LastRowPosition)
			rowObject.DestroySelf();
	}
}
