using UnityEngine;

/// <summary>
/// Sits on the child carrying the collider and forwards its collision events to the Ball on a
/// parent.
/// </summary>
public class BallCollisionListener : MonoBehaviour
{

    Ball ball;

    private void Awake ()
    {
        ball = GetComponentInParent<Ball> ();
    }

    // Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update ()
    {
        
    }

    private void OnCollisionEnter2D (Collision2D coll)
    {

        if (ball) {
            ball.OnChildCollisionEnter2D (coll);
        }

    }
}
