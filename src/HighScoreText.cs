/*
 * Shows ScoreHandler's high score or secondary score in the attached Text, chosen by inspector
 * flags. In game-menu mode it refreshes every frame, and in the other modes it writes once, 0.2
 * seconds after each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreText : MonoBehaviour {

    [SerializeField]
    private bool IsMainMenu;
    [SerializeField]
    private bool IsGameMenu;
    [SerializeField]
    private bool IsSecondaryScore;
    private Text highScoreText;

    void Awake () {
    highScoreText = GetComponent<Text>();
    }

    void OnEnable () {
        Invoke ("SplashHighScore", 0.2f);

    }
    void Start () {

    }

    void Update () {
        if (IsGameMenu) {
            highScoreText.text = ScoreHandler.instance.highScore.ToString ();
        }
    }

    void SplashHighScore () {
        // When both flags are set, the main-menu flag wins and the secondary score is never shown.
        if (IsMainMenu) {
            highScoreText.text = ScoreHandler.instance.highScore.ToString ();
        } else if (IsSecondaryScore) {
            highScoreText.text = ScoreHandler.instance.secondaryScore.ToString ();
        }
    }
}
