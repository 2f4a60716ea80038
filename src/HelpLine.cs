/*
 * Keeps a static reference to the help line, caches its child sprite colour along with a fully
 * transparent copy, and starts the line at zero scale.
 */
using UnityEngine;

public class HelpLine : MonoBehaviour {

	public static HelpLine instance;

	private SpriteRenderer spriteRenderer;
	private Color helpLineBaseColor;
	private Color helpLineHiddenAlphaColor;

	public float pointerScaleRatio = 0.1f;

	void Awake() {
		HelpLine.instance = this;

		spriteRenderer = GetComponentInChildren<SpriteRenderer> ();
		helpLineBaseColor = spriteRenderer.color;
		helpLineHiddenAlphaColor = helpLineBaseColor;
		helpLineHiddenAlphaColor.a = 0.0f;
	}

	// Use this for initialization
	protected void Start () {
		transform.localScale = Vector3.zero;
	}

	Color helpLineColor()
	{
		// Fades the line by score. With the default limit of 4900, a score of 2450 gives ratio 0.5
		// and half alpha, and Color.Lerp clamps ratios above 1 to fully hidden.
		float ratio = (float)ScoreHandler.instance.score / GameManager.instance.hideHelpLineAfterXScore;
		Color lineColor = Color.Lerp (helpLineBaseColor, helpLineHiddenAlphaColor, ratio);
		return lineColor;
	}

	// Update is called once per frame
	void Update () {
	}
}
