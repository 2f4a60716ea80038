// Stand-in for the sign-in leaderboard service: the player is never signed in.
using UnityEngine;

public class Leaderboard
{
	public static readonly Leaderboard instance = new Leaderboard();

	public void OnReportScore()
	{
		Debug.Log("Leaderboard: not signed in, score not reported");
	}

	public void OnshowLeaderboard()
	{
		Debug.Log("Leaderboard: not signed in");
	}
}
