/*
 * Runs the home screen startup: loads language, user data and settings, credits coins for the time
 * since the last save and shows them in the dial, saves the current time, then plays the title
 * animation. The letters first slide in from the left to out-of-order spots. Tween finish
 * callbacks then chain placerH, placerU and placerL, which swap them into their final order, and
 * animationEnd marks the end. lettresPlacee cuts this short and puts every letter in place at
 * once. A web request is also sent at start and its reply logged.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class mainScript : MonoBehaviour {

	/// <summary>
	/// Set only by animationFinished, after the last swap ends; lettresPlacee does not set it.
	/// </summary>
	public bool animationEnd;
	/// <summary>
	/// Start and lettresPlacee use fixed indices 0 to 6, so the array must hold S, H, U, F_1, F_2,
	/// L, E in that order.
	/// </summary>
	public GameObject[] letters;
	
	TweenPosition s;
	TweenPosition h;
	TweenPosition u;
	TweenPosition f1;
	TweenPosition f2;
	TweenPosition l;
	TweenPosition e;
	
	// Use this for initialization
	void Start () {		

		// Started by name and not waited on; the rest of Start runs at once.
		StartCoroutine ("sendBayardrequest");

		// Ask for a rate
		PluginScript.Instance.startAsk4Rate();

		// Demande d'affichage de promo
		PluginScript.Instance.showPromo ();
		
		// charge le fichier la langue
		ManagerPref.Instance.loadLanguage ();
		
		// charge le fichier des scores et l'inventaire
		ManagerPref.Instance.loadPrefUser();
		
		// charge le fichier des settings
		ManagerPref.Instance.loadSettings();
		
		// ajout des pieces en fonction du temps passé
		DateTime lastSave = ManagerPref.Instance.loadDateSaved();

		// First play means the loaded date equals DateTime.MinValue; only then is a sign-in
		// started, and only when not already signed in.
		GlobalVars.Instance.firstPlay = lastSave == DateTime.MinValue;

		if(GlobalVars.Instance.firstPlay && !PluginScript.Instance.isSignedIn()){
			PluginScript.Instance.GPGSLogin();
		}
		if(lastSave>DateTime.MinValue){
			TimeSpan ts = DateTime.Now - lastSave;
			// Earns 100 coins per 24 hours away, cut to a whole number and capped at 100: 6.5
			// hours gives 27.08, then 27, and 30 hours gives 125, capped to 100. A clock set back
			// gives a negative value, clamped to 0, so nothing is added and no dialog opens.
			float coins = (float)ts.TotalHours * 100.0f / 24.0f;
			coins = (int)coins;
			coins = Mathf.Clamp(coins,0.0f,100.0f);
			
			GlobalVars.Instance.coins += (int)coins;			
			
			if(coins>0.0f){
				ManagerHome.Instance.PanelDial.GetComponent<dialScript>().coins((int)coins);
				ManagerHome.Instance.showPanelDial();			
			}
		}
	
		// Saved after crediting, so the next launch counts only from now.
		ManagerPref.Instance.saveDate(DateTime.Now);

		s = letters[0].GetComponent<TweenPosition>();
		h = letters[1].GetComponent<TweenPosition>();
		u = letters[2].GetComponent<TweenPosition>();
		f1 = letters[3].GetComponent<TweenPosition>();
		f2 = letters[4].GetComponent<TweenPosition>();
		l = letters[5].GetComponent<TweenPosition>();
		e = letters[6].GetComponent<TweenPosition>();
		
		beginFirstAnime ();		
	}

	/// <summary>
	/// Swaps H and L, reading each target from the other's position before either tween has moved
	/// it. From the first animation's spots, H goes from -105 to -210 and L from -210 to -105, and
	/// L's finish calls placerU.
	/// </summary>
	void placerH(){
		// The from and to set next replace this target, and the one-second duration stays.
		TweenPosition.Begin (h.gameObject, 1.0f, letters[0].transform.localPosition);
		h.from = h.transform.localPosition;
		h.to = l.transform.localPosition;
		// Reset restarts the tween from its beginning so it plays again after an earlier run.
		h.Reset ();
		h.enabled = true;
		
		TweenPosition.Begin (l.gameObject, 1.0f, letters[0].transform.localPosition);
		l.from = l.transform.localPosition;
		l.to = h.transform.localPosition;
		l.eventReceiver = this.gameObject;
		l.callWhenFinished = "placerU";
		l.Reset ();
		l.enabled = true;
	}

	/// <summary>
	/// Moves five letters at once, continuing the trace: U from 320 to L's -105, L to F_1's 0, F_1
	/// from 0 to F_2's 100, F_2 from 100 to E's 210, and E from 210 to U's old 320. E's finish
	/// calls placerL.
	/// </summary>
	void placerU(){

		TweenPosition.Begin (u.gameObject, 1.0f, letters[0].transform.localPosition);
		u.from = u.transform.localPosition;
		u.to = l.transform.localPosition;
		u.Reset ();
		u.enabled = true;

		TweenPosition.Begin (l.gameObject, 1.0f, letters[0].transform.localPosition);
		l.from = l.transform.localPosition;
		l.to = letters[3].transform.localPosition;
		l.Reset ();
		l.enabled = true;

		TweenPosition.Begin (f1.gameObject, 1.0f, letters[0].transform.localPosition);
		f1.from = f1.transform.localPosition;
		f1.to = f2.transform.localPosition;
		f1.Reset ();
		f1.enabled = true;
		
		TweenPosition.Begin (f2.gameObject, 1.0f, letters[0].transform.localPosition);
		f2.from = f2.transform.localPosition;
		f2.to = e.transform.localPosition;
		f2.Reset ();
		f2.enabled = true;
		
		TweenPosition.Begin (e.gameObject, 1.0f, letters[0].transform.localPosition);
		e.from = e.transform.localPosition;
		e.to = letters[2].transform.localPosition;
		e.eventReceiver = this.gameObject;
		e.callWhenFinished = "placerL";
		e.Reset ();
		e.enabled = true;	
	}

	/// <summary>
	/// Last step: L goes from 0 to F_2's 210, F_1 from 100 to L's 0 and F_2 from 210 to F_1's 100.
	/// That leaves S H U F_1 F_2 L E at -320, -210, -105, 0, 100, 210, 320, the spots lettresPlacee
	/// sets directly. F_2's finish calls animationFinished.
	/// </summary>
	void placerL(){
		TweenPosition.Begin (l.gameObject, 1.0f, letters[0].transform.localPosition);
		l.from = l.transform.localPosition;
		l.to = f2.transform.localPosition;
		l.Reset ();
		l.enabled = true;

		TweenPosition.Begin (f1.gameObject, 1.0f, letters[0].transform.localPosition);
		f1.from = f1.transform.localPosition;
		f1.to = l.transform.localPosition;
		f1.Reset ();
		f1.enabled = true;
		
		TweenPosition.Begin (f2.gameObject, 1.0f, letters[0].transform.localPosition);
		f2.from = f2.transform.localPosition;
		f2.to = f1.transform.localPosition;
		f2.eventReceiver = this.gameObject;
		f2.callWhenFinished = "animationFinished";
		f2.Reset ();
		f2.enabled = true;		
	}

	void animationFinished(){
		animationEnd = true;
	}

	/// <summary>
	/// Picks the slide by object name: each letter starts at x -600, y 163 and stops at its own x,
	/// which reads S L H F_1 F_2 E U from left to right. A name matching no case leaves its tween
	/// untouched. Only E's finish starts the second animation.
	/// </summary>
	void FirstAnimation(GameObject letter){

		TweenPosition tp = letter.GetComponent<TweenPosition>();

		switch(letter.name){
		case "S":
			tp.from = new Vector3(-600f,163f,0f);
			tp.to = new Vector3(-320f,163f,0f);
			tp.Reset();
			tp.enabled = true;
			break;
		case "H":
			tp.from = new Vector3(-600f,163f,0f);
			tp.to = new Vector3(-105f,163f,0f);
			tp.Reset();
			tp.enabled = true;
			break;
		case "U":
			tp.from = new Vector3(-600f,163f,0f);
			tp.to = new Vector3(320f,163f,0f);
			tp.Reset();
			tp.enabled = true;
			break;
		case "F_1":
			tp.from = new Vector3(-600f,163f,0f);
			tp.to = new Vector3(0f,163f,0f);
			tp.Reset();
			tp.enabled = true;
			break;
		case "F_2":
			tp.from = new Vector3(-600f,163f,0f);
			tp.to = new Vector3(100f,163f,0f);
			tp.Reset();
			tp.enabled = true;
			break;
		case "L":
			tp.from = new Vector3(-600f,163f,0f);
			tp.to = new Vector3(-210f,163f,0f);
			tp.Reset();
			tp.enabled = true;
			break;
		case "E":
			tp.from = new Vector3(-600f,163f,0f);
			tp.to = new Vector3(210f,163f,0f);
			tp.eventReceiver = this.gameObject;
			tp.callWhenFinished = "beginSecondAnime";
			tp.Reset();
			tp.enabled = true;
			break;		
		}
		
	}

	void beginFirstAnime(){

		StartCoroutine("waitBeforeFirstAnime");		
	}

	/// <summary>
	/// After half a second, starts every letter's slide in the same frame, so they run together.
	/// </summary>
	IEnumerator waitBeforeFirstAnime(){

		yield return new WaitForSeconds(0.5f);

		for(int i = 0; i < letters.Length; i++){
			FirstAnimation(letters[i]);
		}			
		
	}

	void beginSecondAnime(){
		StartCoroutine("waitBeforeSecondAnime");	
	}
	
	/// <summary>
	/// One-second pause between the letters arriving and the first swap.
	/// </summary>
	IEnumerator waitBeforeSecondAnime(){
		
		yield return new WaitForSeconds(1.0f);
		
		placerH ();
		
	}	
	
	/// <summary>
	/// Skips the animation: stops any pending wait, turns off every letter tween so none keeps
	/// moving, then sets each letter's final spot by index.
	/// </summary>
	public void lettresPlacee(){		

		// Stopping by name affects only coroutines started by name, so both waits are started by name.
		StopCoroutine ("waitBeforeFirstAnime");
		StopCoroutine ("waitBeforeSecondAnime");

		// desactive les tweepositions
		for(int i = 0; i < letters.Length; i++){			
			letters[i].GetComponent<TweenPosition>().enabled = false;
		}

		// placer les lettres tout de suite

		letters [0].transform.localPosition = new Vector3(-320f,163f,0f);
		letters [1].transform.localPosition = new Vector3(-210f,163f,0f);
		letters [2].transform.localPosition = new Vector3(-105f,163f,0f);
		letters [3].transform.localPosition = new Vector3(0f,163f,0f);
		letters [4].transform.localPosition = new Vector3(100f,163f,0f);
		letters [5].transform.localPosition = new Vector3(210f,163f,0f);
		letters [6].transform.localPosition = new Vector3(320f,163f,0f);

	}

	/// <summary>
	/// Sends one GET request and logs the reply text once it is done; the result is not used
	/// anywhere else.
	/// </summary>
	IEnumerator sendBayardrequest(){
		WWW w = new WWW("https://www.tracking.example/trackapp/motsmeles");
		yield return w;
		if(w.isDone) {
			Debug.Log("Dalrevan Request : "+w.text);
		}		
	}

}
