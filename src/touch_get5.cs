/*
 * Clicking the object adds one to player_skill5[0], capped at 10, then destroys the object.
 */
using UnityEngine;

public class touch_get5 : MonoBehaviour {
	void OnMouseDown(){
        SoundManager.Instance.PlaySE(5);
        if (game_manager.player_skill5[0] < 10){
			game_manager.player_skill5[0]++;
		}
		Destroy(gameObject);
	}
}
