/*
 * Handles a shop button that trades coins for hints. A click is ignored while the shop animates;
 * otherwise it applies the purchase for its enumButtonShop kind, refreshes the parent shopScript
 * and saves the user prefs. Each kind checks the coins against its price. With too few coins it
 * opens the dial with the not-enough-coins message and changes nothing; otherwise it subtracts the
 * price, counts one spend, adds hints, animates the matching sprites, tracks the event and plays a
 * sound.
 */
using UnityEngine;

public class buttonShopScript : MonoBehaviour {

	public GlobalEnums.enumButtonShop buttonShop;

	private shopScript parent;
	private GameObject panelDial;
	// Use this for initialization
	void Start () {
		// GameObject.Find only returns active objects, so PanelDial must be active when this Start
		// runs; the parent must carry a shopScript.
		parent = this.transform.parent.GetComponent<shopScript>();
		panelDial = GameObject.Find("PanelDial");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		// Clicks during a shop animation are dropped; otherwise Refresh and savePrefUser run
		// whether or not the purchase went through.
		if(parent.inAnimation)return;
		gain(buttonShop);
		parent.Refresh();
		ManagerPref.Instance.savePrefUser();
	}

	void gain(GlobalEnums.enumButtonShop button){
		// A button kind with no case changes nothing, though OnClick still refreshes and saves.
		switch (button) {
			case GlobalEnums.enumButtonShop.All:
				// The test is strict less-than, so coins exactly equal to the price still buy the
				// item and leave 0.
				if(GlobalVars.Instance.coins < GlobalVars.Instance.allPrice){
					panelDial.GetComponent<dialScript>().notEnoughCoins();
					panelDial.GetComponent<dialScript>().show(true);
					break;
				}else{
					GlobalVars.Instance.coins -= GlobalVars.Instance.allPrice;
					// coinsUsed counts purchases, not coins: it rises by one whatever the price.
					GlobalVars.Instance.coinsUsed++;
					GlobalVars.Instance.hint_all ++;
					parent.animation(parent.SpriteAll);
					PluginScript.Instance.track("Shop/All");
					SoundManager.Instance.play3DSound(SoundType.fairy);
					break;
				}
			case GlobalEnums.enumButtonShop.Word:
				if(GlobalVars.Instance.coins < GlobalVars.Instance.wordPrice){
					panelDial.GetComponent<dialScript>().notEnoughCoins();
					panelDial.GetComponent<dialScript>().show(true);
				break;
				}else{
					GlobalVars.Instance.coins -= GlobalVars.Instance.wordPrice;
					GlobalVars.Instance.coinsUsed++;
					GlobalVars.Instance.hint_word++;
					parent.animation(parent.SpriteWord);
					PluginScript.Instance.track("Shop/Word");
					SoundManager.Instance.play3DSound(SoundType.fairy);
				break;
				}
			case GlobalEnums.enumButtonShop.Letters:
				if(GlobalVars.Instance.coins < GlobalVars.Instance.lettersPrice){
					panelDial.GetComponent<dialScript>().notEnoughCoins();
					panelDial.GetComponent<dialScript>().show(true);
				break;
				}else{
					GlobalVars.Instance.coins -= GlobalVars.Instance.lettersPrice;
					GlobalVars.Instance.coinsUsed++;
					GlobalVars.Instance.hint_letters++;
					parent.animation(parent.SpriteLetters);
					PluginScript.Instance.track("Shop/Letters");
					SoundManager.Instance.play3DSound(SoundType.fairy);
				break;
				}
			case GlobalEnums.enumButtonShop.FirstLetter:
				if(GlobalVars.Instance.coins < GlobalVars.Instance.firstLetterPrice){
					panelDial.GetComponent<dialScript>().notEnoughCoins();
					panelDial.GetComponent<dialScript>().show(true);
				break;
				}else{
					GlobalVars.Instance.coins -= GlobalVars.Instance.firstLetterPrice;
					GlobalVars.Instance.coinsUsed++;
					GlobalVars.Instance.hint_first_letter++;
					parent.animation(parent.SpriteFirstLetter);
					PluginScript.Instance.track("Shop/FirstLetter");
					SoundManager.Instance.play3DSound(SoundType.fairy);
				break;
				}
			case GlobalEnums.enumButtonShop.All_Hint:
				if(GlobalVars.Instance.coins < GlobalVars.Instance.allHintPrice){
					panelDial.GetComponent<dialScript>().notEnoughCoins();
					panelDial.GetComponent<dialScript>().show(true);
				break;
				}else{
					// One price buys one of each of the four hint kinds and still counts as a
					// single coinsUsed.
					GlobalVars.Instance.coins -= GlobalVars.Instance.allHintPrice;
					GlobalVars.Instance.coinsUsed++;
					GlobalVars.Instance.hint_all ++;
					GlobalVars.Instance.hint_word++;
					GlobalVars.Instance.hint_letters++;
					GlobalVars.Instance.hint_first_letter++;
					parent.animation(parent.SpriteAll);
					parent.animation(parent.SpriteWord);
					parent.animation(parent.SpriteLetters);
					parent.animation(parent.SpriteFirstLetter);
					PluginScript.Instance.track("Shop/AllHints");
					SoundManager.Instance.play3DSound(SoundType.fairy);
				break;
				}
			case GlobalEnums.enumButtonShop.Random_Hint:
				if(GlobalVars.Instance.coins < GlobalVars.Instance.randomHintPrice){
					panelDial.GetComponent<dialScript>().notEnoughCoins();
					panelDial.GetComponent<dialScript>().show(true);
				break;
				}else{
					// Two hints of different random kinds for one price.
					GlobalVars.Instance.coins -= GlobalVars.Instance.randomHintPrice;
					GlobalVars.Instance.coinsUsed++;
					int lastKind = -1;
					int kind = -1;
					// Both start at -1, so the first pick is drawn from all four kinds; the loop
					// repeats while the draw equals the last one, so the second always differs
					// from the first.
					for(int i = 0; i < 2; i++){
						while(kind == lastKind){
							// Random.Range with int bounds excludes the upper bound, giving 0 to
							// 3; e.g. draws of 2, then 2 again, then 0 yield a letters hint
							// followed by an all hint.
							kind = Random.Range(0, 4);
						}
						lastKind = kind;
			
						if(kind == 0){
							GlobalVars.Instance.hint_all++;
							parent.animation(parent.SpriteAll);
						}
						else if(kind == 1){
							GlobalVars.Instance.hint_word++;
							parent.animation(parent.SpriteWord);
						}
						else if(kind == 2){
							GlobalVars.Instance.hint_letters++;
							parent.animation(parent.SpriteLetters);
						}
						else if(kind == 3){
							GlobalVars.Instance.hint_first_letter++;
							parent.animation(parent.SpriteFirstLetter);
						}
					}
					PluginScript.Instance.track("Shop/RandomHints");
					SoundManager.Instance.play3DSound(SoundType.fairy);
				break;
				}
		}
	}
}
