/*
 * Shows the selected language's name on a label and rotates an arrow sprite when the language
 * panel opens or closes. Start loads the names once from a comma-separated text resource. Update
 * polls the global selection and the panel's visibility each frame, and convert picks both the
 * text and a font for the label.
 */
using UnityEngine;

public class ButtonLanguageScript : MonoBehaviour 
{
	public UILabel label;
	public UISprite fleche;

	private UIPanel panelLangue;
    private bool panelShown;
    //list language linear
	private string[] langs;
	
	void Start()
	{
		this.panelLangue = ManagerHome.Instance.PanelLanguage;

        // Names are read by position, so the resource must list the eleven languages in the order
        // convert indexes them, da at 0 and ru at 10.
        this.langs = ((TextAsset)Resources.Load("lang", typeof(TextAsset))).ToString().Split(",".ToCharArray());
	}

	void Update()
	{
		this.label.text = convert(GlobalVars.Instance.selectedLanguage);

        // panelShown holds the last state seen, so the tween toggles once per change rather than
        // every frame; because it starts false, a panel already shown triggers one toggle on the
        // first frame.
        if (panelShown != panelLangue.GetComponent<LanguageScript>().isShow)
        {
            fleche.GetComponent<TweenRotation>().Toggle();
            panelShown = panelLangue.GetComponent<LanguageScript>().isShow;
        }
	}

    /// <summary>
    /// Also sets the label's font: font-list entry 2 for el, 1 for ru and 6 for the rest. A
    /// language with no case returns an empty string and leaves the font as it is.
    /// </summary>
    private string convert(GlobalEnums.enumLanguage language)
	{
		string retour = "";
		switch(language)
		{
            case GlobalEnums.enumLanguage.da:
				retour = this.langs[0];

                label.font = fontManager.instance.listFontReplacement[6].listFont[0];
				break;
			case GlobalEnums.enumLanguage.de:
				retour = this.langs[1];

                label.font = fontManager.instance.listFontReplacement[6].listFont[0];
				break;
			case GlobalEnums.enumLanguage.el:
				retour = this.langs[2];

                label.font = fontManager.instance.listFontReplacement[2].listFont[0];
				break;
			case GlobalEnums.enumLanguage.en:
				retour = this.langs[3];

                label.font = fontManager.instance.listFontReplacement[6].listFont[0];
				break;
			case GlobalEnums.enumLanguage.es:
				retour = this.langs[4];

                label.font = fontManager.instance.listFontReplacement[6].listFont[0];
				break;
            case GlobalEnums.enumLanguage.fi:
                retour = this.langs[5];

                label.font = fontManager.instance.listFontReplacement[6].listFont[0];
                break;
			case GlobalEnums.enumLanguage.fr:
				retour = this.langs[6];

                label.font = fontManager.instance.listFontReplacement[6].listFont[0];
				break;
			case GlobalEnums.enumLanguage.it:
				retour = this.langs[7];

                label.font = fontManager.instance.listFontReplacement[6].listFont[0];
				break;
			case GlobalEnums.enumLanguage.nl:
				retour = this.langs[8];

                label.font = fontManager.instance.listFontReplacement[6].listFont[0];
				break;
			case GlobalEnums.enumLanguage.pt:
				retour = this.langs[9];

                label.font = fontManager.instance.listFontReplacement[6].listFont[0];
				break;
			case GlobalEnums.enumLanguage.ru:
				retour = this.langs[10];

                label.font = fontManager.instance.listFontReplacement[1].listFont[0];
				break;
		}
		
		return retour;
	}
}
