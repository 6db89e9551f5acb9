using UnityEngine;

public class start_panel : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Restarts the request for track 2 every frame.
        SoundManager.Instance.PlayBGM(2);
    }
}
