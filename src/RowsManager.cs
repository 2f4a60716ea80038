using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the rows of the board: makes new ones, steps them down after a shot and clears them.
/// </summary>
public class RowsManager : MonoBehaviour
{
	public static RowsManager instance;

	public List<Row> rows;
	public bool IsShootStart;
	public bool isScrollingRows;
	public float RowsMoveSpeed;
	public Color GlobalRowColor = Color.white;
	/// Praise shown for a quick chain of broken bricks.
	public GameObject WowObj;

	float clockStopTime = 5f;
	float speedBeforeClock;
	float wowChainTime = 0.5f;
	int wowCount;

	void Awake()
	{
		instance = this;
		rows = new List<Row>();
	}

	/// Clears the board and makes the first row of a game.
	public void Reset()
	{
		OnResetPause();
		CreateRowRush();
	}

	/// Clears the board.
	public void OnResetPause()
	{
		StopAllCoroutines();
		CancelInvoke();
		foreach (Row row in rows)
		{
			Destroy(row.gameObject);
		}
		rows.Clear();
		IsShootStart = false;
		isScrollingRows = false;
	}

	/// A new row at the top; RowGenerateBound asks for the next one once it has moved a step.
	public void CreateRowRush()
	{
		ScoreHandler.instance.score++;
		Row row = RowsGenerator.instance.CreateRow();
		rows.Add(row);
		RowGenerateBound.instance.rowobject = row.gameObject;
		RowGenerateBound.instance.StartValue = row.transform.position.y;
		GameManager.FireRowNumberUpdate();
	}

	/// Steps every row down once, after a shot. The last row's step makes RowGenerateBound
	/// call CreateRowRush for the row that comes in at the top.
	public void MoveRowsDown()
	{
		StartCoroutine(MoveRowsDownRun());
	}

	IEnumerator MoveRowsDownRun()
	{
		isScrollingRows = true;
		// Rows stop sliding meanwhile, or Row.MoveDown would never land on its target.
		IsShootStart = false;
		foreach (Row row in rows)
		{
			row.StartCoroutine(row.MoveDown());
		}
		while (rows.Exists(row => row.isScrollingDown))
		{
			yield return null;
		}
		IsShootStart = true;
		isScrollingRows = false;
	}

	/// Rows stop sliding for a while.
	public void ClockStart()
	{
		CancelInvoke("ClockStop");
		if (RowsMoveSpeed > 0)
		{
			speedBeforeClock = RowsMoveSpeed;
		}
		RowsMoveSpeed = 0;
		Invoke("ClockStop", clockStopTime);
	}

	void ClockStop()
	{
		RowsMoveSpeed = speedBeforeClock;
	}

	/// With no brick left on the board the next row comes at once.
	public void BoomChecker()
	{
		if (GameManager.instance.IsBoomAllow && !rows.Exists(row => row.ContainsBrick()))
		{
			CreateRowRush();
		}
	}

	/// Counts bricks broken in a quick chain; the fifth shows the praise.
	public void StartWowChecker()
	{
		wowCount++;
		CancelInvoke("ResetWow");
		Invoke("ResetWow", wowChainTime);
		if (wowCount == 5)
		{
			WowObj.SetActive(true);
			Invoke("HideWow", 1.5f);
		}
	}

	void ResetWow()
	{
		wowCount = 0;
	}

	void HideWow()
	{
		WowObj.SetActive(false);
	}
}
