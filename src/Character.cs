/*
 * Follows the Pointer's x every frame at a fixed height and depth, and shows or hides the MainBall
 * object on request.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public SpriteRenderer Boomie_Head;
    public SpriteRenderer Boomie_Body;
    public SpriteRenderer Boomie_lefthand;
    public SpriteRenderer Boomie_righthand;
    public SpriteRenderer Boomie_Cannon;

	public Vector3 originalPosition;

	public static Character instance;

	private void Awake ()
	{
		instance = this;
		// Captured once, so Update replaces only x and keeps y and z.
		originalPosition = this.transform.position;
	}

	void Start ()
	{
	}

	void Update ()
	{
		Vector3 TempPos = originalPosition;
		TempPos.x = Pointer.instance.transform.position.x;
		this.transform.position = TempPos;
	}

    public void HideBallSprite()
    {
		MainBall.instance.gameObject.SetActive(false);
    }

	public void ShowBallSprite()
	{
		MainBall.instance.gameObject.SetActive (true);
	}
}
