using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the rows: a fixed number of columns fits the width between the side walls, and each
/// column gets a brick, an item, a pickup or nothing. Item prefabs are one brick side wide at
/// scale 1.
/// </summary>
public class RowsGenerator : MonoBehaviour
{
	public static RowsGenerator instance;

	public GameObject rowPrefab;
	public GameObject brickPrefab;
	/// Coin, single coin, clock, big, long and moving bricks.
	public List<GameObject> itemPrefabs;
	/// Every pickup; gifts draw from these too.
	public List<GameObject> pickupPrefabs;
	public float spaceBetweenEachBrick = 0.05f;

	int columns = 7;
	float brickChance = 0.5f;
	float itemChance = 0.15f;
	float pickupChance = 0.15f;

	void Awake()
	{
		instance = this;
	}

	public float brickSideSize()
	{
		return (GameBounds.instance.GetWidth() - spaceBetweenEachBrick * (columns + 1)) / columns;
	}

	/// A new row just under the upper wall; one column is always a brick.
	public Row CreateRow()
	{
		float side = brickSideSize();
		Vector2 corner = GameBounds.instance.topLeftCorner();
		GameObject rowObj = Instantiate(rowPrefab, new Vector3(corner.x, corner.y - spaceBetweenEachBrick - side / 2f, 0), Quaternion.identity);
		Row row = rowObj.GetComponent<Row>();
		int brickColumn = Random.Range(0, columns);
		for (int i = 0; i < columns; i++)
		{
			GameObject prefab = i == brickColumn ? brickPrefab : PickPrefab();
			if (prefab)
			{
				AddItem(row, prefab).transform.localPosition = new Vector3(spaceBetweenEachBrick + side / 2f + i * (side + spaceBetweenEachBrick), 0, 0);
			}
		}
		return row;
	}

	GameObject PickPrefab()
	{
		float chance = Random.value;
		if (chance < brickChance)
		{
			return brickPrefab;
		}
		chance -= brickChance;
		if (chance < itemChance)
		{
			return itemPrefabs[Random.Range(0, itemPrefabs.Count)];
		}
		chance -= itemChance;
		if (chance < pickupChance)
		{
			return pickupPrefabs[Random.Range(0, pickupPrefabs.Count)];
		}
		return null;
	}

	public void AddGiftItem(Row row, Vector3 position)
	{
		AddItem(row, pickupPrefabs[Random.Range(0, pickupPrefabs.Count)]).transform.position = position;
	}

	RowObject AddItem(Row row, GameObject prefab)
	{
		GameObject obj = Instantiate(prefab);
		// Bricks tell their kind by name.
		obj.name = prefab.name;
		obj.transform.SetParent(row.transform);
		obj.transform.localScale = Vector3.one * brickSideSize();
		RowObject rowObject = obj.GetComponent<RowObject>();
		row.rowObjects.Add(rowObject);
		return rowObject;
	}
}
