/*
 * Runs navigation between the home-screen panels as a scene singleton. Each public show method
 * starts the showPanel coroutine, which waits 0.3 s, activates and refreshes the target panel,
 * slides it in over its parent with animationPanel, switches the ad banner through ManagerPref,
 * sends a tracking event and then records the screen in currentPanel. backClick, reached from
 * Escape in Update, reads currentPanel, slides the parent back in at once and sets currentPanel
 * itself. The shop returns to the screen it was opened from through shopScript.lastPanel.
 */
using UnityEngine;
using System.Collections;

public class ManagerHome : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake and never cleared; a second ManagerHome would replace it, and reads made
	/// before any Awake get null.
	/// </summary>
	private static ManagerHome instance;
	public static ManagerHome Instance{get{return instance;}}

	/// <summary>
	/// Panels set in the inspector; those passed to animationPanel also need a TweenPosition and a
	/// PanelScript component.
	/// </summary>
	public UIPanel PanelBackground;
	public UIPanel PanelMain;
	public UIPanel PanelMenu;
	public UIPanel PanelChallenge;
	public UIPanel PanelTimeAttack;
	public UIPanel PanelChallengeEasy;
	public UIPanel PanelChallengeMedium;
	public UIPanel PanelChallengeHard;
	public UIPanel PanelShop;
	public UIPanel PanelBuyCoins;
	public UIPanel PanelLevel;
	public UIPanel PanelLanguage;
	public UIPanel PanelDial;
	public UIPanel PanelTicket;
	public UIPanel PanelQuit;

	/// <summary>
	/// The screen Back acts on: showPanel writes it only after its delay, backClick writes it at
	/// once, and the Shop case reads it before it is overwritten.
	/// </summary>
	public GlobalEnums.enumGameUIRoot currentPanel;

	public bool panelMoving;

	/// <summary>
	/// While true, Update ignores Escape; MMUSIAListOpen sets it and MMUSIAListClose clears it.
	/// </summary>
	public bool mmusiaIsOpen;

	// Use this for initialization
	void Awake(){
		instance = this;
	}
	void Start () {
		showMainPanel();
	}

	void MMUSIAListOpen (){
		ManagerPref.HidePub ();
		mmusiaIsOpen = true;
	}
	
	void MMUSIAListClose (){
		mmusiaIsOpen = false;
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(mmusiaIsOpen) return;
			backClick();
		}
	}

	/// <summary>
	/// Each show method only starts showPanel, so the screen changes 0.3 s later and currentPanel
	/// still holds the old value when the method returns.
	/// </summary>
	public void showMenuPanel(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.Menu));
	}
	public void showMainPanel(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.Main));
	}
	public void showChallengePanel(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.Challenge));
	}
	public void showChallengeEasyPanel(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.ChallengeEasy));
	}
	public void showChallengeMediumPanel(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.ChallengeMedium));
	}
	public void showChallengeHardPanel(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.ChallengeHard));
	}
	public void showShopPanel(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.Shop));
	}
	public void showBuyCoinsPanel(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.BuyCoins));
	}
	public void showLevelPanel(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.Level));
	}
	public void showTimeAttackPanel(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.TimeAttack));
	}
	public void showPanelLanguage(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.Language));
	}
	public void showPanelDial(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.Dial));
	}
	public void showPanelTicket(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.Ticket));
	}
	public void showPanelQuit(){
		StartCoroutine(showPanel(GlobalEnums.enumGameUIRoot.Quit));
	}
	IEnumerator showPanel(GlobalEnums.enumGameUIRoot rootUI){
		// Coroutines are neither queued nor cancelled, so two show calls made within 0.3 s both
		// run their own case.
		yield return new WaitForSeconds(0.3f);
		switch (rootUI){
			case GlobalEnums.enumGameUIRoot.Main:
				ManagerPref.HidePub ();
				activatePanel(PanelMain, true);
				// Main is not slid in: it is activated directly and Menu is switched off without a
				// tween.
				activatePanel(PanelMenu, false);
				panelMoving = false;
				PanelMain.GetComponentInChildren<shopButton>().Refresh();
				PluginScript.Instance.track("Menu/Home");
				break;
			case GlobalEnums.enumGameUIRoot.Menu:
				activatePanel(PanelMenu, true);
				// Forward moves go leftwards: the new panel tweens from x=1000 to 0 and the old
				// one from 0 to -1000.
				animationPanel(PanelMenu, PanelMain, 1000, -1000);
				ManagerPref.ShowPub (0);
				PluginScript.Instance.track("Menu/Mode");
				break;
			case GlobalEnums.enumGameUIRoot.Challenge:
				PanelChallenge.GetComponent<challengeScript>().Refresh();
				activatePanel(PanelChallenge, true);
				animationPanel(PanelChallenge, PanelMenu, 1000, -1000);
				PluginScript.Instance.track("Menu/Challenge");
				break;
			case GlobalEnums.enumGameUIRoot.ChallengeEasy:
				PanelChallengeEasy.GetComponent<panelChallengeScript>().Refresh();
				activatePanel(PanelChallengeEasy, true);
				animationPanel(PanelChallengeEasy, PanelChallenge, 1000, -1000);
				PluginScript.Instance.track("Menu/ChallengeEasy");
				break;
			case GlobalEnums.enumGameUIRoot.ChallengeMedium:
				PanelChallengeMedium.GetComponent<panelChallengeScript>().Refresh();
				activatePanel(PanelChallengeMedium, true);
				animationPanel(PanelChallengeMedium, PanelChallenge, 1000, -1000);
				PluginScript.Instance.track("Menu/ChallengeMedium");
				break;
			case GlobalEnums.enumGameUIRoot.ChallengeHard:
				PanelChallengeHard.GetComponent<panelChallengeScript>().Refresh();
				activatePanel(PanelChallengeHard, true);
				animationPanel(PanelChallengeHard, PanelChallenge, 1000, -1000);
				PluginScript.Instance.track("Menu/ChallengeHard");
				break;
			case GlobalEnums.enumGameUIRoot.Shop:
				ManagerPref.HidePub ();
				ManagerPref.ShowPub (0);
				activatePanel(PanelShop, true);
				// currentPanel still names the screen the shop was opened from, since it is
				// updated after the switch; Refresh gets it and convert turns it into the panel
				// that slides out.
				PanelShop.GetComponent<shopScript>().Refresh(currentPanel);
				animationPanel(PanelShop, convert(currentPanel), 1000, -1000);
				PanelShop.GetComponent<shopScript>().activateSpriteEffet(false);
				PluginScript.Instance.track("Menu/Shop");
				break;
			case GlobalEnums.enumGameUIRoot.BuyCoins:
				activatePanel(PanelBuyCoins, true);
				// The outgoing panel is always the shop, whichever screen was current.
				animationPanel(PanelBuyCoins, PanelShop, 1000, -1000);
				PanelBuyCoins.GetComponent<buyCoinsScript>().Refresh();
				PanelShop.GetComponent<shopScript>().activateSpriteEffet(false);
				PluginScript.Instance.track("Menu/InApp");
			break;
			case GlobalEnums.enumGameUIRoot.Level:
				ManagerPref.HidePub ();
				PanelLevel.GetComponent<PanelLevelScript>().afficherLevel();
				activatePanel(PanelLevel, true);
				// The outgoing panel follows the selected difficulty, and the tracked name becomes
				// e.g. "Menu/LevelEasy"; a difficulty outside the three cases leaves the level
				// panel active with no slide and no tracking.
				switch (GlobalVars.Instance.selectedDifficulty){
					case GlobalEnums.enumDifficulty.Easy:
						PluginScript.Instance.track("Menu/Level"+GlobalEnums.enumDifficulty.Easy);
						animationPanel(PanelLevel, PanelChallengeEasy, 1000, -1000);
					break;
					case GlobalEnums.enumDifficulty.Medium:
						PluginScript.Instance.track("Menu/Level"+GlobalEnums.enumDifficulty.Medium);
						animationPanel(PanelLevel, PanelChallengeMedium, 1000, -1000);
					break; 
					case GlobalEnums.enumDifficulty.Hard:
						PluginScript.Instance.track("Menu/Level"+GlobalEnums.enumDifficulty.Hard);
						animationPanel(PanelLevel, PanelChallengeHard, 1000, -1000);
					break;
				}
			break;
			case GlobalEnums.enumGameUIRoot.TimeAttack:
				PanelTimeAttack.GetComponent<TimeAttackScript>().Refresh();
				activatePanel(PanelTimeAttack, true);
				animationPanel(PanelTimeAttack, PanelMenu, 1000, -1000);
				PluginScript.Instance.track("Menu/TimeAttack");
				ManagerPref.ShowPub (0);
				break;
			case GlobalEnums.enumGameUIRoot.Language:
				PanelLanguage.GetComponent<LanguageScript>().show(true);
				break;
			case GlobalEnums.enumGameUIRoot.Dial:
				PanelDial.GetComponent<dialScript>().show(true);
				break;
			case GlobalEnums.enumGameUIRoot.Ticket:
				PanelTicket.gameObject.SetActiveRecursively(true);
				PanelTicket.GetComponent<ticketScript>().show();
			break;			
			case GlobalEnums.enumGameUIRoot.Quit:
				activatePanel(PanelQuit, true);
				animationPanel(PanelQuit, PanelMain, 1000, -1000);
				PluginScript.Instance.track("Menu/Quit");
				break;
		}
		// Dial and Language are overlays, so they leave currentPanel alone here; the language panel
		// sets it itself while shown, so Back closes it and returns to the screen underneath.
		if(rootUI != GlobalEnums.enumGameUIRoot.Dial && rootUI != GlobalEnums.enumGameUIRoot.Language) currentPanel = rootUI;
	}
		
	void activatePanel(UIPanel panel, bool activeMe){
		// SetActiveRecursively switches the panel's GameObject and all its children on or off
		// together.
		panel.gameObject.SetActiveRecursively(activeMe);
	}
	/// <summary>
	/// Maps a screen value to its panel field; Dial, Language, Ticket and Quit have no case, so
	/// like None they return null.
	/// </summary>
	public UIPanel convert(GlobalEnums.enumGameUIRoot root){
		UIPanel panel = null;
		switch(root){
		case GlobalEnums.enumGameUIRoot.Main:
			panel = PanelMain;
			break;
		case GlobalEnums.enumGameUIRoot.Menu:
			panel = PanelMenu;
			break;
		case GlobalEnums.enumGameUIRoot.Challenge:
			panel = PanelChallenge;
			break;
		case GlobalEnums.enumGameUIRoot.ChallengeEasy:
			panel = PanelChallengeEasy;
			break;
		case GlobalEnums.enumGameUIRoot.ChallengeMedium:
			panel = PanelChallengeMedium;
			break;
		case GlobalEnums.enumGameUIRoot.ChallengeHard:
			panel = PanelChallengeHard;
			break;
		case GlobalEnums.enumGameUIRoot.Shop:
			panel = PanelShop;
			break;
		case GlobalEnums.enumGameUIRoot.BuyCoins:
			panel = PanelBuyCoins;
			break;
		case GlobalEnums.enumGameUIRoot.Level:
			panel = PanelLevel;
			break;
		case GlobalEnums.enumGameUIRoot.TimeAttack:
			panel = PanelTimeAttack;
				break;
		case GlobalEnums.enumGameUIRoot.None:
			panel = null;
			break;
		}
		return panel;
	}
	/// <summary>
	/// panel1 slides in from fromPanel1 to x=0 while panel2 slides out from x=0 to toPanel2.
	/// Anchors are turned off first so they do not pin the panels during the move, and both panels
	/// are made active so both show mid-slide. When each tween ends, NGUI sends panel1 the
	/// "activeAnchor" message and panel2 the "disabled" message. Only x is set, so y and z keep the
	/// tween's existing values.
	/// </summary>
	public void animationPanel(UIPanel panel1, UIPanel panel2, int fromPanel1, int toPanel2){
		TweenPosition animTweenForward = panel1.GetComponent<TweenPosition>();
		TweenPosition animTweenOut = panel2.GetComponent<TweenPosition>();

		panel1.GetComponent<PanelScript>().activateAnchor(false);
		panel2.GetComponent<PanelScript>().activateAnchor(false);

		activatePanel(panel1, true);
		activatePanel(panel2, true);

		animTweenForward.from.x = fromPanel1;
		animTweenForward.to.x = 0;
		animTweenForward.eventReceiver = panel1.gameObject;
		animTweenForward.callWhenFinished = "activeAnchor";
		animTweenForward.Reset();
		animTweenForward.enabled = true;
	
		animTweenOut.from.x = 0;
		animTweenOut.to.x = toPanel2;
		animTweenOut.eventReceiver = panel2.gameObject;
		animTweenOut.callWhenFinished = "disabled";
		animTweenOut.Reset();
		animTweenOut.enabled = true;

		// If the outgoing main panel has an AppOfDay_Texture child, it is hidden.
		if(panel2.name == "PanelMain" && panel2.transform.FindChild("AppOfDay_Texture")) panel2.transform.FindChild("AppOfDay_Texture").gameObject.SetActive(false);
	}
	/// <summary>
	/// Plays the click sound, then undoes one step for currentPanel with no delay and sets
	/// currentPanel directly; screens without a case, such as Dial, Ticket or None, only get the
	/// sound.
	/// </summary>
	public void backClick(){
		SoundManager.Instance.playSound(SoundType.steam);
		switch(currentPanel){
			case GlobalEnums.enumGameUIRoot.Menu:
				ManagerPref.HidePub ();
				// Back moves go rightwards: the returning panel tweens from -1000 to 0 and the
				// current one from 0 to 1000.
				animationPanel(PanelMain, PanelMenu, -1000, 1000);
				currentPanel = GlobalEnums.enumGameUIRoot.Main;
				PanelMain.GetComponentInChildren<shopButton>().Refresh();
				PanelMain.GetComponent<mainScript>().lettresPlacee();
			break;
			case GlobalEnums.enumGameUIRoot.Level:
				// Level goes back to the difficulty panel it came from, and ShowPub(0) is called
				// again.
				switch (GlobalVars.Instance.selectedDifficulty){
						case GlobalEnums.enumDifficulty.Easy:
							animationPanel(PanelChallengeEasy, PanelLevel, -1000, 1000);
							currentPanel = GlobalEnums.enumGameUIRoot.ChallengeEasy;
							ManagerPref.ShowPub (0);
						break;
						case GlobalEnums.enumDifficulty.Medium:
							animationPanel(PanelChallengeMedium, PanelLevel, -1000, 1000);
							currentPanel = GlobalEnums.enumGameUIRoot.ChallengeMedium;
							ManagerPref.ShowPub (0);
						break; 
						case GlobalEnums.enumDifficulty.Hard:
							animationPanel(PanelChallengeHard, PanelLevel, -1000, 1000);
							currentPanel = GlobalEnums.enumGameUIRoot.ChallengeHard;
							ManagerPref.ShowPub (0);
						break;
				}
			break;
			case GlobalEnums.enumGameUIRoot.ChallengeEasy:
				animationPanel(PanelChallenge, PanelChallengeEasy, -1000, 1000);
				currentPanel = GlobalEnums.enumGameUIRoot.Challenge;
			break;
			case GlobalEnums.enumGameUIRoot.ChallengeMedium:
				animationPanel(PanelChallenge, PanelChallengeMedium, -1000, 1000);
				currentPanel = GlobalEnums.enumGameUIRoot.Challenge;
			break;
			case GlobalEnums.enumGameUIRoot.ChallengeHard:
				animationPanel(PanelChallenge, PanelChallengeHard, -1000, 1000);
				currentPanel = GlobalEnums.enumGameUIRoot.Challenge;
			break;
			case GlobalEnums.enumGameUIRoot.Challenge:
				animationPanel(PanelMenu, PanelChallenge, -1000, 1000);
				currentPanel = GlobalEnums.enumGameUIRoot.Menu;
			break;
			case GlobalEnums.enumGameUIRoot.BuyCoins:
				animationPanel(PanelShop, PanelBuyCoins, -1000, 1000);
				PanelShop.GetComponent<shopScript>().activateSpriteEffet(false);
				PanelShop.GetComponent<shopScript>().Refresh();
				currentPanel = GlobalEnums.enumGameUIRoot.Shop;
				break;
			case GlobalEnums.enumGameUIRoot.Shop:
				// Returns to the screen saved in shopScript.lastPanel, makes it current, then
				// clears lastPanel to None; returning to Main also hides the ad and refreshes the
				// main screen.
				animationPanel(convert(PanelShop.GetComponent<shopScript>().lastPanel), PanelShop, -1000, 1000);
				currentPanel = PanelShop.GetComponent<shopScript>().lastPanel;
				PanelShop.GetComponent<shopScript>().activateSpriteEffet(false);
				if(PanelShop.GetComponent<shopScript>().lastPanel == GlobalEnums.enumGameUIRoot.Main){
					ManagerPref.HidePub ();
					PanelMain.GetComponentInChildren<shopButton>().Refresh();
					PanelMain.GetComponent<mainScript>().lettresPlacee();
				}
				PanelShop.GetComponent<shopScript>().lastPanel = GlobalEnums.enumGameUIRoot.None;
				break;
			case GlobalEnums.enumGameUIRoot.TimeAttack:
				animationPanel(PanelMenu, PanelTimeAttack, -1000, 1000);
				currentPanel = GlobalEnums.enumGameUIRoot.Menu;
				break;
			case GlobalEnums.enumGameUIRoot.Main:
				// On the main screen Back first closes an open dial; otherwise it opens the Quit
				// panel, which becomes current after the delay, and swaps the ad to slot 1.
				if(PanelDial.GetComponent<dialScript>().isShow){
				PanelDial.GetComponent<dialScript>().show(false);
				}else{
					showPanelQuit();
					ManagerPref.HidePub ();
					ManagerPref.ShowPub (1);
				}
				break;
			case GlobalEnums.enumGameUIRoot.Quit:
					ManagerPref.HidePub ();
					// Unlike the other back moves, Main comes in from x=1000 and Quit leaves
					// towards -1000, the forward direction.
					animationPanel(PanelMain, PanelQuit, 1000, -1000);
					currentPanel = GlobalEnums.enumGameUIRoot.Main;
					PanelMain.GetComponent<mainScript>().lettresPlacee();
					break;
			case GlobalEnums.enumGameUIRoot.Language:
				// Back only hides the language overlay here; this case leaves currentPanel
				// unchanged.
				PanelLanguage.GetComponent<LanguageScript>().show(false);
				break;
		}
	}
}
