// The two scenes and their prefabs, built in code where Unity would load its scene files: objects
// named and nested as the scripts look them up, inspector fields set, blank sprites and clips.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Register splits this on single spaces into one monster prefab per name, keyed "monsters/"
	/// plus the name in Engine.Prefabs; a doubled space would add a prefab with an empty name.
	/// </summary>
	const string Monsters = "Slime EvilSeed HeatChick BallCat Axoloter Mandragora AssassinEdge RockBeetle Priestorch Ghost Flykodora CottonCheerle DeadStump Bomster BatDevil CaitSith Lotuspirit WingEye Hardrhino Ficherry Goblin MonoIcicle Firebird HoundKids Eggraptor MountainTortoise Deathscythe Drawer Add_GoldRan Add_GoldYukari Add_Marisa Dragon Dirstraum";

	/// <summary>
	/// Made in Register and read by Game each time the game scene is built, so Register has to run
	/// before any level loads; otherwise road and the bullets are null when Game copies or assigns
	/// them.
	/// </summary>
	static GameObject road, fire_b, ice_b, thunder_b;
	static Text damage_text, credit_text;

	/// <summary>
	/// Only records builders and prefabs: no scene exists until Application.LoadLevel names one and
	/// the next Engine.Frame calls its builder.
	/// </summary>
	public static void Register() {
		Engine.Levels["menu"] = Menu;
		Engine.Levels["main"] = Game;
		foreach (string n in Monsters.Split(' ')) {
			// Prefab takes the new object out of the scene roots, so it gets no Start or Update
			// and Find cannot see it until a copy is instantiated.
			GameObject m = Prefab(n);
			enemy e = m.AddComponent<enemy>();
			e.enemy_hp = 12;
			e.enemy_pow = 16;
			e.enemy_def = 8;
			e.enemy_gold = 10;
			e.enemy_exp = 12;
			// The collider is what Engine.Contact hands over when a trigger names this monster as
			// the other object; without it the handler would get null.
			m.AddComponent<BoxCollider2D>();
			Engine.Prefabs["monsters/" + n] = m;
		}
		// The mid-boss beats a fresh player in one contact.
		enemy dragon = Engine.Prefabs["monsters/Dragon"].GetComponent<enemy>();
		dragon.enemy_hp = 300;
		dragon.enemy_pow = 200;
		foreach (string n in new[] { "fire_e", "ice_e", "thunder_e", "atack1", "deth2" }) {
			GameObject fx = Prefab(n);
			// Each effect carries a del_time with deltime 0.5f; the road test expects an atack1
			// copy to be gone after 0.6 seconds.
			fx.AddComponent<del_time>().deltime = 0.5f;
			Engine.Prefabs[n] = fx;
		}
		GameObject tree = Prefab("tree");
		tree.AddComponent<par_pop>();
		tree.AddComponent<delcame>();
		GameObject cloud = Prefab("cloud");
		cloud.AddComponent<delcame>();
		// Order matters: the item at index i gets the i+1th touch_get script and becomes
		// event_obj_plefub i+1, so fire at index 3 gets touch_get4 and event_obj_plefub4.
		GameObject[] items = { Prefab("heal"), Prefab("power"), Prefab("guard"), Prefab("fire"), Prefab("ice"), Prefab("thunder") };
		items[0].AddComponent<touch_get>();
		items[1].AddComponent<touch_get2>();
		items[2].AddComponent<touch_get3>();
		items[3].AddComponent<touch_get4>();
		items[4].AddComponent<touch_get5>();
		items[5].AddComponent<touch_get6>();
		foreach (GameObject item in items) {
			item.AddComponent<BoxCollider2D>();
		}

		road = Prefab("back");
		// backplefub points at the prefab itself. Engine.Copy clones components shallowly, so
		// every road copy still holds the prefab here, and a segment made from this field is
		// always a copy of the prefab, never of a copy.
		road.AddComponent<back>().backplefub = road;
		road.AddComponent<BoxCollider2D>();
		back_obj low = road.AddComponent<back_obj>();
		// The first three low slots share the tree prefab and the next line gives the other two
		// the cloud; the top object uses the cloud in all five.
		low.obj_plefub1 = low.obj_plefub2 = low.obj_plefub3 = tree;
		low.obj_plefub4 = low.obj_plefub5 = cloud;
		back_obj_top top = road.AddComponent<back_obj_top>();
		top.obj_plefub1 = top.obj_plefub2 = top.obj_plefub3 = top.obj_plefub4 = top.obj_plefub5 = cloud;
		event_object_manager ev = road.AddComponent<event_object_manager>();
		ev.event_obj_plefub1 = items[0];
		ev.event_obj_plefub2 = items[1];
		ev.event_obj_plefub3 = items[2];
		ev.event_obj_plefub4 = items[3];
		ev.event_obj_plefub5 = items[4];
		ev.event_obj_plefub6 = items[5];

		fire_b = Prefab("fire_b");
		ice_b = Prefab("Ice_b");
		thunder_b = Prefab("thunder_b");
		foreach (GameObject b in new[] { fire_b, ice_b, thunder_b }) {
			b.AddComponent<bullet>();
			b.AddComponent<BoxCollider2D>();
		}

		// A Text on a prefab, handed to popup_text in Game; each copy carries a del_time with
		// deltime 1f.
		damage_text = Prefab("DamageText").AddComponent<Text>();
		damage_text.gameObject.AddComponent<del_time>().deltime = 1f;
		// Handed to the ending panel's clear_manager in Game; the boss test finds a
		// CreditText(Clone) under ending_panel.
		credit_text = Prefab("CreditText").AddComponent<Text>();
	}

	static void Menu() {
		// Built on every title load, as is a new SoundManager; SoundManager.Start destroys the new
		// one when a kept instance already exists.
		new GameObject("Date_manager").AddComponent<date_manager>();
		GameObject sound = new GameObject("SoundManager");
		SoundManager sm = sound.AddComponent<SoundManager>();
		// Five music clips named bgm0 to bgm4 and eleven effects se0 to se10, matching the index
		// ranges in SoundManager's comments; the tests read the playing clip by these names.
		sm.BGM = Enumerable.Range(0, 5).Select(i => new AudioClip { name = "bgm" + i }).ToArray();
		sm.SE = Enumerable.Range(0, 11).Select(i => new AudioClip { name = "se" + i }).ToArray();
		sm.BGMsource = sound.AddComponent<AudioSource>();
		sm.SEsource = sound.AddComponent<AudioSource>();

		GameObject canvas = new GameObject("Canvas");
		Img(canvas, "sound_m");
		GameObject start = Img(canvas, "startpanel");
		start.AddComponent<start_panel>();
		GameObject shop = Shop(canvas);
		// false leaves the panel inactive, so Find and Print skip it until a script activates it.
		GameObject credit = Img(canvas, "creditpanel", false);
		GameObject guid = Img(canvas, "guidpanel", false);
		Txt(guid, "guid_text");
		Img(guid, "guid_skill", false);
		Img(guid, "next", false);
		GameObject reset = Img(canvas, "resetpanel", false);
		Txt(reset, "Text");
		Img(reset, "yes");

		panel_manager pm = new GameObject("panel_manager").AddComponent<panel_manager>();
		pm.startpanel = start;
		pm.shoppanel = shop;
		pm.creditpanel = credit;
		pm.guidpanel = guid;
		pm.resetpanel = reset;
		// Runs after the fields above are set and fills only Sprite fields, so the panel fields
		// keep their objects.
		Blanks(pm);
		new GameObject("ad_manager").AddComponent<ad_manager>();
	}

	static void Game() {
		new GameObject("Date_manager").AddComponent<date_manager>();
		GameObject canvas = new GameObject("Canvas");
		foreach (string n in new[] { "Distance", "Gold", "Lv", "Hp" }) {
			Txt(canvas, n);
		}
		// The inner call returns Hp_back and the outer one its child, giving the path
		// Canvas/Hp_back/Hp_bar.
		Img(Img(canvas, "Hp_back"), "Hp_bar");
		for (int i = 1; i <= 6; i++) {
			// For i = 3 this builds Canvas/Skill3 with a text child skill3_amo, the path the
			// running test reads.
			Txt(Img(canvas, "Skill" + i), "skill" + i + "_amo");
		}

		GameObject gm_obj = new GameObject("GameManager_Object");
		game_manager gm = gm_obj.AddComponent<game_manager>();
		// The same Shop builder parents the panel under GameManager_Object here and under Canvas
		// in Menu, so its paths differ between the scenes.
		gm.shoppanel = Shop(gm_obj);
		gm.gameoverpanel = Img(gm_obj, "gameoverpanel", false);
		gm.warningpanel = Img(gm_obj, "warningpanel", false);
		// Txt takes no active flag, so the next line hides the text instead.
		gm.lvup_text = Txt(gm_obj, "lvup_text", "LV UP!");
		gm.lvup_text.SetActive(false);
		gm.guid_panel = Img(gm_obj, "guid_panel", false);
		Txt(gm.guid_panel, "guid_text");
		Img(gm.guid_panel, "guid_skill", false);
		gm.clear_panel = Img(gm_obj, "clear_panel", false);
		Txt(gm.clear_panel, "clear_text");
		Img(gm.clear_panel, "next", false);
		// A plain holder with no Image, so Print shows no line for it.
		GameObject get_acc = Child(gm.clear_panel, "get_acc");
		Img(get_acc, "strongbox1").AddComponent<Animator>().enabled = false;
		GameObject get_panel = Img(get_acc, "get_panel", false);
		Img(get_panel, "item_image");
		Txt(get_panel, "item_text");
		gm.ending_panel = Img(gm_obj, "ending_panel", false);
		gm.ending_panel.AddComponent<clear_manager>().CreditText = credit_text;
		gm.fin = Img(gm_obj, "fin", false);
		gm.ending_sprite = Img(gm_obj, "ending_sprite", false);
		foreach (string n in new[] { "ending001", "marisa001", "marisa002", "onisan", "reimuz", "marisa003", "ending002" }) {
			// Each name must be a public field of game_manager: otherwise GetField returns null
			// and SetValue throws NullReferenceException, stopping the scene build.
			typeof(game_manager).GetField(n).SetValue(gm, Img(gm.ending_sprite, n, false));
		}
		Blanks(gm);

		GameObject damage = new GameObject("DamageCanvas");
		Img(damage, "sound_mute");
		Child(damage, "damage_pop").AddComponent<popup_text>().DamageText = damage_text;

		GameObject uchan = new GameObject("uchan");
		uchan.layer = 8;
		player p = uchan.AddComponent<player>();
		// These reuse the panels already set on gm, so gm's fields have to be filled first.
		p.gameover = gm.gameoverpanel;
		p.gameclear = gm.clear_panel;
		// The only Canvas component in the scene sits on the HUD canvas and is given to the player
		// here.
		p.canvas = canvas.AddComponent<Canvas>();
		uchan.AddComponent<Animator>();
		uchan.AddComponent<BoxCollider2D>();
		uchan.AddComponent<Rigidbody2D>().gravityScale = 0f;
		// Both effects start disabled; the skills test expects them enabled after skill_action2
		// and skill_action3.
		Child(uchan, "powerup_effect").AddComponent<Renderer>().enabled = false;
		Child(uchan, "gurdup_effect").AddComponent<Renderer>().enabled = false;
		bullet_active shots = uchan.AddComponent<bullet_active>();
		shots.bullet = fire_b;
		shots.bullet2 = ice_b;
		shots.bullet3 = thunder_b;

		new GameObject("Main Camera");
		new GameObject("skill_manager").AddComponent<skill_manager>().bullet_ac = uchan;
		// The first road copy is renamed back so that scripts and tests find it as "back"; later
		// copies keep the name "back(Clone)".
		Object.Instantiate(road).name = "back";
		new GameObject("destroy_zone").AddComponent<destroy_zone>();
	}

	// The shop panel of both scenes.
	static GameObject Shop(GameObject parent) {
		GameObject shop = Img(parent, "shoppanel", false);
		shop_panel sp = shop.AddComponent<shop_panel>();
		shop.AddComponent<shop_manager>();
		Txt(Img(shop, "Gold"), "Gold_num");
		foreach (string n in new[] { "gun", "body", "shoes", "hed" }) {
			GameObject item = Img(shop, "shop_" + n);
			Img(item, "local_grade");
			Txt(item, n + "_up");
			Txt(Img(item, "Upgrade"), "Text");
		}
		for (int i = 1; i <= 6; i++) {
			// Fills shop_panel's fields acc1 to acc6 by name with inactive images; the shop test
			// expects acc2 shown once acc_items[1] is set.
			typeof(shop_panel).GetField("acc" + i).SetValue(sp, Img(shop, "acc" + i, false));
		}
		Blanks(sp);
		return shop;
	}

	static GameObject Prefab(string name) {
		return Engine.Prefab(new GameObject(name));
	}

	static GameObject Child(GameObject parent, string name, bool active = true) {
		GameObject go = new GameObject(name);
		// new GameObject puts the object among the scene roots and SetParent moves it under the
		// parent; with false the zero local position stays, so a child sits at its parent's
		// position.
		go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static GameObject Img(GameObject parent, string name, bool active = true) {
		GameObject go = Child(parent, name, active);
		// The sprite is named after the object, which is what Print shows in brackets and what the
		// tests compare until a script swaps it.
		go.AddComponent<Image>().sprite = new Sprite { name = name };
		return go;
	}

	static GameObject Txt(GameObject parent, string name, string text = "") {
		GameObject go = Child(parent, name);
		go.AddComponent<Text>().text = text;
		return go;
	}

	// Every sprite field of a script gets a blank sprite named after the field.
	static void Blanks(MonoBehaviour script) {
		// GetFields with no flags returns public fields, static ones included, and the type test
		// is exact, so a field typed as a subclass of Sprite is skipped.
		foreach (var f in script.GetType().GetFields().Where(f => f.FieldType == typeof(Sprite))) {
			f.SetValue(script, new Sprite { name = f.Name });
		}
	}
}
