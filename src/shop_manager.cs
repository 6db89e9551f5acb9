/*
 * Sells level upgrades for four equipment slots stored in game_manager's static arrays, where
 * index 0 is the level (capped at 30) and another index holds the price of the next purchase. Each
 * buy checks gold against the stored price, raises the level, charges that price, grows the stat
 * values and then stores a new price compounded from the level before the buy.
 */
using UnityEngine;
using UnityEngine.UI;

public class shop_manager : MonoBehaviour {
	/// <summary>
	/// Fraction of the running price added once per level when the next price is compounded; each
	/// field feeds one slot's loop.
	/// </summary>
	public float gun_price_amo = 0.72f;
	public float body_price_amo = 0.72f;
	public float hed_price_amo = 0.65f;
	public float shoes_price_amo = 0.67f;

	private void shop_action_gun(){
		int level = game_manager.gun_equip[0]; //レベルで計算するため
		int i;
		int price = 15; //価格初期値
		// Compounds from the base price with truncation, using the level before the buy: at level
		// 2 the gun goes 15 → 15+10=25 → 25+18=43.
		for(i = 1;i <= level;i++){
			price += (int)(price * gun_price_amo);
		}
		// The gold check and the charge both use the stored price, not the one just computed, and
		// level 30 refuses any further buy.
		if(game_manager.gun_equip[2] <= game_manager.gold && game_manager.gun_equip[0] < 30){
			SoundManager.Instance.PlaySE (6);
			game_manager.gun_equip[0]++;
			game_manager.gold -= game_manager.gun_equip[2];
			// Both indexes grow by steps scaled from the new level, e.g. reaching level 3 adds
			// (int)3.2=3 to index 1 and (int)4.8=4 to index 3.
			game_manager.gun_equip[1]+= (int)((game_manager.gun_equip[0]  - 1) * 1.6f);
			game_manager.gun_equip[3]+= (int)((game_manager.gun_equip[0] ) * 1.6f);
			game_manager.gun_equip[2] = price;
			
		}else{
			SoundManager.Instance.PlaySE (8);
		}
	}
	private void shop_action_body(){
		int level = game_manager.body_equip[0]; //レベルで計算するため
		int i;
		int price = 15; //価格初期値
		for(i = 1;i <= level;i++){
			price += (int)(price * body_price_amo);
		}
		if(game_manager.body_equip[2] <= game_manager.gold && game_manager.body_equip[0] < 30){
			SoundManager.Instance.PlaySE (6);
			game_manager.body_equip[0]++;
			game_manager.gold -= game_manager.body_equip[2];
			game_manager.body_equip[1]+= (int)((game_manager.body_equip[0]  - 1) * 1.95f);
			game_manager.body_equip[3]+= (int)((game_manager.body_equip[0] ) * 1.95f);
			game_manager.body_equip[2] = price;
			
		}else{
			SoundManager.Instance.PlaySE (8);
		}
	}

	private void shop_action_hed(){
		int level = game_manager.hed_equip[0]; //レベルで計算するため
		int i;
		int price = 10; //価格初期値
		for(i = 1;i <= level;i++){
			price += (int)(price * hed_price_amo);
		}
		if(game_manager.hed_equip[2] <= game_manager.gold && game_manager.hed_equip[0] < 30){
			SoundManager.Instance.PlaySE (6);
			game_manager.hed_equip[0]++;
			game_manager.gold -= game_manager.hed_equip[2];
			game_manager.hed_equip[1]+= (int)((game_manager.hed_equip[0]  - 1) * 3.4f);
			game_manager.hed_equip[3]+= (int)((game_manager.hed_equip[0] ) * 3.4f);
			// Head upgrades also add the new value of index 1 straight to player_hp.
			game_manager.player_hp += game_manager.hed_equip[1];
			game_manager.hed_equip[2] = price;
			
		}else{
			SoundManager.Instance.PlaySE (8);
		}
	}

	private void shop_action_shoes(){
		int level = game_manager.shoes_equip[0]; //レベルで計算するため
		int i;
		int price = 500; //価格初期値
		for(i = 1;i <= level;i++){
			price += (int)(price * shoes_price_amo);
		}
		// Shoes keep their price in index 3, and indexes 1, 4 and 2 are recomputed from the level
		// rather than accumulated.
		if(game_manager.shoes_equip[3] <= game_manager.gold && game_manager.shoes_equip[0] < 30){
			SoundManager.Instance.PlaySE (6);
			game_manager.shoes_equip[0]++;
			game_manager.gold -= game_manager.shoes_equip[3];
			game_manager.shoes_equip[1] = (game_manager.shoes_equip[0]  - 1) * 312;
			game_manager.shoes_equip[4] = (game_manager.shoes_equip[0]  ) * 312;
			game_manager.shoes_equip[2] = (game_manager.shoes_equip[0]  - 1) * 13;
			game_manager.shoes_equip[3] = price;
			
		}else{
			SoundManager.Instance.PlaySE (8);
		}
	}

}
