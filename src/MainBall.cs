/*
 * Singleton for the launcher ball, which can be reactivated and returned to its rest position.
 */
using UnityEngine;

public class MainBall : MonoBehaviour
{
    public static MainBall instance;
    public GameObject BallObj;
    public GameObject SpriteObj;

    void Awake()
    {
        instance = this;
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Reset()
    {
        gameObject.SetActive(true);
        BugBallReset();
    }
    public void BugBallReset()
    {
        // Re-reads the sprite as the first child of the first child on every call, so that
        // hierarchy must exist or GetChild throws.
        SpriteObj = gameObject.transform.GetChild(0).GetChild(0).gameObject;
        transform.localPosition = new Vector3(0, 0.787f, 0);
        if (BallObj)
            BallObj.transform.localPosition = new Vector3(0, 0, 0);
        if (SpriteObj)
            SpriteObj.transform.localPosition = new Vector3(0, 0.001f, 0);
    }


}
