/*
 * Extends a scrolling background and drives enemy spawning. When a collider on the Player layer
 * enters this trigger, a copy of the background is placed 16 units to the right and the static
 * counter game_manager.back_create_times is bumped. That counter picks either a scripted event
 * (warning, mid-boss, boss) or a normal wave. A normal wave draws from four name slots, which
 * Make_Monster swaps at fixed counts.
 */
using UnityEngine;

public class back : MonoBehaviour {
	
	/// <summary>
	/// Background prefab cloned on each entry; the clone keeps its own y and z, and only x is set.
	/// </summary>
	public GameObject backplefub;

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Runs for every collider that enters, but colliders on any other layer return below and
	/// create nothing.
	/// </summary>
	void OnTriggerEnter2D(Collider2D c)
	{
		Vector3 backpos = this.transform.position;

		// The check uses the layer name, not the tag.
		string hitTagLayersName = LayerMask.LayerToName(c.gameObject.layer);
		
		if (hitTagLayersName != "Player")
			return;


		GameObject obj = (GameObject)Instantiate(backplefub);
		Vector3 objpos = obj.transform.position;
		// Position is relative to this tile, not the player, so each copy sits 16 units past the
		// tile that spawned it.
		objpos.x = backpos.x + 16.0f;
		obj.transform.position = objpos;
		
		// Incremented before the branch tests, so the first entry sees 1 and every comparison
		// below uses the new value.
		game_manager.back_create_times++;

		Debug.Log(game_manager.back_create_times);

		// Exact counts 201, 210, 211 and 419 and above take their own branch, which skips the
		// regular spawns; only 210 changes a pool with Make_Monster.
		if(game_manager.back_create_times == 210)
		{
			// 警告表示(中ボス)
			GameObject gm_obj = GameObject.Find("GameManager_Object");
			// The warning is requested by message name on the object found by the name
			// GameManager_Object.
			gm_obj.SendMessage("open_warning");
			this.Make_Monster();
		}
		else if(game_manager.back_create_times == 211)
		{
			// 中ボス出現
			Debug.Log("pop chuu_boss");
			// The mid-boss is loaded from Resources at monsters/Dragon and placed 10 units ahead
			// at y 0, one span after the warning.
			Instantiate(Resources.Load("monsters/" + "Dragon"), new Vector3 (backpos.x+10.0f, 0.0f, 0.0f), this.transform.rotation);
		}
		else if(game_manager.back_create_times == 201)
		{
			Debug.Log("otakara");
		}
		else if(game_manager.back_create_times == 419)
		{
			// 警告表示(ボス)
			GameObject gm_obj = GameObject.Find("GameManager_Object");
			gm_obj.SendMessage("open_warning");
		}
		else if(game_manager.back_create_times == 420)
		{
			// ボス出現
			Debug.Log("pop boss");
			// Same pattern as the mid-boss, one span after the count-419 warning.
			Instantiate(Resources.Load("monsters/" + "Dirstraum"), new Vector3 (backpos.x+10.0f, 0.0f, 0.0f), this.transform.rotation);
		}
		else if(game_manager.back_create_times > 420)
		{
			// なにも出現しない
			Debug.Log("nassin");
		}
		else
		{
			// The pool update runs first, so a name swapped at this count is already used by this
			// span's wave.
			this.Make_Monster();

			// Fifteen candidate x offsets, 1.5 apart, from 10.5 to 31.5 ahead of this tile.
			float[] pos_list = new float[]{10.5f, 12.0f, 13.5f, 15.0f, 16.5f, 18.0f, 19.5f, 21.0f, 22.5f, 24.0f, 25.5f, 27.0f, 28.5f, 30.0f, 31.5f};  
			
			foreach(float m in pos_list)
			{
				// Integer Random.Range excludes the max and gives 1..3, so each slot spawns with
				// chance 1/3, about five enemies per span on average.
				int rand = Random.Range(1,4);
				
				if(rand == 2)
				{
					float s = backpos.x+m;

					// Gives 0..3, so each of the four pool slots is equally likely.
					int rand_moni = Random.Range(0, 4);
					if(rand_moni == 0)
					{
						// The enemy is loaded by name from Resources/monsters and placed at y
						// -1.3.
						Instantiate(Resources.Load("monsters/" + game_manager.pop_monster1), new Vector3 (s, -1.3f, 0.0f), this.transform.rotation);
					}
					else if(rand_moni == 1)
					{
						Instantiate(Resources.Load("monsters/" + game_manager.pop_monster2), new Vector3 (s, -1.3f, 0.0f), this.transform.rotation);
					}
					else if(rand_moni == 2)
					{
						Instantiate(Resources.Load("monsters/" + game_manager.pop_monster3), new Vector3 (s, -1.3f, 0.0f), this.transform.rotation);
					}
					else if(rand_moni == 3)
					{
						Instantiate(Resources.Load("monsters/" + game_manager.pop_monster4), new Vector3 (s, -1.3f, 0.0f), this.transform.rotation);
					}
				}
				else
				{
					
				}		
			}
		}
	}


	// 背景スパンによってポップする敵を変える
	void Make_Monster()
	{
		// Each call changes at most one pool slot, and only when the counter equals a threshold
		// exactly; the name then stays until a later threshold overwrites that slot. For example,
		// at count 5 slot 2 becomes EvilSeed and keeps it until count 30. The 210 case is reached
		// through the warning branch, which also calls this method.
		if(game_manager.back_create_times == 5)
		{
			game_manager.pop_monster2 = "EvilSeed";
		}
		else if(game_manager.back_create_times == 10)
		{
			game_manager.pop_monster3 = "HeatChick";
		}
		else if(game_manager.back_create_times == 15)
		{
			game_manager.pop_monster4 = "BallCat";
		}
		else if(game_manager.back_create_times == 20)
		{
			game_manager.pop_monster1 = "Axoloter";
		}
		else if(game_manager.back_create_times == 30)
		{
			game_manager.pop_monster2 = "Mandragora";
		}
		else if(game_manager.back_create_times == 40)
		{
			game_manager.pop_monster3 = "AssassinEdge";
		}
		else if(game_manager.back_create_times == 50)
		{
			game_manager.pop_monster4 = "RockBeetle";
		}
		else if(game_manager.back_create_times == 60)
		{
			game_manager.pop_monster1 = "Priestorch";
		}
		else if(game_manager.back_create_times == 70)
		{
			game_manager.pop_monster2 = "Ghost";
		}
		else if(game_manager.back_create_times == 85)
		{
			game_manager.pop_monster3 = "Flykodora";
		}
		else if(game_manager.back_create_times == 100)
		{
			game_manager.pop_monster4 = "CottonCheerle";
		}
		else if(game_manager.back_create_times == 115)
		{
			game_manager.pop_monster1 = "DeadStump";
		}
		else if(game_manager.back_create_times == 130)
		{
			game_manager.pop_monster2 = "Bomster";
		}
		else if(game_manager.back_create_times == 150)
		{
			game_manager.pop_monster3 = "BatDevil";
		}
		else if(game_manager.back_create_times == 170)
		{
			game_manager.pop_monster4 = "CaitSith";
		}
		else if(game_manager.back_create_times == 190)
		{
			game_manager.pop_monster1 = "Lotuspirit";
		}
		else if(game_manager.back_create_times == 210)
		{
			game_manager.pop_monster2 = "WingEye";
		}
		else if(game_manager.back_create_times == 225)
		{
			game_manager.pop_monster3 = "Hardrhino";
		}
		else if(game_manager.back_create_times == 240)
		{
			game_manager.pop_monster4 = "Ficherry";
		}
		else if(game_manager.back_create_times == 250)
		{
			game_manager.pop_monster1 = "Goblin";
		}
		else if(game_manager.back_create_times == 270)
		{
			game_manager.pop_monster2 = "MonoIcicle";
		}
		else if(game_manager.back_create_times == 290)
		{
			game_manager.pop_monster3 = "Firebird";
		}
		else if(game_manager.back_create_times == 310)
		{
			game_manager.pop_monster4 = "HoundKids";
		}
		else if(game_manager.back_create_times == 330)
		{
			game_manager.pop_monster1 = "Eggraptor";
		}
		else if(game_manager.back_create_times == 340)
		{
			game_manager.pop_monster2 = "MountainTortoise";
		}
		else if(game_manager.back_create_times == 350)
		{
			// Slot 3 gets the name slot 4 got at 310, so from 350 to 360 that enemy fills two
			// slots and spawns twice as often.
			game_manager.pop_monster3 = "HoundKids";
		}
		else if(game_manager.back_create_times == 360)
		{
			game_manager.pop_monster4 = "Deathscythe";
		}
		else if(game_manager.back_create_times == 370)
		{
			game_manager.pop_monster1 = "Drawer";
		}
		else if(game_manager.back_create_times == 380)
		{
			game_manager.pop_monster2 = "Add_GoldRan";
		}
		else if(game_manager.back_create_times == 390)
		{
			game_manager.pop_monster3 = "Add_GoldYukari";
		}
		else if(game_manager.back_create_times == 400)
		{
			game_manager.pop_monster4 = "Add_Marisa";
		}
	}
}
