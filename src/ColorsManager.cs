using UnityEngine;

public class ColorsManager : MonoBehaviour
{
    /// <summary>
    /// This script holds the brick colors used in the GamePlay
    /// </summary>

    public Color brickColorOnMaxLife;
    /// <summary>
    /// Read through instance, which is set in Awake. Callers must run after Awake, and the last
    /// Awake wins if there are several.
    /// </summary>
    public Color brickColorOnMinLife;

    public static ColorsManager instance;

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
}
