/*
 * Drives a title screen's panels. On Start it asks the "Date_manager" object to load saved data,
 * matches the mute icon to game_manager.sound_mute, and resets the stored player progress when
 * game_state is 4 or more. The other methods switch panels on and off, and each opening method
 * closes the overlays that would overlap it. Leaving the shop saves data through the same manager.
 * The guide panel steps through its pages with the shared counter g_count, which guid_open,
 * guid_count and close_guidpanel keep in step.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class panel_manager : MonoBehaviour {
	public GameObject startpanel;
	public GameObject shoppanel;
	public GameObject creditpanel;
	public GameObject guidpanel;
	public GameObject resetpanel;
	/// <summary>
	/// Guide page index: 0 is the opening page set by guid_open, and guid_count moves it through 1
	/// to 4 before wrapping back to 0.
	/// </summary>
	private int g_count = 0;
	public Sprite g_mute_on;
	public Sprite g_mute_off;
	private AndroidJavaClass plugin;
	private AndroidJavaClass unityPlayer;
	private AndroidJavaClass gfAppController; 
	private AndroidJavaObject activity;
	// Use this for initialization
	void Start () {
		//セーブデータ呼び出し
		GameObject game_obj = GameObject.Find ("Date_manager");
		// SendMessage runs the receiver synchronously, so whatever the load sets is in place
		// before the mute and game_state checks below.
		game_obj.SendMessage ("Date_load");
		//サウンド設定
		GameObject gameobject = GameObject.Find("Canvas/sound_m");
		Image image = gameobject.gameObject.GetComponent<Image>();
		// Muted shows g_mute_off and unmuted shows g_mute_on, the same mapping soundmute uses.
		if(game_manager.sound_mute){
			image.sprite = g_mute_off;
		}
		else{
			image.sprite = g_mute_on;
		}
		// Date_first sets game_state back to 0, so this reset does not repeat until the state
		// climbs to 4 again.
		if (game_manager.game_state >= 4) {
			Date_first();
		}
	}

	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Writes starting values into game_manager. Of the skill arrays only index 0 is written, and
	/// only the listed equip slots, so other entries keep their values. Nothing is saved here;
	/// set_ac_startpanel's Date_save writes it later.
	/// </summary>
	void Date_first(){
		game_manager.lv = 1;			//最初のHP・レベル・攻撃力等の設定は、いかのとうり
		game_manager.exp = 0;			//初心者が野に放たれてゆっくりを倒すのだから、かなりきびしい設定になっています。
		game_manager.gold = 0;
		game_manager.player_max_hp = 30;
		game_manager.player_power = 10;
		game_manager.player_def = 15;
		game_manager.player_hp = 30;
		game_manager.game_state = 0;

		game_manager.player_skill1 = 0;
		game_manager.player_skill2 [0] = 0;
		game_manager.player_skill3 [0] = 0;
		game_manager.player_skill4 [0] = 0;
		game_manager.player_skill5 [0] = 0;
		game_manager.player_skill6 [0] = 0;
		//装備品の設定は、始めの３種類を持った状態で開始
		game_manager.gun_equip [0] = 1;
		game_manager.gun_equip [1] = 2;
		game_manager.gun_equip [2] = 15;
		game_manager.gun_equip [3] = 3;
		game_manager.body_equip [0] = 1;	
		game_manager.body_equip [1] = 2;
		game_manager.body_equip [2] = 15;
		game_manager.body_equip [3] = 3;
		game_manager.hed_equip [0] = 1;		//服、帽子、靴も同じく初期装備開始
		game_manager.hed_equip [1] = 10;
		game_manager.hed_equip [2] = 10;
		game_manager.hed_equip [3] = 13;
		game_manager.shoes_equip [0] = 1;
		game_manager.shoes_equip [1] = 0;
		game_manager.shoes_equip [2] = 0;
		game_manager.shoes_equip [3] = 500;
		game_manager.shoes_equip [4] = 312;
	}
	/// <summary>
	/// Flips sound_mute and swaps the icon to match.
	/// </summary>
	void soundmute(){
		GameObject gameobject = GameObject.Find("Canvas/sound_m");
		Image image = gameobject.gameObject.GetComponent<Image>();
		if(game_manager.sound_mute){
			game_manager.sound_mute = false;
			image.sprite = g_mute_on;
		}
		else{
			game_manager.sound_mute = true;
			image.sprite = g_mute_off;
		}
	}
	void set_ac_startpanel(){
		shoppanel.SetActive (false);
		startpanel.SetActive (true);
		GameObject game_obj = GameObject.Find ("Date_manager");
		// State is saved each time the player returns from the shop to the start panel.
		game_obj.SendMessage ("Date_save");
	}
	/// <summary>
	/// Every overlay is closed before the shop shows. Closing the guide also resets its page
	/// counter.
	/// </summary>
	void set_ac_shoppanel(){
		startpanel.SetActive (false);
		close_guidpanel ();
		close_creditpanel ();
		close_resetpanel ();
		shoppanel.SetActive (true);
	}
	void change_scene(){
		// The scene is loaded by name, so "main" must be in the build's scene list.
		Application.LoadLevel ("main");
	}
	void set_ac_creditpanel(){
		creditpanel.SetActive (true);
		close_guidpanel ();
		close_resetpanel ();
	}
	void close_creditpanel(){
		creditpanel.SetActive (false);
	}
	void reset_fin(){
		// Replaces the panel text and hides the "yes" child, so the confirmation can't be pressed
		// again.
		Text text_obj = resetpanel.transform.FindChild ("Text").gameObject.GetComponent<Text> ();
		text_obj.text = "リセットされました。";
		GameObject reset_yes = resetpanel.transform.FindChild ("yes").gameObject;
		reset_yes.SetActive(false);
	}
	void open_resetpanel(){
		resetpanel.SetActive (true);
		close_guidpanel ();
		close_creditpanel ();
	}
	void close_resetpanel(){
		resetpanel.SetActive (false);
	}
	void close_guidpanel(){
		guidpanel.SetActive (false);
		// Resetting here makes the next guid_open start from the first page, wherever the player
		// left off.
		g_count = 0;
		GameObject guid_skill = guidpanel.transform.FindChild ("guid_skill").gameObject;
		guid_skill.SetActive(false);
	}
	void guid_open(){
		guidpanel.SetActive (true);
		close_creditpanel ();
		close_resetpanel ();
		Text text_obj = guidpanel.transform.FindChild ("guid_text").gameObject.GetComponent<Text> ();
		text_obj.text = "このゲームでは「ゆっくりまりさ」を助けながら、10,000m先にいるドスを目指します。";
		GameObject next = guidpanel.transform.FindChild ("next").gameObject;
		next.SetActive (true);
	}
	void guid_count(){
		Text text_obj = guidpanel.transform.FindChild ("guid_text").gameObject.GetComponent<Text> ();
		GameObject guid_skill = guidpanel.transform.FindChild ("guid_skill").gameObject;
		// After guid_open, presses of next give counts 1, 2, 3 and 4. At 3 the text is emptied and
		// guid_skill is shown instead. At 4 it is hidden again, the last text appears, the counter
		// returns to 0 and next is hidden.
		g_count++;
		if(g_count == 1){
			text_obj.text = "まりさは他のゆっくりにぶつかると自動で戦い、ダメージを受けます。HPが減ったら回復・攻撃アイテムで助けましょう。";
		}
		else if(g_count == 2){
			text_obj.text = "回復・攻撃アイテムは、タップで手に入れると使用できるようになります。";
		}
		else if(g_count == 3){
			text_obj.text = "";
			guid_skill.SetActive(true);
		}
		else if(g_count == 4){
			guid_skill.SetActive(false);
			text_obj.text = "ショップでは、ゆっくりを倒して手に入れたお金でパワーアップできます。ゆっくり遊んでいってね！！";
			g_count = 0;
			GameObject next = guidpanel.transform.FindChild ("next").gameObject;
			next.SetActive (false);
		}
	}
	void other_apps(){
		Application.OpenURL("market://search?q=pub:Sample-Studio");
	}
	void tweet(){
		// EscapeURL percent-encodes the Japanese text and the '#' so they survive as one query
		// parameter.
		Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL("まりさはドスを目指すのぜ！ゆっくりした完全無料カジュアルRPG「ゆっくりまりさの大冒険」ゆっくり遊んでいってね！#まりさ大冒険"));
	}
}
