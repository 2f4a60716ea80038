/*
 * Collects play metrics for one game and writes them to PlayerPrefs. Update adds frame time to
 * playTime only while countTimeBool is set. MatrixDataSave stops that count and stores all fields
 * as one comma-joined string. The other methods give a new game id, store the start time, or store
 * the rush earned from the bonus.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's play metrics, stored in PlayerPrefs at game over and on the bonus screen.
/// </summary>
public class MatrixManager : MonoBehaviour
{
	public static MatrixManager Instance;

	/// PlayerPrefs keys.
	public string GameOverSendDate = "GAMEOVER_SEND_DATA";
	public string saveBonus = "SAVE_BONUS";
	public string saveSuperStartUsed = "SAVE_SUPERSTART_USED";

	public bool countTimeBool;
	public float playTime;
	public string gameId;
	public bool superRushgame;
	public int superstartedd;
	public int earnRushFromBonus;
	public int totalCoins;
	public int finalStage;
	public string checkedLeaderboard = "false";
	public string soundStatus = "ON";

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		if (countTimeBool)
		{
			// Time.deltaTime makes playTime count seconds of play, independent of frame rate.
			playTime += Time.deltaTime;
		}
	}

	public void ResetMatrixManager()
	{
		// The game id, superstartedd and earnRushFromBonus are left as they are.
		countTimeBool = false;
		playTime = 0;
		superRushgame = false;
		totalCoins = 0;
		finalStage = 0;
	}

	public void GenerateRandomString()
	{
		// The "N" format gives 32 hex digits with no hyphens.
		gameId = Guid.NewGuid().ToString("N");
	}

	public void CurrentGameTimeSave()
	{
		// DateTime.ToBinary gives a long, stored as text; DateTime.FromBinary reads it back.
		PlayerPrefs.SetString("MATRIX_GAME_START", DateTime.Now.ToBinary().ToString());
	}

	public void MatrixDataSave()
	{
		countTimeBool = false;
		// Fields are written in a fixed order, e.g. "id,12.5,3,7,False,0,ON,false".
		PlayerPrefs.SetString("MATRIX_DATA", string.Join(",", gameId, playTime, finalStage, totalCoins, superRushgame, superstartedd, soundStatus, checkedLeaderboard));
	}

	public void BonusClickApi()
	{
		PlayerPrefs.SetInt("MATRIX_EARN_RUSH_FROM_BONUS", earnRushFromBonus);
	}
}
