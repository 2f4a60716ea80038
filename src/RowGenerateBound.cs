/*
 * During play, asks RowsManager for a new rush row on each physics tick whenever no row is
 * tracked, or when the tracked row has dropped one brick step below StartValue.
 */
using UnityEngine;

public class RowGenerateBound : MonoBehaviour
{
    public static RowGenerateBound instance;
    [HideInInspector] public GameObject rowobject;
    float DistanceOfBrick;
    [HideInInspector] public float StartValue;

    void Awake()
    {
        instance = this;

    }
    // Use this for initialization
    void Start()
    {
        // Uses the same step as Row.MoveDown: brick side plus spacing.
        DistanceOfBrick = RowsGenerator.instance.brickSideSize() + RowsGenerator.instance.spaceBetweenEachBrick;
    }

    void FixedUpdate()
    {
        // rowobject and StartValue are hidden in the Inspector, so only code assigns them.
        if (rowobject != null && RowsManager.instance.IsShootStart && GameManager.instance.gameState == GameManager.GameState.game)
        {
            if (rowobject.transform.position.y <= StartValue - DistanceOfBrick)
            {
                RowsManager.instance.CreateRowRush();
            }
        }
        else if (RowsManager.instance.IsShootStart && GameManager.instance.gameState == GameManager.GameState.game)
            RowsManager.instance.CreateRowRush();
    }
}
