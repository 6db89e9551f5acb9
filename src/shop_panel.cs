/*
 * Drives the shop screen from the shared game_manager state. Start shows one accessory object for
 * each owned accessory. Every frame, Update finds the shop's child panels by name and rewrites the
 * gold count, and for each equipment slot its grade badge, tier picture, stat line and price label
 * from the level arrays that shop_manager changes. It also requests background track 3 each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class shop_panel : MonoBehaviour {
	/// <summary>
	/// Badge sprites chosen by a level's place in a repeating five-level cycle.
	/// </summary>
	public Sprite grade1,grade2,grade3,grade4,grade5;
    /// <summary>
    /// Tier pictures for each slot; the number is the tier reached every five levels from level 6.
    /// </summary>
    public Sprite body2, body3, body4, body5, body6;
    public Sprite gun2, gun3, gun4, gun5, gun6;
    public Sprite shoes2, shoes3, shoes4, shoes5, shoes6;
    public Sprite hed2, hed3, hed4, hed5, hed6;
    /// <summary>
    /// Accessory objects enabled in Start for each acc_items entry above zero; nothing here hides
    /// them again.
    /// </summary>
    public GameObject acc1, acc2, acc3, acc4, acc5, acc6;
	// Use this for initialization
	void Start () {
        // Checked only once in Start, so changes to acc_items after that are not reflected by this
        // method.
        if(game_manager.acc_items[0] > 0){
			acc1.SetActive (true);
		}
		if(game_manager.acc_items[1] > 0){
			acc2.SetActive (true);
		}
		if(game_manager.acc_items[2] > 0){
			acc3.SetActive (true);
		}
		if(game_manager.acc_items[3] > 0){
			acc4.SetActive (true);
		}
		if(game_manager.acc_items[4] > 0){
			acc5.SetActive (true);
		}
		if(game_manager.acc_items[5] > 0){
			acc6.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
        // Walks only the direct children, every frame, and matches them by exact name, so a
        // renamed child silently stops being refreshed.
        foreach (Transform obj in transform) {
			if (obj.name == "Gold") {
				Image g = obj.gameObject.GetComponent<Image>();
				// FindChild returns null for a missing path, and the chained .gameObject then
				// throws, so these child names must exist in the scene.
				Text gold = g.transform.FindChild("Gold_num").gameObject.GetComponent<Text>();
				gold.text = game_manager.gold.ToString ();
			}
			if (obj.name == "shop_gun") { //銃アイテムの値段更新
				Image w = obj.gameObject.GetComponent<Image>();
				Image b = w.transform.FindChild("local_grade").gameObject.GetComponent<Image>();
				
				// Level % 5 of 2, 3 and 4 selects grade2 to grade4, 0 (5 to 30) selects grade5,
				// and 1 selects grade1 from level 6 on; levels 0 and 1 match no branch and keep
				// the sprite already on the image.
				if(game_manager.gun_equip[0] == 2 ||game_manager.gun_equip[0] == 7 ||game_manager.gun_equip[0] == 12 ||game_manager.gun_equip[0] == 17 ||game_manager.gun_equip[0] == 22 ||game_manager.gun_equip[0] == 27){
					b.sprite = grade2;
				}else if(game_manager.gun_equip[0] == 3 ||game_manager.gun_equip[0] == 8 ||game_manager.gun_equip[0] == 13 ||game_manager.gun_equip[0] == 18 ||game_manager.gun_equip[0] == 23 ||game_manager.gun_equip[0] == 28){
					b.sprite = grade3;
				}else if(game_manager.gun_equip[0] == 4 ||game_manager.gun_equip[0] == 9 ||game_manager.gun_equip[0] == 14 ||game_manager.gun_equip[0] == 19 ||game_manager.gun_equip[0] == 24 ||game_manager.gun_equip[0] == 29){
					b.sprite = grade4;
				}else if(game_manager.gun_equip[0] == 5 ||game_manager.gun_equip[0] == 10 ||game_manager.gun_equip[0] == 15 ||game_manager.gun_equip[0] == 20 ||game_manager.gun_equip[0] == 25 ||game_manager.gun_equip[0] == 30){
					b.sprite = grade5;
				}else if(game_manager.gun_equip[0] == 6 ||game_manager.gun_equip[0] == 11 ||game_manager.gun_equip[0] == 16 ||game_manager.gun_equip[0] == 21 ||game_manager.gun_equip[0] == 26){
					b.sprite = grade1;
				}
				//装備アイテムの画像更新
				if(game_manager.gun_equip[0] >= 26){
					// Tiers step every five levels: 26 and up use gun6, 21–25 gun5, 16–20 gun4,
					// 11–15 gun3, 6–10 gun2, and below 6 the picture is left unchanged.
					w.sprite = gun6;
				}else if(game_manager.gun_equip[0] >= 21){
					w.sprite = gun5;
				}else if(game_manager.gun_equip[0] >= 16){
					w.sprite = gun4;
				}else if(game_manager.gun_equip[0] >= 11){
					w.sprite = gun3;
				}else if(game_manager.gun_equip[0] >= 6){
					w.sprite = gun2;
				}
				//テキスト更新
				Text g = w.transform.FindChild("gun_up").gameObject.GetComponent<Text>();
				// Shows index 1, then index 3 after the arrow; shop_manager raises both on each
				// upgrade.
				g.text = "攻 " + game_manager.gun_equip[1] + " → " + game_manager.gun_equip[3];
				// 30 is the cap shop_manager enforces, so at that level the price label reads
				// FULL! instead of a number.
				if(game_manager.gun_equip[0] < 30){
					Text p = w.transform.FindChild("Upgrade/Text").gameObject.GetComponent<Text>();
					p.text = game_manager.gun_equip[2].ToString();
				}else{
					Text p = w.transform.FindChild("Upgrade/Text").gameObject.GetComponent<Text>();
					p.text = "FULL!";
				}
			}
			// Mirrors the gun block step for step, so a change to the grade or tier rules has to
			// be repeated in all four blocks to keep them consistent.
			if (obj.name == "shop_body") { //鎧アイテムの値段更新
				Image bd = obj.gameObject.GetComponent<Image>();
				Image b = bd.transform.FindChild("local_grade").gameObject.GetComponent<Image>();
				if(game_manager.body_equip[0] == 2 ||game_manager.body_equip[0] == 7 ||game_manager.body_equip[0] == 12 ||game_manager.body_equip[0] == 17 ||game_manager.body_equip[0] == 22 ||game_manager.body_equip[0] == 27){
					b.sprite = grade2;
				}else if(game_manager.body_equip[0] == 3 ||game_manager.body_equip[0] == 8 ||game_manager.body_equip[0] == 13 ||game_manager.body_equip[0] == 18 ||game_manager.body_equip[0] == 23 ||game_manager.body_equip[0] == 28){
					b.sprite = grade3;
				}else if(game_manager.body_equip[0] == 4 ||game_manager.body_equip[0] == 9 ||game_manager.body_equip[0] == 14 ||game_manager.body_equip[0] == 19 ||game_manager.body_equip[0] == 24 ||game_manager.body_equip[0] == 29){
					b.sprite = grade4;
				}else if(game_manager.body_equip[0] == 5 ||game_manager.body_equip[0] == 10 ||game_manager.body_equip[0] == 15 ||game_manager.body_equip[0] == 20 ||game_manager.body_equip[0] == 25 ||game_manager.body_equip[0] == 30){
					b.sprite = grade5;
				}else if(game_manager.body_equip[0] == 6 ||game_manager.body_equip[0] == 11 ||game_manager.body_equip[0] == 16 ||game_manager.body_equip[0] == 21 ||game_manager.body_equip[0] == 26){
					b.sprite = grade1;
				}
				//装備アイテムの画像更新
				if(game_manager.body_equip[0] >= 26){
					bd.sprite = body6;
				}else if(game_manager.body_equip[0] >= 21){
					bd.sprite = body5;
				}else if(game_manager.body_equip[0] >= 16){
					bd.sprite = body4;
				}else if(game_manager.body_equip[0] >= 11){
					bd.sprite = body3;
				}else if(game_manager.body_equip[0] >= 6){
					bd.sprite = body2;
				}
				//テキスト更新
				Text g = bd.transform.FindChild("body_up").gameObject.GetComponent<Text>();
				g.text = "防 " + game_manager.body_equip[1] + " → " + game_manager.body_equip[3];
				if(game_manager.body_equip[0] < 30){
					Text p = bd.transform.FindChild("Upgrade/Text").gameObject.GetComponent<Text>();
					p.text = game_manager.body_equip[2].ToString();
				}else{
					Text p = bd.transform.FindChild("Upgrade/Text").gameObject.GetComponent<Text>();
					p.text = "FULL!";
				}
			}
			if (obj.name == "shop_shoes") { //靴アイテムの値段更新
				Image s = obj.gameObject.GetComponent<Image>();
				Image b = s.transform.FindChild("local_grade").gameObject.GetComponent<Image>();
				if(game_manager.shoes_equip[0] == 2 ||game_manager.shoes_equip[0] == 7 ||game_manager.shoes_equip[0] == 12 ||game_manager.shoes_equip[0] == 17 ||game_manager.shoes_equip[0] == 22 ||game_manager.shoes_equip[0] == 27){
					b.sprite = grade2;
				}else if(game_manager.shoes_equip[0] == 3 ||game_manager.shoes_equip[0] == 8 ||game_manager.shoes_equip[0] == 13 ||game_manager.shoes_equip[0] == 18 ||game_manager.shoes_equip[0] == 23 ||game_manager.shoes_equip[0] == 28){
					b.sprite = grade3;
				}else if(game_manager.shoes_equip[0] == 4 ||game_manager.shoes_equip[0] == 9 ||game_manager.shoes_equip[0] == 14 ||game_manager.shoes_equip[0] == 19 ||game_manager.shoes_equip[0] == 24 ||game_manager.shoes_equip[0] == 29){
					b.sprite = grade4;
				}else if(game_manager.shoes_equip[0] == 5 ||game_manager.shoes_equip[0] == 10 ||game_manager.shoes_equip[0] == 15 ||game_manager.shoes_equip[0] == 20 ||game_manager.shoes_equip[0] == 25 ||game_manager.shoes_equip[0] == 30){
					b.sprite = grade5;
				}else if(game_manager.shoes_equip[0] == 6 ||game_manager.shoes_equip[0] == 11 ||game_manager.shoes_equip[0] == 16 ||game_manager.shoes_equip[0] == 21 ||game_manager.shoes_equip[0] == 26){
					b.sprite = grade1;
				}
				//装備アイテムの画像更新
				if(game_manager.shoes_equip[0] >= 26){
					s.sprite = shoes6;
				}else if(game_manager.shoes_equip[0] >= 21){
					s.sprite = shoes5;
				}else if(game_manager.shoes_equip[0] >= 16){
					s.sprite = shoes4;
				}else if(game_manager.shoes_equip[0] >= 11){
					s.sprite = shoes3;
				}else if(game_manager.shoes_equip[0] >= 6){
					s.sprite = shoes2;
				}
				//テキスト更新
				Text gsh = s.transform.FindChild("shoes_up").gameObject.GetComponent<Text>();
				// Shoes read their distances from indexes 1 and 4 and their price from index 3,
				// the slots shop_manager writes for shoes, unlike the other slots' index 2 price.
				gsh.text = "走 " + game_manager.shoes_equip[1] + "m → " + game_manager.shoes_equip[4] + "m";
				if(game_manager.shoes_equip[0] < 30){
					Text p = s.transform.FindChild("Upgrade/Text").gameObject.GetComponent<Text>();
					p.text = game_manager.shoes_equip[3].ToString();
				}else{
					Text p = s.transform.FindChild("Upgrade/Text").gameObject.GetComponent<Text>();
					p.text = "FULL!";
				}
			}
			if (obj.name == "shop_hed") { //頭アイテムの値段更新
				Image h = obj.gameObject.GetComponent<Image>();
				Image b = h.transform.FindChild("local_grade").gameObject.GetComponent<Image>();
				if(game_manager.hed_equip[0] == 2 ||game_manager.hed_equip[0] == 7 ||game_manager.hed_equip[0] == 12 ||game_manager.hed_equip[0] == 17 ||game_manager.hed_equip[0] == 22 ||game_manager.hed_equip[0] == 27){
					b.sprite = grade2;
				}else if(game_manager.hed_equip[0] == 3 ||game_manager.hed_equip[0] == 8 ||game_manager.hed_equip[0] == 13 ||game_manager.hed_equip[0] == 18 ||game_manager.hed_equip[0] == 23 ||game_manager.hed_equip[0] == 28){
					b.sprite = grade3;
				}else if(game_manager.hed_equip[0] == 4 ||game_manager.hed_equip[0] == 9 ||game_manager.hed_equip[0] == 14 ||game_manager.hed_equip[0] == 19 ||game_manager.hed_equip[0] == 24 ||game_manager.hed_equip[0] == 29){
					b.sprite = grade4;
				}else if(game_manager.hed_equip[0] == 5 ||game_manager.hed_equip[0] == 10 ||game_manager.hed_equip[0] == 15 ||game_manager.hed_equip[0] == 20 ||game_manager.hed_equip[0] == 25 ||game_manager.hed_equip[0] == 30){
					b.sprite = grade5;
				}else if(game_manager.hed_equip[0] == 6 ||game_manager.hed_equip[0] == 11 ||game_manager.hed_equip[0] == 16 ||game_manager.hed_equip[0] == 21 ||game_manager.hed_equip[0] == 26){
					b.sprite = grade1;
				}
				//装備アイテムの画像更新
				if(game_manager.hed_equip[0] >= 26){
					h.sprite = hed6;
				}else if(game_manager.hed_equip[0] >= 21){
					h.sprite = hed5;
				}else if(game_manager.hed_equip[0] >= 16){
					h.sprite = hed4;
				}else if(game_manager.hed_equip[0] >= 11){
					h.sprite = hed3;
				}else if(game_manager.hed_equip[0] >= 6){
					h.sprite = hed2;
				}
				//テキスト更新
				Text gsh = h.transform.FindChild("hed_up").gameObject.GetComponent<Text>();
				// Index 1 is the same value shop_manager adds to player_hp on each head upgrade.
				gsh.text = "HP " + game_manager.hed_equip[1] + " → " + game_manager.hed_equip[3];
				if(game_manager.hed_equip[0] < 30){
					Text p = h.transform.FindChild("Upgrade/Text").gameObject.GetComponent<Text>();
					p.text = game_manager.hed_equip[2].ToString();
				}else{
					Text p = h.transform.FindChild("Upgrade/Text").gameObject.GetComponent<Text>();
					p.text = "FULL!";
				}
			}
		}
        // Requests track 3 on every frame that this component updates, after the panel refresh.
        SoundManager.Instance.PlayBGM(3);
    }
}
