/*
 * Pins down the game's rules for the shop, saving, combat, skills, road spawning, pickups, the
 * guide and the clear reward. It drives real scenes through Play and then reads game_manager's
 * statics. Each test starts from Play.Title or Play.Run, which wipe saved progress and reset the
 * skill statics, so no test leans on another's leftovers. Inputs go in as SendMessage calls and
 * simulated contacts, and time passes only through Play.Wait and the single frame after each
 * Play.Send. The expected numbers are exact, so changing a price, damage or stat formula moves
 * these constants too.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class ShopRules {
	[Fact]
	public void Price_compounds_per_level_and_each_purchase_pays_the_stored_price() {
		Play.Title();
		game_manager.gold = 1000;
		for (int i = 0; i < 3; i++) {
			Play.Send("panel_manager", "set_ac_shoppanel");
			Play.Send("Canvas/shoppanel", "shop_action_gun");
		}
		Assert.Equal(4, game_manager.gun_equip[0]);
		Assert.Equal(1000 - 15 - 25 - 43, game_manager.gold);
		Assert.Equal(73, game_manager.gun_equip[2]);
	}

	[Fact]
	public void Level_30_shows_FULL_and_refuses_and_short_gold_changes_nothing() {
		Play.Title();
		game_manager.gold = 1000000;
		game_manager.gun_equip[0] = 30;
		Play.Send("panel_manager", "set_ac_shoppanel");
		Play.Send("Canvas/shoppanel", "shop_action_gun");
		Assert.Equal(30, game_manager.gun_equip[0]);
		Assert.Equal(1000000, game_manager.gold);
		Assert.Equal("FULL!", Play.Text("Canvas/shoppanel/shop_gun/Upgrade/Text"));
		game_manager.gold = 14;
		Play.Send("Canvas/shoppanel", "shop_action_body");
		Assert.Equal(1, game_manager.body_equip[0]);
		Assert.Equal(14, game_manager.gold);
	}

	[Fact]
	public void Shoes_keep_their_price_in_3_and_head_hp_is_added_on_purchase() {
		Play.Title();
		game_manager.gold = 510;
		game_manager.player_hp = 40;
		Play.Send("panel_manager", "set_ac_shoppanel");
		Play.Send("Canvas/shoppanel", "shop_action_shoes");
		Assert.Equal(new[] { 2, 312, 13, 835, 624 }, game_manager.shoes_equip);
		Assert.Equal("835", Play.Text("Canvas/shoppanel/shop_shoes/Upgrade/Text"));
		Play.Send("Canvas/shoppanel", "shop_action_hed");
		Assert.Equal(13, game_manager.hed_equip[1]);
		Assert.Equal(53, game_manager.player_hp);
		Assert.Equal(0, game_manager.gold);
	}

	[Fact]
	public void Grade_sprite_cycles_every_five_levels_and_the_item_sprite_every_five_from_6() {
		Play.Title();
		Play.Send("panel_manager", "set_ac_shoppanel");
		Assert.Equal("local_grade", Play.Sprite("Canvas/shoppanel/shop_hed/local_grade"));
		string[] grades = { "grade1", "grade2", "grade3", "grade4", "grade5" };
		for (int level = 2; level <= 30; level++) {
			game_manager.hed_equip[0] = level;
			Play.Wait(0.01f);
			Assert.Equal(grades[(level - 1) % 5], Play.Sprite("Canvas/shoppanel/shop_hed/local_grade"));
			Assert.Equal(level < 6 ? "shop_hed" : "hed" + ((level - 1) / 5 + 1), Play.Sprite("Canvas/shoppanel/shop_hed"));
		}
	}
}

public class SaveRules {
	[Fact]
	public void A_saved_state_of_1_or_less_is_not_restored() {
		Play.Title();
		game_manager.game_state = 1;
		game_manager.gold = 50;
		Play.Send("Date_manager", "Date_save");
		game_manager.gold = 0;
		Play.Send("Date_manager", "Date_load");
		Assert.Equal(0, game_manager.gold);
	}

	[Fact]
	public void A_finished_run_is_reset_on_the_title_and_keeps_the_accessories() {
		Play.Title();
		game_manager.game_state = 4;
		game_manager.lv = 9;
		game_manager.gold = 99;
		game_manager.gun_equip[0] = 5;
		game_manager.acc_items[0] = 2;
		Play.Send("Date_manager", "Date_save");
		Play.Load("menu");
		Assert.Equal(1, game_manager.lv);
		Assert.Equal(0, game_manager.gold);
		Assert.Equal(1, game_manager.gun_equip[0]);
		Assert.Equal(0, game_manager.game_state);
		Assert.Equal(2, game_manager.acc_items[0]);
	}

	[Fact]
	public void After_Del_dates_a_kill_with_enough_exp_raises_the_level_to_2() {
		Play.Run();
		game_manager.lv = 5;
		Play.Send("Date_manager", "Date_save");
		Play.Send("Date_manager", "Del_dates");
		Assert.Equal("", PlayerPrefs.GetString("Status"));
		Assert.Equal(1, game_manager.lv);
		enemy slime = Play.Monster();
		slime.enemy_hp = 1;
		Play.Touch(slime, "OnCollisionStay2D", "uchan");
		Assert.Equal(2, game_manager.lv);
		Assert.Equal(13, game_manager.player_power);
		Assert.Equal(19, game_manager.player_def);
		Assert.Equal(36, game_manager.player_max_hp);
		Assert.Equal(46, game_manager.player_hp);
	}
}

public class CombatRules {
	/// <summary>
	/// Every combat test gets a fresh run and a slime with 1000 hp, so no hit here kills it.
	/// </summary>
	static enemy Target() {
		Play.Run();
		enemy e = Play.Monster();
		e.enemy_hp = 1000;
		return e;
	}

	[Fact]
	public void Fire_uses_a_power_up_charge_else_hides_the_effect() {
		enemy e = Target();
		game_manager.player_skill2[0] = 1;
		Play.Send("skill_manager", "skill_action2");
		game_manager.player_skill2[1] = 1;
		Play.Touch(e, "OnCollisionStay2D", Play.Shot(0).name);
		Assert.Equal(995, e.enemy_hp);
		Assert.True(GameObject.Find("uchan/powerup_effect").GetComponent<Renderer>().enabled);
		Play.Wait(0.05f);
		Play.Touch(e, "OnCollisionStay2D", Play.Shot(0).name);
		Assert.Equal(991, e.enemy_hp);
		Assert.Equal(0, game_manager.player_skill2[1]);
		Assert.False(GameObject.Find("uchan/powerup_effect").GetComponent<Renderer>().enabled);
		Play.Wait(0.05f);
		Assert.Equal(0, Play.Count("fire_b(Clone)"));
	}

	[Fact]
	public void Ice_takes_50_and_thunder_triples_with_a_fallback_of_100_and_the_accessory_bonus() {
		enemy e = Target();
		Play.Touch(e, "OnCollisionStay2D", Play.Shot(1).name);
		Assert.Equal(950, e.enemy_hp);
		Play.Wait(0.05f);
		Play.Touch(e, "OnCollisionStay2D", Play.Shot(2).name);
		Assert.Equal(938, e.enemy_hp);
		Play.Wait(0.05f);
		e.enemy_def = 100;
		game_manager.acc_items[5] = 50;
		Play.Touch(e, "OnCollisionStay2D", Play.Shot(2).name);
		Assert.Equal(588, e.enemy_hp);
	}

	[Fact]
	public void Contact_damage_stays_in_its_range_and_guard_up_lowers_the_damage_taken() {
		enemy e = Target();
		Play.Touch(e, "OnCollisionStay2D", "uchan");
		Assert.InRange(1000 - e.enemy_hp, 4, 5);
		Assert.InRange(40 - game_manager.player_hp, 4, 5);
		Assert.Equal("DamageText(Clone)", GameObject.Find("DamageCanvas/damage_pop").transform.FindChild("DamageText(Clone)").name);
		game_manager.player_hp = 40;
		game_manager.player_skill3[1] = 1;
		Play.Touch(e, "OnCollisionStay2D", "uchan");
		Assert.InRange(40 - game_manager.player_hp, 1, 2);
		Assert.Equal(0, game_manager.player_skill3[1]);
	}

	[Fact]
	public void Accessories_double_exp_and_gold() {
		enemy e = Target();
		e.enemy_hp = 1;
		game_manager.acc_items[0] = 2;
		game_manager.acc_items[1] = 2;
		Play.Touch(e, "OnCollisionStay2D", "uchan");
		Assert.Equal(24, game_manager.exp);
		Assert.Equal(20, game_manager.gold);
		Assert.Equal(20, game_manager.gold2);
	}

	[Fact]
	public void A_kill_raises_one_level_at_most_and_never_past_99() {
		enemy e = Target();
		e.enemy_hp = 1;
		e.enemy_exp = 100000000;
		Play.Touch(e, "OnCollisionStay2D", "uchan");
		Assert.Equal(2, game_manager.lv);
		game_manager.lv = 99;
		e = Play.Monster();
		e.enemy_hp = 1;
		Play.Touch(e, "OnCollisionStay2D", "uchan");
		Assert.Equal(99, game_manager.lv);
	}
}

public class SkillRules {
	[Fact]
	public void Heal_adds_100_or_150_with_the_accessory_and_a_fifth_of_max_hp_up_to_the_max() {
		Play.Run();
		game_manager.player_max_hp = 500;
		game_manager.hed_equip[1] = 0;
		game_manager.player_skill1 = 3;
		game_manager.player_hp = 0;
		Play.Send("skill_manager", "skill_action1");
		Assert.Equal(200, game_manager.player_hp);
		game_manager.acc_items[2] = 50;
		game_manager.player_hp = 0;
		Play.Send("skill_manager", "skill_action1");
		Assert.Equal(250, game_manager.player_hp);
		game_manager.player_hp = 480;
		Play.Send("skill_manager", "skill_action1");
		Assert.Equal(500, game_manager.player_hp);
		Assert.Equal(0, game_manager.player_skill1);
	}

	[Fact]
	public void Accessories_add_a_fire_shot_and_three_ice_shots() {
		Play.Run();
		game_manager.acc_items[3] = 1;
		game_manager.acc_items[4] = 3;
		game_manager.player_skill4[0] = 1;
		game_manager.player_skill5[0] = 1;
		Play.Send("skill_manager", "skill_action4");
		Play.Send("skill_manager", "skill_action5");
		Assert.Equal(4, game_manager.player_skill4[1]);
		Assert.Equal(8, game_manager.player_skill5[1]);
	}

	[Fact]
	public void No_skill_works_in_states_3_to_6() {
		Play.Run();
		game_manager.player_skill1 = 1;
		game_manager.player_skill6[0] = 1;
		game_manager.player_hp = 1;
		for (int state = 3; state <= 6; state++) {
			game_manager.game_state = state;
			GameObject.Find("skill_manager").SendMessage("skill_action1");
			GameObject.Find("skill_manager").SendMessage("skill_action6");
		}
		Assert.Equal(1, game_manager.player_skill1);
		Assert.Equal(1, game_manager.player_skill6[0]);
		Assert.Equal(1, game_manager.player_hp);
	}

	[Fact]
	public void A_volley_fires_its_shots_over_time_then_frees_skill_manage() {
		Play.Run();
		game_manager.player_skill5[0] = 1;
		Play.Send("skill_manager", "skill_action5");
		Play.Wait(0.5f);
		Assert.Equal(1, game_manager.skill_manage);
		Assert.Equal(2, Play.Count("Ice_b(Clone)"));
		Play.Wait(2f);
		Assert.Equal(5, Play.Count("Ice_b(Clone)"));
		Assert.Equal(0, game_manager.player_skill5[1]);
		Assert.Equal(0, game_manager.skill_manage);
	}
}

public class RoadRules {
	[Fact]
	public void Counts_210_and_419_warn_211_and_420_bring_the_bosses_and_later_counts_spawn_nothing() {
		Play.Run();
		int slimes = Play.Count("Slime(Clone)");
		Play.Pass(210);
		Assert.True(Play.Shown("GameManager_Object/warningpanel"));
		Play.Pass(211);
		Assert.Equal(1, Play.Count("Dragon(Clone)"));
		enemy dragon = GameObject.Find("Dragon(Clone)").GetComponent<enemy>();
		dragon.enemy_hp = 1;
		Play.Touch(dragon, "OnCollisionStay2D", Play.Shot(0).name);
		Play.Wait(0.05f);
		Assert.False(Play.Shown("GameManager_Object/warningpanel"));
		Play.Pass(419);
		Assert.True(Play.Shown("GameManager_Object/warningpanel"));
		Play.Pass(420);
		Assert.Equal(1, Play.Count("Dirstraum(Clone)"));
		Play.Pass(421);
		Play.Pass(500);
		Assert.Equal(slimes, Play.Count("Slime(Clone)"));
		Assert.Equal(500, game_manager.back_create_times);
	}

	[Fact]
	public void A_pool_changes_at_its_count_and_other_layers_pass_unseen() {
		Play.Run();
		Play.Pass(5);
		Assert.Equal("EvilSeed", game_manager.pop_monster2);
		Play.Touch(GameObject.Find("back").transform, "OnTriggerEnter2D", Play.Shot(0).name);
		Assert.Equal(5, game_manager.back_create_times);
	}
}

public class PickupGuideClearRules {
	[Fact]
	public void A_pickup_at_10_charges_adds_none_and_is_still_removed() {
		Play.Run();
		game_manager.player_skill1 = 10;
		GameObject heal = (GameObject)Object.Instantiate(GameObject.Find("back").GetComponent<event_object_manager>().event_obj_plefub1);
		heal.SendMessage("OnMouseDown");
		Play.Wait(0.05f);
		Assert.Equal(10, game_manager.player_skill1);
		Assert.True(heal == null);
	}

	[Fact]
	public void Title_guide_shows_pages_1_to_4_in_order_and_closing_rewinds_it() {
		Play.Title();
		Play.Send("panel_manager", "guid_open");
		Play.Send("panel_manager", "guid_count");
		Play.Send("panel_manager", "guid_count");
		Assert.StartsWith("回復・攻撃アイテムは", Play.Text("Canvas/guidpanel/guid_text"));
		Play.Send("panel_manager", "guid_count");
		Assert.Equal("", Play.Text("Canvas/guidpanel/guid_text"));
		Assert.True(Play.Shown("Canvas/guidpanel/guid_skill"));
		Play.Send("panel_manager", "close_guidpanel");
		Play.Send("panel_manager", "guid_open");
		Assert.False(Play.Shown("Canvas/guidpanel/guid_skill"));
		Play.Send("panel_manager", "guid_count");
		Assert.StartsWith("まりさは", Play.Text("Canvas/guidpanel/guid_text"));
		Play.Send("panel_manager", "guid_count");
		Play.Send("panel_manager", "guid_count");
		Play.Send("panel_manager", "guid_count");
		Assert.StartsWith("ショップでは", Play.Text("Canvas/guidpanel/guid_text"));
		Assert.False(Play.Shown("Canvas/guidpanel/next"));
	}

	[Fact]
	public void The_strongbox_grants_only_what_is_not_owned_and_handles_all_six_owned() {
		Play.Run();
		int[] owned = { 2, 2, 50, 1, 3, 50 };
		owned.CopyTo(game_manager.acc_items, 0);
		game_manager.acc_items[3] = 0;
		game_manager.game_state = 4;
		Play.Send("GameManager_Object", "get_strongbox1");
		Assert.Equal(owned, game_manager.acc_items);
		Assert.Equal("炎弾 + 1", Play.Text("GameManager_Object/clear_panel/get_acc/get_panel/item_text"));
		Assert.Equal("acc4", Play.Sprite("GameManager_Object/clear_panel/get_acc/get_panel/item_image"));
		Play.Send("GameManager_Object", "get_strongbox1");
		Assert.Equal(owned, game_manager.acc_items);
		Assert.Equal("入手EXP * 2", Play.Text("GameManager_Object/clear_panel/get_acc/get_panel/item_text"));
	}
}
