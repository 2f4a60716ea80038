using UnityEngine;

/// <summary>
/// On every row item: says what kind of item it is and takes it out of its row.
/// </summary>
public class RowObject : MonoBehaviour
{
	public enum ObjectType { BRICK, COIN, SINGLECOIN, CLOCK, BOMB, BOUNCE, HORIZONTAL, VERTICAL, PLUS, PLUS5, MINUS, HYPER, IRON, KILLER, EMPTY, GIFT }

	public ObjectType objectType;
	[HideInInspector]
	public Brick brickComponent;
	[HideInInspector]
	public Coin coinComponent;
	[HideInInspector]
	public SingleCoin singlecoinComponent;
	[HideInInspector]
	public bool hasToBeDestroyedAtNextRowMoveDown;
	[HideInInspector]
	public bool IsLaserExplode;

	void Awake()
	{
		brickComponent = GetComponent<Brick>();
		coinComponent = GetComponent<Coin>();
		singlecoinComponent = GetComponent<SingleCoin>();
	}

	public void DestroySelf()
	{
		GetComponentInParent<Row>().rowObjects.Remove(this);
		Destroy(gameObject);
	}
}
