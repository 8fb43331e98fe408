/*
 * Shows the remaining count of each of the four hint types on its button and greys out any button
 * whose count is zero.
 */
using UnityEngine;

public class gameScript : MonoBehaviour {

	public UIButton all;
	public UIButton word;
	public UIButton letters;
	public UIButton firstLetter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Writes each count into its button label. A count of exactly 0 disables that UIButton and
	/// fades its sprite to half alpha. Any other value, negative included, enables it at full
	/// white. For example, hint_word 0 shows "0" on a faded, disabled button, and 3 shows "3" on an
	/// active one.
	/// </summary>
	public void Refresh(){
		all.GetComponentInChildren<UILabel>().text = string.Empty + GlobalVars.Instance.hint_all;
		word.GetComponentInChildren<UILabel>().text = string.Empty + GlobalVars.Instance.hint_word;
		letters.GetComponentInChildren<UILabel>().text = string.Empty + GlobalVars.Instance.hint_letters;
		firstLetter.GetComponentInChildren<UILabel>().text = string.Empty + GlobalVars.Instance.hint_first_letter;
	
		if(GlobalVars.Instance.hint_all == 0){
			all.GetComponentInChildren<UISprite>().color = new Color(1f,1f,1f,0.5f);
			all.enabled = false;
		}else{
			all.enabled = true;
			all.GetComponentInChildren<UISprite>().color = Color.white;
		}
		
		if(GlobalVars.Instance.hint_word == 0){
			word.enabled = false;
			word.GetComponentInChildren<UISprite>().color = new Color(1f,1f,1f,0.5f);
		}else{
			word.enabled = true;
			word.GetComponentInChildren<UISprite>().color = Color.white;
		}
		
		if(GlobalVars.Instance.hint_letters == 0){
			letters.enabled = false;
			letters.GetComponentInChildren<UISprite>().color = new Color(1f,1f,1f,0.5f);
		}else{
			letters.enabled = true;
			letters.GetComponentInChildren<UISprite>().color = Color.white;
		}
		
		if(GlobalVars.Instance.hint_first_letter == 0){
			firstLetter.enabled = false;
			firstLetter.GetComponentInChildren<UISprite>().color = new Color(1f,1f,1f,0.5f);
		}else{
			firstLetter.enabled = true;
			firstLetter.GetComponentInChildren<UISprite>().color = Color.white;
		}

	}
}
