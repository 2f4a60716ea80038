using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The count of balls left to shoot, shown by the cannon.
/// </summary>
public class AvailableBallsText : MonoBehaviour
{
	public static AvailableBallsText instance;
	public Text text;

	void Awake()
	{
		instance = this;
		text = GetComponent<Text>();
	}

	public void SetBallsText(int amount)
	{
		text.text = "x" + amount;
	}
}
