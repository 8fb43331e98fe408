/*
 * On start, replaces the attached UILabel's text with its translation, using the current text as
 * the key, and upper-cases the result if requested.
 */
using System;
using UnityEngine;



public class BaseUILabelTranslation : MonoBehaviour {

	public bool upperCase = false;
	public bool translateMe = true;
	
	void Start () {
		
		if (GetComponent<UILabel>()!=null && translateMe) {
			UILabel label = GetComponent<UILabel>();
			
			if(label!=null){
				label.text= BaseTextManager.GetText(label.text);
			}
			
			if(upperCase && label!=null) {
				label.text = label.text.ToUpper();
			}
		}
	}
}
