/*
 * Caches its Image each time it is enabled, and can reset its scale to one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotReelIcon : MonoBehaviour {

    public string id;
    public Image imgSlotsReelIcon;

    void OnEnable()
    {
        imgSlotsReelIcon = this.GetComponent<Image>();
    }


    void OnDisable()
    {
    }

	
	void HandleOnResetMatchedIcon ()
    {
        this.transform.localScale = Vector2.one;
	}
	
}
