/*
 * Shows the saved time-attack score for each difficulty in the selected language on three labels.
 * The labels change only when Refresh is called.
 */
using UnityEngine;

public class TimeAttackScript : MonoBehaviour {
	
	public UILabel easy;
	public UILabel medium;
	public UILabel hard;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void  Refresh() {
		easy.text=""+ManagerPref.Instance.loadScoreTimeAttack(GlobalVars.Instance.selectedLanguage,GlobalEnums.enumDifficulty.Easy);
		medium.text=""+ManagerPref.Instance.loadScoreTimeAttack(GlobalVars.Instance.selectedLanguage,GlobalEnums.enumDifficulty.Medium);
		hard.text=""+ManagerPref.Instance.loadScoreTimeAttack(GlobalVars.Instance.selectedLanguage,GlobalEnums.enumDifficulty.Hard);
	}
}
