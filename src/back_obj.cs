/*
 * Decorates a background tile once at start. For each of four x offsets around this object, a draw
 * from 0 to 9 places one of five prefabs on values 0 to 4 and nothing on 5 to 9, so each spot is
 * filled half the time. Prefabs 1 to 3 sit at y -2.5, and prefabs 4 and 5 at y 0.25.
 */
using UnityEngine;

public class back_obj : MonoBehaviour {
	
	public GameObject obj_plefub1;
	public GameObject obj_plefub2;
	public GameObject obj_plefub3;
	public GameObject obj_plefub4;	
	public GameObject obj_plefub5;
	
	void Start () {
		
		Vector3 backpos = this.transform.position;
		
		float[] pos_list = new float[]{-9.0f, -6.0f, -3.0f, 3.0f};  
		
		foreach(float m in pos_list)
		{
			int rand = Random.Range(0,10);
			
			float s = backpos.x+m;
			
			if(rand == 0)
			{
				Instantiate(obj_plefub1, new Vector3 (s, -2.50f, 0.0f), this.transform.rotation);
			}
			else if(rand == 1)
			{
				Instantiate(obj_plefub2, new Vector3 (s, -2.50f, 0.0f), this.transform.rotation);
			}
			else if(rand == 2)
			{
				Instantiate(obj_plefub3, new Vector3 (s, -2.50f, 0.0f), this.transform.rotation);
			}
			else if(rand == 3)
			{
				Instantiate(obj_plefub4, new Vector3 (s, 0.25f, 0.0f), this.transform.rotation);
			}
			else if(rand == 4)
			{
				Instantiate(obj_plefub5, new Vector3 (s, 0.25f, 0.0f), this.transform.rotation);
			}

		}	
	}
	
	
	void Update () {
	
	}
}
