using UnityEngine;

/// <summary>
/// Demo that opens a rate-request dialog with placeholder text and closes it on most button
/// presses.
/// </summary>
public class DialogBoxDemoControlScript : MonoBehaviour, DialogButton.ButtonEvent {
	public DialogBox dialbox;
	public DialogButton[] buttons;

	// Event lorsqu'on clique sur un bouton
	void DialogButton.ButtonEvent.OnPress (DialogButton button)
	{
		switch (button.type)
		{
		// On clique sur le bouton pour fermer la box
		case DialogButton.buttonType.DIALOGUE_CLOSE:
			dialbox.close();
			break;
		case DialogButton.buttonType.DIALOGUE_VALID:
			// Seule une box de validation se ferme ici
			if (dialbox.type == DialogBox.DialogType.TYPE_VALID)
			{
				dialbox.close();
			}
			break;
		case DialogButton.buttonType.DIALOGUE_YES:
			dialbox.close();
			break;
		case DialogButton.buttonType.DIALOGUE_NO:
			dialbox.close();
			break;
		case DialogButton.buttonType.DIALOGUE_ASK:
			dialbox.close();
			break;
		// News presses are ignored and leave the box open.
		case DialogButton.buttonType.DIALOGUE_NEWS:
			break;
		}
		
	}
	
	// Use this for initialization
	void Start () 
	{
		// Init des boutons
		foreach (DialogButton button in buttons)
		{
			// Empty slots in the inspector array are skipped, so a hole there does not cause an
			// error.
			if (button == null)
			{
				continue;
			}
			button.handler = this;
		}
		
		// Type and texts are set before open() so the box is built with them.
		dialbox.type = DialogBox.DialogType.TYPE_ASK4RATE;
		dialbox.isFirstAskForRate = true;
		dialbox.setPromptTexts("Yes", "No");
		dialbox.noAskText = "Don't remind me !";
		
		dialbox.titleText = "Titre de la Box";
		dialbox.contentText = "Ceci est le texte contenu dans la dialbox. Il peut etre plus long et à ce moment, il y aura un scroll fait automatiquement. Ceci est le texte contenu dans la dialbox. Il peut etre plus long et à ce moment, il y aura un scroll fait automatiquement. Ceci est le texte contenu dans la dialbox. Il peut etre plus long et à ce moment, il y aura un scroll fait automatiquement. Ceci est le texte contenu dans la dialbox. Il peut etre plus long et à ce moment, il y aura un scroll fait automatiquement.";
		dialbox.open ();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
