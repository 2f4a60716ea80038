using UnityEngine;

/// <summary>
/// Rotates every frame by the given degrees per axis, so the speed depends on the frame rate.
/// </summary>
public class ObjectRotator : MonoBehaviour {
 


	public float Rotate_X;
	public float Rotate_Y;
	public float Rotate_Z;
	// Update is called once per frame
	void Update () {
		transform.Rotate (Rotate_X, Rotate_Y, Rotate_Z);
	}
}
