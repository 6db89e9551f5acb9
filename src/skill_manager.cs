/*
 * Spends consumable skill items held as counts in game_manager. Each action returns without effect
 * while game_state is 3, 4, 5 or 6; otherwise, if its count is at least 1, it applies the effect
 * and lowers the count by one. Skills 2–6 keep a second counter at index 1 that each use raises,
 * and skills 4–6 also send "Skill" to bullet_ac.
 */
using UnityEngine;

public class skill_manager : MonoBehaviour {
	/// <summary>
	/// Receives the Skill message from actions 4, 5 and 6.
	/// </summary>
	public GameObject  bullet_ac; //おまもり用

	private void skill_action1(){ //回復薬使用
		if(game_manager.game_state == 3 || game_manager.game_state == 4 ||
			game_manager.game_state == 5 || game_manager.game_state == 6){
			return;
		}
		if(game_manager.player_skill1 >= 1){
			if(game_manager.acc_items[2] > 0){ //特殊アクセサリーの回復量アップ　(最大Hp+防具HP) * 0.2
				// Heals a flat 150 when accessory 2 is owned, else 100, plus 20% of max HP
				// including the head bonus; e.g. 500+100 gives 100+120=220.
				game_manager.player_hp += 150 + ((int)((game_manager.player_max_hp + game_manager.hed_equip[1])* 0.2f));
			}else{
				game_manager.player_hp += 100 + ((int)((game_manager.player_max_hp + game_manager.hed_equip[1])* 0.2f));
			}
			// Clamps to the same total of max HP plus the head bonus used above.
			if(game_manager.player_hp > game_manager.player_max_hp + game_manager.hed_equip[1]){
				game_manager.player_hp = game_manager.player_max_hp + game_manager.hed_equip[1];
			}
			game_manager.player_skill1--;
			SoundManager.Instance.PlaySE (6);
		}
	}
	private void skill_action2(){ //合体技前
		if(game_manager.game_state == 3 || game_manager.game_state == 4 ||
			game_manager.game_state == 5 || game_manager.game_state == 6){
			return;
		}
		if(game_manager.player_skill2[0] >= 1){
			// GameObject.Find returns null when the path is absent, and the next line would then
			// throw.
			GameObject skill_go = GameObject.Find("uchan/powerup_effect");
			skill_go.GetComponent<Renderer>().enabled= true;
			game_manager.player_skill2[1] += 10;
			game_manager.player_skill2[0]--;
			SoundManager.Instance.PlaySE (6);
		}
	}
	private void skill_action3(){ //合体技後
		if(game_manager.game_state == 3 || game_manager.game_state == 4 ||
			game_manager.game_state == 5 || game_manager.game_state == 6){
			return;
		}
		if(game_manager.player_skill3[0] >= 1){
			GameObject skill_go = GameObject.Find("uchan/gurdup_effect");
			skill_go.GetComponent<Renderer>().enabled= true;
			game_manager.player_skill3[1] += 10;
			game_manager.player_skill3[0]--;
			SoundManager.Instance.PlaySE (6);
		}
	}
	private void skill_action4(){
		if(game_manager.game_state == 3 || game_manager.game_state == 4 ||
			game_manager.game_state == 5 || game_manager.game_state == 6){
			return;
		}
		if(game_manager.player_skill4[0] >= 1){
			if(game_manager.acc_items[3] > 0){
				// Owning accessory 3 raises the gain to 4; accessory 4 does the same for skill 5,
				// giving 8 instead of 5.
				game_manager.player_skill4[1] += 4;
			}else{
				game_manager.player_skill4[1] += 3;
			}
			game_manager.player_skill4[0]--;
			bullet_ac.SendMessage("Skill");
		}
	}
	private void skill_action5(){
		if(game_manager.game_state == 3 || game_manager.game_state == 4 ||
			game_manager.game_state == 5 || game_manager.game_state == 6){
			return;
		}
		if(game_manager.player_skill5[0] >= 1){
			if(game_manager.acc_items[4] > 0){
				game_manager.player_skill5[1] += 8;
			}else{
				game_manager.player_skill5[1] += 5;
			}
			game_manager.player_skill5[0]--;
			bullet_ac.SendMessage("Skill");
		}
	}

	private void skill_action6(){ //おまもり
		if(game_manager.game_state == 3 || game_manager.game_state == 4||
			game_manager.game_state == 5 || game_manager.game_state == 6){
			return;
		}
		if(game_manager.player_skill6[0] >= 1){
			game_manager.player_skill6[1]++;
			game_manager.player_skill6[0]--;
			bullet_ac.SendMessage("Skill");
		}
	}
}
