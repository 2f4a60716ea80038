/*
 * Drives a row item that calls OnHyperBall on any ball entering it and marks itself for removal at
 * the next row move-down.
 */
using UnityEngine;

public class Hyper : MonoBehaviour {

	RowObject rowObject;

	public int ScoreCounter;
    // Use this for initialization
    void Awake()
    {
        rowObject = GetComponent<RowObject>();
    }
    void OnEnable()
    {
		GameManager.del_OnContinued += new GameManager.Del_OnContinue(OnContinueCall);
        tag = "Hyper";
    }

	void OnDisable()
    {
		GameManager.del_OnContinued -= new GameManager.Del_OnContinue(OnContinueCall);
    }


    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            DoubleTheBall(coll.transform.parent.gameObject);
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
			SoundsManager.instance.PlayHyperHitSoundOnce();

        }
    }

    void DoubleTheBall(GameObject ArgObj)
    {
        if (ArgObj.GetComponent<Ball>())
        {
			ArgObj.GetComponent<Ball>().OnHyperBall();
        }
    }

	public void OnContinueCall()
    {
		// Counts continue events. Starting from 0, the first seven raise ScoreCounter to 7 and the
		// eighth removes the item.
		if (ScoreCounter >= 7) {
			rowObject.DestroySelf ();
		} else {
			ScoreCounter++;
		}
    }
}
