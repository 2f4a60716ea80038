/*
 * Plays a short beam flash: each of one or two sprites grows in width from zero to its original
 * scale, then is hidden again.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class LaserEffect : MonoBehaviour
{
	public SpriteRenderer laserSprite;
	public SpriteRenderer laserSprite2;
	private Vector2 originalScale;
	private Vector2 originalScale2;
	private float enlargementTime = 0.07f;

	/// <summary>
	/// Captures the editor-set scales as the targets of the grow animation and hides the beams
	/// until they are triggered; the second sprite is optional.
	/// </summary>
	void Awake ()
	{
		originalScale = laserSprite.gameObject.transform.localScale;
		laserSprite.enabled = false;


		if (laserSprite2)
		{
			originalScale2 = laserSprite2.gameObject.transform.localScale;
			laserSprite2.enabled = false;
		}
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void TriggerLaserEffect()
	{
		// Stopping the running coroutines first means a retrigger restarts both beams from zero
		// width.
		StopAllCoroutines();
		StartCoroutine(LaserEffectAnimation());
		StartCoroutine(LaserEffectAnimation2());
	}

	IEnumerator LaserEffectAnimation()
	{
		laserSprite.enabled = true;
		Vector2 scale = originalScale;
		scale.x = 0;
		laserSprite.transform.localScale = scale;
		float lerper = 0F;
		while (lerper < 1F)
		{
			// lerper rises by deltaTime / 0.07 each frame, so the beam reaches full width after
			// about 0.07 s. At 60 fps each step is about 0.24, so the loop finishes in five
			// frames.
			lerper += Time.deltaTime / enlargementTime;

			laserSprite.transform.localScale = Vector2.Lerp(scale, originalScale, lerper);

			yield return new WaitForEndOfFrame();
		}
		laserSprite.enabled = false;
	}

	IEnumerator LaserEffectAnimation2()
	{
		if (laserSprite2)
		{
			laserSprite2.enabled = true;
			Vector2 scale = originalScale2;
			scale.x = 0;
			laserSprite2.transform.localScale = scale;
			float lerper = 0F;
			while (lerper < 1F)
			{
				lerper += Time.deltaTime / enlargementTime;

				laserSprite2.transform.localScale = Vector2.Lerp(scale, originalScale2, lerper);

				yield return new WaitForEndOfFrame();
			}
			laserSprite2.enabled = false;
		}
		yield return new WaitForEndOfFrame();
	}
}
