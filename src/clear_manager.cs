using UnityEngine;
using UnityEngine.UI;


public class clear_manager : MonoBehaviour {

	public Text CreditText;

	// Use this for initialization
	void Start () {
	
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}

	void text_pop(string credit)
	{
		// The template keeps the last text; the copy shows it.
		CreditText.text = credit;

		Text hedderText = (Text)Instantiate (CreditText);

		// false keeps the copy's local UI layout under this parent.
		hedderText.transform.SetParent (this.transform, false);
	}
}
