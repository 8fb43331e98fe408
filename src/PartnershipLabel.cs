/*
 * Sets the UILabel on the same GameObject, once in Awake, to an "in partnership with" caption in
 * English, French or Dutch per system language, English otherwise.
 */
using UnityEngine;

public class PartnershipLabel : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		SystemLanguage language = Application.systemLanguage;
		
		switch (language) {
		case SystemLanguage.English:	// En
			GetComponent<UILabel>().text = "In partnership with";
			break;
		case SystemLanguage.French:	// Fr
			GetComponent<UILabel>().text = "En partenariat avec";
			break;
		case SystemLanguage.Dutch:	// Nl
			GetComponent<UILabel>().text = "In samenwerking met";
			break;
		default:
			GetComponent<UILabel>().text = "In partnership with";
			break;
		}
	}
}
