using UnityEngine;

/// <summary>
/// A ball skin in the shop; the prefab is copied onto the ball when chosen.
/// </summary>
public class ShopItem : MonoBehaviour
{
	public Vector3 originalScale;
	public SpriteRenderer sprite;
}
