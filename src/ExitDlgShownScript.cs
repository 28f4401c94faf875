using UnityEngine;

public class ExitDlgShownScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ExitDlgShown() {
		Debug.Log("Exit Dlg shown / Admob Interstitial on escape key");

		// GetInt gives 0 for a missing key, so ads count as active unless the stored value is
		// exactly 1.
		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag)!=1)
		{
			Debug.Log("Admob Interstitial on escape key");			
		}
	}
}
