/*
 * Starts a Branch session when the scene starts and handles the callback. On an error it only
 * logs. On success it parses the universal object's JSON, takes its "metadata" object, and stores
 * that object and four of its fields in PlayerPrefs under fixed keys.
 */
using UnityEngine;

public class BranchDeepLinkDataGet : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        Branch.initSession (new Branch.BranchCallbackWithBranchUniversalObject (CallbackWithBranchUniversalObject));

    }



    // Callback with Branch Universal Object
    // Alternatively, use OnInitFinishedWithBranchUniversalObject:
    public void CallbackWithBranchUniversalObject (BranchUniversalObject universalObject, BranchLinkProperties linkProperties, string error)
    {
        // On failure nothing is written, so any values saved in PlayerPrefs earlier stay as they
        // were.
        if (error != null) {
            Debug.LogError ("Branch Error: " + error);
        } else {
            Debug.Log ("Branch initialization completed: ");
            
	
			
            Debug.Log ("Universal Object: " + universalObject.ToJsonString ());
            Debug.Log ("Link Properties: " + linkProperties.ToJsonString ());

            string jsonString = universalObject.ToJsonString();
            JSON_Object jsonObject = new JSON_Object(jsonString);

            // The metadata field is read as a string and parsed again as its own JSON object.
            JSON_Object metadata= new JSON_Object(jsonObject.getString("metadata"));

            // The whole metadata object is stored as text; the four fields below are also saved
            // one by one under keys that differ from their JSON names.
            PlayerPrefs.SetString("branchmetadata",metadata.ToString());

            string channel = metadata.getString("~channel");
            string isFirstSession = metadata.getString("+is_first_session");
            string source = metadata.getString("branch_source");
            string campaign = metadata.getString("branch_campaign");

            PlayerPrefs.SetString("channel",channel);
            PlayerPrefs.SetString("save_is_first_session",isFirstSession);
            PlayerPrefs.SetString("save_branch_source",source);
            PlayerPrefs.SetString("save_branch_campaign",campaign);

            Debug.Log("CHANNEL: "+ channel);
            Debug.Log("ISFIRSTSESSION: "+ isFirstSession);
            Debug.Log("SOURCE: "+ source);
            Debug.Log("COMPAIGN: "+ campaign);

        }
    }
}
