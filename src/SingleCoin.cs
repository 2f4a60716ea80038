using System.Collections;
using UnityEngine;

/// <summary>
/// A single coin on a row: a ball touching it adds one coin to the balance.
/// </summary>
public class SingleCoin : MonoBehaviour
{
	RowObject rowObject;
	bool IsTaken;

	void Awake()
	{
		rowObject = GetComponent<RowObject>();
	}

	void OnEnable()
	{
		GameManager.del_OnContinued += OnContinueCall;
	}

	void OnDisable()
	{
		GameManager.del_OnContinued -= OnContinueCall;
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.transform.parent.tag == "Ball")
		{
			TakeDamage();
		}
	}

	public void TakeDamage()
	{
		// Several balls or a laser may touch it in one step; the coin is given once.
		if (IsTaken)
		{
			return;
		}
		IsTaken = true;
		PlayerPrefs.SetInt("SPECIALPOINTS", PlayerPrefs.GetInt("SPECIALPOINTS") + 1);
		Instantiate(Resources.Load("CoinPlus1"), transform.position, Quaternion.identity);
		StartCoroutine(DestroyObject());
	}

	/// On continue, like the other row items, it goes if it is below the last-row line.
	void OnContinueCall()
	{
		if (transform.position.y < Constant.LastRowPosition)
		{
			rowObject.DestroySelf();
		}
	}

	/// Waits for the frame end, as lasers may be walking the row's list.
	IEnumerator DestroyObject()
	{
		yield return new WaitForEndOfFrame();
		rowObject.DestroySelf();
	}
}
