/*
 * Routes each click on a home-screen button, by its buttonType set in the Inspector, to one
 * action: storing choices in GlobalVars, loading pack data through ManagerPref, sliding panels
 * through ManagerHome, loading a scene or calling a platform plugin. Panel transitions set
 * ManagerHome.panelMoving, and OnClick ignores clicks while it is set, so one transition runs at a
 * time until something clears the flag. The coupon button starts getCoupon, which sends the typed
 * code to uri_server. Update restarts that request every 3 seconds until a reply arrives, and an
 * integer reply is added to the coins and saved.
 */
using UnityEngine;
using System.Collections;

public class HomeButtons : MonoBehaviour {
	/// <summary>
	/// Chooses the branch of the switch in OnClick that this button runs.
	/// </summary>
	public GlobalEnums.enumGameButtonType buttonType;
	public static bool debug_coupon = false;
	public static string debug_server = "https://coupon-debug.example/shop_backup";
	public static string prod_server = "https://coupon.example/shop_backup";
	/// <summary>
	/// Evaluated once, when the class's statics are initialized, so changing debug_coupon later at
	/// runtime does not switch servers.
	/// </summary>
	public static string uri_server = debug_coupon ? debug_server : prod_server;
	/// <summary>
	/// Set false when getCoupon sends a request and true once the reply or error arrives, which
	/// stops the retry timer in Update.
	/// </summary>
	private bool requestFinished = false;
	/// <summary>
	/// A value of -1 means no request is being timed. getCoupon sets it to 0 and Update adds frame
	/// time to it.
	/// </summary>
	private float requestTime = -1f;
	private void OnClick () {
		// Ignores clicks during a panel slide, so a second click cannot start another transition
		// over the running one.
		if (ManagerHome.Instance.panelMoving) {
			return;
		}
		switch (buttonType){
		case GlobalEnums.enumGameButtonType.Play:
			// On the first play the menus are skipped. The Easy challenge, pack 1, level 0 is
			// chosen and that pack is loaded before the Game scene is loaded.
			if (GlobalVars.Instance.firstPlay){
				GlobalVars.Instance.selectedDifficulty = GlobalEnums.enumDifficulty.Easy;
				GlobalVars.Instance.selectedGame = GlobalEnums.enumGame.Challenge;
				GlobalVars.Instance.selectedPack = 1;
				GlobalVars.Instance.selectedLevel = 0;
				ManagerPref.Instance.LoadPack (GlobalVars.Instance.selectedLanguage, GlobalEnums.enumDifficulty.Easy, 1);
				Application.LoadLevel("Game");
			} else {
				ManagerHome.Instance.showMenuPanel();
				ManagerHome.Instance.panelMoving = true;
			}
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.Back:
			ManagerHome.Instance.backClick();
			ManagerHome.Instance.panelMoving = true;
			break;
		case GlobalEnums.enumGameButtonType.Challenge:
			// Records the mode, so the difficulty, pack and level chosen afterwards apply to
			// Challenge.
			GlobalVars.Instance.selectedGame = GlobalEnums.enumGame.Challenge;
			ManagerHome.Instance.showChallengePanel();
			ManagerHome.Instance.panelMoving = true;
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.ChallengeEasy:
			GlobalVars.Instance.selectedDifficulty = GlobalEnums.enumDifficulty.Easy;
			// Loads the furthest pack and level reached for this language and difficulty before
			// the panel that shows them opens.
			ManagerPref.Instance.load_max_pack(GlobalVars.Instance.selectedLanguage , GlobalEnums.enumDifficulty.Easy);
			ManagerPref.Instance.load_max_level(GlobalVars.Instance.selectedLanguage , GlobalEnums.enumDifficulty.Easy);
			ManagerHome.Instance.showChallengeEasyPanel();
			ManagerHome.Instance.panelMoving = true;
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.ChallengeMedium:
			GlobalVars.Instance.selectedDifficulty = GlobalEnums.enumDifficulty.Medium;
			ManagerPref.Instance.load_max_pack(GlobalVars.Instance.selectedLanguage , GlobalEnums.enumDifficulty.Medium);
			ManagerPref.Instance.load_max_level(GlobalVars.Instance.selectedLanguage , GlobalEnums.enumDifficulty.Medium);
			ManagerHome.Instance.showChallengeMediumPanel();
			ManagerHome.Instance.panelMoving = true;
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.ChallengeHard:
			GlobalVars.Instance.selectedDifficulty = GlobalEnums.enumDifficulty.Hard;
			ManagerPref.Instance.load_max_pack(GlobalVars.Instance.selectedLanguage , GlobalEnums.enumDifficulty.Hard);
			ManagerPref.Instance.load_max_level(GlobalVars.Instance.selectedLanguage , GlobalEnums.enumDifficulty.Hard);
			ManagerHome.Instance.showChallengeHardPanel();
			ManagerHome.Instance.panelMoving = true;
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.Pack1:
			// Uses the difficulty stored earlier by a Challenge difficulty button, so that button
			// has to be pressed before a pack button.
			GlobalVars.Instance.selectedPack = 1 ;
			ManagerPref.Instance.LoadPack (GlobalVars.Instance.selectedLanguage, GlobalVars.Instance.selectedDifficulty, 1);
			ManagerHome.Instance.showLevelPanel();
			ManagerHome.Instance.panelMoving = true;
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.Pack2:
			GlobalVars.Instance.selectedPack = 2 ;
			ManagerPref.Instance.LoadPack (GlobalVars.Instance.selectedLanguage, GlobalVars.Instance.selectedDifficulty, 2);
			ManagerHome.Instance.showLevelPanel();
			ManagerHome.Instance.panelMoving = true;
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.Pack3:
			GlobalVars.Instance.selectedPack = 3 ;
			ManagerPref.Instance.LoadPack (GlobalVars.Instance.selectedLanguage, GlobalVars.Instance.selectedDifficulty, 3);
			ManagerHome.Instance.showLevelPanel();
			ManagerHome.Instance.panelMoving = true;
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.TimeAttackEasy:
			// Goes straight to the Game scene. selectedGame was set to TimeAttack when the
			// TimeAttack panel was opened.
			GlobalVars.Instance.selectedDifficulty = GlobalEnums.enumDifficulty.Easy;
			SoundManager.Instance.play3DSound(SoundType.clap);
			Application.LoadLevel("Game");
			break;
		case GlobalEnums.enumGameButtonType.TimeAttackMedium:
			GlobalVars.Instance.selectedDifficulty = GlobalEnums.enumDifficulty.Medium;
			SoundManager.Instance.play3DSound(SoundType.clap);
			Application.LoadLevel("Game");
			break;
		case GlobalEnums.enumGameButtonType.TimeAttackHard:
			GlobalVars.Instance.selectedDifficulty = GlobalEnums.enumDifficulty.Hard;
			SoundManager.Instance.play3DSound(SoundType.clap);
			Application.LoadLevel("Game");
			break;
		case GlobalEnums.enumGameButtonType.TimeAttack:
			GlobalVars.Instance.selectedGame = GlobalEnums.enumGame.TimeAttack;
			ManagerHome.Instance.showTimeAttackPanel();
			ManagerHome.Instance.panelMoving = true;
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.Shop:
			ManagerHome.Instance.showShopPanel();
			ManagerHome.Instance.panelMoving = true;
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.BuyCoins:
			ManagerHome.Instance.showBuyCoinsPanel();
			ManagerHome.Instance.panelMoving = true;
			SoundManager.Instance.play3DSound(SoundType.clap);
			break;
		case GlobalEnums.enumGameButtonType.Home:
			SoundManager.Instance.play3DSound(SoundType.clap);
			Application.LoadLevel("Home");
			break;
		case GlobalEnums.enumGameButtonType.Language:
			// Does not set panelMoving. LanguageScript.show keeps its own panel state and clears
			// the flag when it hides.
			ManagerHome.Instance.showPanelLanguage();
			break;
		case GlobalEnums.enumGameButtonType.Facebook:
			PluginScript.Instance.showFacebook("YOUR_FACEBOOK_PAGE_ID");
			break;
		case GlobalEnums.enumGameButtonType.GameCenter:
			PluginScript.Instance.showLeaderboardAchievements();
			break;
		case GlobalEnums.enumGameButtonType.GameServices:
			ManagerHome.Instance.PanelDial.GetComponent<dialScript>().GameServices();
			ManagerHome.Instance.PanelDial.GetComponent<dialScript>().show(true);
			break;
		case GlobalEnums.enumGameButtonType.GSConnect:
			// Toggles the sign-in: logs out if signed in, otherwise starts a login.
			if (AndroidPlugin.GameServices.isSignedIn()){
				PluginScript.Instance.GPGSLogout();
			} else {
				PluginScript.Instance.GPGSLogin();
			}
			break;
		case GlobalEnums.enumGameButtonType.GSAchievements:
			// When not signed in, the achievements and leaderboard buttons do nothing.
			if (AndroidPlugin.GameServices.isSignedIn()){
				PluginScript.Instance.showAchievements();
			}
			break;
		case GlobalEnums.enumGameButtonType.GSLeaderboard:
			if (AndroidPlugin.GameServices.isSignedIn()){
				PluginScript.Instance.showLeaderboards();
			}
			break;
		case GlobalEnums.enumGameButtonType.Share:
			// In the share text, %1s becomes the app name and %2s the share link. For example, a
			// text reading "Try %1s: %2s" comes out with both filled in.
			PluginScript.Instance.share(
				BaseTextManager.GetText("res_share_txt")
				.Replace("%1s", BaseTextManager.GetText("app_name"))
				.Replace("%2s", PluginScript.Instance.googlshare),
				BaseTextManager.GetText("res_share_subject")
				.Replace("%1s", BaseTextManager.GetText("app_name")),
				BaseTextManager.GetText("res_share_title") + " "+ BaseTextManager.GetText("app_name"),
				PluginScript.Instance.googlshare);
			break;
		case GlobalEnums.enumGameButtonType.MoreGames:
			PluginScript.Instance.showMoreGames();
			break;
		case GlobalEnums.enumGameButtonType.OtherGames:
			PluginScript.Instance.showOtherGames();
			break;
		case GlobalEnums.enumGameButtonType.BtnTicketYes:
			// An empty code sends no request.
			if(!string.IsNullOrEmpty(ManagerHome.Instance.PanelTicket.GetComponent<ticketScript>().IDenter.text)){
				// A new request takes the place of one still pending, so one coupon is credited once.
				StopCoroutine("getCoupon");
				StartCoroutine("getCoupon", ManagerHome.Instance.PanelTicket.GetComponent<ticketScript>().IDenter.text);
			}
			break;
		case GlobalEnums.enumGameButtonType.BtnTicketNo:
			ManagerHome.Instance.showPanelTicket();
			break;
		case GlobalEnums.enumGameButtonType.QuitYes:
			Application.Quit();
			break;
		case GlobalEnums.enumGameButtonType.QuitNo:
			// Slides the main panel back in and the quit panel away with opposite offsets, and
			// marks Main as the current panel.
			ManagerHome.Instance.animationPanel(ManagerHome.Instance.PanelMain, ManagerHome.Instance.PanelQuit, 1000, -1000);
			ManagerHome.Instance.currentPanel = GlobalEnums.enumGameUIRoot.Main;
			ManagerHome.Instance.PanelMain.GetComponent<mainScript>().lettresPlacee();
			ManagerPref.HidePub();
			break;
		}

	}

	void Update () {
		// The timer runs only while a request is pending. At 60 frames per second, about 180
		// frames add up to 3 seconds. The timer is then set to -1 and the new getCoupon call sets
		// it back to 0.
		if (requestTime >= 0f && !requestFinished) {
			requestTime += Time.deltaTime;
			if (requestTime >= 3f) {
				requestTime = -1f;
				// The retry takes the place of the request still pending.
				StopCoroutine("getCoupon");
				StartCoroutine("getCoupon", ManagerHome.Instance.PanelTicket.GetComponent<ticketScript>().IDenter.text);
			}
		}
	}

	IEnumerator getCoupon(string val){
		// The code is URL-escaped, so characters such as & or spaces cannot break the query. A
		// fixed suffix follows it.
		string url = uri_server + "?" + WWW.EscapeURL(val) + "com.example.game.ios.Shuffle";
		WWW www = new WWW(url);
		// Starts the timeout clock that Update watches.
		requestTime = 0f;
		requestFinished = false;
		yield return www;
		// The reply has arrived, so Update stops counting and will not retry.
		requestFinished = true;
		// On a transport error, the ticket panel is shown again along with the error dialog.
		if(!www.isDone || !string.IsNullOrEmpty(www.error)){
			ManagerHome.Instance.PanelTicket.GetComponent<ticketScript>().show();
			ManagerHome.Instance.PanelDial.GetComponent<dialScript>().error();
			ManagerHome.Instance.PanelDial.GetComponent<dialScript>().show(true);
			yield return null;
		} else {
			// The reply must be plain integer text. "50" adds 50 coins. Empty text, letters or a
			// value beyond the int range make int.Parse throw, and the catch shows the error
			// dialog instead. A negative number would lower the coins.
			string money = www.text;
			if (money != null){
				try{
				int moneyWin = int.Parse(money);
				GlobalVars.Instance.coins += moneyWin;
				// Saves straight after crediting, so the new balance is stored.
				ManagerPref.Instance.savePrefUser();
				ManagerHome.Instance.PanelTicket.GetComponent<ticketScript>().show();
				ManagerHome.Instance.PanelDial.GetComponent<dialScript>().ticketCoins(moneyWin);
				ManagerHome.Instance.PanelDial.GetComponent<dialScript>().show(true);
				}catch (System.Exception e){
					Debug.LogWarning(e.Data);
					ManagerHome.Instance.PanelTicket.GetComponent<ticketScript>().show();
					ManagerHome.Instance.PanelDial.GetComponent<dialScript>().error();
					ManagerHome.Instance.PanelDial.GetComponent<dialScript>().show(true);
				}
			} else {
				ManagerHome.Instance.PanelTicket.GetComponent<ticketScript>().show();
				ManagerHome.Instance.PanelDial.GetComponent<dialScript>().error();
				ManagerHome.Instance.PanelDial.GetComponent<dialScript>().show(true);
			}
		}
		// Reached after both the success path and the error path.
		www.Dispose();
	}

}
