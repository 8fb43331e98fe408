/*
 * Shows one short message at a time on a sliding dialog panel: coin rewards, locked packs or
 * levels, lack of coins, a yes/no hint prompt, an error, or the game services buttons. Each
 * message method first calls init, which blanks every widget and resets sprite position, button
 * types and input. It then turns on only the widgets it needs, and most message methods start the
 * three-second autoHidden timer. The panel slides in with show(true) and out with show(false),
 * which in the Game scene hands currentPanel back to the panel saved when the dialog opened.
 * Sign-in events from MyEventHandler keep the game services buttons in step with the sign-in
 * state.
 */
using System;
using System.Collections;
using UnityEngine;

public class dialScript : MonoBehaviour {

	/// <summary>
	/// Fetched again from this object at each show call, before its from, to and duration are set.
	/// </summary>
	TweenPosition tp;

	/// <summary>
	/// Set only by show: true from show(true) until show(false).
	/// </summary>
	public bool isShow;

	// Label
	public UILabel label1;
	public UILabel label2;
	public UILabel labelNextSprite;
	public UILabel labelBottom;

	// Checkbox
	public UICheckbox checkbox;

	// Sprite
	public UISprite spriteLeft;
	public UISprite spriteRight;

	// Gros boutons
	public UIButton button;
	public UIButton GSconnect;
	public UIButton GSachiev;
	public UIButton GSleaderB;
	public GameObject goGSconnect;

	// Position de depart
	Vector3 initSpriteLeftPos;

	public bool isConnect;
	public UISprite playGames_Button;

	/// <summary>
	/// Holds the panel that was current before the dialog opened, or None once show(false) has
	/// restored it, so the next show(true) saves a fresh one.
	/// </summary>
	GlobalEnums.enumGameUIRoot lastPanel;

	// Use this for initialization
	void Start () {
		// The large button stays hidden until show(true) turns it on.
		button.gameObject.SetActiveRecursively(false);
		// Captured before any message moves spriteLeft, so init can put it back after packLock,
		// levelLock or notEnoughCoins shift it.
		initSpriteLeftPos = spriteLeft.transform.localPosition;
		init ();

		// All three sign-in outcomes share one handler, which reads the sign-in state itself
		// rather than depending on which event fired.
		MyEventHandler.eventGameServices_onSignInCanceled += Refresh_GameServices;
		MyEventHandler.eventGameServices_onSignInFailed += Refresh_GameServices;
		MyEventHandler.eventGameServices_onSignInSucceeded += Refresh_GameServices;

		// Called once directly so the buttons match a sign-in state that already held before any
		// event fires.
		Refresh_GameServices ();	
	}

	/// <summary>
	/// Removes the same three handlers Start added, so the static events stop calling into this
	/// destroyed object.
	/// </summary>
	void OnDestroy () {
		MyEventHandler.eventGameServices_onSignInCanceled -= Refresh_GameServices;
		MyEventHandler.eventGameServices_onSignInFailed -= Refresh_GameServices;
		MyEventHandler.eventGameServices_onSignInSucceeded -= Refresh_GameServices;
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Blanks the dialog before every message: all labels, the checkbox and both sprites hidden,
	/// spriteLeft back at its start position, both sprite buttons typed None, and their UIButton
	/// and collider off. In the Home scene it also hides the three game services buttons and sets
	/// the play games icon from the sign-in state; in other scenes those buttons are left as they
	/// are.
	/// </summary>
	void init(){
		// A new message stops the timer of the one before it.
		StopCoroutine("autoHidden");
		label1.gameObject.SetActiveRecursively (false);
		label2.gameObject.SetActiveRecursively (false);
		labelNextSprite.gameObject.SetActiveRecursively (false);
		labelBottom.gameObject.SetActiveRecursively (false);
		checkbox.gameObject.SetActiveRecursively (false);
		spriteLeft.gameObject.SetActiveRecursively (false);
		spriteRight.gameObject.SetActiveRecursively (false);
		
		spriteLeft.transform.localPosition = initSpriteLeftPos;
		// None keeps either sprite from still carrying the UseHintYes or UseHintNo type that tuto
		// gave it.
		spriteLeft.GetComponent<GameButtons> ().buttonType = GlobalEnums.enumGameButtonType.None;
		spriteRight.GetComponent<GameButtons> ().buttonType = GlobalEnums.enumGameButtonType.None;

		if(Application.loadedLevelName == "Home"){
			GSconnect.gameObject.SetActive (false);
			GSachiev.gameObject.SetActive (false);
			GSleaderB.gameObject.SetActive (false);

			if(AndroidPlugin.GameServices.isSignedIn())
				playGames_Button.spriteName = "playgamesOn";
			else
				playGames_Button.spriteName = "playgames";
		}

		spriteLeft.GetComponent<UIButton> ().enabled = false;
		spriteLeft.GetComponent<BoxCollider>().enabled = false;
		spriteRight.GetComponent<UIButton> ().enabled = false;
		spriteRight.GetComponent<BoxCollider>().enabled = false;
		
	}

	/// <summary>
	/// Reward message: start text in label2 and the amount in blue beside the sprite, so 40 shows
	/// "+ 40"; it hides itself after three seconds.
	/// </summary>
	public void coins(int coins){
		init ();
		label2.gameObject.SetActiveRecursively (true);
		labelNextSprite.gameObject.SetActiveRecursively (true);
		spriteLeft.gameObject.SetActiveRecursively (true);
		
		label2.text = BaseTextManager.GetText ("res_coins_start");
		labelNextSprite.text = "+ " + coins;
		labelNextSprite.color = Color.blue;
		spriteLeft.spriteName = "ELM_Tune_GoodJob";
		StartCoroutine ("autoHidden");
	}
	public void packLock(int numPack){
		init ();
		label1.gameObject.SetActiveRecursively (true);
		spriteLeft.gameObject.SetActiveRecursively (true);
		
		label1.text = BaseTextManager.GetText ("res_pack_locked");
		spriteLeft.spriteName = "ELM_Lvl_Lock";
		// Centres the lock sprite horizontally and 10 units down, keeping its depth; the next init
		// moves it back.
		spriteLeft.transform.localPosition = new Vector3(0f,-10f,spriteLeft.transform.localPosition.z);

		spriteLeft.GetComponent<UIButton> ().enabled = true;
		spriteRight.GetComponent<UIButton> ().enabled = true;
		
		StartCoroutine ("autoHidden");
	}
	public void levelLock(int numLevel){
		init ();
		label1.gameObject.SetActiveRecursively (true);
		spriteLeft.gameObject.SetActiveRecursively (true);
		
		label1.text = BaseTextManager.GetText("res_level_locked");
		spriteLeft.spriteName = "ELM_Lvl_Lock";
		spriteLeft.transform.localPosition = new Vector3(0f,-10f,spriteLeft.transform.localPosition.z);

		spriteLeft.GetComponent<UIButton> ().enabled = true;
		spriteRight.GetComponent<UIButton> ().enabled = true;
		
		StartCoroutine ("autoHidden");
	}
	public void notEnoughCoins(){
		init ();
		label2.gameObject.SetActiveRecursively (true);
		spriteLeft.gameObject.SetActiveRecursively (true);
		
		label2.text = BaseTextManager.GetText("res_no_money");
		spriteLeft.spriteName = "ELM_Tune_GoodJob";

		// Places the sprite at x 0, y -60, lower than the lock messages put it.
		spriteLeft.transform.localPosition = new Vector3 (0f,-60f,spriteLeft.transform.localPosition.z);

		StartCoroutine ("autoHidden");
	}
	/// <summary>
	/// Yes/no prompt with text from resource key res, the bonus question and a never-show-again
	/// checkbox. It is the only message that sets both sprites' button types and turns on their
	/// colliders, and it starts no autoHidden timer, so it stays until the panel is closed.
	/// </summary>
	public void tuto(string res){
		init ();
		label1.gameObject.SetActiveRecursively (true);
		label2.gameObject.SetActiveRecursively (true);
		spriteLeft.gameObject.SetActiveRecursively (true);
		spriteRight.gameObject.SetActiveRecursively (true);
		checkbox.gameObject.SetActiveRecursively (true);
		labelBottom.gameObject.SetActiveRecursively (true);
		
		label1.text = BaseTextManager.GetText(res);
		label2.text = BaseTextManager.GetText("res_use_bonus");
		spriteLeft.spriteName = "BTN_OK";
		spriteRight.spriteName = "BTN_NO";
		
		spriteLeft.GetComponent<GameButtons>().buttonType = GlobalEnums.enumGameButtonType.UseHintYes;
		spriteRight.GetComponent<GameButtons>().buttonType = GlobalEnums.enumGameButtonType.UseHintNo;
		labelBottom.text = BaseTextManager.GetText("res_never_show_again");

		spriteLeft.GetComponent<BoxCollider>().enabled = true;
		spriteRight.GetComponent<BoxCollider>().enabled = true;
		
		spriteLeft.GetComponent<UIButton> ().enabled = true;
		spriteRight.GetComponent<UIButton> ().enabled = true;
		
	}

	public void buyCoins(int coins){
		init ();
		label2.gameObject.SetActiveRecursively (true);
		labelNextSprite.gameObject.SetActiveRecursively (true);
		spriteLeft.gameObject.SetActiveRecursively (true);
		
		// Fills the %1s placeholder of the localized text with the count; with 250, "%1s" becomes
		// "250".
		label2.text = BaseTextManager.GetText("res_buy_coins_nb").Replace("%1s",string.Empty+coins);
		labelNextSprite.text = "+ " + coins;
		labelNextSprite.color = Color.blue;
		spriteLeft.spriteName = "ELM_Tune_GoodJob";
		StartCoroutine ("autoHidden");
	}

	/// <summary>
	/// Shows the amount alone, with no text in label2.
	/// </summary>
	public void ticketCoins(int coins){
		init ();
		
		labelNextSprite.gameObject.SetActiveRecursively (true);
		spriteLeft.gameObject.SetActiveRecursively (true);
		
		labelNextSprite.text = "+ " + coins;
		labelNextSprite.color = Color.blue;
		spriteLeft.spriteName = "ELM_Tune_GoodJob";
		StartCoroutine ("autoHidden");
	}

	/// <summary>
	/// Shows the three game services buttons over a blank dialog with no timer. Their label text
	/// and colliders come from Refresh_GameServices.
	/// </summary>
	public void GameServices(){
		init ();
		
		GSconnect.gameObject.SetActive (true);
		GSachiev.gameObject.SetActive (true);
		GSleaderB.gameObject.SetActive (true);
	}

	/// <summary>
	/// Signed in: the connect button shows the disconnect text and the achievements and leaderboard
	/// colliders are on, so they can be clicked. Signed out: connect text and colliders off. Both
	/// UIButton components are off during the change and end enabled either way; only the colliders
	/// differ.
	/// </summary>
	void Refresh_GameServices(){
		GSachiev.GetComponent<UIButton> ().enabled = false;
		GSleaderB.GetComponent<UIButton> ().enabled = false;
		
		if(AndroidPlugin.GameServices.isSignedIn()){
			GSconnect.GetComponentInChildren<UILabel>().text = BaseTextManager.GetText("res_google_disconnect");
			GSachiev.GetComponent<BoxCollider>().enabled = true;
			GSleaderB.GetComponent<BoxCollider>().enabled = true;
			playGames_Button.spriteName = "playgamesOn";
		}else{
			GSconnect.GetComponentInChildren<UILabel>().text = BaseTextManager.GetText("res_google_connect");
			GSachiev.GetComponent<BoxCollider>().enabled = false;
			GSleaderB.GetComponent<BoxCollider>().enabled = false;
			playGames_Button.spriteName = "playgames";
		}

		GSachiev.GetComponent<UIButton> ().enabled = true;
		GSleaderB.GetComponent<UIButton> ().enabled = true;
		
	}

	public void error(){
		init ();
		label2.gameObject.SetActiveRecursively (true);
		// Literal English text, not looked up through BaseTextManager.
		label2.text = "Error. Try again please";
	}

	/// <summary>
	/// Slides the panel over half a second to y 25 when active and to y -450 when not, at z -10
	/// both ways. The slide starts from the current position, so a reversal mid-slide carries on
	/// from where the panel is.
	/// </summary>
	public void show(bool active){

		tp = this.gameObject.GetComponent<TweenPosition>();

		if(active){

			// Saves the panel that was open before, so hiding can bring it back; a message shown over
			// another keeps the panel saved by the first.
			if(!isShow) lastPanel = ManagerGame.Instance.currentPanel;
			ManagerGame.Instance.currentPanel = GlobalEnums.enumGameUIRoot.Dial; 
			// The next lines set from, to and duration on tp, replacing the target and one-second
			// duration passed here.
			TweenPosition.Begin(this.gameObject,1.0f,this.gameObject.transform.localPosition);
			tp.from = this.transform.localPosition;
			tp.to = new Vector3(0f,25f,-10f);
			tp.duration = 0.5f;
			tp.enabled = true;
			isShow = true;
			button.gameObject.SetActiveRecursively(true);
		
		}else if(!active){
			
			TweenPosition.Begin(this.gameObject,1.0f,this.gameObject.transform.localPosition);
			tp.from = this.transform.localPosition;
			tp.to = new Vector3(0f,-450f,-10f);
			tp.duration = 0.5f;
			tp.enabled = true;
			isShow = false;
			button.gameObject.SetActiveRecursively(false);
			// The string form stops only coroutines started by name, as autoHidden is.
			StopCoroutine("autoHidden");
			// Restores the saved panel only in the Game scene and only when one was saved;
			// otherwise this method leaves currentPanel as Dial.
			if(Application.loadedLevelName=="Game" && lastPanel != GlobalEnums.enumGameUIRoot.None)
			{

				ManagerGame.Instance.currentPanel = lastPanel;
				lastPanel = GlobalEnums.enumGameUIRoot.None;
			}

		}
	}

	/// <summary>
	/// Runs show(false) after three seconds, unless the panel was closed by hand or another message
	/// came first.
	/// </summary>
	IEnumerator autoHidden(){
		yield return new WaitForSeconds(3.0f);
		show (false);
	}

}
