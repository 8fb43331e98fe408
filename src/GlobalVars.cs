/*
 * Holds game-wide state: the chosen game, difficulty, pack and level, coin and hint counters, hint
 * prices, sound and tutorial flags, and the chosen language. All of it is reached through one
 * lazily created shared instance. Two static helpers format numbers for display. The two
 * defaultLanguage overloads map a language code to the language enum and fall back to English. One
 * takes the code from BaseTextManager.GetLang() when no language is set; the other takes the code
 * it is given and saves the result.
 */
using UnityEngine;

public class GlobalVars

{
    /// <summary>
    /// Backing field for Instance, which stays null until the first read.
    /// </summary>
    private static GlobalVars instance;

    public GlobalEnums.enumGame selectedGame;
    public GlobalEnums.enumDifficulty selectedDifficulty;
    public int selectedPack;
    public int selectedLevel;

    public int coins;

    public int coinsUsed;
    public int hint_all;
    public int hint_word;
    public int hint_letters;
    public int hint_first_letter;
    public int bonusUsed;

    public bool firstPlay = false;

    /// <summary>
    /// None means no language has been chosen yet, and the parameterless defaultLanguage() acts
    /// only in that state.
    /// </summary>
    public GlobalEnums.enumLanguage selectedLanguage = GlobalEnums.enumLanguage.None;
    public bool tuto = true;
    public int allPrice = 120;
    public int wordPrice = 60;
    public int lettersPrice = 30;
    public int firstLetterPrice = 15;
    public int allHintPrice = 180;
    public int randomHintPrice = 100;
    public bool soundActivate = true;


    public GlobalVars()
    {

    }

    public static GlobalVars Instance
    {
        get
        {

            // The instance is created on the first read, and that same object is returned
            // afterwards.
            if (instance == null)
            {
                instance = new GlobalVars();
            }

            return instance;
        }
    }

    /// <summary>
    /// Pads a number with leading zeros to five characters: for 42 the digits are "42", so 5 - 2 =
    /// 3 zeros are taken, giving "00042". A number longer than five characters gives a negative
    /// Substring length, which throws ArgumentOutOfRangeException.
    /// </summary>
    public static string int2String00000(int num)
    {

        string zeros = "00000";
        string digits = num + "";

        return zeros.Substring(0, zeros.Length - digits.Length) + digits;

    }

    /// <summary>
    /// Inserts a comma between each group of three digits, counted from the right. For example,
    /// 1234567 becomes "1,234,567", and values of up to three characters are returned unchanged.
    /// </summary>
    public static string coinsToString(int _coins)
    {
        string result="";
        string tempcoins=_coins.ToString();

        if (tempcoins.Length <= 3)
        {
            result = tempcoins;
        }
        else
        {
            
            // Walks the digits from the last one backwards and prepends each to the result, so the
            // string is built right to left.
            for (int i = 0; i < tempcoins.Length; i++)
            {
                // At i = 3, 6 and so on, a comma is prepended after the digit, so it lands between
                // that digit and the three digits already placed.
                if(i%3==0 && i!=0){
                    result=tempcoins[tempcoins.Length-1-i]+","+result;
                }else{
                    result=tempcoins[tempcoins.Length-1-i]+result;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Leaves any language already chosen untouched, so it only sets the device default on first
    /// run. It does not save the result.
    /// </summary>
    public void defaultLanguage(){

        if(Instance.selectedLanguage == GlobalEnums.enumLanguage.None){
            if(BaseTextManager.GetLang() == "da"){
                Instance.selectedLanguage = GlobalEnums.enumLanguage.da;
            }else if(BaseTextManager.GetLang() == "de")
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.de;
            }
            else if(BaseTextManager.GetLang() == "el")
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.el;
            }
            else if(BaseTextManager.GetLang() == "en")
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.en;
            }
            else if(BaseTextManager.GetLang() == "es")
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.es;
            }
            else if(BaseTextManager.GetLang() == "fi")
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.fi;
            }
            else if(BaseTextManager.GetLang() == "fr")
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.fr;
            }
            else if(BaseTextManager.GetLang() == "it")
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.it;
            }
            else if(BaseTextManager.GetLang() == "nl")
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.nl;
            }
            else if(BaseTextManager.GetLang() == "ptbr")
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.pt;
            }
            else if(BaseTextManager.GetLang() == "ru")
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.ru;
            }
            else
            {
                Instance.selectedLanguage = GlobalEnums.enumLanguage.en;
            }
        }
    }

    /// <summary>
    /// Sets the language whatever the current value is, so it overrides an earlier choice. Any
    /// unrecognised code becomes English.
    /// </summary>
    public void defaultLanguage(string language){

        if(language == "da"){
            Instance.selectedLanguage = GlobalEnums.enumLanguage.da;
        }else if(language == "de")
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.de;
        }
        else if(language == "el")
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.el;
        }
        else if(language == "en")
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.en;
        }
        else if(language == "es")
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.es;
        }
        else if(language == "fi")
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.fi;
        }
        else if(language == "fr")
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.fr;
        }
        else if(language == "it")
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.it;
        }
        else if(language == "nl")
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.nl;
        }
        else if(language == "pt")
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.pt;
        }
        else if(language == "ru")
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.ru;
        }
        else
        {
            Instance.selectedLanguage = GlobalEnums.enumLanguage.en;
        }
        // Saving runs after every branch, including the English fallback.
        ManagerPref.Instance.saveLanguage();
    }
}
