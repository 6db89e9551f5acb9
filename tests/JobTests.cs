/*
 * Plays whole jobs of the game through the Play helpers: each Fact starts from the title scene or
 * a running game, sets game_manager's static fields directly where it needs a state, sends
 * messages to objects by path and lets frames pass. It then checks those statics, PlayerPrefs,
 * which objects are shown, the names of sprites, texts and the playing music clip, and the printed
 * output. A scene change needs a Wait after its message, because Engine.Frame builds a requested
 * level only at the end of a frame. Destroyed objects are tested with == null, which the stub's
 * Object equality makes true.
 */
using UnityEngine;
using Xunit;

// One test for each job in shared/jobs.md, played through the scenes and the player's taps.
public class JobTests {
	[Fact]
	public void Title_start_restores_the_save_sets_the_icon_plays_track_2_and_asks_for_an_ad() {
		Play.Title();
		game_manager.game_state = 3;
		game_manager.gold = 77;
		Play.Send("Date_manager", "Date_save");
		// Zeroing gold after the save lets the check below show that loading the menu read 77 back
		// from PlayerPrefs.
		game_manager.gold = 0;
		string output = Play.Output(() => Play.Load("menu"));
		Assert.Equal(77, game_manager.gold);
		Assert.Equal("g_mute_on", Play.Sprite("Canvas/sound_m"));
		Assert.Equal("bgm2", Play.Music());
		// The ad stub only prints the spot ID, so the request can be seen only in the captured
		// output.
		Assert.Contains("interstitial requested for spot YOUR_NEND_SPOT_ID", output);
	}

	[Fact]
	public void Mute_on_the_title_and_in_the_game_flips_the_icon_and_the_sound() {
		Play.Title();
		Play.Send("panel_manager", "soundmute");
		Assert.True(game_manager.sound_mute);
		Assert.Equal("g_mute_off", Play.Sprite("Canvas/sound_m"));
		Assert.True(SoundManager.Instance.BGMsource.mute);
		Assert.True(SoundManager.Instance.SEsource.mute);
		Play.Send("panel_manager", "soundmute");
		Assert.Equal("g_mute_on", Play.Sprite("Canvas/sound_m"));
		Assert.False(SoundManager.Instance.BGMsource.mute);
		Assert.False(SoundManager.Instance.SEsource.mute);
		// The third toggle leaves the game muted before the scene change; sound_mute is static, so
		// the game scene's icon starts at g_mute_off.
		Play.Send("panel_manager", "soundmute");
		Play.Send("panel_manager", "change_scene");
		Play.Wait(0.1f);
		Assert.Equal("g_mute_off", Play.Sprite("DamageCanvas/sound_mute"));
		Play.Send("GameManager_Object", "soundmute");
		Assert.Equal("g_mute_on", Play.Sprite("DamageCanvas/sound_mute"));
		// One toggle in the game unmutes again, so the title's and the game's buttons share one
		// flag.
		Assert.False(SoundManager.Instance.BGMsource.mute);
	}

	[Fact]
	public void Title_panels_open_and_close() {
		Play.Title();
		Play.Send("panel_manager", "set_ac_shoppanel");
		Assert.True(Play.Shown("Canvas/shoppanel"));
		Assert.False(Play.Shown("Canvas/startpanel"));
		game_manager.gold = 5;
		Play.Send("panel_manager", "set_ac_startpanel");
		Assert.True(Play.Shown("Canvas/startpanel"));
		// The 5 gold between commas in Status shows that going back to the start panel saved.
		Assert.Contains(",5,", PlayerPrefs.GetString("Status"));
		Play.Send("panel_manager", "set_ac_creditpanel");
		Assert.True(Play.Shown("Canvas/creditpanel"));
		Play.Send("panel_manager", "close_creditpanel");
		Assert.False(Play.Shown("Canvas/creditpanel"));
		Play.Send("panel_manager", "guid_open");
		Assert.StartsWith("このゲームでは", Play.Text("Canvas/guidpanel/guid_text"));
		Play.Send("panel_manager", "guid_count");
		Assert.StartsWith("まりさは", Play.Text("Canvas/guidpanel/guid_text"));
		Play.Send("panel_manager", "close_guidpanel");
		Assert.False(Play.Shown("Canvas/guidpanel"));
		Play.Send("panel_manager", "open_resetpanel");
		Play.Send("Date_manager", "Del_dates");
		Play.Send("panel_manager", "reset_fin");
		Assert.Equal("リセットされました。", Play.Text("Canvas/resetpanel/Text"));
		Assert.False(Play.Shown("Canvas/resetpanel/yes"));
		// GetString gives its default "" only for a missing key, so this shows that Del_dates
		// removed the save.
		Assert.Equal("", PlayerPrefs.GetString("Status"));
		Play.Send("panel_manager", "close_resetpanel");
		Assert.False(Play.Shown("Canvas/resetpanel"));
		string output = Play.Output(() => {
			Play.Send("panel_manager", "other_apps");
			Play.Send("panel_manager", "tweet");
		});
		Assert.Contains("open URL: market://search?q=pub:Sample-Studio", output);
		Assert.Contains("open URL: http://twitter.com/intent/tweet?text=%E3%81%BE", output);
	}

	[Fact]
	public void Shop_buys_the_next_level_and_shows_it() {
		Play.Title();
		game_manager.gold = 20;
		// Index 1 of acc_items belongs to the acc2 image, so acc2 is expected to show while acc1
		// stays hidden.
		game_manager.acc_items[1] = 2;
		Play.Send("panel_manager", "set_ac_shoppanel");
		Play.Send("Canvas/shoppanel", "shop_action_gun");
		Assert.Equal(2, game_manager.gun_equip[0]);
		// 20 gold less a price of 15 leaves 5; the button then shows 25, the price of the next
		// level.
		Assert.Equal(5, game_manager.gold);
		Assert.Equal("5", Play.Text("Canvas/shoppanel/Gold/Gold_num"));
		Assert.Equal("攻 3 → 6", Play.Text("Canvas/shoppanel/shop_gun/gun_up"));
		Assert.Equal("25", Play.Text("Canvas/shoppanel/shop_gun/Upgrade/Text"));
		Assert.Equal("grade2", Play.Sprite("Canvas/shoppanel/shop_gun/local_grade"));
		// The shoes row is refreshed as well, although only the gun was bought.
		Assert.Equal("走 0m → 312m", Play.Text("Canvas/shoppanel/shop_shoes/shoes_up"));
		Assert.True(Play.Shown("Canvas/shoppanel/acc2"));
		Assert.False(Play.Shown("Canvas/shoppanel/acc1"));
		// Opening the shop switched the music to track 3.
		Assert.Equal("bgm3", Play.Music());
	}

	[Fact]
	public void Progress_saved_then_changed_comes_back_with_Date_load() {
		Play.Title();
		game_manager.game_state = 2;
		game_manager.lv = 7;
		game_manager.player_skill4[0] = 3;
		game_manager.shoes_equip[4] = 624;
		game_manager.acc_items[5] = 50;
		Play.Send("Date_manager", "Date_save");
		game_manager.lv = 1;
		game_manager.player_skill4[0] = 0;
		game_manager.shoes_equip[4] = 312;
		game_manager.acc_items[5] = 0;
		// Each value was changed after the save, so only Date_load can bring back 7, 3, 624 and
		// 50.
		Play.Send("Date_manager", "Date_load");
		Assert.Equal(7, game_manager.lv);
		Assert.Equal(3, game_manager.player_skill4[0]);
		Assert.Equal(624, game_manager.shoes_equip[4]);
		Assert.Equal(50, game_manager.acc_items[5]);
	}

	[Fact]
	public void Start_loads_the_game_scene() {
		Play.Title();
		Play.Send("panel_manager", "change_scene");
		Play.Wait(0.1f);
		Assert.True(Play.Shown("uchan"));
		// On a level change every root that is not kept is removed, so panel_manager is gone and
		// uchan belongs to the new scene.
		Assert.False(Play.Shown("panel_manager"));
	}

	[Fact]
	public void Run_start_fills_hp_picks_the_pools_and_runs_the_guide() {
		Play.Title();
		game_manager.shoes_equip[2] = 20;
		Play.Send("panel_manager", "change_scene");
		Play.Wait(0.1f);
		// With shoes_equip[2] at 20, the run is expected to start with player_hp 40.
		Assert.Equal(40, game_manager.player_hp);
		Assert.Equal("Axoloter", game_manager.pop_monster1);
		Assert.Equal("BallCat", game_manager.pop_monster4);
		Assert.True(Play.Shown("GameManager_Object/guid_panel"));
		Assert.Equal("bgm2", Play.Music());
		// Five presses reach the guide page checked below; the sixth closes the panel and sets
		// game_state to 1.
		for (int page = 1; page <= 5; page++) {
			Play.Send("GameManager_Object", "guide_count");
		}
		Assert.StartsWith("ゆっくりを倒すと", Play.Text("GameManager_Object/guid_panel/guid_text"));
		Play.Send("GameManager_Object", "guide_count");
		Assert.False(Play.Shown("GameManager_Object/guid_panel"));
		Assert.Equal(1, game_manager.game_state);
	}

	[Fact]
	public void Running_walks_follows_with_the_camera_and_fills_the_hud() {
		Play.Run();
		game_manager.gold = 12;
		game_manager.player_skill3[0] = 2;
		float camera = GameObject.Find("Main Camera").transform.position.x;
		Play.Wait(1f);
		// Ranges rather than exact numbers leave room for one frame more or less: after one second
		// the distance shows about 9990 and the camera has moved about 10 units.
		Assert.InRange(int.Parse(Play.Text("Canvas/Distance")), 9985, 9995);
		Assert.InRange(GameObject.Find("Main Camera").transform.position.x - camera, 9f, 11f);
		Assert.Equal("12", Play.Text("Canvas/Gold"));
		Assert.Equal("LV：1", Play.Text("Canvas/Lv"));
		Assert.Equal("40/40", Play.Text("Canvas/Hp"));
		// A full 40/40 gives a fill of 1.
		Assert.Equal(1f, GameObject.Find("Canvas/Hp_back/Hp_bar").GetComponent<UnityEngine.UI.Image>().fillAmount);
		Assert.Equal("2", Play.Text("Canvas/Skill3/skill3_amo"));
		Assert.Equal("bgm0", Play.Music());
		// Setting skill_manage to 1 is expected to turn on shot_anim in the player's Animator
		// within a few frames.
		game_manager.skill_manage = 1;
		Play.Wait(0.1f);
		Assert.True(GameObject.Find("uchan").GetComponent<Animator>().GetBool("shot_anim"));
	}

	[Fact]
	public void Road_places_the_next_segment_with_monsters_and_clears_away() {
		Play.Run();
		GameObject first = GameObject.Find("back");
		for (int i = 0; i < 3; i++) {
			Play.Touch(first.transform, "OnTriggerEnter2D", "uchan");
		}
		Play.Wait(0.1f);
		// Three trigger contacts from uchan on the first segment count three creations, and the
		// next segment is checked at x 16.
		Assert.Equal(3, game_manager.back_create_times);
		Assert.Equal(16f, GameObject.Find("back(Clone)").transform.position.x);
		Assert.InRange(Play.Count("Slime(Clone)"), 1, 45);
		// A trigger on destroy_zone with the road as the other object removes the road.
		Play.Touch(GameObject.Find("destroy_zone").transform, "OnTriggerEnter2D", "back");
		Play.Wait(0.1f);
		Assert.False(Play.Shown("back"));
		GameObject cloud = GameObject.Find("cloud(Clone)");
		cloud.SendMessage("OnBecameInvisible");
		Play.Wait(0.05f);
		// A destroyed object compares equal to null in the stub, so this shows that
		// OnBecameInvisible removed the cloud.
		Assert.True(cloud == null);
		Play.Touch(Play.Monster().transform, "OnCollisionStay2D", "uchan");
		Assert.True(Play.Shown("atack1(Clone)"));
		Play.Wait(0.6f);
		Assert.False(Play.Shown("atack1(Clone)"));
	}

	[Fact]
	public void Pickup_tap_adds_a_charge_and_removes_the_pickup() {
		Play.Run();
		// event_obj_plefub5 is the ice item, which carries touch_get5, so a tap on it is expected
		// to add to player_skill5[0].
		GameObject pickup = (GameObject)Object.Instantiate(GameObject.Find("back").GetComponent<event_object_manager>().event_obj_plefub5);
		pickup.SendMessage("OnMouseDown");
		Play.Wait(0.05f);
		Assert.Equal(1, game_manager.player_skill5[0]);
		Assert.True(pickup == null);
		Assert.Equal("1", Play.Text("Canvas/Skill5/skill5_amo"));
	}

	[Fact]
	public void Skills_heal_power_up_guard_up_and_fire_volleys() {
		Play.Run();
		// player_skill1 is a plain count, while the other skills keep their count at index 0.
		game_manager.player_skill1 = 1;
		game_manager.player_skill2[0] = 1;
		game_manager.player_skill3[0] = 1;
		game_manager.player_skill4[0] = 1;
		game_manager.player_hp = 5;
		Play.Send("skill_manager", "skill_action1");
		// Healing from 5 is expected to give the full 40.
		Assert.Equal(40, game_manager.player_hp);
		Play.Send("skill_manager", "skill_action2");
		Play.Send("skill_manager", "skill_action3");
		// After skill_action2 and skill_action3, index 1 of each array holds 10.
		Assert.Equal(10, game_manager.player_skill2[1]);
		Assert.Equal(10, game_manager.player_skill3[1]);
		Assert.True(GameObject.Find("uchan/powerup_effect").GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("uchan/gurdup_effect").GetComponent<Renderer>().enabled);
		Play.Send("skill_manager", "skill_action4");
		// One charge of skill 4 gives one fire_b copy, which moves 4 to 6 units in half a second,
		// about 10 a second.
		Assert.Equal(1, Play.Count("fire_b(Clone)"));
		GameObject shot = GameObject.Find("fire_b(Clone)");
		float x = shot.transform.position.x;
		Play.Wait(0.5f);
		Assert.InRange(shot.transform.position.x - x, 4f, 6f);
	}

	[Fact]
	public void Combat_hits_pops_the_damage_and_a_kill_pays_and_levels_up() {
		Play.Run();
		enemy slime = Play.Monster();
		// Contacts repeat, each followed by a wait, until the deferred Destroy makes slime compare
		// equal to null.
		while (slime != null) {
			Play.Touch(slime, "OnCollisionStay2D", "uchan");
			Play.Wait(0.05f);
		}
		// The monster prefabs carry enemy_exp 12 and enemy_gold 10, which these values match; the
		// level rises to 2 with player_hp 46.
		Assert.Equal(12, game_manager.exp);
		Assert.Equal(10, game_manager.gold);
		Assert.Equal(2, game_manager.lv);
		Assert.Equal(46, game_manager.player_hp);
		Assert.True(Play.Shown("GameManager_Object/lvup_text"));
		Assert.True(Play.Shown("DamageCanvas/damage_pop/DamageText(Clone)"));
		Assert.True(Play.Shown("deth2(Clone)"));
		// A second contact in the same step, before the deferred Destroy, pays nothing more.
		enemy second = Play.Monster();
		second.enemy_hp = 1;
		Play.Touch(second, "OnCollisionStay2D", "uchan");
		Play.Touch(second, "OnCollisionStay2D", "uchan");
		Play.Wait(0.05f);
		// Gold of 20 is 10 for each of the two kills.
		Assert.Equal(20, game_manager.gold);
	}

	[Fact]
	public void Game_over_shows_the_panel_saves_and_offers_retry_shop_and_title() {
		Play.Run();
		game_manager.gold = 33;
		Play.Pass(211);
		// The Dragon prefab carries enemy_hp 300 and enemy_pow 200, so one contact is expected to
		// end the run at once.
		Play.Touch(GameObject.Find("Dragon(Clone)").transform, "OnCollisionStay2D", "uchan");
		Assert.Equal(3, game_manager.game_state);
		Assert.Equal("0/40", Play.Text("Canvas/Hp"));
		// The player's collider is switched off as soon as hp reaches 0.
		Assert.False(GameObject.Find("uchan").GetComponent<BoxCollider2D>().enabled);
		Play.Wait(0.1f);
		Assert.True(Play.Shown("GameManager_Object/gameoverpanel"));
		Assert.Equal("33", Play.Text("Canvas/Gold"));
		Assert.Equal("bgm1", Play.Music());
		// Game state 3 is already saved once the game over panel shows.
		Assert.Equal(3, PlayerPrefs.GetInt("Game_state"));
		Play.Send("GameManager_Object", "restart_scene");
		Play.Wait(0.1f);
		Assert.Equal(1, game_manager.game_state);
		Assert.False(Play.Shown("GameManager_Object/gameoverpanel"));
		Play.Send("GameManager_Object", "change_shop");
		Assert.True(Play.Shown("GameManager_Object/shoppanel"));
		game_manager.gold = 44;
		Play.Send("GameManager_Object", "close_shop");
		Assert.False(Play.Shown("GameManager_Object/shoppanel"));
		// Closing the shop saves, with the 44 gold set after it opened appearing between commas in
		// Status.
		Assert.Contains(",44,", PlayerPrefs.GetString("Status"));
		Play.Send("GameManager_Object", "set_ac_shoppanel");
		Assert.True(Play.Shown("GameManager_Object/shoppanel"));
		Play.Send("GameManager_Object", "change_scene");
		Play.Wait(0.1f);
		Assert.True(Play.Shown("panel_manager"));
	}

	[Fact]
	public void Boss_kill_clears_and_the_ending_returns_to_the_title() {
		Play.Run();
		game_manager.gold = 9;
		enemy boss = Play.Monster("Dirstraum");
		while (boss != null) {
			Play.Touch(boss, "OnCollisionStay2D", "uchan");
			Play.Wait(0.05f);
		}
		Assert.Equal(4, game_manager.game_state);
		Assert.True(Play.Shown("GameManager_Object/clear_panel"));
		Assert.Equal("bgm4", Play.Music());
		Assert.Equal(4, PlayerPrefs.GetInt("Game_state"));
		Play.Send("GameManager_Object", "get_strongbox1");
		Assert.True(Play.Shown("GameManager_Object/clear_panel/get_acc/get_panel/item_text"));
		Assert.True(Play.Shown("GameManager_Object/clear_panel/next"));
		// Opening strongbox1 saves a non-zero entry somewhere in Acc_items.
		Assert.NotEqual("0,0,0,0,0,0,", PlayerPrefs.GetString("Acc_items"));
		for (int page = 1; page <= 5; page++) {
			Play.Send("GameManager_Object", "clear_count");
		}
		// Five clear_count presses reach this page and the ending002 sprite; the sixth starts the
		// ending, game_state 5.
		Assert.StartsWith("鬼威惨「勝負しよう」", Play.Text("GameManager_Object/clear_panel/clear_text"));
		Assert.True(Play.Shown("GameManager_Object/ending_sprite/ending002"));
		Play.Send("GameManager_Object", "clear_count");
		Assert.Equal(5, game_manager.game_state);
		Assert.Equal("Thank You for Playing!", Play.Text("GameManager_Object/ending_panel/CreditText(Clone)"));
		Play.Wait(10.1f);
		// About ten seconds later the ending moves on to state 6 and fin is shown.
		Assert.Equal(6, game_manager.game_state);
		Assert.True(Play.Shown("GameManager_Object/fin"));
		Transform uchan = GameObject.Find("uchan").transform;
		Play.Send("uchan", "OnBecameInvisible");
		float x = uchan.position.x;
		Play.Wait(1f);
		// After OnBecameInvisible the player no longer moves.
		Assert.Equal(x, uchan.position.x);
		Play.Wait(9.1f);
		Assert.True(Play.Shown("panel_manager"));
		// Another 9.1 seconds brings the title back with state and gold reset, while owned
		// accessories remain.
		Assert.Equal(0, game_manager.game_state);
		Assert.Equal(0, game_manager.gold);
		Assert.Contains(game_manager.acc_items, owned => owned > 0);
	}

	[Fact]
	public void Sound_keeps_the_track_asked_for_every_frame_and_changes_on_a_new_one() {
		Play.Title();
		SoundManager sound = SoundManager.Instance;
		sound.StopBGM();
		// After StopBGM, a second of frames has track 2 playing again from about 0, since the
		// title asks for it every frame and PlayBGM starts it once and then leaves it.
		Play.Wait(1f);
		Assert.Equal("bgm2", Play.Music());
		Assert.InRange(sound.BGMsource.time, 0.9f, 1.1f);
		sound.PlayBGM(3);
		Assert.Equal("bgm3", Play.Music());
		// AudioSource.Play resets the start time, so a new track reads 0.
		Assert.Equal(0f, sound.BGMsource.time);
		Assert.True(sound.BGMsource.loop);
		// Index 9 is outside the five BGM clips and is ignored.
		sound.PlayBGM(9);
		Assert.Equal("bgm3", Play.Music());
		sound.StopBGM();
		Assert.Null(Play.Music());
		sound.PlayBGM(3);
		Assert.Equal("bgm3", Play.Music());
		sound.volume.SE = 0.5f;
		sound.PlaySE(6);
		// PlaySE copies volume.SE into the effect source before it plays.
		Assert.Equal(0.5f, sound.SEsource.volume);
		sound.volume.Init();
	}
}
