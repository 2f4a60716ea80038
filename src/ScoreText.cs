/*
 * Writes ScoreHandler's UserScore into the attached Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText: MonoBehaviour {

	private Text scoreText;

    void Awake () {
    scoreText = GetComponent<Text>();
    }

	void Start () {

	}

	void Update () {
        scoreText.text = string.Empty + ScoreHandler.instance.UserScore;
	}
}
