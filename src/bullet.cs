using UnityEngine;

public class bullet : MonoBehaviour {
	public int speed = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves along local x in units per second, independent of frame rate. A negative speed
        // moves left.
        transform.Translate(new Vector2(speed * Time.deltaTime ,0));
	}
}
