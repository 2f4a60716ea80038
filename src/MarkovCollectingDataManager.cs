using System;
using UnityEngine;

/// <summary>
/// Play data: keeps when the current game started.
/// </summary>
public class MarkovCollectingDataManager : MonoBehaviour
{
	public static MarkovCollectingDataManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void UpdateMarkovStartTime()
	{
		PlayerPrefs.SetString("MARKOV_START_TIME", DateTime.Now.ToBinary().ToString());
	}

	public void ResetMarkovValue()
	{
		PlayerPrefs.SetString("MARKOV_START_TIME", string.Empty);
	}
}
