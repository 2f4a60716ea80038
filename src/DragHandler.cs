/*
 * Tracks a single pointer drag for aiming: Update allows input only during play when shooting is
 * possible, and HandleInput starts a drag on a valid press, follows the pointer each frame and
 * clears it on release. Other code reads the public points or the helper methods for drag length,
 * per-frame horizontal movement and direction. All points are screen pixel coordinates taken from
 * Input.mousePosition.
 */
using UnityEngine;

/// <summary>
/// This script manages shooting 
/// </summary>
public class DragHandler : MonoBehaviour {

    public static DragHandler instance = null;
    public bool isDragging = false;
    public Vector2 startTouchPoint;
    public Vector2 currentTouchPoint;
    public Vector2 lastFrameTouchPoint;
    public GameObject FirstTapGuideObj;
    public SpriteRenderer OriginalCanon;
    private void Awake()
    {
        instance = this;
        // With multi-touch off, only one touch drives the mouse input read here.
        Input.multiTouchEnabled = false;
        
    }

    void Start () {
        
	}
	

    void Update()
    {
        if (GameManager.instance.gameState == GameManager.GameState.game)
        {
            // && binds tighter than ||, so input is also handled whenever RushLazerRun is true,
            // even while shooting or a golden row is running.
            if(CanonClock.Instance.IsFire && !GameManager.instance.IsGoldenRowRunning && !ShootHandler.instance.isShooting || GameManager.instance.RushLazerRun)
            { HandleInput(); }
            else
            {
                // Any frame where input is blocked ends the current drag.
                isDragging = false;
            }
        }
    }

    void HandleInput ()
    {

        // A zero-direction raycast acts as a point test under the pointer; a collider tagged
        // Obstacle there blocks a new drag.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        bool IsObstacle = false;
        if (hit.collider != null)
        {
            if (hit.collider.tag == "Obstacle")
            {
                IsObstacle = true;
            }
        }

        if(Input.GetMouseButtonDown(0) && !IsObstacle && !GameManager.instance.TutorialObj.activeSelf && !GameManager.instance.PauseObj.activeSelf && !GameManager.instance.opsyObj.activeSelf && !GameManager.instance.InAppObj.activeSelf)
        {
            Vector2 mousePoint = Input.mousePosition;
            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(mousePoint.x, mousePoint.y, 0));
            // Drags start only inside the world band between y -3 and 4.12 and while no tutorial,
            // pause, opsyObj or in-app panel is active, e.g. a press at y 5 is ignored.
            if(worldPoint.y>-3f && worldPoint.y < 4.12f)
            {
                isDragging = true;
                startTouchPoint = Input.mousePosition;
                currentTouchPoint = startTouchPoint;
                lastFrameTouchPoint = startTouchPoint;

                // The first successful press hides the tap guide and shows the cannon sprite.
                if (FirstTapGuideObj.activeSelf)
                {
                    OriginalCanon.enabled = true;
                    FirstTapGuideObj.SetActive(false);
                }
                if(GameManager.instance.RushHandObj.activeSelf)
                {
                    GameManager.instance.RushHandObj.SetActive(false);
                }
            }
            
        }


        if(Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            startTouchPoint = Vector3.zero;
        }

        if(isDragging)
        {
            // Keeping the previous frame's point lets the x-axis helper report per-frame movement;
            // when not dragging both points are zero, so it returns 0.
            lastFrameTouchPoint = currentTouchPoint;
            currentTouchPoint = Input.mousePosition;
        }
        else
        {
            currentTouchPoint = Vector3.zero;
            lastFrameTouchPoint = currentTouchPoint;
        }
    }

    //custom functions
    public float DistanceBetweenStartTouchPointAndCurrentTouchPoint()
    {
        return Vector2.Distance(startTouchPoint, currentTouchPoint);
    }

    public float DistanceBetweenLastFrameAndNewFrameMousePositionOnXAxis()
    {
        // Positive when the pointer moved left since the last frame, e.g. x 300 then 280 gives 20.
        return lastFrameTouchPoint.x - currentTouchPoint.x;
    }

    public bool isDraggingDown()
    {
        // True when the pointer is below the press point on screen; after release both points are
        // zero, so it returns false.
        if(startTouchPoint.y > currentTouchPoint.y)
        {
            return true;
        }
        return false;
    }
}
