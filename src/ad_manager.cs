using UnityEngine;
using NendUnityPlugin.AD;

public class ad_manager : MonoBehaviour {

	NendAdInterstitial NendAdInterstitial;

	// Use this for initialization
	void Start () {
		// Load only fetches the interstitial; nothing in this class shows it.
		NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
