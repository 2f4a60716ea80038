using UnityEngine;

/// <summary>
/// Ball container is a container of all shoot balls that are currently active.
/// </summary>
public class BallsContainer : MonoBehaviour
{
    public static BallsContainer instance;

    public BallsContainer ()
    {
    }

    private void Awake ()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
        // An empty container means the shot is over, so the first-returned-ball flags are cleared
        // for the next shot.
        if (transform.childCount == 0) {
            BottomBound.instance.firstBallReturnedToPointer = false;
            BottomBound.instance.firstBallpositionToPointer = false;
        }

        // Brings the launcher ball back if it is hidden while play is on.
        if (!MainBall.instance.gameObject.activeSelf && GameManager.instance.gameState == GameManager.GameState.game) {
            
            MainBall.instance.Reset ();
        }

        if (GameManager.instance.gameState != GameManager.GameState.game) {
            if (transform.childCount > 0) {
                Reset ();
            }
        }

    }

    public int childCount ()
    {
        return transform.childCount;
    }

    public void Reset ()
    {
        // Destroy is deferred to frame end, so childCount stays the same during the loop and every
        // child gets removed.
        for (int i = 0; i < transform.childCount; i++) {
            Destroy (transform.GetChild (i).gameObject);
        }
    }

}
