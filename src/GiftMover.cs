/*
 * Slides the object to height YY over two seconds when it starts, keeping x and z, and can replace
 * itself with a particle effect.
 */
using UnityEngine;
using System.Collections;

public class GiftMover : MonoBehaviour {
	public float YY;
	public GameObject ParticleObj;

	// Use this for initialization
	void Start () {

		StartCoroutine(MoveOverSeconds (gameObject, new Vector3(transform.position.x,YY,transform.position.z), 2.0f));


	}
	public void DestryFromGame()
	{
		Instantiate (ParticleObj, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}

	public IEnumerator MoveOverSeconds (GameObject objectToMove, Vector3 end, float seconds)
	{
		float elapsedTime = 0;
		Vector3 startingPos = objectToMove.transform.position;
		while (elapsedTime < 1.0f)
		{
			// Progress grows by deltaTime/seconds each frame. With seconds = 2 at 60 fps that is
			// about 0.0083 per frame, and the final assignment snaps exactly to end.
			elapsedTime+=(Time.deltaTime/seconds);
			objectToMove.transform.position = Vector3.Lerp(startingPos, end, elapsedTime/1.0f);
			yield return 0;
		}
		objectToMove.transform.position = end;
	}
}
