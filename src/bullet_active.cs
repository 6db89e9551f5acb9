/*
 * Fires skill bullets in timed bursts. Once Skill starts the polling coroutine, it checks every
 * second whether no burst is running and, if so, runs the highest-numbered skill with shots left.
 * Element 1 of each game_manager skill array serves as the remaining-shot count. skill_manage acts
 * as a busy flag that each burst sets to 1 and clears when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class bullet_active : MonoBehaviour {

	public GameObject bullet;
	public GameObject bullet2;
	public GameObject bullet3;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Skill()
	{
		// Started by name, so each call starts another independent polling loop.
		StartCoroutine("Skill_active");
	}


	// スキル管理
	private IEnumerator Skill_active()
	{
		while(true)
		{
			if(game_manager.skill_manage == 0)
			{
				if(game_manager.player_skill6[1] >= 1)
				{
					// Yielding on the nested coroutine holds this loop until the whole burst ends.
					yield return StartCoroutine(this.Skill6());
				}
				else if(game_manager.player_skill5[1] >= 1)
				{
					yield return StartCoroutine(this.Skill5());
				}
				else if(game_manager.player_skill4[1] >= 1)
				{
					yield return StartCoroutine(this.Skill4());
				}
			}

			yield return new WaitForSeconds(1f);
		}
	}


	// スキル4
	private IEnumerator Skill4()
	{
		game_manager.skill_manage = 1;

		// The count drops only after the wait, so a count of 3 fires three shots over 2.1 seconds,
		// and shots added during a wait extend the burst.
		while(game_manager.player_skill4[1] >= 1)
		{
			SoundManager.Instance.PlaySE(9);

			Instantiate(this.bullet, transform.position, transform.rotation);

			yield return new WaitForSeconds(0.7f);

			game_manager.player_skill4[1]--;
		}

		game_manager.skill_manage = 0;
		yield return new WaitForSeconds(0.3f);
	}
	

	
	// スキル5
	private IEnumerator Skill5()
	{
		game_manager.skill_manage = 1;
		
		while(game_manager.player_skill5[1] >= 1)
		{
			SoundManager.Instance.PlaySE(9);
			
			Instantiate(bullet2, transform.position, transform.rotation);
			
			yield return new WaitForSeconds(0.4f);
			
			game_manager.player_skill5[1]--;
		}
		
		game_manager.skill_manage = 0;
		yield return new WaitForSeconds(0.3f);
	}



	// スキル6
	private IEnumerator Skill6()
	{
		game_manager.skill_manage = 1;
		
		while(game_manager.player_skill6[1] >= 1)
		{
			SoundManager.Instance.PlaySE(9);
			
			Instantiate(bullet3, transform.position, transform.rotation);
			
			yield return new WaitForSeconds(1f);
			
			game_manager.player_skill6[1]--;
		}
		
		game_manager.skill_manage = 0;
	}
	
}
