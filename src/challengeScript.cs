/*
 * Refresh writes the stored unlock percentage for each difficulty in the selected language into
 * its label with a % sign, e.g. a loaded 40 shows "40%". Start leaves the labels untouched, so
 * Refresh must be called to show them.
 */
using UnityEngine;

public class challengeScript : MonoBehaviour
{
    public UILabel easy,medium,hard;    // Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Refresh()
    {
        easy.text = ManagerPref.Instance.loadPourcentDifficultyUnlock(GlobalVars.Instance.selectedLanguage, GlobalEnums.enumDifficulty.Easy)+"%";
        medium.text = ManagerPref.Instance.loadPourcentDifficultyUnlock(GlobalVars.Instance.selectedLanguage, GlobalEnums.enumDifficulty.Medium) + "%";
        hard.text = ManagerPref.Instance.loadPourcentDifficultyUnlock(GlobalVars.Instance.selectedLanguage, GlobalEnums.enumDifficulty.Hard) + "%";
    }
}
