using UnityEngine;
using System.Collections;

public class ShakingEffect : MonoBehaviour {
	
	Vector3		originalPosition;
	public float shakingPower;
	public float shakingVelocity;
	public		RectTransform rectTransform;
	
	void Awake () {
		
	}
	
	void Start () {
		
	}

	void Update () {
	}
	
	public IEnumerator StartEffect ()
	{
		while(true)
		{
			// insideUnitSphere has radius 1, so the offset stays within shakingPower. Its z part
			// is dropped in the Vector2 assignment.
			rectTransform.anchoredPosition	=	originalPosition + (Random.insideUnitSphere * shakingPower);
			// shakingVelocity is seconds between jumps, not a speed.
			yield return new WaitForSeconds(shakingVelocity);
		}
	}
	
	void OnEnable () {
		rectTransform	=	GetComponent<RectTransform>();
		// The position captured on each enable is the centre of the shake.
		originalPosition	=	rectTransform.anchoredPosition;
		StartCoroutine(StartEffect());
	}

	void OnDisable () {
		// Back to the centre, so the next enable does not take a shaken position as its centre.
		rectTransform.anchoredPosition	=	originalPosition;
	}
}
