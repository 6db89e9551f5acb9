using UnityEngine;

/// <summary>
/// Removes its object deltime seconds after it starts.
/// </summary>
public class del_time : MonoBehaviour {

    /// <summary>
    /// Seconds; set per instance in the inspector.
    /// </summary>
    public float deltime = 8.0f;
	// Use this for initialization
	void Start () {
        Destroy(gameObject, deltime);
	}
}
