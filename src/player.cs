/*
 * Moves the player each frame according to game_manager.game_state. State 0 plays the guide music
 * and shows the Skill1 count; state 1 moves the player and camera right and redraws the HUD from
 * game_manager's statics; states 3 and 4 show the game over or clear panel; states 5 and 6 walk on
 * after the clear. Start refills HP, resets per-run counters and opens the guide when the state is
 * 0. The game_over_bgm and game_clear_bgm helpers play their music and save once per instance, no
 * matter how many frames call them.
 */
using UnityEngine;

public class player : MonoBehaviour {

	public GameObject gameover;
	public GameObject gameclear;

	/// <summary>
	/// Zero until the matching helper's first call; that check limits music start and save to one
	/// time per instance.
	/// </summary>
	int gameover_bgm_i;
	int gameclear_bgm_i;

	/// <summary>
	/// Set to 1 by OnBecameInvisible; in state 6 it stops the walk.
	/// </summary>
	int oncame;

	/// <summary>
	/// World units travelled right since this instance started.
	/// </summary>
	private float range;

	public Canvas canvas;

	public float speed = 10; //移動速度
	public int s_power = 15;	//攻撃力
	public int s_def = 20;	//防御力
	public int s_max_hp = 30;	//体力

	void Start () {
		// Example: player_max_hp 30 and hed_equip[1] 10 refill HP to 40.
		game_manager.player_hp = game_manager.player_max_hp + game_manager.hed_equip[1];
		// Calls guide_open on the object named GameManager_Object; any nonzero state is forced to
		// 1 so the run starts at once.
		if (game_manager.game_state == 0) {
			GameObject game_obj = GameObject.Find("GameManager_Object");
			game_obj.SendMessage ("guide_open");
		} else {
			game_manager.game_state = 1;
		}
		game_manager.skill_manage = 0;
		game_manager.gold2 = 0;
		Debug.Log (game_manager.back_create_times);
		oncame = 0;
	}

	void Update(){
		if (game_manager.game_state == 0) {
			SoundManager.Instance.PlayBGM (2);
			foreach (Transform clone in canvas.transform) {
				if (clone.name == "Skill1") {
					UnityEngine.UI.Image skill_OBJ1 = clone.gameObject.GetComponent<UnityEngine.UI.Image>();
					UnityEngine.UI.Text skill_amo1 = skill_OBJ1.transform.FindChild ("skill1_amo").gameObject.GetComponent<UnityEngine.UI.Text>();
					skill_amo1.text = game_manager.player_skill1.ToString ();
				}
			}
		} else if (game_manager.game_state == 1) {
			//進み続ける
			transform.Translate (new Vector2 (speed * Time.deltaTime, 0));
			range += (speed * Time.deltaTime);
			// Example: shoes_equip[1] 0 and range 123.7 give distance 123 and a label of 9877;
			// past 10000 the label shows "0" instead of a negative number.
			int distance = game_manager.shoes_equip [1] + (int)range;
			game_manager.dash_range = distance;
			int convdis = 10000 - distance;
			// Matches only direct children of the canvas, by exact name.
			foreach (Transform clone in canvas.transform) {
				if (clone.name == "Distance") {
					UnityEngine.UI.Text dis = clone.gameObject.GetComponent<UnityEngine.UI.Text>();
					if (distance <= 10000) {
						dis.text = convdis.ToString ();
					} else {
						dis.text = "0";
					}
				} else if (clone.name == "Gold") {
					UnityEngine.UI.Text gld = clone.gameObject.GetComponent<UnityEngine.UI.Text>();
					gld.text = game_manager.gold.ToString ();
				} else if (clone.name == "Lv") {
					UnityEngine.UI.Text lv1 = clone.gameObject.GetComponent<UnityEngine.UI.Text>();
					lv1.text = "LV：" + game_manager.lv.ToString();
				} else if (clone.name == "Hp") {
					UnityEngine.UI.Text hp1 = clone.gameObject.GetComponent<UnityEngine.UI.Text>();
					hp1.text = game_manager.player_hp.ToString() + "/" + (game_manager.player_max_hp + game_manager.hed_equip [1]).ToString();
				} else if (clone.name == "Hp_back") {
					// The cast makes the division fractional; 20 HP out of 40 gives a fill of 0.5
					// rather than integer 0.
					float hp_bar = (float)game_manager.player_hp/(game_manager.player_max_hp + game_manager.hed_equip [1]);
					UnityEngine.UI.Image hp_OBJ = clone.gameObject.GetComponent<UnityEngine.UI.Image>();
					UnityEngine.UI.Image hp2 = hp_OBJ.transform.FindChild ("Hp_bar").gameObject.GetComponent<UnityEngine.UI.Image>();
					hp2.fillAmount = hp_bar;
				} else if (clone.name == "Skill1") {
					UnityEngine.UI.Image skill_OBJ1 = clone.gameObject.GetComponent<UnityEngine.UI.Image>();
					UnityEngine.UI.Text skill_amo1 = skill_OBJ1.transform.FindChild ("skill1_amo").gameObject.GetComponent<UnityEngine.UI.Text>();
					skill_amo1.text = game_manager.player_skill1.ToString();
				} else if (clone.name == "Skill2") {
					UnityEngine.UI.Image skill_OBJ2 = clone.gameObject.GetComponent<UnityEngine.UI.Image>();
					UnityEngine.UI.Text skill_amo2 = skill_OBJ2.transform.FindChild ("skill2_amo").gameObject.GetComponent<UnityEngine.UI.Text>();
					skill_amo2.text = game_manager.player_skill2[0].ToString();
				} else if (clone.name == "Skill3") {
					UnityEngine.UI.Image skill_OBJ3 = clone.gameObject.GetComponent<UnityEngine.UI.Image>();
					UnityEngine.UI.Text skill_amo3 = skill_OBJ3.transform.FindChild ("skill3_amo").gameObject.GetComponent<UnityEngine.UI.Text>();
					skill_amo3.text = game_manager.player_skill3[0].ToString ();
				} else if (clone.name == "Skill4") {
					UnityEngine.UI.Image skill_OBJ4 = clone.gameObject.GetComponent<UnityEngine.UI.Image>();
					UnityEngine.UI.Text skill_amo4 = skill_OBJ4.transform.FindChild ("skill4_amo").gameObject.GetComponent<UnityEngine.UI.Text>();
					skill_amo4.text = game_manager.player_skill4[0].ToString ();
				} else if (clone.name == "Skill5") {
					UnityEngine.UI.Image skill_OBJ5 = clone.gameObject.GetComponent<UnityEngine.UI.Image>();
					UnityEngine.UI.Text skill_amo5 = skill_OBJ5.transform.FindChild ("skill5_amo").gameObject.GetComponent<UnityEngine.UI.Text>();
					skill_amo5.text = game_manager.player_skill5[0].ToString ();
				} else if (clone.name == "Skill6") {
					UnityEngine.UI.Image skill_OBJ6 = clone.gameObject.GetComponent<UnityEngine.UI.Image>();
					UnityEngine.UI.Text skill_amo6 = skill_OBJ6.transform.FindChild ("skill6_amo").gameObject.GetComponent<UnityEngine.UI.Text>();
					skill_amo6.text = game_manager.player_skill6[0].ToString ();
				}
			}
			SoundManager.Instance.PlayBGM (0);
			if (game_manager.skill_manage == 1) {
				GetComponent<Animator> ().SetBool ("shot_anim", true);
			} else {
				GetComponent<Animator> ().SetBool ("shot_anim", false);
			}

			//カメラも移動する
			GameObject cam_OB = GameObject.Find("Main Camera");
			// The camera moves by the same amount as the player, so the player stays put on
			// screen.
			cam_OB.transform.Translate (speed * Time.deltaTime, 0, 0); //transform.Translateはフレーム更新だけで移動できる値を返すため、Time.deltaTimeで標準化
		} else if (game_manager.game_state == 3) {
//			最後に立ち止まる

			game_over_bgm ();

			// Runs every frame in state 3; the gold text and panel are reapplied each time, while
			// music and saving happen once through game_over_bgm.
			GameObject go = GameObject.Find("Gold");
			UnityEngine.UI.Text gout = go.gameObject.GetComponent<UnityEngine.UI.Text>();
			gout.text = game_manager.gold.ToString ();
			gameover.SetActive (true);
		} else if (game_manager.game_state == 4) {
			game_clear_bgm ();

			GetComponent<Animator> ().SetBool ("stay_anim", true);
			SoundManager.Instance.PlayBGM (4);
			gameclear.SetActive (true);
		} else if (game_manager.game_state == 5) {
			// State 5 comes from game_manager.clear_count; the player and camera both keep moving
			// right during the credits.
			GetComponent<Animator> ().SetBool ("stay_anim", false);
			transform.Translate (new Vector2 (speed * Time.deltaTime, 0));
			game_clear_bgm ();
			//カメラも移動する
			GameObject cam_OB2 = GameObject.Find("Main Camera");
			cam_OB2.transform.Translate (speed * Time.deltaTime, 0, 0); //transform.Translateはフレーム更新だけで移動できる値を返すため、Time.deltaTimeで標準化
		} else if (game_manager.game_state == 6) {
			game_clear_bgm ();
			// In state 6 the camera no longer follows, so the player walks until no camera sees
			// it.
			if (oncame == 0) {
				transform.Translate (new Vector2 (speed * Time.deltaTime, 0));
			}
		}
	}

	void game_over_bgm(){
		// The counter keeps rising each frame after the first call, so only that first call plays
		// music and saves.
		if (gameover_bgm_i == 0) {
			SoundManager.Instance.PlayBGM(1);
			GameObject game_obj = GameObject.Find("Date_manager");
			game_obj.SendMessage ("Date_save");
		}
		gameover_bgm_i++;
	}

	void game_clear_bgm(){
		if (gameclear_bgm_i == 0) {
			SoundManager.Instance.PlayBGM (4);
			GameObject game_obj = GameObject.Find("Date_manager");
			game_obj.SendMessage ("Date_save");
		}
		gameclear_bgm_i++;
	}

	/// <summary>
	/// Unity calls this when the object's renderer is no longer seen by any camera.
	/// </summary>
	void OnBecameInvisible() {
		oncame = 1;
		Debug.Log ("camera out");
	}
}
