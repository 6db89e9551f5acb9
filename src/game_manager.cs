/*
 * Keeps the game-wide state in static fields: level, HP, gold, skill counts, equipment arrays,
 * accessory slots and the game_state code that player.Update branches on. Static fields persist
 * across scene loads, so each scene's components read the same values. Its private handlers are
 * reached by name; player, for example, calls guide_open through SendMessage. Start syncs the mute
 * icon, copies two shoes_equip values into back_create_times and dash_range, then picks this
 * scene's four monster names from distance thresholds. The guide and clear dialogues advance a
 * page counter per call and close after page five. Saving is done by sending "Date_save" to the
 * object named Date_manager.
 */
using UnityEngine;
using System.Collections;

public class game_manager : MonoBehaviour {

	/// <summary>
	/// Seeded in Start from shoes_equip[2]; every Make_Monster method compares it against its
	/// thresholds.
	/// </summary>
	public static int back_create_times = 0;

	//速度減算用
	public static int dash_range = 0;

	//まりさステータス
	public static int lv = 1;
	public static int exp = 0;
	public static int gold = 0;
	public static int gold2 = 0;
	public static int player_max_hp = 30;
	public static int player_power = 10;
	public static int player_def = 15;
	/// <summary>
	/// player.Start refills this to player_max_hp + hed_equip[1], and the HUD uses that same sum as
	/// the maximum.
	/// </summary>
	public static int player_hp = 30;

	//シーン進行ごとに出現するモンスターの変更
	public static string pop_monster1 = "Slime";
	public static string pop_monster2 = "Slime";
	public static string pop_monster3 = "Slime";
	public static string pop_monster4 = "Slime";

	//ゲームの状態
	public static int game_state = 0;

	//所持数（生成時初期化）
	public static int player_skill1 = 0;
	/// <summary>
	/// The HUD shows only element [0] of each of these arrays.
	/// </summary>
	public static int[] player_skill2 = new int[2];
	public static int[] player_skill3 = new int[2];
	public static int[] player_skill4 = new int[2];
	public static int[] player_skill5 = new int[2];
	public static int[] player_skill6 = new int[2];

	//装備[種類, DMG, 射程, 速さ] [種類, 耐久性, 装備, 移動速度, 回復分散] [種類, 体力, DMG, 防御力] [種類, 移動速度, 空撃ち回数, 背景生成数, ジャンプ]
	public static int skill_manage = 0;
	public static int[] gun_equip = {1, 2, 15, 3};
	public static int[] body_equip = {1, 2, 15, 3};
	/// <summary>
	/// hed_equip[1] is added to player_max_hp wherever maximum HP is computed.
	/// </summary>
	public static int[] hed_equip = {1, 10, 10, 13};
	public static int[] shoes_equip = {1, 0, 0, 500, 312};

	//アクセサリ[step, 回復効果, ]
	public static int[] acc_items = new int[6];

	//サウンドミュート
	public static bool sound_mute = false;

	public GameObject shoppanel;
	public GameObject gameoverpanel;
	public GameObject warningpanel;
	public GameObject lvup_text;
	public GameObject guid_panel;
	public GameObject clear_panel;
	public GameObject ending_panel;
	public GameObject fin;
	/// <summary>
	/// Both start at 0 and are incremented before a page is drawn, so the first counted page is 1.
	/// </summary>
	int g_count;
	int c_count;
	public Sprite g_mute_on;
	public Sprite g_mute_off;
	public Sprite acc1;
	public Sprite acc2;
	public Sprite acc3;
	public Sprite acc4;
	public Sprite acc5;
	public Sprite acc6;

	//エンディング用
	public GameObject ending_sprite;
	public GameObject ending001;

	public GameObject marisa001;
	public GameObject marisa002;
	public GameObject onisan;
	public GameObject reimuz;
	public GameObject marisa003;
	public GameObject ending002;

	// Use this for initialization
	void Start () {
		GameObject mute = GameObject.Find("DamageCanvas/sound_mute");
		UnityEngine.UI.Image imag = mute.gameObject.GetComponent<UnityEngine.UI.Image>();
		// The icon follows the static flag, so a mute choice survives scene reloads; g_mute_off is
		// the sprite shown while muted.
		if(sound_mute){
			imag.sprite = g_mute_off;
		} else {
			imag.sprite = g_mute_on;
		}
		// These must be set before the Make_Monster calls, which read back_create_times.
		back_create_times = shoes_equip[2];
		dash_range = shoes_equip[1];
		// The reset matters because the statics keep the previous scene's names: below a method's
		// lowest threshold (e.g. back_create_times 3) every slot falls back to Slime. At 200 the
		// calls below yield Lotuspirit, Bomster, BatDevil and CaitSith.
		pop_monster1 = "Slime";
		pop_monster2 = "Slime";
		pop_monster3 = "Slime";
		pop_monster4 = "Slime";
		Make_Monster1 ();
		Make_Monster2 ();
		Make_Monster3 ();
		Make_Monster4 ();
	}

	// Update is called once per frame
	void Update () {
	}

//	ミュート切り替え
	void soundmute(){
		GameObject mute = GameObject.Find("DamageCanvas/sound_mute");
		UnityEngine.UI.Image imag = mute.gameObject.GetComponent<UnityEngine.UI.Image>();
		// Flips the flag and swaps the icon to match in one step.
		if(sound_mute){
			sound_mute = false;
			imag.sprite = g_mute_on;
		} else {
			sound_mute = true;
			imag.sprite = g_mute_off;
		}
	}

	//shopシーンへ移行
	void set_ac_shoppanel(){
		// Setting 1 lets player.Update resume running.
		game_state = 1;
		shoppanel.SetActive (true);
	}

	//gotitle
	void change_scene(){
		game_state = 1;
		SoundManager.Instance.StopBGM ();
		Application.LoadLevel("menu");
	}

	//retry
	void restart_scene(){
		game_state = 1;
		gameoverpanel.SetActive (false);
		Application.LoadLevel ("main");
	}

	//shoppanel controll
	void change_shop(){
		shoppanel.SetActive (true);
	}
	void close_shop(){
		shoppanel.SetActive (false);
		// Saves when the shop closes; GameObject.Find returns null if no object is named
		// Date_manager, and the SendMessage call would then throw.
		SoundManager.Instance.PlayBGM (1);

		GameObject game_obj = GameObject.Find("Date_manager");
		game_obj.SendMessage ("Date_save");
	}

	//警告パネル表示
	void open_warning(){
		warningpanel.SetActive (true);
	}
	void close_warning(){
		warningpanel.SetActive (false);
	}

	//Lv up text が一定時間表示
	void lvup(){
		// Each call starts its own coroutine, so a second call within a second is hidden by the
		// first coroutine's timer.
		StartCoroutine ("lvup_st");
	}
	IEnumerator lvup_st() {
		lvup_text.SetActive (true);
		yield return new WaitForSeconds (1);
		lvup_text.SetActive (false);
	}

	//その他ゲームパネル
	void guide_open(){
		guid_panel.SetActive (true);
		// Requires children named guid_text and guid_skill under the panel.
		UnityEngine.UI.Text text = guid_panel.transform.FindChild ("guid_text").gameObject.GetComponent<UnityEngine.UI.Text>();
		GameObject item = guid_panel.transform.FindChild ("guid_skill").gameObject;
		// With g_count 0 (the first call from player.Start) no branch matches and the panel keeps
		// its scene text. Page 4 clears the text and shows guid_skill; page 5 hides it again.
		if (g_count == 1) {
			text.text = "まりさは他のゆっくりにぶつかると自動で戦います。画面下の回復や攻撃魔法を利用して助けましょう";
		} else if(g_count == 2){
			text.text = "画面上でゆれているハートをタップしてみてください";
		} else if(g_count == 3){
			text.text = "下の回復の数値が0から1になります。回復や攻撃魔法はタップで使用できます";
		} else if(g_count == 4){
			text.text = string.Empty;
			item.SetActive (true);
		} else if(g_count == 5){
			item.SetActive (false);
			text.text = "ゆっくりを倒すとお金が手に入りSHOPでパワーアップ！まりさを成長させて、「ドス」を目指しましょう！";
		}
	}

	void guide_count(){
		// The sixth call closes the guide, which sets game_state 1.
		g_count++;
		if (g_count <= 5) {
			guide_open ();
		} else {
			guide_close ();
		}
	}

	void guide_close(){
		game_state = 1;
		guid_panel.SetActive (false);
	}

	//シーン進行によるモンスターの変化

	void Make_Monster1() {
		// Thresholds run from high to low and the first match wins, so 250 gives Goblin, not
		// DeadStump; below 20 the name stays Slime.
		if (back_create_times >= 370) {
			pop_monster1 = "Drawer";
		} else if (back_create_times >= 330) {
			pop_monster1 = "Eggraptor";
		} else if (back_create_times >= 250) {
			pop_monster1 = "Goblin";
		} else if (back_create_times >= 190) {
			pop_monster1 = "Lotuspirit";
		} else if (back_create_times >= 115) {
			pop_monster1 = "DeadStump";
		} else if (back_create_times >= 60) {
			pop_monster1 = "Priestorch";
		} else if (back_create_times >= 20) {
			pop_monster1 = "Axoloter";
		}
	}

	/// <summary>
	/// Same descending scheme; the lowest threshold here is 5.
	/// </summary>
	void Make_Monster2() {
		if (back_create_times >= 380) {
			pop_monster2 = "Add_GoldRan";
		} else if (back_create_times >= 340) {
			pop_monster2 = "MountainTortoise";
		} else if (back_create_times >= 270) {
			pop_monster2 = "MonoIcicle";
		} else if (back_create_times >= 210) {
			pop_monster2 = "WingEye";
		} else if (back_create_times >= 130) {
			pop_monster2 = "Bomster";
		} else if (back_create_times >= 70) {
			pop_monster2 = "Ghost";
		} else if (back_create_times >= 30) {
			pop_monster2 = "Mandragora";
		} else if (back_create_times >= 5) {
			pop_monster2 = "EvilSeed";
		}
	}

	/// <summary>
	/// Same descending scheme; the lowest threshold here is 10.
	/// </summary>
	void Make_Monster3() {
		if (back_create_times >= 390) {
			pop_monster3 = "Add_GoldYukari";
		} else if (back_create_times >= 350) {
			pop_monster3 = "HoundKids";
		} else if (back_create_times >= 290) {
			pop_monster3 = "Firebird";
		} else if (back_create_times >= 225) {
			pop_monster3 = "Hardrhino";
		} else if (back_create_times >= 150) {
			pop_monster3 = "BatDevil";
		} else if (back_create_times >= 85) {
			pop_monster3 = "Flykodora";
		} else if (back_create_times >= 40) {
			pop_monster3 = "AssassinEdge";
		} else if (back_create_times >= 10) {
			pop_monster3 = "HeatChick";
		}
	}

	/// <summary>
	/// Same descending scheme; the lowest threshold here is 15.
	/// </summary>
	void Make_Monster4() {
		if (back_create_times >= 400) {
			pop_monster4 = "Add_Marisa";
		} else if (back_create_times >= 360) {
			pop_monster4 = "Deathscythe";
		} else if (back_create_times >= 310) {
			pop_monster4 = "HoundKids";
		} else if (back_create_times >= 240) {
			pop_monster4 = "Ficherry";
		} else if (back_create_times >= 170) {
			pop_monster4 = "CaitSith";
		} else if (back_create_times >= 100) {
			pop_monster4 = "CottonCheerle";
		} else if (back_create_times >= 50) {
			pop_monster4 = "RockBeetle";
		} else if (back_create_times >= 15) {
			pop_monster4 = "BallCat";
		}
	}

	//クリア会話
	void clear_open(){ 
		clear_panel.SetActive (true);
		UnityEngine.UI.Text text = clear_panel.transform.FindChild ("clear_text").gameObject.GetComponent<UnityEngine.UI.Text>();
		// Hidden first so that a count with no matching branch (0 or above 5) leaves the sprite
		// off.
		ending_sprite.SetActive(false);

		if (c_count == 1) {
			text.text = "まりさ「ようやくわがやについたのぜ れいむとおちびはまだねてるのぜ」";
			ending_sprite.SetActive(true);
			ending001.SetActive(true);
			marisa001.SetActive(true);
			marisa002.SetActive(false);
			onisan.SetActive(false);
			reimuz.SetActive(true);
			marisa003.SetActive(false);
			ending002.SetActive(false);
		} else if(c_count == 2){
			text.text = "？？？「よう、お前が最強のゆっくりなんだって？」";
			ending_sprite.SetActive(true);
			ending001.SetActive(true);
			marisa001.SetActive(true);
			marisa002.SetActive(false);
			onisan.SetActive(true);
			reimuz.SetActive(true);
			marisa003.SetActive(false);
			ending002.SetActive(false);
		} else if(c_count == 3){
			text.text = "まりさ「そうなのぜ。さいっきょうのドスになったのぜ」";
			ending_sprite.SetActive(true);
			ending001.SetActive(true);
			marisa001.SetActive(false);
			marisa002.SetActive(true);
			onisan.SetActive(true);
			reimuz.SetActive(true);
			marisa003.SetActive(false);
			ending002.SetActive(false);
		} else if(c_count == 4){
			text.text = "まりさ「にんげんさん！」       鬼威惨「じゃあ俺と」";
			ending_sprite.SetActive(true);
			ending001.SetActive(true);
			marisa001.SetActive(false);
			marisa002.SetActive(false);
			onisan.SetActive(true);
			reimuz.SetActive(true);
			marisa003.SetActive(true);
			ending002.SetActive(false);
		} else if(c_count == 5){
			// Only ending_sprite and ending002 are switched on here, so page 4's character layout
			// stays as it was underneath.
			text.text = "鬼威惨「勝負しよう」    まりさ新たな戦いが今始まる！";
			ending_sprite.SetActive(true);
			ending002.SetActive(true);
		}
	}

	void clear_count(){
		// After page 5, the next call closes the panel, sets state 5 so the player walks on, and
		// starts the credits.
		c_count++;
		if (c_count <= 5) {
			clear_open ();
		} else {
			clear_close ();
			game_state = 5;
			ending_open ();
		}
	}

	void clear_close(){
		clear_panel.SetActive (false);
	}

	//エンディング中にゲットした戦利品の表示
	void get_strongbox1(){
		// The order is sound, box animation, reward panel, reward roll, then the next button.
		SoundManager.Instance.PlaySE (7);
		GameObject box = clear_panel.transform.FindChild ("get_acc/strongbox1").gameObject;
		box.GetComponent<Animator> ().enabled = true;
		GameObject get_OBJ = clear_panel.transform.FindChild ("get_acc/get_panel").gameObject;
		get_OBJ.SetActive (true);

		strongbox_scr (get_OBJ);

		GameObject button = clear_panel.transform.FindChild ("next").gameObject;
		button.SetActive (true);
	}

	void strongbox_scr(GameObject getpanel){
		// f marks that a reward was chosen. If all six slots already hold their owned values, the
		// loop is skipped and rand 1 is shown, which keeps the loop from spinning forever with
		// nothing left to award.
		int f = 0;
		int rand = 0;
		if (acc_items [0] == 2 && acc_items [1] == 2 && acc_items [2] == 50 && acc_items [3] == 1 && acc_items [4] == 3 && acc_items [5] == 50) {
			f = 1;
			rand = 1;
		}
		while (f == 0) {
			// Random.Range with ints excludes 6, so rand is 0 to 5. rand 1 to 5 maps to
			// acc_items[0] to [4], and rand 0 maps to acc_items[5]. Example: with [2,2,50,0,0,0],
			// a draw of 2 is owned and retried, and a draw of 4 sets acc_items[3] = 1.
			rand = Random.Range (0, 6);

			if (rand == 1) {
				if (acc_items [0] == 2) {
					continue;
				}
				acc_items [0] = 2;
				f = 1;
			} else if (rand == 2) {
				if (acc_items [1] == 2) {
					continue;
				}
				acc_items [1] = 2;
				f = 1;
			} else if (rand == 3) {
				if (acc_items [2] == 50) {
					continue;
				}
				acc_items [2] = 50;
				f = 1;
			} else if (rand == 4) {
				if (acc_items [3] == 1) {
					continue;
				}
				acc_items [3] = 1;
				f = 1;
			} else if (rand == 5) {
				if (acc_items [4] == 3) {
					continue;
				}
				acc_items [4] = 3;
				f = 1;
			} else if (rand == 0) {
				if (acc_items [5] == 50) {
					continue;
				}
				acc_items [5] = 50;
				f = 1;
			}
		}
		// Saves right after the award, so the new accessory is kept even if the ending is left
		// early.
		GameObject game_obj = GameObject.Find("Date_manager");
		game_obj.SendMessage ("Date_save");
		// Only direct children named item_image and item_text are filled; any other child is
		// ignored.
		foreach (Transform clone in getpanel.transform) {
			if (clone.name == "item_image") {
				UnityEngine.UI.Image image = clone.gameObject.GetComponent<UnityEngine.UI.Image>();
				if (rand == 1) {
					image.sprite = acc1;
				} else if (rand == 2) {
					image.sprite = acc2;
				} else if (rand == 3) {
					image.sprite = acc3;
				} else if (rand == 4) {
					image.sprite = acc4;
				} else if (rand == 5) {
					image.sprite = acc5;
				} else if (rand == 0) {
					image.sprite = acc6;
				}
			} else if (clone.name == "item_text") {
				UnityEngine.UI.Text text = clone.gameObject.GetComponent<UnityEngine.UI.Text>();
				if (rand == 1) {
					text.text = "入手EXP * 2";
				} else if (rand == 2) {
					text.text = "入手GOLD * 2";
				} else if (rand == 3) {
					text.text = "回復効果+50";
				} else if (rand == 4) {
					text.text = "炎弾 + 1";
				} else if (rand == 5) {
					text.text = "氷弾 + 3";
				} else if (rand == 0) {
					text.text = "雷弾 +DMG";
				}
			}
		}
	}

	//エンディングセリフ
	void ending_open(){
		ending_panel.SetActive (true);
		StartCoroutine( "text_popup" );
	}
	IEnumerator text_popup() {
		// Each line goes to the ending panel's text_pop handler and stays for 5 seconds. After
		// both lines, state 6 and fin are set, and the menu loads 10 seconds later.
		string[] credits = new string[] {"Thank You for Playing!",
			"Presented by Fendenex"};
		foreach (string pop in credits) {
			ending_panel.SendMessage ("text_pop", pop);
			yield return new WaitForSeconds (5);
		}
		game_state = 6;
		fin.SetActive (true);
		yield return new WaitForSeconds (10);
		Application.LoadLevel("menu");
	}

}
