using UnityEngine;

public class par_pop : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Range(0, 4) gives 0 to 3; values 2 and 3 destroy the object, so it survives about half
		// the time.
		int rand = Random.Range(0, 4);
		if (rand > 1) {
			Destroy (gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
