/*
 * Sets the UILabel on the same GameObject to a "more games from" caption in the device's system
 * language, once in Awake, with English for every language the switch does not list.
 */
using UnityEngine;

public class MoreGamesFromLabel : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
		// Read once in Awake, so a language change while the object exists is not shown.
		SystemLanguage language = Application.systemLanguage;
        
		// Each branch looks up UILabel on this GameObject, so the object must carry one or the
		// assignment throws NullReferenceException.
		switch (language) {
		case SystemLanguage.English:	// En
			GetComponent<UILabel>().text = "More Games from";
			break;
		case SystemLanguage.French:		// Fr
			GetComponent<UILabel>().text = "Plus de jeux de";
			break;
		case SystemLanguage.Spanish:	// Es
			GetComponent<UILabel>().text = "Mas juegos de";
			break;
		case SystemLanguage.Japanese:	// Jap
			GetComponent<UILabel>().text = "他のゲーム";
			break;
		// Chinese and ChineseSimplified share one caption; ChineseTraditional uses its own.
		case SystemLanguage.Chinese:	// Chi
			GetComponent<UILabel>().text = "更多游戏";
			break;
		case SystemLanguage.ChineseSimplified:	// Chi-S
			GetComponent<UILabel>().text = "更多游戏";
			break;
		case SystemLanguage.ChineseTraditional:	// Chi-T
			GetComponent<UILabel>().text = "更多遊戲";
			break;
		case SystemLanguage.Korean:	// Kor
			GetComponent<UILabel>().text = "더 많은 게임";
			break;
		case SystemLanguage.Portuguese:	// Pt
			GetComponent<UILabel>().text = "Mais Jogos de";
			break;
		case SystemLanguage.Lithuanian:	// Lit
			GetComponent<UILabel>().text = "Daugiau žaidimų iš";
			break;
		case SystemLanguage.Italian:	// It
			GetComponent<UILabel>().text = "Altri Giochi da";
			break;
		case SystemLanguage.Czech:	// Cs
			GetComponent<UILabel>().text = "Další hry z";
			break;
		case SystemLanguage.German:	// De
			GetComponent<UILabel>().text = "Mehr Spiele aus";
			break;
		case SystemLanguage.Polish:	// Pol
			GetComponent<UILabel>().text = "Więcej gier z";
			break;
		case SystemLanguage.Norwegian:	// Nor
			GetComponent<UILabel>().text = "Flere spill fra";
			break;
		case SystemLanguage.Russian:	// Rus
			GetComponent<UILabel>().text = "Больше игр из";
			break;
		case SystemLanguage.SerboCroatian:	// Ser
			GetComponent<UILabel>().text = "Више од игре";
			break;
		case SystemLanguage.Danish:	// Dan
			GetComponent<UILabel>().text = "Flere spil fra";
			break;
		case SystemLanguage.Romanian:	// Rom
			GetComponent<UILabel>().text = "Mai multe jocuri de la";
			break;
		case SystemLanguage.Swedish:	// Suedois
			GetComponent<UILabel>().text = "Fler spel från";
			break;
		case SystemLanguage.Turkish:	// Turkish
			GetComponent<UILabel>().text = "Den fazla oyun";
			break;
		case SystemLanguage.Finnish:	// Fin
			GetComponent<UILabel>().text = "Lisää pelejä";
			break;
		case SystemLanguage.Indonesian:	// Ind
			GetComponent<UILabel>().text = "Lebih dari games";
			break;
		case SystemLanguage.Greek:	// Greek
			GetComponent<UILabel>().text = "Περισσότερα παιχνίδια από";
			break;
		case SystemLanguage.Thai:	// Thai
			GetComponent<UILabel>().text = "เกมอื่น ๆ";
			break;
		// Languages absent from the list, such as Dutch, fall back to the English caption.
		default:
			GetComponent<UILabel>().text = "More Games from";
			break;
		}
	}
}
