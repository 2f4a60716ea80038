/*
 * Shows or hides the GameObject this component sits on.
 */
using UnityEngine;

public class TutorialGUI : MonoBehaviour
{
	public void Activate()
	{
		gameObject.SetActive(true);
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
	}
}
