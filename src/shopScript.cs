/*
 * Keeps the shop's coin and hint count labels current and plays a highlight tween on one hint
 * sprite at a time. Refresh with a panel also records where the shop was opened from and hides
 * leftover highlights. inAnimation holds from animation until animationFinished or the next
 * Refresh with a panel.
 */
using UnityEngine;

public class shopScript : MonoBehaviour {

	public UILabel labelCoins;
	public UILabel labelAll;
	public UILabel labelWord;
	public UILabel labelLetters;
	public UILabel labelFirstLetter;
	public GlobalEnums.enumGameUIRoot lastPanel;
	public UISprite SpriteAll;
	public UISprite SpriteWord;
	public UISprite SpriteLetters;
	public UISprite SpriteFirstLetter;

	public bool inAnimation;

	// Use this for initialization
	void Start () {
		activateSpriteEffet (false);
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	public void Refresh(GlobalEnums.enumGameUIRoot panel){
		inAnimation = false;
		// Saved only while lastPanel is None, so the first panel given is kept until something
		// sets it back to None.
		if(lastPanel == GlobalEnums.enumGameUIRoot.None) lastPanel = panel;
		activateSpriteEffet (false);
		Refresh ();
	}
	
	public void Refresh(){
		
		labelCoins.text = GlobalVars.coinsToString(GlobalVars.Instance.coins);
		labelAll.text = string.Empty + GlobalVars.Instance.hint_all;
		labelWord.text = string.Empty + GlobalVars.Instance.hint_word;
		labelLetters.text = string.Empty + GlobalVars.Instance.hint_letters;
		labelFirstLetter.text = string.Empty + GlobalVars.Instance.hint_first_letter;
			
	}
	
	public void activateSpriteEffet(bool activeMe){
		SpriteAll.gameObject.SetActiveRecursively (activeMe);
		SpriteWord.gameObject.SetActiveRecursively (activeMe);
		SpriteLetters.gameObject.SetActiveRecursively (activeMe);
		SpriteFirstLetter.gameObject.SetActiveRecursively (activeMe);
	}
	
	/// <summary>
	/// Shows the sprite and restarts its TweenTransform from the beginning. The sprite stays
	/// visible until animationFinished or a Refresh with a panel hides all four.
	/// </summary>
	public void animation(UISprite sprite){
		inAnimation = true;
		sprite.gameObject.SetActiveRecursively (true);
		sprite.GetComponent<TweenTransform> ().enabled = true;
		sprite.GetComponent<TweenTransform> ().Reset();
	}
	
	public void animationFinished(){
		inAnimation = false;
		activateSpriteEffet (false);
	}
	
}
