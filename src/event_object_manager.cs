/*
 * Spawns event objects on start. For each of three slots, at x offsets -7, -2 and 5 from the
 * spawner and a fixed height of 2.57, it rolls an integer from 0 to 21. A roll of 0 to 5
 * instantiates the matching one of the six prefabs.
 */
using UnityEngine;

public class event_object_manager : MonoBehaviour
{

    public GameObject event_obj_plefub1;
    public GameObject event_obj_plefub2;
    public GameObject event_obj_plefub3;
    public GameObject event_obj_plefub4;
    public GameObject event_obj_plefub5;
    public GameObject event_obj_plefub6;
    // Use this for initialization
    void Start()
    {
        float[] numbers = { -7, -2, 5 };

        Vector3 origin = transform.position;
        foreach (float num in numbers)
        {
            // The int form of Random.Range excludes 22, so each slot has a 6 in 22 chance of
            // getting an object and each prefab a 1 in 22 chance. Rolls of 6 to 21 leave the slot
            // empty.
            int a = Random.Range(0, 22);
            float pos_x = origin.x + num;
            
            if (a == 0)
            {
                Instantiate(event_obj_plefub1, new Vector3(pos_x, 2.57f,0f), transform.rotation);
            }
            else if (a == 1)
            {
                Instantiate(event_obj_plefub2, new Vector3(pos_x, 2.57f, 0f), transform.rotation);
            }
            else if (a == 2)
            {
                Instantiate(event_obj_plefub3, new Vector3(pos_x, 2.57f, 0f), transform.rotation);
            }
            else if (a == 3)
            {
                Instantiate(event_obj_plefub4, new Vector3(pos_x, 2.57f, 0f), transform.rotation);
            }
            else if (a == 4)
            {
                Instantiate(event_obj_plefub5, new Vector3(pos_x, 2.57f, 0f), transform.rotation);
            }
            else if (a == 5)
            {
                Instantiate(event_obj_plefub6, new Vector3(pos_x, 2.57f, 0f), transform.rotation);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
