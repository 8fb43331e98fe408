using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton of the Game scene: builds the word rows, checks levels, runs the time attack timer,
/// applies hints and switches panels; currentPanel records which screen Back should leave.
/// </summary>
public class ManagerGame : MonoBehaviour {

	private static ManagerGame instance;
	// Created on first access (dialScript reads currentPanel in Home too); not kept across loads.
	public static ManagerGame Instance{
		get{
			if(instance == null){
				GameObject go = new GameObject("Default ManagerGame");
				instance = go.AddComponent<ManagerGame>();
			}
			return instance;
		}
	}

	// Scene
	public GameObject wordPrefab;
	public GameObject wordsRoot;
	public int rowHeight = 70;
	public GameObject panelGame, panelPause, panelShop, panelBuyCoins;
	public GameObject dialPanel, goodJobPanel;
	public gameScript hintBar;
	public UILabel labelTimer, labelLevel;

	// Partie en cours
	public GlobalEnums.enumHint hint;
	public GlobalEnums.enumGame gameMode;
	public GlobalEnums.enumLanguage langue;
	public GlobalEnums.enumDifficulty difficulty;
	public int user_level;
	public bool isCurrentLevel;
	public GlobalEnums.enumGameUIRoot currentPanel;
	public bool HintButton, bookClick;
	public int nbWordsFound, coinsWin;

	private List<WordScript> rows = new List<WordScript>();
	private bool building, levelDone;

	// Time attack
	private float timer;
	private bool running, nextLevelPending;
	private int taLevel;

	void Awake(){
		// Last Awake wins, like ManagerHome.
		instance = this;
	}

	void Start () {
		// The default instance made in Home stays idle.
		if(Application.loadedLevelName != "Game" || instance != this) return;

		gameMode = GlobalVars.Instance.selectedGame;
		langue = GlobalVars.Instance.selectedLanguage;
		difficulty = GlobalVars.Instance.selectedDifficulty;
		showGame();
		if(gameMode == GlobalEnums.enumGame.Challenge) startGameChallenge();
		else if(gameMode == GlobalEnums.enumGame.TimeAttack) startGameTimeAttack();
		hintBar.Refresh();
	}

	void Update () {
		if(Application.loadedLevelName != "Game" || instance != this) return;

		if(Input.GetKeyDown(KeyCode.Escape)) backClick();

		if(gameMode != GlobalEnums.enumGame.TimeAttack || !running) return;

		// Level fini pendant la frame précédente : on construit le suivant ici
		if(nextLevelPending){
			nextLevelPending = false;
			taLevel = (taLevel + 1) % ManagerPref.Instance.currentPack.levels.Count;
			buildTimeAttackLevel();
		}

		// The timer only runs while the game itself is shown.
		if(currentPanel == GlobalEnums.enumGameUIRoot.Game){
			timer = Mathf.Max(0f, timer - Time.deltaTime);
			labelTimer.text = afficheTimer(Mathf.CeilToInt(timer));
			if(timer <= 0f) endTimeAttack();
		}
	}

	public void startGameChallenge(){
		GlobalVars gv = GlobalVars.Instance;
		Pack pack = ManagerPref.Instance.currentPack;
		if(pack == null || pack.language != langue || pack.difficulty != difficulty || pack.packNum != gv.selectedPack)
			pack = ManagerPref.Instance.LoadPack(langue, difficulty, gv.selectedPack);

		// Set before createWord: mixWord and ButtonScript read them.
		isCurrentLevel = gv.selectedPack == ManagerPref.Instance.load_max_pack(langue, difficulty)
			&& gv.selectedLevel == ManagerPref.Instance.load_max_level(langue, difficulty);
		user_level = gv.selectedLevel + 1;
		if(labelLevel != null) labelLevel.text = difficultyText() + " " + gv.selectedPack + " - " + user_level;
		if(labelTimer != null) labelTimer.text = string.Empty;
		createRows(pack.levels[gv.selectedLevel].words);
	}

	public void startGameTimeAttack(){
		ManagerPref.Instance.loadAllPack(langue, difficulty);
		timer = 120f;
		nbWordsFound = 0;
		running = true;
		nextLevelPending = false;
		labelTimer.text = afficheTimer(120);
		if(labelLevel != null) labelLevel.text = difficultyText();
		// On commence a un level au hasard
		taLevel = Random.Range(0, ManagerPref.Instance.currentPack.levels.Count);
		buildTimeAttackLevel();
	}

	void buildTimeAttackLevel(){
		isCurrentLevel = false;
		user_level = taLevel + 1;
		createRows(ManagerPref.Instance.currentPack.levels[taLevel].words);
	}

	// Replaces the rows under wordsRoot with one row per word and clears the per-level state.
	void createRows(List<string[]> words){
		for(int i = wordsRoot.transform.childCount - 1; i >= 0; i--){
			Destroy(wordsRoot.transform.GetChild(i).gameObject);
		}
		rows.Clear();
		levelDone = false;
		hint = GlobalEnums.enumHint.None;
		HintButton = false;
		building = true;
		for(int i = 0; i < words.Count; i++){
			GameObject row = (GameObject)Instantiate(wordPrefab);
			row.transform.parent = wordsRoot.transform;
			row.transform.localScale = Vector3.one;
			row.transform.localPosition = new Vector3(0, -i * rowHeight, 0);
			WordScript ws = row.GetComponent<WordScript>();
			rows.Add(ws);
			ws.createWord(words[i]);
		}
		building = false;
	}

	bool allFound(){
		foreach(WordScript ws in rows){
			if(!ws.wordFound) return false;
		}
		return rows.Count > 0;
	}

	// Called each time a word of a challenge level is found.
	public void verifLevelChallenge(){
		if(building || levelDone) return;
		// On garde les mots trouvés du level en cours
		if(isCurrentLevel){
			List<List<string>> found = new List<List<string>>();
			foreach(WordScript ws in rows){
				if(ws.wordFound) found.Add(ws.listLetters);
			}
			ManagerPref.Instance.saveWords(langue, difficulty, found);
		}

		if(!allFound()) return;
		levelDone = true;

		GlobalVars gv = GlobalVars.Instance;
		ManagerPref pref = ManagerPref.Instance;
		coinsWin = isCurrentLevel ? Mathf.Min(40, 5 * (1 + (int)difficulty)) : 0;
		gv.coins += coinsWin;
		bool lastLevel = gv.selectedLevel >= pref.currentPack.levels.Count - 1;
		if(isCurrentLevel){
			if(!lastLevel){
				pref.save_max_level(langue, difficulty, gv.selectedLevel + 1);
			}else{
				pref.save_max_pack(langue, difficulty, gv.selectedPack + 1);
				pref.setMaxLevelToZero(langue, difficulty);
			}
			pref.resetWords(langue, difficulty);
		}
		// après la progression, pour que la copie du cloud ait les deux
		pref.savePrefUser();

		// Level suivant, ou premier level du pack suivant (retour au pack 1 après le dernier)
		if(!lastLevel){
			gv.selectedLevel++;
		}else{
			gv.selectedPack = gv.selectedPack < packAmount() ? gv.selectedPack + 1 : 1;
			gv.selectedLevel = 0;
			pref.LoadPack(langue, difficulty, gv.selectedPack);
		}

		showGoodJob();
	}

	// Called each time a word is found in time attack. The call comes from a tile's own method,
	// so the next level is built in the next Update.
	public void verifLevelTimeAttack(){
		if(building || !running) return;
		nbWordsFound++;
		timer += 10f;
		if(allFound()) nextLevelPending = true;
	}

	void endTimeAttack(){
		running = false;
		nextLevelPending = false;
		ManagerPref.Instance.saveScoreTimeAttack(langue, difficulty, nbWordsFound);
		coinsWin = Mathf.Min(40, nbWordsFound);
		GlobalVars.Instance.coins += coinsWin;
		ManagerPref.Instance.savePrefUser();
		showGoodJob();
	}

	void showGoodJob(){
		SoundManager.Instance.play3DSound(SoundType.clap);
		goodJobPanel.SetActiveRecursively(true);
		currentPanel = GlobalEnums.enumGameUIRoot.GoodJob;
		// Refresh must see the coins already added.
		goodJobScript gj = goodJobPanel.GetComponent<goodJobScript>();
		gj.Refresh();
		gj.animation();
	}

	string difficultyText(){
		if(difficulty == GlobalEnums.enumDifficulty.Medium) return BaseTextManager.GetText("res_medium");
		if(difficulty == GlobalEnums.enumDifficulty.Hard) return BaseTextManager.GetText("res_hard");
		return BaseTextManager.GetText("res_easy");
	}

	int packAmount(){
		if(difficulty == GlobalEnums.enumDifficulty.Medium) return ManagerPref.Instance.packAmountMedium;
		if(difficulty == GlobalEnums.enumDifficulty.Hard) return ManagerPref.Instance.packAmountHard;
		return ManagerPref.Instance.packAmountEasy;
	}

	// Formats seconds as "m:ss", e.g. 125 gives "2:05".
	public string afficheTimer(int seconds){
		if(seconds < 0) seconds = 0;
		int sec = seconds % 60;
		return (seconds / 60) + ":" + (sec < 10 ? "0" : "") + sec;
	}

	// Uses up one hint of a kind; false when there is none left.
	bool useHint(ref int count){
		if(count <= 0) return false;
		count--;
		GlobalVars.Instance.bonusUsed++;
		ManagerPref.Instance.savePrefUser();
		return true;
	}

	public void hint_all(){
		if(!useHint(ref GlobalVars.Instance.hint_all)){
			hint = GlobalEnums.enumHint.None;
			return;
		}
		hintBar.Refresh();
		// Les mots bougent l'un après l'autre, nextWordHint passe au suivant
		hint = GlobalEnums.enumHint.All;
		nextWordHint();
	}

	// Called by a row once its auto-moved word is found; the next row not found moves.
	public void nextWordHint(){
		if(hint != GlobalEnums.enumHint.All) return;
		foreach(WordScript ws in rows){
			if(!ws.wordFound){
				ws.autoMove = true;
				return;
			}
		}
		hint = GlobalEnums.enumHint.None;
	}

	public void hint_letters(){
		hint = GlobalEnums.enumHint.None;
		if(!useHint(ref GlobalVars.Instance.hint_letters)) return;
		hintBar.Refresh();
		foreach(WordScript ws in rows){
			if(!ws.wordFound) ws.hint_letters();
		}
	}

	public void hint_word(GameObject wordRow){
		WordScript ws = wordRow.GetComponent<WordScript>();
		// A found row would never reset the hint (nextLetterHint is not reached)
		if(ws.wordFound || !useHint(ref GlobalVars.Instance.hint_word)){
			hint = GlobalEnums.enumHint.None;
			return;
		}
		hintBar.Refresh();
		// hint stays Word until WordScript.nextLetterHint resets it
		ws.hintWord();
	}

	public void hint_first_letter(GameObject wordRow){
		WordScript ws = wordRow.GetComponent<WordScript>();
		if(ws.wordFound || !useHint(ref GlobalVars.Instance.hint_first_letter)){
			hint = GlobalEnums.enumHint.None;
			return;
		}
		hintBar.Refresh();
		// WordScript.hint_first_letter adds to btns2Move without creating it
		if(ws.btns2Move == null) ws.btns2Move = new List<GameObject>();
		ws.hint_first_letter();
	}

	public void activeHintButton(bool on){
		HintButton = on;
		foreach(WordScript ws in rows){
			if(ws.hintButton != null) ws.hintButton.SetActiveRecursively(on && !ws.wordFound);
		}
	}

	public void showGame(){
		panelGame.SetActiveRecursively(true);
		panelPause.SetActiveRecursively(false);
		panelShop.SetActiveRecursively(false);
		panelBuyCoins.SetActiveRecursively(false);
		goodJobPanel.SetActiveRecursively(false);
		// Activating the game panel shows every child, so the rows' hint buttons are set again.
		activeHintButton(HintButton);
		currentPanel = GlobalEnums.enumGameUIRoot.Game;
		bookClick = true;
		hintBar.Refresh();
	}

	public void showPause(){
		panelPause.SetActiveRecursively(true);
		currentPanel = GlobalEnums.enumGameUIRoot.Pause;
	}

	public void showShop(){
		panelShop.SetActiveRecursively(true);
		// The shop keeps the panel it came from in lastPanel.
		panelShop.GetComponent<shopScript>().Refresh(currentPanel);
		currentPanel = GlobalEnums.enumGameUIRoot.Shop;
	}

	public void showBuyCoins(){
		panelBuyCoins.SetActiveRecursively(true);
		panelBuyCoins.GetComponent<buyCoinsScript>().Refresh();
		currentPanel = GlobalEnums.enumGameUIRoot.BuyCoins;
	}

	// Back button and Escape: steps one screen back; from the good job screen, goes Home.
	public void backClick(){
		SoundManager.Instance.playSound(SoundType.steam);
		switch(currentPanel){
			case GlobalEnums.enumGameUIRoot.Game:
				showPause();
				break;
			case GlobalEnums.enumGameUIRoot.Pause:
				showGame();
				break;
			case GlobalEnums.enumGameUIRoot.Shop:
				shopScript shop = panelShop.GetComponent<shopScript>();
				panelShop.SetActiveRecursively(false);
				if(shop.lastPanel == GlobalEnums.enumGameUIRoot.Pause){
					showPause();
				}else if(shop.lastPanel == GlobalEnums.enumGameUIRoot.GoodJob){
					currentPanel = GlobalEnums.enumGameUIRoot.GoodJob;
					goodJobPanel.GetComponentInChildren<shopButton>().Refresh();
				}else{
					showGame();
				}
				shop.lastPanel = GlobalEnums.enumGameUIRoot.None;
				hintBar.Refresh();
				break;
			case GlobalEnums.enumGameUIRoot.BuyCoins:
				panelBuyCoins.SetActiveRecursively(false);
				currentPanel = GlobalEnums.enumGameUIRoot.Shop;
				panelShop.GetComponent<shopScript>().Refresh();
				break;
			case GlobalEnums.enumGameUIRoot.Dial:
				dialPanel.GetComponent<dialScript>().show(false);
				hint = GlobalEnums.enumHint.None;
				break;
			case GlobalEnums.enumGameUIRoot.GoodJob:
				Application.LoadLevel("Home");
				break;
		}
	}
}
