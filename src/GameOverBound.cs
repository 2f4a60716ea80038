/*
 * Ends the round when an active brick enters this trigger during play, and removes any other row
 * object that reaches it.
 */
using UnityEngine;

public class GameOverBound : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Ball contacts, and any contact outside the game state, are ignored, so only bricks and
        // row items are handled.
        if (coll.transform.parent.tag == "Ball" || GameManager.instance.gameState != GameManager.GameState.game)
            return;

	if (coll.transform.tag == "Brick" && coll.gameObject.activeInHierarchy == true)
        {
			SoundsManager.instance.PlayGameOverAudio();
			GameManager.instance.GameOver (true);
        }
		else
		{
            RowObject rw = coll.GetComponent<RowObject>();
            if (rw != null)
            {
                rw.DestroySelf();
                Debug.Log("Final Destory heree hyper");
            }

        }

    }
}
