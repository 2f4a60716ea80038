/*
 * Copies the SPECIALPOINTS value from PlayerPrefs into the attached Text every frame, showing 0
 * while the key is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinText : MonoBehaviour {

    private Text coinText;

    void Awake () {
    coinText = GetComponent<Text>();
    }

    void Start () {

    }

    void Update () {
        coinText.text = PlayerPrefs.GetInt("SPECIALPOINTS").ToString();
	}
}
