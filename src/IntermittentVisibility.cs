/*
 * Makes a UI element blink. Each enable restores the alpha captured in Awake. It then starts a
 * loop that keeps the element visible for visibleDuration seconds and fully transparent for
 * hiddenDuration seconds, repeating without end.
 */
using UnityEngine;
using System.Collections;

public class IntermittentVisibility : MonoBehaviour {

	CanvasRenderer	canvasRenderer;
	float			originalAlpha;
	public float	visibleDuration;
	public float	hiddenDuration;
	
	void Awake (){
		canvasRenderer	=	GetComponent <CanvasRenderer>();
		originalAlpha	=	canvasRenderer.GetAlpha();
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	IEnumerator StartEffect ()
	{
		while(true)
		{
			yield return new WaitForSeconds(visibleDuration);
			canvasRenderer.SetAlpha(0);
			yield return new WaitForSeconds(hiddenDuration);
			canvasRenderer.SetAlpha(originalAlpha);
		}
	}
	
	void OnEnable ()
	{	
		// A disable in the hidden phase would otherwise leave the element hidden.
		canvasRenderer.SetAlpha(originalAlpha);
		StartCoroutine(StartEffect());
	}
}
