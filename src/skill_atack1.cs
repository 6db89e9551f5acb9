using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no behaviour; attaching it changes nothing.
/// </summary>
public class skill_atack1 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
}
