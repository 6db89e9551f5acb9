/*
 * Saves the player's progress to Unity PlayerPrefs as lists of integers, each value followed by a
 * comma, and reads those lists back into the static fields of game_manager. Date_save writes one
 * string per group (status, skills, guns, body, head, shoes, accessories) and also the Game_state
 * integer. Date_load reads Game_state first and only then runs the seven group readers. Each
 * reader splits its string with the shared regex and assigns the tokens by position. Nothing but
 * position links a token to its field, so the write order in Date_save must match the index order
 * in the matching reader. Del_dates deletes every stored key and restores the starting values in
 * memory.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class date_manager : MonoBehaviour {
    /// <summary>
    /// Lazily matches everything up to and including the next comma, so "3,40," yields "3," and
    /// "40,". Text after the last comma is never matched, which is why every saved string ends with
    /// a comma.
    /// </summary>
    Regex regex = new Regex(".*?,");
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Restores a saved game only when the stored Game_state is above 1; otherwise game_manager is
    /// left untouched. The seven readers write to separate fields, so their order here does not
    /// change the result.
    /// </summary>
    void Date_load()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so after Del_dates, or before any save,
        // this goes to the else branch.
        int start = PlayerPrefs.GetInt("Game_state");
        if (start > 1)
        {
            game_manager.game_state = start;
            Date_load_status();
            Date_load_skills();
            Date_load_guns();
            Date_load_bodys();
            Date_load_heds();
            Date_load_shoes();
            Date_load_accs();
        }
        else
        {
            Debug.Log("none");
        }



    }

    /// <summary>
    /// Reads six status values in the order Date_save writes them: lv, exp, gold, player_max_hp,
    /// player_power, player_def. The default "none" contains no comma, so it gives no match and
    /// every field keeps its current value. Tokens after the sixth are counted but ignored.
    /// </summary>
    void Date_load_status()
    {
        string loadString = PlayerPrefs.GetString("Status", "none");
        // For "3,40,120,42,16,23," the six matches give lv 3, exp 40, gold 120, max HP 42, power
        // 16 and def 23.
        MatchCollection load_status = regex.Matches(loadString);
        int i = 0;
        foreach (Match word in load_status)
        {
            if (i == 0)
            {
                // Remove(Length - 1) strips the comma that the regex keeps on each token.
                // int.Parse throws on a token that is not an integer, such as the empty one left
                // by a bare "," in ",,".
                game_manager.lv = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 1)
            {
                game_manager.exp = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 2)
            {
                game_manager.gold = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 3)
            {
                game_manager.player_max_hp= int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 4)
            {
                game_manager.player_power = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 5)
            {
                game_manager.player_def = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            // i counts the matches so that each token lands in the field at its position.
            ++i;
        }
    }


    /// <summary>
    /// Restores player_skill1 and element 0 of player_skill2 to player_skill6. Other elements of
    /// those arrays, such as the [1] counters that enemy decrements, are not stored and keep
    /// whatever value they hold.
    /// </summary>
    void Date_load_skills()
    {
        string loadString = PlayerPrefs.GetString("Skills", "none");
        MatchCollection load_skills = regex.Matches(loadString);
        int i = 0;
        foreach (Match word in load_skills)
        {
            if (i == 0)
            {
                game_manager.player_skill1 = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 1)
            {
                game_manager.player_skill2[0] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 2)
            {
                game_manager.player_skill3[0] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 3)
            {
                game_manager.player_skill4[0] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 4)
            {
                game_manager.player_skill5[0] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 5)
            {
                game_manager.player_skill6[0] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            ++i;
        }
    }

    /// <summary>
    /// Fills gun_equip[0..3] in saved order. If there are fewer tokens, the later slots are left
    /// unchanged; extra tokens are ignored.
    /// </summary>
    void Date_load_guns()
    {
        string loadString = PlayerPrefs.GetString("Gun_equip");
        MatchCollection load_guns = regex.Matches(loadString);
        int i = 0;
        foreach (Match word in load_guns)
        {
            if (i == 0)
            {
                game_manager.gun_equip[0] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 1)
            {
                game_manager.gun_equip[1] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 2)
            {
                game_manager.gun_equip[2] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 3)
            {
                game_manager.gun_equip[3] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            ++i;
        }
    }
    /// <summary>
    /// Fills body_equip[0..3] in the same positional way as the gun reader.
    /// </summary>
    void Date_load_bodys()
    {
        string loadString = PlayerPrefs.GetString("Body_equip");
        MatchCollection load_bodys = regex.Matches(loadString);
        int i = 0;
        foreach (Match word in load_bodys)
        {
            if (i == 0)
            {
                game_manager.body_equip[0] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 1)
            {
                game_manager.body_equip[1] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 2)
            {
                game_manager.body_equip[2] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 3)
            {
                game_manager.body_equip[3] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            ++i;
        }
    }

    /// <summary>
    /// Fills hed_equip[0..3]; element 1 is the value that enemy adds to max HP when it refills or
    /// shows HP.
    /// </summary>
    void Date_load_heds()
    {
        string loadString = PlayerPrefs.GetString("Hed_equip");
        MatchCollection load_heds = regex.Matches(loadString);
        int i = 0;
        foreach (Match word in load_heds)
        {
            if (i == 0)
            {
                game_manager.hed_equip[0] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 1)
            {
                game_manager.hed_equip[1] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 2)
            {
                game_manager.hed_equip[2] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 3)
            {
                game_manager.hed_equip[3] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            ++i;
        }
    }
    /// <summary>
    /// Fills all five shoes_equip slots, one more than the gun, body and head readers.
    /// </summary>
    void Date_load_shoes()
    {
        string loadString = PlayerPrefs.GetString("Shoes_equip");
        MatchCollection load_shoes = regex.Matches(loadString);
        int i = 0;
        foreach (Match word in load_shoes)
        {
            if (i == 0)
            {
                game_manager.shoes_equip[0] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 1)
            {
                game_manager.shoes_equip[1] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 2)
            {
                game_manager.shoes_equip[2] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 3)
            {
                game_manager.shoes_equip[3] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 4)
            {
                game_manager.shoes_equip[4] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            ++i;
        }
    }
    /// <summary>
    /// Fills the six acc_items slots; enemy reads [0], [1] and [5] as effect switches.
    /// </summary>
    void Date_load_accs()
    {
        string loadString = PlayerPrefs.GetString("Acc_items");
        MatchCollection load_accs = regex.Matches(loadString);
        int i = 0;
        foreach (Match word in load_accs)
        {
            if (i == 0)
            {
                game_manager.acc_items[0] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 1)
            {
                game_manager.acc_items[1] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 2)
            {
                game_manager.acc_items[2] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 3)
            {
                game_manager.acc_items[3] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 4)
            {
                game_manager.acc_items[4] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            else if (i == 5)
            {
                game_manager.acc_items[5] = int.Parse(word.Value.Remove(word.Value.Length - 1));
            }
            ++i;
        }
    }
    /// <summary>
    /// Builds each group as values joined by commas, then adds a final comma. After Del_dates, for
    /// example, status becomes "1,0,0,30,10,15,". Only element 0 of each skill array is written.
    /// </summary>
    void Date_save()
    {
        //ステータスとゲームの状態の保存
        string saveString = game_manager.lv.ToString();
        saveString += "," + game_manager.exp.ToString();
        saveString += "," + game_manager.gold.ToString();
        saveString += "," + game_manager.player_max_hp.ToString();
        saveString += "," + game_manager.player_power.ToString();
        // The final comma is needed: without it the regex would not match the last value, and
        // player_def would not be restored.
        saveString += "," + game_manager.player_def.ToString() + ",";
        PlayerPrefs.SetString("Status", saveString);
        // Date_load checks this value first, so a saved state of 0 or 1 makes the next load skip
        // every group, even though the strings were written.
        PlayerPrefs.SetInt("Game_state", game_manager.game_state);

        //スキルの所持の保存
        string saveString2 = game_manager.player_skill1.ToString();
        saveString2 += "," + game_manager.player_skill2[0].ToString();
        saveString2 += "," + game_manager.player_skill3[0].ToString();
        saveString2 += "," + game_manager.player_skill4[0].ToString();
        saveString2 += "," + game_manager.player_skill5[0].ToString();
        saveString2 += "," + game_manager.player_skill6[0].ToString() + ",";
        PlayerPrefs.SetString("Skills", saveString2);

        //武器の装備状態の保存
        string gun_saveString = game_manager.gun_equip[0].ToString();
        gun_saveString += "," + game_manager.gun_equip[1].ToString();
        gun_saveString += "," + game_manager.gun_equip[2].ToString();
        gun_saveString += "," + game_manager.gun_equip[3].ToString() + ",";
        PlayerPrefs.SetString("Gun_equip", gun_saveString);

        //ボディパーツの装備状態の保存
        string body_saveString = game_manager.body_equip[0].ToString();
        body_saveString += "," + game_manager.body_equip[1].ToString();
        body_saveString += "," + game_manager.body_equip[2].ToString();
        body_saveString += "," + game_manager.body_equip[3].ToString() + ",";
        PlayerPrefs.SetString("Body_equip", body_saveString);

        //ヘルメットの装備状態の保存
        string hed_saveString = game_manager.hed_equip[0].ToString();
        hed_saveString += "," + game_manager.hed_equip[1].ToString();
        hed_saveString += "," + game_manager.hed_equip[2].ToString();
        hed_saveString += "," + game_manager.hed_equip[3].ToString() + ",";
        PlayerPrefs.SetString("Hed_equip", hed_saveString);

        //スパイクの装備状態の保存
        string shoes_saveString = game_manager.shoes_equip[0].ToString();
        shoes_saveString += "," + game_manager.shoes_equip[1].ToString();
        shoes_saveString += "," + game_manager.shoes_equip[2].ToString();
        shoes_saveString += "," + game_manager.shoes_equip[3].ToString();
        shoes_saveString += "," + game_manager.shoes_equip[4].ToString() + ",";
        PlayerPrefs.SetString("Shoes_equip", shoes_saveString);

        //アクセサリーの装備状態の保存
        string acc_saveString = game_manager.acc_items[0].ToString();
        acc_saveString += "," + game_manager.acc_items[1].ToString();
        acc_saveString += "," + game_manager.acc_items[2].ToString();
        acc_saveString += "," + game_manager.acc_items[3].ToString();
        acc_saveString += "," + game_manager.acc_items[4].ToString();
        acc_saveString += "," + game_manager.acc_items[5].ToString() + ",";
        PlayerPrefs.SetString("Acc_items", acc_saveString);
    }

    /// <summary>
    /// PlayerPrefs.DeleteAll removes every key, not only the ones this class writes. Afterwards
    /// only the in-memory game_manager fields are reset and nothing is saved, so Date_load finds no
    /// Game_state until Date_save runs again.
    /// </summary>
    void Del_dates()
    {
        PlayerPrefs.DeleteAll();

        game_manager.lv = 1;
        game_manager.exp = 0;
        game_manager.gold = 0;
        // These starting values of 30 max HP, 10 power and 15 def match the level-1 bases in
        // enemy.Lv_up, so the stats agree with its level formula.
        game_manager.player_max_hp = 30;
        game_manager.player_power = 10;
        game_manager.player_def = 15;
        // player_hp is reset here but is not part of any saved string.
        game_manager.player_hp= 30;
        game_manager.game_state = 0;

        game_manager.player_skill1 = 0;
        game_manager.player_skill2[0] = 0;
        game_manager.player_skill3[0] = 0;
        game_manager.player_skill4[0] = 0;
        game_manager.player_skill5[0] = 0;
        game_manager.player_skill6[0] = 0;

        // Starting equipment. Enemy damage reads gun_equip[1] and body_equip[1].
        game_manager.gun_equip[0] = 1;
        game_manager.gun_equip[1] = 2;
        game_manager.gun_equip[2] = 15;
        game_manager.gun_equip[3] = 3;

        game_manager.body_equip[0] = 1;
        game_manager.body_equip[1] = 2;
        game_manager.body_equip[2] = 15;
        game_manager.body_equip[3] = 3;

        game_manager.hed_equip[0] = 1;
        game_manager.hed_equip[1] = 10;
        game_manager.hed_equip[2] = 10;
        game_manager.hed_equip[3] = 13;

        game_manager.shoes_equip[0] = 1;
        game_manager.shoes_equip[1] = 0;
        game_manager.shoes_equip[2] = 0;
        game_manager.shoes_equip[3] = 500;
        game_manager.shoes_equip[4] = 312;

        // An accessory entry above 0 switches on an effect in enemy: [0] doubles exp, [1] doubles
        // gold, and [5] adds 50 to thunder damage.
        game_manager.acc_items[0] = 0;
        game_manager.acc_items[1] = 0;
        game_manager.acc_items[2] = 0;
        game_manager.acc_items[3] = 0;
        game_manager.acc_items[4] = 0;
        game_manager.acc_items[5] = 0;
    }
}
