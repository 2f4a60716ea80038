/*
 * Shows an animated prompt panel. Enabling it plays the "In" trigger. The open button sends the
 * player to a store rating page and hides the panel at once. The close button plays "Out" and
 * hides the panel after 0.7 seconds, so the animation can finish.
 */
using UnityEngine;
public class BoomBricksADS : MonoBehaviour {
	Animator AnimatorInOut;
	string gameLink_boombricks = "market://details?id=com.example.boombricks";

	// Use this for initialization
	void Awake () {
		AnimatorInOut = this.gameObject.GetComponent<Animator>();
	}
	
	void OnEnable () {
		AnimatorInOut.SetTrigger ("In");
	}

	void Deactivate(){
		this.gameObject.SetActive (false);
		if(PlayerPrefs.GetInt(Constant.RateusPrefas,4)!=0)
		if(ScoreHandler.instance.numberOfGames >=PlayerPrefs.GetInt(Constant.RateusPrefas,4)){
		}
	}

	public void OnAdsOpenClick(){
		SoundsManager.instance.PlayButtonAudio();
		AndroidNative.RedirectToAppStoreRatingPage (gameLink_boombricks); 
		Deactivate();
	}

	public void OnCloseClick(){
		SoundsManager.instance.PlayButtonAudio();
		AnimatorInOut.SetTrigger ("Out");
		Invoke ("Deactivate", 0.7F);
	}
}
