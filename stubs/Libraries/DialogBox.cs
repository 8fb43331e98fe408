// Stands in for the maker's DialogBox: a pop-up box with a title, a text and yes/no prompts.
using UnityEngine;

public class DialogBox : MonoBehaviour
{
	public enum DialogType { TYPE_VALID, TYPE_ASK4RATE }

	public DialogType type;
	public bool isFirstAskForRate;
	public string noAskText, titleText, contentText, yesText, noText;

	public void setPromptTexts(string yes, string no)
	{
		yesText = yes;
		noText = no;
	}

	public void open()
	{
		gameObject.SetActive(true);
		Debug.Log("[DialogBox] " + type + " \"" + titleText + "\": " + contentText + " [" + yesText + "] [" + noText + "]"
			+ " [" + noAskText + "] first ask: " + isFirstAskForRate);
	}

	public void close()
	{
		gameObject.SetActive(false);
	}
}
