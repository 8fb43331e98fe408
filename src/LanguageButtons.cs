/*
 * Each instance stands for one language. A click stores that language in GlobalVars, saves it
 * through ManagerPref, hides the parent LanguageScript panel and then refreshes whichever panel is
 * current. Hiding comes first because it restores currentPanel from Language to the panel
 * underneath. Refreshing earlier would match no case.
 */
using UnityEngine;

public class LanguageButtons : MonoBehaviour {
	public GlobalEnums.enumLanguage buttonLanguage;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick () {
		GlobalVars.Instance.selectedLanguage = buttonLanguage;
		ManagerPref.Instance.saveLanguage();
		transform.parent.GetComponent<LanguageScript>().show(false);
		Refresh();
	}
	
	void Refresh () {
		// Only the challenge, level and time-attack panels are refreshed. Any other current panel
		// is left as it is.
		switch (ManagerHome.Instance.currentPanel) {
		case GlobalEnums.enumGameUIRoot.Challenge:
			ManagerHome.Instance.PanelChallenge.GetComponent<challengeScript>().Refresh();
			break;
		case GlobalEnums.enumGameUIRoot.ChallengeEasy:
			ManagerHome.Instance.PanelChallengeEasy.GetComponent<panelChallengeScript>().Refresh();
			break;
		case GlobalEnums.enumGameUIRoot.ChallengeMedium:
			ManagerHome.Instance.PanelChallengeMedium.GetComponent<panelChallengeScript>().Refresh();
			break;
		case GlobalEnums.enumGameUIRoot.ChallengeHard:
			ManagerHome.Instance.PanelChallengeHard.GetComponent<panelChallengeScript>().Refresh();
			break;
		case GlobalEnums.enumGameUIRoot.Level:
			ManagerHome.Instance.PanelLevel.GetComponent<PanelLevelScript>().afficherLevel();
			break;
		case GlobalEnums.enumGameUIRoot.TimeAttack:
			ManagerHome.Instance.PanelTimeAttack.GetComponent<TimeAttackScript>().Refresh();
			break;
		}
	}
}
