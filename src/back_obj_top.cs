/*
 * Scatters decorations once at start across nine x offsets from -10 to 10 around this object, all
 * at y 0.25. Each offset draws 0 to 9: values 0 to 4 place the matching one of five prefabs, and 5
 * to 9 leave the spot empty. That gives an even chance per spot and about 4.5 pieces on average.
 */
using UnityEngine;

public class back_obj_top : MonoBehaviour {
	
	public GameObject obj_plefub1;
	public GameObject obj_plefub2;
	public GameObject obj_plefub3;
	public GameObject obj_plefub4;	
	public GameObject obj_plefub5;
	
	void Start () {
		
		Vector3 backpos = this.transform.position;
		
		float[] pos_list = new float[]{-10.0f, -8.0f, -6.0f, -4.0f, -2.0f, 1.0f, 4.0f, 7.0f, 10.0f};  
		
		foreach(float m in pos_list)
		{
			int rand = Random.Range(0,10);
			
			float s = backpos.x+m;
			
			if(rand == 0)
			{
				Instantiate(obj_plefub1, new Vector3 (s, 0.25f, 0.0f), this.transform.rotation);	
			}
			else if(rand == 1)
			{
				Instantiate(obj_plefub2, new Vector3 (s, 0.25f, 0.0f), this.transform.rotation);	
			}
			else if(rand == 2)
			{
				Instantiate(obj_plefub3, new Vector3 (s, 0.25f, 0.0f), this.transform.rotation);	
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
