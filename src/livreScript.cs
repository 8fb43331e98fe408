/*
 * Button beside a solved word that opens the word's Wiktionary page in the selected language while
 * ManagerGame.bookClick is set, clears that flag, and shows the pause panel unless it is already
 * current.
 */
using UnityEngine;

public class livreScript : MonoBehaviour 
{
	private WordScript parent;

    //withdrawal word
    private string word;
	
	void Start()
	{
		parent = this.gameObject.transform.parent.GetComponent<WordScript>();

        for (int i = 0; i < parent.listLetters.Count; i++)
        {
            word += parent.listLetters[i];
        }
	}
	
	void Update()
	{
	}

	void OnClick()
	{
        if (!ManagerGame.Instance.bookClick)
            return;

        ManagerGame.Instance.bookClick = false;

		string bookTitle = "" + word;
		string url = "https://" + GlobalVars.Instance.selectedLanguage + ".wiktionary.org/wiki/" + word;

		PluginScript.Instance.showWeb(bookTitle, url);

        if (ManagerGame.Instance.currentPanel != GlobalEnums.enumGameUIRoot.Pause)
            ManagerGame.Instance.showPause();

	}
}
