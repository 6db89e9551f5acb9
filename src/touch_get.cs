/*
 * Clicking the object adds one to player_skill1, capped at 10, then destroys it.
 */
using UnityEngine;

public class touch_get : MonoBehaviour {
	void OnMouseDown(){
		SoundManager.Instance.PlaySE (5);
		if(game_manager.player_skill1 < 10){
			game_manager.player_skill1++;
		}
		Destroy(gameObject);
	}
}
