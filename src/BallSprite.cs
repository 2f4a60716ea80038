using UnityEngine;

/// <summary>
/// This is a tag class, use this to find the current ball sprite object.
/// </summary>
public class BallSprite : MonoBehaviour
{
    /// <summary>
    /// Empty on purpose; the type exists only to be found with GetComponentInChildren.
    /// </summary>
    public BallSprite ()
    {

    }
    
}
