/*
 * Handles contacts between an enemy and the player's projectiles or the player, applies damage in
 * both directions, and pays out rewards when the enemy's HP runs out. OnCollisionStay2D has three
 * projectile cases, told apart by object name. For objects on the Player layer it then trades
 * random damage based on game_manager stats, uses one charge of the attack or guard boost when one
 * is left, and sets game_state 3 when player HP reaches 0. Each hit ends in Ene_death, which
 * grants exp and gold (doubled by accessories); Calc_lv then checks the level table, and Lv_up
 * recomputes stats for the new level.
 */
using UnityEngine.UI;
using UnityEngine;

public class enemy : MonoBehaviour {

    /// <summary>
    /// Per-prefab stats. A quarter of enemy_def is subtracted from the player's damage, and half of
    /// enemy_pow is the base of the damage dealt to the player.
    /// </summary>
    public int enemy_hp = 0;
    public int enemy_pow = 0;
    public int enemy_def = 0;
    public int enemy_gold = 0;
    public int enemy_exp = 0;
    public Text DamageText;
    player playerscript;
    // Set by Ene_death; the object stays until its deferred Destroy.
    bool dead = false;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update () {
        
		
	}


    /// <summary>
    /// Unity calls this in every physics step while the contact lasts, so a touching player trades
    /// damage on each step, not once per touch.
    /// </summary>
    void OnCollisionStay2D(Collision2D c)
    {
        // A dead enemy takes no more contacts in the step before it is destroyed.
        if (dead)
            return;
        // Projectiles are recognised by their clone name; an object with any other name falls
        // through to the layer check.
        if (c.gameObject.name == "fire_b(Clone)")
        {
            // Random.Range with int arguments gives 0 or 1, so sound effect 0 and sound effect 1
            // each play half the time.
            int sound = Random.Range(0, 2);
            if (sound >= 1)
            {
                SoundManager.Instance.PlaySE(0);
            }
            else
            {
                SoundManager.Instance.PlaySE(1);
            }
            Vector3 pos = c.transform.position;
            pos.x += 0.75f;
            pos.y -= 0.75f;
            Instantiate(Resources.Load("fire_e"), pos, transform.rotation);
            float damage = 0;

            // A positive player_skill2[1] is a counter of boosted hits. Each boosted hit adds half
            // of player_power and uses one charge; at 0 the powerup effect renderer is hidden.
            // Example with gun_equip[1] 2, power 10 and enemy_def 8: boosted (12 + 5) / 2 - 2 =
            // 6.5, plain 12 / 2 - 2 = 4.
            if(game_manager.player_skill2[1] >= 1)
            {
                damage = (((float)game_manager.gun_equip[1] + (float)game_manager.player_power) + (game_manager.player_power * 0.5f)) / 2 - (enemy_def / 4f);
                game_manager.player_skill2[1] -= 1;
            }
            else
            {
                damage = (((float)game_manager.gun_equip[1] + (float)game_manager.player_power)) / 2 - (enemy_def / 4f);
                GameObject powerup = GameObject.Find("uchan/powerup_effect");
                powerup.GetComponent<Renderer>().enabled = false;
            }


            if ((int)damage <= 0)
            {
                damage = 1;
            }

            // Integer arithmetic: for damage 4, 4 * 9 / 8 = 4, plus 1 gives 5, and 80% of that,
            // truncated, takes 4 HP.
            int damagex = (int)damage * 9 / 8 + 1;

            enemy_hp -= (int)(damagex * 0.8f);
            // Pushes the enemy back along its right axis: 0.8 for fire, 0.5 for ice, 1 for
            // thunder.
            transform.Translate(transform.right * 0.8f);
            Ene_death();
            // The projectile is removed, and execution then goes on to the layer check below.
            Destroy(c.gameObject);
        }
        else if (c.gameObject.name == "Ice_b(Clone)")
        {
                int sound = Random.Range(0, 2);
                if (sound >= 1)
                {
                    SoundManager.Instance.PlaySE(0);
                }
                else
                {
                    SoundManager.Instance.PlaySE(1);
                }
                Vector3 pos = c.transform.position;
                pos.x += 0.65f;
                pos.y -= 0.65f;
                Instantiate(Resources.Load("ice_e"), pos, transform.rotation);

                // Ice ignores all stats and always takes a flat 50 HP.
                enemy_hp -= 50;
                transform.Translate(transform.right * 0.5f);
                Ene_death();
                Destroy(c.gameObject);
            
        }
        else if (c.gameObject.name == "thunder_b(Clone)")
        {
            SoundManager.Instance.PlaySE(10);

            Vector3 pos = c.transform.position;
            pos.x += 0.75f;
            Instantiate(Resources.Load("thunder_e"), pos, transform.rotation);
            float damage = 0;

            if (game_manager.player_skill2[1] >= 1)
            {
                damage = (((float)game_manager.gun_equip[1] + (float)game_manager.player_power) + (game_manager.player_power * 0.5f)) / 2 - (enemy_def / 4f);
                game_manager.player_skill2[1] -= 1;
            }
            else
            {
                damage = (((float)game_manager.gun_equip[1] + (float)game_manager.player_power)) / 2 - (enemy_def / 4f);
                GameObject powerup = GameObject.Find("uchan/powerup_effect");
                powerup.GetComponent<Renderer>().enabled = false;
            }


            // Unlike fire, a thunder result of 0 or less is raised to 100 before tripling, so the
            // weakest thunder hit takes 300, or 350 with acc_items[5].
            if ((int)damage <= 0)
            {
                damage = 100;
            }


            if (game_manager.acc_items[5] > 0)
            {
                enemy_hp -= (int)damage * 3 + 50;
            }
            else
            {
                enemy_hp -= (int)damage * 3;
            }

            transform.Translate(transform.right * 1f);
            Ene_death();
            Destroy(c.gameObject);
        }

        // Only objects on the layer named "Player" continue to the melee exchange; each projectile
        // branch above also reaches this check.
        if (LayerMask.LayerToName(c.gameObject.layer) != "Player")
            return;


        int sound1 = Random.Range(0, 2);
        if (sound1 >= 1)
        {
            SoundManager.Instance.PlaySE(0);
        }
        else
        {
            SoundManager.Instance.PlaySE(1);
        }
        Instantiate(Resources.Load("atack1"), transform.position, transform.rotation);
        float Player_damage = 0;
        if (game_manager.player_skill2[1] >= 1)
        {
            Player_damage = (((float)game_manager.gun_equip[1] + (float)game_manager.player_power) + (game_manager.player_power * 0.5f)) / 2 - (enemy_def / 4f);
            game_manager.player_skill2[1] -= 1;
        }
        else
        {
            Player_damage = (((float)game_manager.gun_equip[1] + (float)game_manager.player_power)) / 2 - (enemy_def / 4f);
            GameObject powerup = GameObject.Find("uchan/powerup_effect");
            powerup.GetComponent<Renderer>().enabled = false;
        }
        
        if ((int)Player_damage <= 0)
        {
            Player_damage = 1;
        }
        // The int form of Random.Range excludes its upper bound, so for Player_damage 8 the hit is
        // 8, 9 or 10 (min 7 + 1, max 9 + 2).
        int min_Player_damage = (int)Player_damage * 7 / 8 + 1;
        int max_Player_damage = (int)Player_damage * 9 / 8 + 2;
        int player_damage = Random.Range(min_Player_damage, max_Player_damage);

        enemy_hp = enemy_hp - player_damage;
        transform.Translate(transform.right * 0.5f);
        GameObject DamageTextObject = GameObject.Find("DamageCanvas/damage_pop");
        // The damage_pop object receives the amount by SendMessage; only the player's hit on the
        // enemy is shown.
        DamageTextObject.SendMessage("damage_pop", player_damage);


        float enemy_damage = 0;
        // player_skill3[1] works like the attack boost, but for defence: each guarded contact adds
        // half of player_def to the reduction and uses one charge. With no charges left, the guard
        // effect is hidden.
        if (game_manager.player_skill3[1] >= 1)
        {
            enemy_damage = (enemy_pow / 2f) - ((game_manager.body_equip[1] + game_manager.player_def) + (game_manager.player_def * 0.5f)) / 4;
            game_manager.player_skill3[1]--;
        }
        else
        {
            GameObject gurdup = GameObject.Find("uchan/gurdup_effect");
            gurdup.GetComponent<Renderer>().enabled = false;
            enemy_damage = (enemy_pow / 2f) - (game_manager.body_equip[1] + game_manager.player_def) / 4;
        }

        if ((int)enemy_damage <= 0)
        {
            enemy_damage = 1;
        }

        // With the floor of 1, the range is min 0 + 1 and max 1 + 2, so the player still loses 1
        // or 2 HP per contact.
        int min_damage = (int)enemy_damage * 7 / 8 + 1;
        int max_damage = (int)enemy_damage * 9 / 8 + 2;


        int taken_damage = Random.Range(min_damage,max_damage);

        game_manager.player_hp -= taken_damage;
        // At 0 HP the HP text and bar are zeroed, with the displayed maximum including
        // hed_equip[1]. The player's collider is turned off, gravity is turned on, and game_state
        // becomes 3.
        if (game_manager.player_hp <= 0)
        {
            game_manager.player_hp = 0;
            GameObject Hp = GameObject.Find("Canvas/Hp");
            Text hp = Hp.gameObject.GetComponent<Text>();
            string HP = game_manager.player_hp.ToString() + "/" + (game_manager.player_max_hp + game_manager.hed_equip[1]).ToString();
            hp.text = HP;
            GameObject Hp_bar = GameObject.Find("Canvas/Hp_back/Hp_bar");
            Image hpber = Hp_bar.gameObject.GetComponent<Image>();
            hpber.fillAmount = 0;
            GameObject player = GameObject.Find("uchan");
            player.GetComponent<BoxCollider2D>().enabled = false;
            player.GetComponent<Rigidbody2D>().gravityScale = 1;
            game_manager.game_state = 3;
        }

        // The enemy's death is checked after the player has taken damage, so both can fall in the
        // same contact.
        Ene_death();
    }

    void Ene_death()
    {
        // Called after every hit; the first lethal one marks the enemy dead, so it pays only once.
        if (enemy_hp <= 0)
        {
            dead = true;

            SoundManager.Instance.PlaySE(2);
            // Both named boss clones call close_warning on the game manager object; only Dirstraum
            // also sets game_state to 4.
            if(name == "Dragon(Clone)")
            {
                GameObject gm_obj = GameObject.Find("GameManager_Object");
                gm_obj.SendMessage("close_warning");
            }else if(name == "Dirstraum(Clone)")
            {
                GameObject gm_obj = GameObject.Find("GameManager_Object");
                gm_obj.SendMessage("close_warning");
                game_manager.game_state = 4;
            }


            Destroy(gameObject);
            // Spawning after Destroy still works because Unity removes the object only at the end
            // of the frame, so transform.position is still valid.
            Instantiate(Resources.Load("deth2"), transform.position, transform.rotation);

            if(game_manager.acc_items[0] > 0){
                game_manager.exp += enemy_exp*2;

            }
            else{
                game_manager.exp += enemy_exp;

            }
            if (game_manager.acc_items[1] > 0)
            {
                game_manager.gold += enemy_gold*2;

                // gold2 grows by the same amount as gold.
                game_manager.gold2 += enemy_gold*2;
            }
            else
            {
                game_manager.gold += enemy_gold;

                game_manager.gold2 += enemy_gold;
            }
            // Runs on each kill and raises at most one level, so a kill that crosses several
            // thresholds needs later kills to catch up.
            Calc_lv();
            
        }
    }

    void Calc_lv()
    {
        // Entry n - 1 is the total exp needed to leave level n. The table has 99 entries, so level
        // 99 still indexes its last entry while the lv < 99 test stops further gains. Example: lv
        // 3 with exp 90 checks lv_date[2] = 85 and moves to lv 4.
        int[] lv_date = { 12, 35, 85, 160, 270, 440, 700, 1150, 2000, 2700, 4050, 5500, 8100, 10000, 13500, 18300, 23000, 30000, 38000, 46000,
                            59000, 75000, 93000, 112000, 130000, 150000, 170000, 195000, 225000, 240000, 270000, 340000, 370000, 435000, 515000,
                            590000, 660000, 730000, 810000, 950000, 1085000, 1190000, 1310000, 1420000, 1540000, 1770000, 1900000, 2050000,
                            2200000, 2350000, 2470000, 2580000, 2700000, 2855000, 2910000, 3020000, 3130000, 3240000, 3350000, 3470000,
                            3590000, 3730000, 3880000, 4000000, 4170000, 4340000, 4430000, 4580000, 4700000, 4900000, 5100000, 5300000,
                            5500000, 5700000, 5900000, 6100000, 6300000, 6500000, 6700000, 7000000, 7300000, 7600000, 7900000, 8200000,
                            8600000, 9000000, 9400000, 9800000, 10200000, 10700000, 11200000, 11700000, 12200000, 13000000, 14000000, 15500000, 18000000,24000000,30000000};
        if (game_manager.exp >= lv_date[game_manager.lv - 1] && game_manager.lv < 99)
        {
            game_manager.lv += 1;
            Lv_up();
        }
    }

    /// <summary>
    /// Stats are recomputed from the level rather than added to. At lv 5: power 10 + 4 * 3 = 22,
    /// def 15 + 4 * 4 = 31, max HP 30 + 4 * 6 = 54, and HP is refilled to max HP plus hed_equip[1].
    /// </summary>
    void Lv_up()
    {
        int Default_power = 10;
        int Default_Def = 15;
        int Default_Max_Hp = 30;
        GameObject GM = GameObject.Find("GameManager_Object");
        GM.SendMessage("lvup");
        game_manager.player_power = Default_power + (game_manager.lv - 1) * 3;
        game_manager.player_def = Default_Def + ((game_manager.lv - 1) * 4);
        game_manager.player_max_hp= Default_Max_Hp + ((game_manager.lv - 1) * 6);
        game_manager.player_hp = game_manager.player_max_hp + game_manager.hed_equip[1];
        SoundManager.Instance.PlaySE(3);
    }
}
