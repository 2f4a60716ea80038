/*
 * A row of bricks and pickups that owns its RowObject list. It drifts downward during play, steps
 * down one brick height on MoveDown, and removes itself from RowsManager once all its objects are
 * gone. MoveDown first purges objects flagged for removal, and CheckIfEmpty waits for any step in
 * progress before destroying the row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row : MonoBehaviour
{

	public List<RowObject> rowObjects;
	public int RowNumber;
	public bool isScrollingDown;
	public float moveDownVelocity = 1.5F;

	void Awake()
	{
		rowObjects = new List<RowObject>();
		StartCoroutine(CheckIfEmpty());
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		bool IsTutorialHidden = false;
		bool IsPauseHidden = false;
		bool IsOpsyHidden = false;
		bool IsInAppHidden = false;
		// Rows slide only when all four panels are hidden.
		if (!(GameManager.instance.TutorialObj.activeSelf))
		{   
			IsTutorialHidden = true;
		}
		if (!(GameManager.instance.PauseObj.activeSelf))
		{
			IsPauseHidden = true;
		}
		if (!(GameManager.instance.opsyObj.activeSelf))
		{
			IsOpsyHidden = true;
		}
		if (!(GameManager.instance.InAppObj.activeSelf))
		{
			IsInAppHidden = true;
		}
        if (RowsManager.instance.IsShootStart && GameManager.instance.gameState == GameManager.GameState.game && IsTutorialHidden && IsPauseHidden && IsOpsyHidden && IsInAppHidden)
        {
            // Lerping toward a point exactly 1 unit lower moves deltaTime * RowsMoveSpeed units
            // per frame, which gives a steady drift rather than an eased stop.
            Vector3 Pos = new Vector3(transform.localPosition.x, transform.localPosition.y - 1f, transform.localPosition.z);
			transform.localPosition = Vector3.Lerp(transform.localPosition,Pos, Time.deltaTime* RowsManager.instance.RowsMoveSpeed);
		}

	}

	public IEnumerator CheckIfEmpty()
	{
		//without this part, the row will be destroyed because fron the beginning rowObjects is equal to zero
		while (rowObjects.Count == 0)
		{
			yield return new WaitForEndOfFrame();
		}

		// Next it waits until the list empties and any MoveDown step has finished, then destroys
		// the row.
		while (rowObjects.Count > 0)
		{
			yield return new WaitForEndOfFrame();
		}
		while (isScrollingDown)
		{
			yield return new WaitForEndOfFrame();
		}
		DestroyThisRow();
	}

	public IEnumerator MoveDown()
	{
		isScrollingDown = true;
		DestroyObjectThatNeedToBeDestroyedAtRowMoveDown();
		Vector2 targetPosition = transform.position;
		// One step equals a brick side plus the spacing used by RowsGenerator.
		targetPosition.y = transform.position.y - (RowsGenerator.instance.brickSideSize() + RowsGenerator.instance.spaceBetweenEachBrick);
		while ((Vector2)transform.position != targetPosition)
		{
			// When the GenerateResumeRow preference is 1, the row snaps to the target instead of
			// animating.
			if (PlayerPrefs.GetInt(Constant.GenerateResumeRow) == 1)
			{
				transform.position = targetPosition;
			}

			else
			{

				transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveDownVelocity * Time.deltaTime);
			}
			yield return new WaitForEndOfFrame();
		}


		isScrollingDown = false;
	}

	public void DestroyObjectThatNeedToBeDestroyedAtRowMoveDown()
	{
		// Iterates over a copy so the loop is unaffected if DestroySelf changes rowObjects.
		List<RowObject> rowObjectsList = new List<RowObject>(rowObjects);
		foreach (RowObject rowObject in rowObjectsList)
		{
			if (rowObject.hasToBeDestroyedAtNextRowMoveDown)
				rowObject.DestroySelf();
		}
	}

	public bool ContainsBrick()
	{
		// An empty row returns false.
		bool hasBrick = false;
		foreach (RowObject rowObject in rowObjects)
		{
			if (rowObject.objectType == RowObject.ObjectType.BRICK)
			{
				hasBrick = true;
			}
		}
		return hasBrick;
	}

	public void DestroyThisRow()
	{
		RowsManager.instance.rows.Remove(this);
		Destroy(gameObject);
	}

	public void DestroyThisRowByGoldenLevel()
	{
		foreach (RowObject rw in rowObjects)
		{
			if (rw.gameObject.GetComponent<Brick>())
				rw.gameObject.GetComponent<Brick>().DestroyByRow();

		}
		// Invoke calls the method by name after 0.1 s, so renaming DestroyThisRow stops this call
		// without any compile error.
		Invoke("DestroyThisRow", 0.1f);
	}

	void OnEnable()
	{
		GameManager.del_OnRowNumberUpdated += OnUpdateRow;
	}
	void OnDisable()
	{
		GameManager.del_OnRowNumberUpdated -= OnUpdateRow;
	}
	void OnUpdateRow()
	{
		// Counts the GameManager row events received while the row is enabled.
		RowNumber++;
	}
}
