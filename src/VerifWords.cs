/*
 * Editor-side helpers for the level text files in Assets/Resources/levels. fileName collects base
 * names and skips names ending in 'a'. verif logs lines with a bad field count. createNewLevel
 * writes Unicode-normalized copies into NewLevels.
 */
using UnityEngine;
using System;
using System.Text;

public class VerifWords {
	public static string[] nameFile;

	public static void fileName () {
		string[] files = System.IO.Directory.GetFiles("Assets/Resources/levels");
		nameFile = new string[files.Length];
		int inc = 0;
		for(int i=0;i<files.Length;i++) {
			if (files[i] != null) {
				// Splits on either separator, so the last part is the file name on every system.
				string[] parts = files[i].Split("\\/".ToCharArray ());
				string name = parts[parts.Length-1];
				// Skipped names leave empty slots at the end; inc packs the kept names to the
				// front. For example, a.txt, a.txt.meta and b.txt give [a, b, null].
				if (name[name.Length-1] != 'a') {
					nameFile[i-inc] = name.Split(".".ToCharArray())[0];
				} else {
					inc++;
				}
			}
		}
	}
	
	public static void verif() {
		Debug.Log("debut verif word");
		VerifWords.fileName ();
		foreach (string s in nameFile) {
			if (s== null) {
				// Nulls sit only after the last name, so the first one ends the list.
				break;
			}
			Debug.Log(s);
			TextAsset txt = (TextAsset)Resources.Load("levels/" + s, typeof(TextAsset));
			string content = txt.ToString();
			string[] levels = content.Split("@".ToCharArray());
			for(int i = 0 ; i<levels.Length ; i++)
			{
				string[] lines = levels[i].Split("\n".ToCharArray());
				for(int j=0; j<lines.Length; j++)
				{
					if(lines[j].Trim() == string.Empty)
					{break;}
					string[] chaine = lines[j].Split("|".ToCharArray());
					// Flags lines with no '|' separator or with more than ten fields.
					if (chaine.Length <= 1 || chaine.Length > 10) {
						Debug.Log(s);
						Debug.Log(lines[j]);
					}
				}
			}
		}
		Debug.Log("fin verif word");
	}

	public static  void createNewLevel() {
	
		VerifWords.fileName ();
		for (int i = 0; i<nameFile.Length; i++)
		{
			if(nameFile[i] == null || nameFile[i].Trim() == string.Empty) continue;
			
			string text = WorkAround.IO.File.ReadAllText("Assets/Resources/levels/" + nameFile[i] + ".txt");
			// Names beginning with "el" get decomposed FormD text; all others get composed FormC.
			// Names shorter than two chars make Substring throw.
			if(nameFile[i].Substring(0,2)=="el") {
				Debug.Log ("formD : " + nameFile[i]);
				text = text.Normalize(NormalizationForm.FormD);

			} else {
				text = text.Normalize(NormalizationForm.FormC);
				Debug.Log ("formC : " + nameFile[i]);
			}
			WorkAround.IO.File.WriteAllText("Assets/Resources/NewLevels/" + nameFile[i] + ".txt", text);
		}
	}
}
