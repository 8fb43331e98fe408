/*
 * Drives one pack button on a challenge screen: Refresh checks numPack against the highest
 * unlocked pack for the selected language and difficulty, then sets the labels, lock sprite and
 * HomeButtons type. Clicking a locked pack opens the dial with that pack's lock message.
 */
using UnityEngine;

public class buttonChallenge : MonoBehaviour {

	public UISprite spriteLock;
	public int numPack;
	public UILabel labelPourcent;
	public UILabel labelDifficulty;
	public string res;

	public bool unlock = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnClick(){
		if(!unlock) {
			ManagerHome.Instance.PanelDial.GetComponent<dialScript>().packLock(numPack);
			ManagerHome.Instance.showPanelDial();
		}	
	}

	public void Refresh(){
		int unlockedNumPak = ManagerPref.Instance.load_max_pack(GlobalVars.Instance.selectedLanguage, GlobalVars.Instance.selectedDifficulty);
		// E.g. with 2 unlocked, packs 1 and 2 open and pack 3 stays locked.
		unlock = (unlockedNumPak >= numPack);

		labelDifficulty.text = BaseTextManager.GetText(res)+" "+numPack;

		int percent = ManagerPref.Instance.loadPourcentPackUnlock(GlobalVars.Instance.selectedLanguage, GlobalVars.Instance.selectedDifficulty, numPack);
		labelPourcent.text = percent+"%";
		if(!unlock){
			spriteLock.spriteName = "ELM_Lvl_Lock";
			gameObject.GetComponent<HomeButtons>().buttonType = GlobalEnums.enumGameButtonType.None;
		}else{
			// Only packs 1 to 3 get a pack button type; an unlocked pack with another number keeps
			// its current type.
			if(numPack == 1) gameObject.GetComponent<HomeButtons>().buttonType = GlobalEnums.enumGameButtonType.Pack1;
			if(numPack == 2) gameObject.GetComponent<HomeButtons>().buttonType = GlobalEnums.enumGameButtonType.Pack2;
			if(numPack == 3) gameObject.GetComponent<HomeButtons>().buttonType = GlobalEnums.enumGameButtonType.Pack3;
			if(percent == 100){
				spriteLock.spriteName = "ELM_Lvl_Achieved";
			}else{
				spriteLock.spriteName = "ELM_Lvl_Unlock";
			}
		}
	}
}
