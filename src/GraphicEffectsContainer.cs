using UnityEngine;

public class GraphicEffectsContainer : MonoBehaviour {

	public static GraphicEffectsContainer instance;

	void Awake() {
		GraphicEffectsContainer.instance = this;
	}

	// Use this for initialization
	protected void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Reset()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed and this loop
        // reaches every child.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
