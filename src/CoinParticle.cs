/*
 * Moves the spawned particle under the shared effects container and destroys it after DestryTime
 * seconds.
 */
using UnityEngine;

public class CoinParticle : MonoBehaviour
{
    public float DestryTime;

    void Start()
    {
        transform.SetParent(GraphicEffectsContainer.instance.transform);
        Destroy(this.gameObject, DestryTime);
    }
}
