/*
 * Picks a language code from the device language and loads a gettext-style text asset from
 * Resources/Languages into a static id-to-translation table. It then answers lookups from that
 * table. The component is created on first access, and that first access also loads
 * "string-"+lang. LoadLanguage and GetText both touch the instance before using the table. A key
 * with no translation comes back as itself.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class BaseTextManager : MonoBehaviour
{
	
	private static BaseTextManager instance;
	private static Dictionary<string, string> textTable;
	public  string lang = "en";
	/// <summary>
	/// Runs when AddComponent creates the component. It sets the file name from the device
	/// language, e.g. Portuguese gives "ptbr" and so "string-ptbr"; any language not listed falls
	/// back to "en".
	/// </summary>
	private BaseTextManager() {
		
		switch (Application.systemLanguage) {
			case SystemLanguage.Czech:		
			lang = "cs";
			break;
			case SystemLanguage.Danish:	
	 		lang = "da";
			break;
			case SystemLanguage.German:	
			lang = "de";
			break;
			case SystemLanguage.Spanish:	
			lang = "es";
			break;
			case SystemLanguage.Finnish:	
			lang = "fi";
			break;
			case SystemLanguage.Hungarian:	
			lang = "hu";
			break;
			case SystemLanguage.SerboCroatian:	
			lang = "hr";
			break;
			case SystemLanguage.Indonesian:	
			lang = "id";
			break;
			case SystemLanguage.Italian:	
			lang = "it";
			break;
			case SystemLanguage.Japanese:	
			lang = "ja";
			break;
			case SystemLanguage.Korean:	
			lang = "ko";
			break;
			case SystemLanguage.Lithuanian:	
			lang = "lt";
			break;
			case SystemLanguage.Dutch:	
			lang = "nl";
			break;
			case SystemLanguage.Greek:	
			lang = "el";
			break;
			case SystemLanguage.Polish:	
			lang = "pl";
			break;
			case SystemLanguage.Portuguese:	
			lang = "ptbr";
			break;
			case SystemLanguage.Romanian:	
			lang = "ro";
			break;
			case SystemLanguage.Russian:	
			lang = "ru";
			break;
			case SystemLanguage.Swedish:	
			lang = "sv";
			break;
			case SystemLanguage.Turkish:	
			lang = "tr";
			break;
			case SystemLanguage.Chinese:	
			lang = "zhcn";
			break;
			case SystemLanguage.ChineseSimplified:	
			lang = "zhcn";
			break;
			case SystemLanguage.ChineseTraditional:	
			lang = "zhcn";
			break;
				
				
				
				
			case SystemLanguage.English:	
			lang = "en";
			break;
			case SystemLanguage.French:	
			lang = "fr";
			break;
			// Slovak and Slovenian fall through to the same file.
			case SystemLanguage.Slovak:	
			case SystemLanguage.Slovenian:	
			lang = "sk";
			break;
				
			case SystemLanguage.Hebrew:	
			lang = "iw";
			break;
				
					
			default :
			lang = "en";
			break;
		}	
			
		_filename = "string-"+lang;	
	}
	
	private static string _filename = string.Empty;
	
	
	/// <summary>
	/// instance is assigned before LoadLanguage runs, so the GetInstance call inside LoadLanguage
	/// finds it and does not create a second component.
	/// </summary>
	private static BaseTextManager Instance {
		get {
			if (instance == null) {
				GameObject go = new GameObject("Default TextManager");
				instance = (BaseTextManager)go.AddComponent(typeof(BaseTextManager));
				if(_filename!=string.Empty){
					BaseTextManager.LoadLanguage(_filename);
				}
				
			}
			return instance;
			
		}
	}
	
	public static BaseTextManager GetInstance() {
		return BaseTextManager.Instance;
	}
	
	public static string GetLang() {
		return BaseTextManager.Instance.lang;
	}
	
	/// <summary>
	/// Returns false and clears the table to null when the name is null. Returns false and leaves
	/// the old table untouched when the asset is missing. _filename is updated in both cases.
	/// </summary>
	public static bool LoadLanguage(string filename) {
		_filename = filename;
		// On the very first call this creates the component. Its constructor overwrites _filename
		// and loads the device-language file; the requested filename is then loaded over that
		// table below.
		BaseTextManager.GetInstance();
		
		if (filename == null) {
			textTable = null;
			return false;
		}
		
		string path = "Languages/" + filename;
		TextAsset ta = (TextAsset)Resources.Load(path, typeof(TextAsset));
		
		if (ta == null) {
			Debug.LogError("[TextManager] " + path + " file not found.");
			return false;
		}
		
		
		if (textTable == null) {
			textTable = new Dictionary<string, string>();
		}
		textTable.Clear();
		
		StringReader reader = new StringReader(ta.text);
		using(reader) {
			string id = null;
			string translation = null;
			bool multilineString = false;
			string line;
			
			while((line = reader.ReadLine()) != null) {
				if (!multilineString) {
					line = line.Trim();
				}
				// For msgid "abc", Substring(7, len-8) drops the prefix and the closing quote,
				// leaving abc. This assumes the id ends on the same line.
				if (line.StartsWith("msgid \"")) {
					id = line.Substring(7, line.Length - 8);
				} 
				else if (line.StartsWith("msgstr \"")) {
					// A quote at the end closes the string unless it is escaped as \" or is the
					// opening quote itself.
					if (line.Length > 8 && line.EndsWith("\"") && !line.EndsWith("\\\"")) {
						// For msgstr "xyz" (length 12), Substring(8, 3) gives xyz.
						translation = line.Substring(8, line.Length - 9);
						multilineString = false;
					} else {
						// An unclosed string keeps everything after the opening quote. The lines
						// that follow are appended untrimmed until one ends with an unescaped
						// quote.
						translation = line.Substring(8, line.Length - 8);
						multilineString = true;
					}
				} 
				else if (multilineString) {
					// A continuation line is appended as is, with only its closing quote removed.
					if (line.EndsWith("\"") && !line.EndsWith("\\\"")) {
						translation += line.Substring(0, line.Length - 1);
						multilineString = false;
					} else {
						translation += line;
						multilineString = true;
					}	
				} else if (id != null && translation != null) {
					// A pair is stored only when a line matches none of the patterns, such as a
					// blank line, so entries must be separated. Dictionary.Add throws on a
					// repeated id.
					multilineString = false;
					textTable.Add(id, translation);
					translation = null;
					id = null;
				}
			}
			// Stores the final pair when the file does not end with a separator line.
			if (id != null && translation != null) {
				textTable.Add(id, translation);
			}
		}
		return true;
	}
	/// <summary>
	/// Real newlines in the key are turned into literal \n to match the escaped ids in the file,
	/// and turned back in the found translation. An empty translation returns the escaped key
	/// instead.
	/// </summary>
	public static string GetText(string key) {
		if (key != null) {
			key = key.Replace("\n","\\n");
		}
		BaseTextManager.GetInstance();
		if (key != null && textTable != null && textTable.ContainsKey(key)) {
			string temp = textTable[key];
			if(temp.Length > 0){
				key=temp.Replace("\\n","\n");
			}
		}
		return key;
	}
}
