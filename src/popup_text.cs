using UnityEngine;

public class popup_text : MonoBehaviour {

	public UnityEngine.UI.Text DamageText;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Called by SendMessage with the damage value. The template text is overwritten and then
	/// cloned under this object, so the template keeps the last value.
	/// </summary>
	void damage_pop(int enemy_damage) {
		DamageText.text = enemy_damage.ToString();
		UnityEngine.UI.Text popDamage = (UnityEngine.UI.Text)Instantiate(DamageText);
		popDamage.transform.SetParent(transform, false);
	}
}
