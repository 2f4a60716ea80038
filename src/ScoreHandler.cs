using UnityEngine;

public class ScoreHandler : MonoBehaviour
{
	public static ScoreHandler instance;

	/// Rows made this game; it sets the life of new bricks.
	public int score;
	public int UserScore;
	public int highScore;
	/// The last finished game's UserScore.
	public int secondaryScore;
	public int numberOfGames;
	public int RushAmount;
	public float ShakeBarAmount;
	public bool scoreReached;

	void Awake()
	{
		instance = this;
		highScore = PlayerPrefs.GetInt("HIGHSCORE");
		secondaryScore = PlayerPrefs.GetInt("SECONDARYSCORE");
		numberOfGames = PlayerPrefs.GetInt("NUMBEROFGAMES");
		RushAmount = PlayerPrefs.GetInt("RUSHAMOUNT");
	}

	public void reset()
	{
		score = 0;
		UserScore = 0;
		scoreReached = false;
		ResetShakeBar();
	}

	public void increaseUserScore(int amount)
	{
		UserScore += amount;
		if (UserScore > highScore && GameManager.instance.IsHighscoreAllow)
		{
			highScore = UserScore;
			PlayerPrefs.SetInt("HIGHSCORE", highScore);
		}
	}

	/// Called when a game is over: counts it and keeps its score.
	public void incrementNumberOfGames()
	{
		numberOfGames++;
		secondaryScore = UserScore;
		PlayerPrefs.SetInt("NUMBEROFGAMES", numberOfGames);
		PlayerPrefs.SetInt("SECONDARYSCORE", secondaryScore);
	}

	public void increaseRushPoints(int amount)
	{
		RushAmount += amount;
		PlayerPrefs.SetInt("RUSHAMOUNT", RushAmount);
	}

	public void IncreaseShakeBar()
	{
		ShakeBarAmount += Constant.SHAKE_BAR_FILL_MIN;
		GameBar.Instance.UpdateShakeBar();
	}

	public void ResetShakeBar()
	{
		ShakeBarAmount = 0;
	}
}
