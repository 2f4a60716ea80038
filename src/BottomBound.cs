using UnityEngine;

/// <summary>
/// This class should be attached to the BottomBound game object.
/// </summary>
public class BottomBound : MonoBehaviour
{
    public bool firstBallReturnedToPointer;
    public bool firstBallpositionToPointer;
    public float firstBallpositionXX;

    public static BottomBound instance;

    public SpriteRenderer spriteRenderer;

    // should be equal to Constant class>Bottom Bound
    public Bounds boundSize;

    public BottomBound ()
    {
    }

    private void Awake ()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        boundSize = BoundSize ();
    }
	
    // Update is called once per frame
    void Update ()
    {
    }

    void OnTriggerEnter2D (Collider2D coll)
    {
        // something collides with this
        if (coll.transform.root.name == "BallsContainer") {
            // The collider is on the ball's child, so the Ball is read from its parent.
            Ball b = coll.transform.parent.gameObject.GetComponent<Ball> ();
            if (b) {
                b.MeTriggerEnter ();
            }
        }
    }

    void OnTriggerStay2D (Collider2D coll)
    {
        // something collides with this
        if (coll.transform.root.name == "BallsContainer") {
            Ball b = coll.transform.parent.gameObject.GetComponent<Ball> ();
            if (b) {
                // The floor ball is forced home once it has left the trigger twice; any other ball
                // is forced home when it sits still here without returning.
                if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfFloorBall && b.IsFloorExit) {
                    b.LowerBoundsBugHandle ();
                } else if (!b.returningToPointer && b.rigidBody.velocity == Vector2.zero) {
                    b.LowerBoundsBugHandle ();
                }

            }
        }
    }

    void OnTriggerExit2D (Collider2D other)
    {
        // something collides with this
        if (other.transform.root.name == "BallsContainer") {
            Ball b = other.transform.parent.gameObject.GetComponent<Ball> ();
            if (b) {
                if (ShopHandler.instance.shopItemToUse.name == Constant.NameOfFloorBall) {
                    // Exits are counted only for the floor ball skin.
                    b.FloorBugHandle ();
                }
                b.MeTriggerExit ();
            }
        }
    }

    private Bounds BoundSize ()
    {
        return gameObject.GetComponent<BoxCollider2D> ().bounds;
    }
}
