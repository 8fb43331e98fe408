/*
 * Keeps the game's lasting state in one object that survives scene loads. It reads level packs
 * from text resources and stores progress, coins, hints, settings and best time-attack scores in
 * PlayerPrefs, under keys built as "name|language|difficulty". Several writes (max pack, the user
 * record, time-attack scores) end in saveAllData, which flattens the user record and every
 * language and difficulty pair into one "/"-separated string and passes its UTF-8 bytes to the
 * plugin. Cloud data comes back whole through dataReceived and loadAllData, or key by key through
 * onCloudChange and then onCloudFinish, which resolves the staged pack and level values. Purchase
 * callbacks turn product ids into coins, and the ad helpers remember the last shown ad so HidePub
 * can close it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

public class ManagerPref : MonoBehaviour
{
    #region variables

    /// <summary>
    /// Set by the first Awake to run; any later copy destroys itself before it can replace this.
    /// </summary>
    private static ManagerPref instance;

    /// <summary>
    /// Pack counts per difficulty, read by loadAllPack and loadPourcentDifficultyUnlock to know how
    /// many packs to loop over, starting at pack 1.
    /// </summary>
    public int packAmountEasy = 3;
    public int packAmountMedium = 3;
    public int packAmountHard = 3;
    /// <summary>
    /// Divisor for a pack's unlock percentage: with 40 levels per pack, reaching level 10 of the
    /// current pack gives 25%.
    /// </summary>
    public int levelAmountByPack = 40;

    /// <summary>
    /// Overwritten by every LoadPack call and then by loadAllPack, so it holds whichever load ran
    /// last.
    /// </summary>
    public Pack currentPack;
    /// <summary>
    /// loadAllPack sets this to -1 when currentPack is the merge of all packs of a difficulty.
    /// </summary>
    public int currentPackNum;
    public GlobalEnums.enumDifficulty currentPackDifficulty;

    public GlobalEnums.enumLanguage currentLanguage;

    /// <summary>
    /// Cached copies refreshed from PlayerPrefs inside the save methods; the load methods always
    /// read PlayerPrefs directly.
    /// </summary>
    private int max_pack;
    private int max_level;
    /// <summary>
    /// -1 means no ad is recorded as shown; ShowPub sets it and HidePub resets it.
    /// </summary>
    public static int lastPubID=-1;

    /// <summary>
    /// Raised by onCloudChange and onCloudFinish whenever a local value is ahead of the cloud one;
    /// onCloudFinish pushes all local values and clears it.
    /// </summary>
    public bool cloudToSend;

    #endregion

    #region singleton

    public static ManagerPref Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            // Both the duplicate component and its GameObject are destroyed, and the return skips
            // DontDestroyOnLoad so the copy is not kept alive.
            GameObject.Destroy(this);
            GameObject.Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }


        // Keeps the object across scene changes, so the pack data, flags and the plugin callbacks
        // handled here stay available.
        GameObject.DontDestroyOnLoad(instance);
    }
    #endregion

    void Start()
    {
		PluginScript.Instance.initCloud();
    }

    #region inApp
    /// <summary>
    /// Runs the purchase flow only when buy is true. The product id maps to a coin amount; an id
    /// not in the list leaves the amount at 0, yet the dial, tracking and save still run.
    /// </summary>
    void OnInApp(bool buy, PluginProps.InAppType type, string idInApp)
    {
        if(buy)
        {
            int coinstoAdd = 0;
            if (idInApp == "com.renrivan.game.ios.Shuffle.InApp1")
            {
                coinstoAdd = 1000;
            }
            else if (idInApp == "com.renrivan.game.ios.Shuffle.InApp2")
            {
                coinstoAdd = 3000;
            }
            else if (idInApp == "com.renrivan.game.ios.Shuffle.InApp3")
            {
                coinstoAdd = 5000;
            }
            else if (idInApp == "com.renrivan.game.ios.Shuffle.InApp4")
            {
                coinstoAdd = 10000;
            }
            // Needs an active object named PanelDial in the loaded scene; if Find returns null,
            // GetComponent throws and the coins below are not added.
            dialScript dial = GameObject.Find("PanelDial").GetComponent<dialScript>();
            dial.buyCoins(coinstoAdd);
            dial.show(true);

			PluginScript.Instance.track("InApp/buyok/"+coinstoAdd);



			// Coins are added to the global state after the dial call, then savePrefUser writes
			// them locally and, through saveAllData, to the cloud before the shop display is
			// refreshed.
			GlobalVars.Instance.coins+=coinstoAdd;
            ManagerPref.Instance.savePrefUser();
            buyCoinsScript.Instance.Refresh();
        }
    }

    /// <summary>
    /// Same flow as OnInApp with another set of product ids; the coin amounts for the four ids
    /// match.
    /// </summary>
    void OnInAppWP8(bool buy, PluginProps.InAppType type, string idInApp)
    {
        if (buy)
        {
            int coinstoAdd = 0;
            if (idInApp == "com.renrivan.game.Shuffle.InApp.1000Coins")
            {
                coinstoAdd = 1000;
            }
            else if (idInApp == "com.renrivan.game.Shuffle.InApp.3000Coins")
            {
                coinstoAdd = 3000;
            }
            else if (idInApp == "com.renrivan.game.Shuffle.InApp.5000Coins")
            {
                coinstoAdd = 5000;
            }
            else if (idInApp == "com.renrivan.game.Shuffle.InApp.10000Coins")
            {
                coinstoAdd = 10000;
            }
            dialScript dial = GameObject.Find("PanelDial").GetComponent<dialScript>();
            dial.buyCoins(coinstoAdd);
            dial.show(true);

			PluginScript.Instance.track("InApp/buyok/"+coinstoAdd);



			GlobalVars.Instance.coins+=coinstoAdd;
            ManagerPref.Instance.savePrefUser();
            buyCoinsScript.Instance.Refresh();
        }
    }
    #endregion

    #region Charge packs and levels
    /// <summary>
    /// Charge tous les packs de la difficulté dans l'objet currentPack
    /// </summary>
    public void loadAllPack(GlobalEnums.enumLanguage language, GlobalEnums.enumDifficulty difficulty)
    {
        // A difficulty not listed in the switch leaves amountPack at 0, so the loop never runs and
        // currentPack ends up with no levels.
        int amountPack=0;
        switch (difficulty)
        {
            case GlobalEnums.enumDifficulty.Easy:
                amountPack = packAmountEasy;
                break;
            case GlobalEnums.enumDifficulty.Medium:
                amountPack = packAmountMedium;
                break;
            case GlobalEnums.enumDifficulty.Hard:
                amountPack = packAmountHard;
                break;
        }

        currentLanguage = language;
        currentPackNum = -1;
        currentPackDifficulty = difficulty;

        // Levels of packs 1 to amountPack are appended in order into one list; each LevelNfo keeps
        // its own pack number, so levels from different packs stay apart.
        Pack tempPack = new Pack();
        for (int i = 1; i <= amountPack; i++)
        {
            tempPack.levels.AddRange(LoadPack(language, difficulty, i).levels);
        }

        // Must come after the loop because each LoadPack call replaces currentPack with the single
        // pack it read.
        currentPack = tempPack;
        currentPack.language = language;
        currentPack.difficulty = difficulty;
    }

    /// <summary>
    /// Charge un pack dans un objet et retourne l'objet pack
    /// </summary>
    public Pack LoadPack(GlobalEnums.enumLanguage language, GlobalEnums.enumDifficulty difficulty, int packNum)
    {
        TextAsset packText;
        switch (difficulty)
        {
            case GlobalEnums.enumDifficulty.Easy:
                // The path joins the language name, difficulty and pack number: a language L, Easy
                // and pack 2 give "levels/L_easy_02".
                packText = (TextAsset)Resources.Load("levels/" +language.ToString() + "_easy_0" + packNum.ToString(), typeof(TextAsset));
                break;
            case GlobalEnums.enumDifficulty.Medium:
                packText = (TextAsset)Resources.Load("levels/" +language.ToString() + "_medium_0" + packNum.ToString(), typeof(TextAsset));
                break;
            case GlobalEnums.enumDifficulty.Hard:
                packText = (TextAsset)Resources.Load("levels/" +language.ToString() + "_hard_0" + packNum.ToString(), typeof(TextAsset));
                break;
            default:
                // Any other difficulty value loads the easy file.
                packText = (TextAsset)Resources.Load("levels/" + language.ToString() + "_easy_0" + packNum.ToString(), typeof(TextAsset));
                break;
        }

        Pack packLoad = new Pack();
        packLoad.difficulty = difficulty;
        packLoad.packNum = packNum;
        packLoad.language = language;
        packLoad.currentLevel =0;

        // Pack format: levels are separated by "@", rows by a newline and cells by "|". If
        // Resources.Load found no file, packText is null and this line throws.
        string[] levels = packText.ToString().Split("@".ToCharArray());

        for (int i = 0; i < levels.Length; i++)
        {
            // Blank chunks are skipped, such as the one before a leading "@" or after a trailing
            // one.
            if (levels[i].Trim() != string.Empty)
            {
                List<string[]> levelStruct = new List<string[]>();
                string[] levelLines = levels[i].Split("\n".ToCharArray());
                foreach (string line in levelLines)
                {
                    // Blank rows are dropped; Trim is used only for this test, so the cells keep
                    // their own spacing.
                    if (line.Trim() != string.Empty)
                    {
                        levelStruct.Add(line.Split("|".ToCharArray()));
                    }
                }
                // i counts every "@" chunk, blank ones included, so indexes can skip values:
                // "@A@@B" gives chunks "", "A", "", "B", and the two levels get indexes 1 and 3.
                packLoad.levels.Add(new LevelNfo(packNum, i, levelStruct));
            }
        }
        // Side effect: loading a single pack also makes it the current pack.
        currentPack = packLoad;


        return packLoad;
    }
    #endregion

    #region gestion levels and packs
    /// <summary>
    /// Only raises the stored value. When it does, it writes, saves and pushes the full data set to
    /// the cloud through saveAllData.
    /// </summary>
    public void save_max_pack(GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty, int numPack)
    {
        max_pack = load_max_pack(langue, difficulty);

        if (max_pack < numPack)
        {
            PlayerPrefs.SetInt("max_pack|" + langue + "|" + difficulty, numPack);
            PlayerPrefs.Save();
			saveAllData();
            max_pack = numPack;
        }
    }

    public int load_max_pack(GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty)
    {
        // Enum values are added to the key by name, as in "max_pack|L|Easy". A missing key returns
        // 1, so pack 1 counts as reached on a fresh install.
        int temp = PlayerPrefs.GetInt("max_pack|" + langue + "|" + difficulty, -1);
        if (temp == -1)
        {
            return 1;
        }
        return temp;
    }

    /// <summary>
    /// Only raises the stored level. Unlike save_max_pack, it does not call saveAllData; the new
    /// level reaches the cloud on the next save that does.
    /// </summary>
    public void save_max_level(GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty, int numLevel)
    {
        max_level = load_max_level(langue, difficulty);

        if (max_level < numLevel)
        {
            PlayerPrefs.SetInt("max_level|" + langue.ToString() + "|" + difficulty, numLevel);
            PlayerPrefs.Save();
            max_level = numLevel;
        }
    }

    /// <summary>
    /// The only method here that lowers a level: it writes 0 locally and also sends the same key to
    /// the plugin's per-key cloud save.
    /// </summary>
    public void setMaxLevelToZero(GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty)
    {
        PlayerPrefs.SetInt("max_level|" + langue.ToString() + "|" + difficulty, 0);
		PluginScript.Instance.saveIntForCloudIOS("max_level|" + langue.ToString() + "|" + difficulty, 0);
		PlayerPrefs.Save();
    }

    public int load_max_level(GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty)
    {
        // A missing key returns 0, so no level of the current pack counts as done.
        int temp = PlayerPrefs.GetInt("max_level|" + langue + "|" + difficulty, -1);
        if (temp == -1)
        {
            return 0;
        }
        return temp;
    }

    #endregion

    #region save/load coins/hints + user

    /// <summary>
    /// The user record is seven comma-separated integers: coins, hint_all, hint_word, hint_letters,
    /// hint_first_letter, coinsUsed, bonusUsed. loadPrefUser, saveAllData, loadAllData and
    /// onCloudChange all read it by position, so this order must not change.
    /// </summary>
    public void savePrefUser()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(GlobalVars.Instance.coins.ToString()).Append(",")
          .Append(GlobalVars.Instance.hint_all.ToString()).Append(",")
          .Append(GlobalVars.Instance.hint_word.ToString()).Append(",")
          .Append(GlobalVars.Instance.hint_letters.ToString()).Append(",")
          .Append(GlobalVars.Instance.hint_first_letter.ToString()).Append(",")
          .Append(GlobalVars.Instance.coinsUsed.ToString()).Append(",")
          .Append(GlobalVars.Instance.bonusUsed.ToString());

        PlayerPrefs.SetString("user", sb.ToString());
        PlayerPrefs.Save();

		// Every user save is also pushed to the cloud with the full progress set.
		saveAllData();
    }

    public void loadPrefUser()
    {
        string temp = PlayerPrefs.GetString("user", string.Empty );
        if (temp != string.Empty)
        {
            // A record with fewer than seven fields throws IndexOutOfRangeException, and a field
            // that is not a number makes int.Parse throw.
            string[] split = temp.Split(",".ToCharArray());

            GlobalVars.Instance.coins = int.Parse(split[0]);
            GlobalVars.Instance.hint_all = int.Parse(split[1]);
            GlobalVars.Instance.hint_word = int.Parse(split[2]);
            GlobalVars.Instance.hint_letters = int.Parse(split[3]);
            GlobalVars.Instance.hint_first_letter = int.Parse(split[4]);
            GlobalVars.Instance.coinsUsed = int.Parse(split[5]);
            GlobalVars.Instance.bonusUsed = int.Parse(split[6]);
        }
        else
        {
            // A missing record gives a new player 30 coins, one hint of each kind and zero usage
            // counters.
            GlobalVars.Instance.coins = 30;
            GlobalVars.Instance.hint_all = 1;
            GlobalVars.Instance.hint_word = 1;
            GlobalVars.Instance.hint_letters = 1;
            GlobalVars.Instance.hint_first_letter = 1;
            GlobalVars.Instance.coinsUsed =0;
            GlobalVars.Instance.bonusUsed =0;
        }
    }

    #endregion

    #region settings

    public void saveSettings()
    {
        StringBuilder sb = new StringBuilder();
        // bool.ToString writes "True" or "False", which bool.Parse reads back. The trailing comma
        // leaves an empty third field that loadSettings ignores.
        sb.Append(GlobalVars.Instance.soundActivate.ToString()).Append(",")
          .Append(GlobalVars.Instance.tuto.ToString()).Append(",");

        PlayerPrefs.SetString("settings", sb.ToString());
        PlayerPrefs.Save();

        
    }

    public void loadSettings()
    {
        string temp = PlayerPrefs.GetString("settings", string.Empty);
        if (temp != string.Empty)
        {
            string[] split = temp.Split(",".ToCharArray());

            GlobalVars.Instance.soundActivate = bool.Parse(split[0]);
            GlobalVars.Instance.tuto = bool.Parse(split[1]);
        }
        else
        {
            GlobalVars.Instance.soundActivate =true;
            GlobalVars.Instance.tuto = true;
        }
    }

    public void saveLanguage()
    {
        // The language is stored by enum name; loadLanguage passes that string back to GlobalVars.
        PlayerPrefs.SetString("language", GlobalVars.Instance.selectedLanguage.ToString() );
        PlayerPrefs.Save();
    }

    public void loadLanguage()
    {
        string temp = PlayerPrefs.GetString("language", string.Empty);
        if (temp != string.Empty)
        {
            // A stored name goes to the overload that takes a string; with none stored, the
            // parameterless defaultLanguage() runs.
            GlobalVars.Instance.defaultLanguage(temp);
        }
        else
        {
            GlobalVars.Instance.defaultLanguage();
        }
    }
    #endregion

    #region pourcent

    public int loadPourcentPackUnlock(GlobalEnums.enumLanguage language, GlobalEnums.enumDifficulty difficulty, int packNum)
    {
        int max_packUnlock = load_max_pack(language, difficulty);
        int max_levelUnlock = load_max_level(language, difficulty);

        // Packs before the furthest reached pack count as 100%, packs after it as 0%, and the
        // reached pack uses its level fraction rounded up. With 40 levels and max level 13, that
        // is 1300 / 40 = 32.5, so 33.
        if (packNum < max_packUnlock)
        {
            //le pack est unloc a 100%
            return 100;
        }
        else if (packNum > max_packUnlock)
        {
            //pack non débloqué pas de dot
            return 0;
        }
        else
        {
            //la pourcentage est le niveau max unlock x100/levelAmountByPack
            return Mathf.CeilToInt(max_levelUnlock * 100f / levelAmountByPack);
        }
    }


    /// <summary>
    /// Averages the per-pack percentages and rounds up. With 3 packs, max pack 2 and max level 10
    /// of 40: (100 + 25 + 0) / 3 = 41.67, so 42.
    /// </summary>
    public int loadPourcentDifficultyUnlock(GlobalEnums.enumLanguage language, GlobalEnums.enumDifficulty difficulty)
    {
        int amountPack = 0;

        switch (difficulty)
        {
            case GlobalEnums.enumDifficulty.Easy:
                amountPack = packAmountEasy;
                break;
            case GlobalEnums.enumDifficulty.Medium:
                amountPack = packAmountMedium;
                break;
            case GlobalEnums.enumDifficulty.Hard:
                amountPack = packAmountHard;
                break;
        }

        float totalPourcent = 0;
        for (int i = 1; i <= amountPack; i++)
        {
            totalPourcent += loadPourcentPackUnlock(language, difficulty, i);
        }

        totalPourcent = totalPourcent / amountPack;

        return Mathf.CeilToInt(totalPourcent);
    }

    #endregion

    #region score Time Attack

    public int loadScoreTimeAttack(GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty)
    {
        // A missing key, like a stored -1, reads as a score of 0.
        int temp = PlayerPrefs.GetInt("TimeAttack|" + langue + "|" + difficulty, -1);
        if (temp != -1)
        {
            return temp;
        }
        return 0;
    }

    public void saveScoreTimeAttack(GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty, int score)
    {
        // Only a higher score is kept. saveAllData can run before PlayerPrefs.Save because it
        // reads the score back through PlayerPrefs.GetInt, which already returns the new value.
        if (score > loadScoreTimeAttack(langue, difficulty))
        {
            PlayerPrefs.SetInt("TimeAttack|" + langue + "|" + difficulty, score);
            saveAllData();
            PlayerPrefs.Save();
        }
    }
    #endregion

    #region dateSave

    public void saveDate(DateTime date)
    {
        // The invariant culture gives the same text format on every device, so loadDateSaved can
        // parse it back whatever the locale.
        PlayerPrefs.SetString("date", date.ToString(System.Globalization.CultureInfo.InvariantCulture) );
        PlayerPrefs.Save();
    }

    public DateTime loadDateSaved()
    {
        string temp = PlayerPrefs.GetString("date", string.Empty );
        if (temp != string.Empty)
        {
            return DateTime.Parse(temp, System.Globalization.CultureInfo.InvariantCulture);
        }
        // With no date saved, DateTime.MinValue is returned.
        return DateTime.MinValue;
    }

    #endregion


    #region finished difficulty
    public void saveFinishedDifficulty( GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty)
    {
        // Marks a difficulty as finished by raising the level to levelAmountByPack and the pack to
        // 3; both calls only raise, so progress that is already higher stays.
        save_max_level(langue, difficulty, levelAmountByPack);
        save_max_pack(langue, difficulty, 3);
    }
    #endregion


    #region SaveList Words
    /// <summary>
    /// The strings of each inner list are joined with no separator, and a comma follows each inner
    /// list: [["a","b"],["c"]] is stored as "ab,c,".
    /// </summary>
    public void saveWords(GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty, List<List<string>> wordsFound)
    {
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < wordsFound.Count; i++)
        {
            for (int j = 0; j < wordsFound[i].Count; j++)
            {
                sb.Append(wordsFound[i][j]);
            }
            sb.Append(",");
        }

        PlayerPrefs.SetString("words|" + langue + "|" + difficulty, sb.ToString());
        PlayerPrefs.Save();
    }

    public List<string> loadWords(GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty)
    {
        // The stored text is split on commas and blank parts are dropped, so "ab,c," comes back as
        // ["ab","c"].
        string temp = PlayerPrefs.GetString("words|"+langue+"|"+difficulty, string.Empty);
        if (temp != string.Empty)
        {
            List<string> result = new List<string>();

            string[] split = temp.Split(",".ToCharArray());
            for (int i = 0; i < split.Length; i++)
            {
                if (split[i] != string.Empty)
                    result.Add(split[i]);
            }
            return result;
        }

        // Returns null, not an empty list, when nothing is stored; after resetWords the key holds
        // an empty string, which also leads here.
        return null;
    }

    public void resetWords(GlobalEnums.enumLanguage langue, GlobalEnums.enumDifficulty difficulty)
    {
        PlayerPrefs.SetString("words|" + langue + "|" + difficulty, string.Empty);
        PlayerPrefs.Save();
    }

    #endregion

    #region  cloud

	/// <summary>
	/// Builds "user|c,h,h,h,h,u,b", then for each language and difficulty "/TimeAttack|L|D|n",
	/// "/max_level|L|D|n" and "/max_pack|L|D|n". loadAllData depends on max_level coming just
	/// before max_pack for the same pair.
	/// </summary>
	void saveAllData()
	{
		StringBuilder sbuser = new StringBuilder();
		sbuser.Append(GlobalVars.Instance.coins.ToString()).Append(",")
			.Append(GlobalVars.Instance.hint_all.ToString()).Append(",")
				.Append(GlobalVars.Instance.hint_word.ToString()).Append(",")
				.Append(GlobalVars.Instance.hint_letters.ToString()).Append(",")
				.Append(GlobalVars.Instance.hint_first_letter.ToString()).Append(",")
				.Append(GlobalVars.Instance.coinsUsed.ToString()).Append(",")
				.Append(GlobalVars.Instance.bonusUsed.ToString());

		string temp = "user|"+sbuser.ToString();


		foreach (GlobalEnums.enumLanguage langue in Enum.GetValues(typeof(GlobalEnums.enumLanguage))) 
		{
			foreach (GlobalEnums.enumDifficulty difficulty in Enum.GetValues(typeof(GlobalEnums.enumDifficulty))) 
			{
				// Values are read through the load methods, so a missing key is sent as its
				// default: 0 for scores and levels, 1 for packs.
				temp+="/TimeAttack|"+langue+"|"+difficulty+"|"+loadScoreTimeAttack(langue,difficulty).ToString();
				temp+="/max_level|"+langue+"|"+difficulty+"|"+load_max_level(langue,difficulty).ToString();
				temp+="/max_pack|"+langue+"|"+difficulty+"|"+load_max_pack(langue,difficulty).ToString();
			}

		}
		Debug.Log("///saveAllData : "+temp);
		byte[] data = System.Text.Encoding.UTF8.GetBytes(temp);
		PluginScript.Instance.saveDataForCloud(data);

	}

	/// <summary>
	/// With data, the cloud copy is merged into local state. With null, savePrefUser runs, which
	/// saves the local record and pushes the full local set through saveAllData.
	/// </summary>
	public void dataReceived(byte[] data)
	{
        Debug.Log("///data recieved byte");
        if(data != null)
        {
            string receivedKeyvalue = System.Text.Encoding.UTF8.GetString(data);
            Debug.Log("///dataReceived : " + receivedKeyvalue);
            loadAllData(receivedKeyvalue);
        }
        else
        {
            savePrefUser();
        }
		
	}

	/// <summary>
	/// Merges a saveAllData string into local state: a higher cloud coinsUsed brings coins and
	/// hints, a higher bonusUsed brings hints, a higher time-attack score wins, and pack and level
	/// move as a pair. It ends by saving and pushing the merged result back through savePrefUser.
	/// </summary>
	void loadAllData(string data)
	{
		int tempScore=0;
		int tempLoaded=0;
		int tempLevel=0;
		string[] split = data.Split("/".ToCharArray());
		

		for (int i = 0; i < split.Length; i++)
		{
			
			string[] subsplit = split[i].Split("|".ToCharArray());
			switch(subsplit[0])
			{
			case "user":
				string[] temp = subsplit[1].Split(",".ToCharArray());

				// Example: local coinsUsed 50 and cloud 80, so the cloud coins and hints are
				// taken; with cloud 30 the local values stay.
				if (int.Parse(temp[5]) > GlobalVars.Instance.coinsUsed) 
				{
					GlobalVars.Instance.coinsUsed = int.Parse(temp[5]);
					GlobalVars.Instance.coins = int.Parse(temp[0]);
					GlobalVars.Instance.hint_all = int.Parse(temp[1]);
					GlobalVars.Instance.hint_word = int.Parse(temp[2]);
					GlobalVars.Instance.hint_letters = int.Parse(temp[3]);
					GlobalVars.Instance.hint_first_letter = int.Parse(temp[4]);

				}
				if (int.Parse(temp[6]) > GlobalVars.Instance.bonusUsed)
				{
					GlobalVars.Instance.bonusUsed = int.Parse(temp[6]);
					GlobalVars.Instance.hint_all = int.Parse(temp[1]);
					GlobalVars.Instance.hint_word = int.Parse(temp[2]);
					GlobalVars.Instance.hint_letters = int.Parse(temp[3]);
					GlobalVars.Instance.hint_first_letter = int.Parse(temp[4]);
				}
				
				break;
			case "TimeAttack":
				tempScore = int.Parse(subsplit[3]);
				// A missing local score reads as -1, so any cloud score of 0 or more is written.
				tempLoaded= PlayerPrefs.GetInt(subsplit[0]+"|"+subsplit[1]+"|"+subsplit[2], -1);
				
				if(tempScore>tempLoaded)
				{
					PlayerPrefs.SetInt(subsplit[0]+"|"+subsplit[1]+"|"+subsplit[2], tempScore);
					
				}
				break;
			case "max_level":
				// le level compte dans son pack : il est pris avec le max_pack qui le suit
				tempLevel = int.Parse(subsplit[3]);
				break;
				
			case "max_pack":
				tempScore = int.Parse(subsplit[3]);
				tempLoaded= PlayerPrefs.GetInt(subsplit[0]+"|"+subsplit[1]+"|"+subsplit[2], 1);
				
				// comme onCloudFinish : le pack le plus loin avec son level, ou le plus grand level du même pack
				if(tempScore>tempLoaded || (tempScore==tempLoaded && tempLevel>PlayerPrefs.GetInt("max_level|"+subsplit[1]+"|"+subsplit[2], 0)))
				{
					PlayerPrefs.SetInt(subsplit[0]+"|"+subsplit[1]+"|"+subsplit[2], tempScore);
					PlayerPrefs.SetInt("max_level|"+subsplit[1]+"|"+subsplit[2], tempLevel);
				}
				break;
			}
		}

		PlayerPrefs.Save();
        savePrefUser();
	}

    


    /// <summary>
    /// keyvalue holds "key/value", where the value is either the user record or one integer. Pack
    /// and level values are only staged under "temp" plus the key, because onCloudFinish must
    /// compare them as a pair; time-attack scores are merged here right away.
    /// </summary>
    void onCloudChange(string keyvalue)
    {
        // change key=value : comparer avec nos local : le + grand est mis en pref et save avec le préfix temp
        int tempScore=0;
        int tempLoaded=0;
        
        string[] split = keyvalue.Split("/".ToCharArray());
        if (split[0].Equals("user"))
        {
            string[] temp = split[1].Split(",".ToCharArray());

            // The same coinsUsed and bonusUsed rules as loadAllData, except that keeping the local
            // side also sets cloudToSend.
            if (int.Parse(temp[5]) > GlobalVars.Instance.coinsUsed)
            {
                GlobalVars.Instance.coinsUsed = int.Parse(temp[5]);
                GlobalVars.Instance.coins = int.Parse(temp[0]);
                GlobalVars.Instance.hint_all = int.Parse(temp[1]);
                GlobalVars.Instance.hint_word = int.Parse(temp[2]);
                GlobalVars.Instance.hint_letters = int.Parse(temp[3]);
                GlobalVars.Instance.hint_first_letter = int.Parse(temp[4]);
            }
            else
            {
                cloudToSend = true;
            }
            if (int.Parse(temp[6]) > GlobalVars.Instance.bonusUsed)
            {
                GlobalVars.Instance.bonusUsed = int.Parse(temp[6]);
                GlobalVars.Instance.hint_all = int.Parse(temp[1]);
                GlobalVars.Instance.hint_word = int.Parse(temp[2]);
                GlobalVars.Instance.hint_letters = int.Parse(temp[3]);
                GlobalVars.Instance.hint_first_letter = int.Parse(temp[4]);
            }
            else
            {
                cloudToSend = true;
            }

            // Saves the merged record and pushes the full set to the cloud.
            savePrefUser();
        }
        else
        {
            string[] subsplit = split[0].Split("|".ToCharArray());

            switch (subsplit[0])
            {
                case "max_pack":
                    tempScore = int.Parse(split[1]);
                    // No PlayerPrefs.Save is needed before onCloudFinish runs, because it reads
                    // the staged value back from PlayerPrefs in the same session.
                    PlayerPrefs.SetInt("temp" + split[0], tempScore);

                    break;

                case "max_level":
                    tempScore = int.Parse(split[1]);
                    PlayerPrefs.SetInt("temp" + split[0], tempScore);
                    break;

                case "TimeAttack":
                    tempScore = int.Parse(split[1]);
                    tempLoaded = PlayerPrefs.GetInt(split[0], -1);

                    if (tempScore > tempLoaded)
                    {
                        PlayerPrefs.SetInt(split[0], tempScore);
                        PlayerPrefs.Save();
                    }
                    else if (tempScore < tempLoaded)
                    {
                        cloudToSend = true;
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// For each language and difficulty, compares the staged pack and level with the local ones.
    /// Defaults of level 0 and pack 1 match the local defaults, so a pair never staged counts as
    /// equal.
    /// </summary>
    void onCloudFinish()
    {
        string lang="";
        string dif="";
        foreach (GlobalEnums.enumLanguage langue in Enum.GetValues(typeof(GlobalEnums.enumLanguage))) 
        {
            lang = langue.ToString();
            foreach (GlobalEnums.enumDifficulty difficulty in Enum.GetValues(typeof(GlobalEnums.enumDifficulty))) 
            {
                dif = difficulty.ToString();

                int score = PlayerPrefs.GetInt("tempmax_level|" + lang + "|" + dif, 0);
                int pack = PlayerPrefs.GetInt("tempmax_pack|" + lang + "|" + dif, 1);

                int max_pack = load_max_pack(langue,difficulty);
                int max_level = load_max_level(langue, difficulty);

                // Same pack: a higher cloud level is taken, a lower one marks local as ahead.
                // Cloud pack further: its pack and level replace both. Cloud pack behind: local is
                // ahead.
                if (pack == max_pack)
                {
                    if (score > max_level)
                    {
                        PlayerPrefs.SetInt("max_level|" + lang + "|" + dif, score);
                        PlayerPrefs.Save();
                    }
                    else if (score < max_level)
                    {
                        cloudToSend = true;
                    }
                }
                else if (pack > max_pack)
                {
                    PlayerPrefs.SetInt("max_level|" + lang + "|" + dif, score);
                    PlayerPrefs.SetInt("max_pack|" + lang + "|" + dif, pack);
                    PlayerPrefs.Save();
                }
                else
                {
                    cloudToSend = true;
                }
            }
        }

        // When local is ahead anywhere, every score, level and pack is sent to the cloud key by
        // key, the staged values are reset to their defaults so the next round starts clean, and
        // the flag is cleared.
        if (cloudToSend)
        {
            
            foreach (GlobalEnums.enumLanguage langue in Enum.GetValues(typeof(GlobalEnums.enumLanguage))) 
            {
                foreach (GlobalEnums.enumDifficulty difficulty in Enum.GetValues(typeof(GlobalEnums.enumDifficulty))) 
                {
					PluginScript.Instance.saveIntForCloudIOS("TimeAttack|" + langue + "|" + difficulty, loadScoreTimeAttack(langue,difficulty));
					PluginScript.Instance.saveIntForCloudIOS("max_level|" + langue + "|" + difficulty, load_max_level(langue,difficulty));
					PluginScript.Instance.saveIntForCloudIOS("max_pack|" + langue + "|" + difficulty, load_max_pack(langue,difficulty));

                    PlayerPrefs.SetInt("tempmax_level|" + langue + "|" + difficulty, 0);
                    PlayerPrefs.SetInt("tempmax_pack|" + langue + "|" + difficulty, 1);
                    PlayerPrefs.Save();
                }
            }
            saveSettings();
            cloudToSend = false;
        }
    }
	#endregion

    public static void ShowPub(int id)
    {
		// The two zero arguments are passed as given; the id is recorded so HidePub knows which ad
		// to close.
		PluginScript.Instance.showPub(id, 0, 0);
        lastPubID=id;
    }

	public static void HidePub()
	{
        // Does nothing when no ad is recorded; resetting to -1 afterwards makes a second call a
        // no-op.
        if (lastPubID < 0) return;
		PluginScript.Instance.hidePub(lastPubID);
        lastPubID=-1;
    }
}
