/*
 * Clicking the object adds one to player_skill2[0], capped at 10, then destroys it.
 */
using UnityEngine;

public class touch_get2 : MonoBehaviour {
	void OnMouseDown(){
		SoundManager.Instance.PlaySE (5);
		if(game_manager.player_skill2[0] < 10){
			game_manager.player_skill2[0]++;
		}
		Destroy(gameObject);
	}
}
