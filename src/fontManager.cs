/*
 * Pairs a language code with a list of fonts, used to pick replacements for the reference fonts.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FontReplace {
	public string lng;
	public List<UIFont> listFont;
}


/// <summary>
/// Keeps one persistent instance, which on Awake sets each reference font's replacement from the
/// list whose language matches the current one. The last list is applied without checking its
/// language, so it acts as the fallback. Each list must align by index with listFontRef and be at
/// least as long.
/// </summary>
public class fontManager : MonoBehaviour {

	public static fontManager instance = null;
	public static fontManager Instance
	{
		get { 
			return instance; 
		}
	}

	public List<UIFont> listFontRef;
	public List<FontReplace> listFontReplacement;
	void Awake() {
		if (instance != null && instance != this) {
			Destroy (this);
			Destroy (gameObject);
			return;
		} 
		
		instance = this;
		DontDestroyOnLoad (instance);

		for(int i = 0; i < listFontReplacement.Count; i++) {
			// Reached only when no earlier entry matched, since a match breaks out of the loop.
			if (i == listFontReplacement.Count - 1) {
				for(int j = 0; j < listFontRef.Count; j++) {
					listFontRef[j].replacement = listFontReplacement[i].listFont[j];
				}
			} else {
				if (listFontReplacement[i].lng == BaseTextManager.GetLang()) {
					for(int j = 0; j < listFontRef.Count; j++) {
						listFontRef[j].replacement = listFontReplacement[i].listFont[j];
					}
					break;
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



}
