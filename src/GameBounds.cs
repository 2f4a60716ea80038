/*
 * Finds the play-area walls through a static instance set in Awake and works out the inner
 * playfield from the world bounds of each wall's BoxCollider2D.
 */
using UnityEngine;

public class GameBounds : MonoBehaviour {

	public static GameBounds instance;

	public GameObject bottomBound;
	public GameObject uppderBound;
	public GameObject rightBound;
	public GameObject leftBound;

	void Awake() {
		GameBounds.instance = this;
	}

	protected void Start() {
	}

	protected void Update() {
	}

	public Vector2 topLeftCorner()
    {
        // Uses the inner edges of the walls. A left wall at x = -3 with width 1 gives x = -2.5,
        // and half of the upper wall's height is taken off its y.
        Vector2 topLeftCorner = new Vector2(leftBound.transform.position.x + ((leftBoundSize().size.x / 2.0f)), uppderBound.transform.position.y - (upperBoundSize().size.y / 2.0f));

		return topLeftCorner;
	}

	public float GetWidth() {
		float leftWidth = leftBoundSize().size.x;
		float rightWidth = rightBoundSize().size.x;
		// Measures from the left wall's right edge to the right wall's left edge, and Abs keeps
		// the result positive.
		float bound_Width = Mathf.Abs((leftBound.transform.position.x + leftWidth / 2.0f) - (rightBound.transform.position.x - (rightWidth / 2.0f)));

		return bound_Width;
	}

	public Bounds leftBoundSize()
    {
		return leftBound.GetComponent<BoxCollider2D>().bounds;
	}

    public Bounds rightBoundSize()
    {
		return rightBound.GetComponent<BoxCollider2D>().bounds;
	}

    public Bounds upperBoundSize()
    {
		return uppderBound.GetComponent<BoxCollider2D>().bounds;
	}
}
