using UnityEngine;

/// <summary>
/// Destroys whatever enters its trigger, whatever its tag or layer.
/// </summary>
public class destroy_zone : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D c)
    {
        Destroy(c.gameObject);
        
    }
}
