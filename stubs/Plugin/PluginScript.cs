// Stands in for the native plugin bridge: ads, tracking, sign-in, achievements, cloud save and billing, all answered on this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public class PluginScript : MonoBehaviour
{
	public class Achievement
	{
		public string id;
		public int maximum;
	}

	const string PName = "com.example.game.shuffle";
	const string SignedInKey = "PluginScript.signedIn";
	const string AchievementsKey = "PluginScript.achievements";
	const int DefaultMaximum = 10;

	static PluginScript instance;

	public string googlshare = "https://store.example/app/" + PName;

	Dictionary<string, int> maximums = new Dictionary<string, int>();
	bool paidForTests;

	public static PluginScript Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("PluginScript");
				instance = go.AddComponent<PluginScript>();
				DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}

	static void say(string line)
	{
		Debug.Log("[Plugin] " + line);
	}

	public void track(string path) { say("track " + path); }
	public void showPub(int id, int x, int y) { say("showPub " + id + " at " + x + "," + y); }
	public void hidePub(int id) { say("hidePub " + id); }
	public void showPromo() { say("showPromo"); }
	public void startAsk4Rate() { say("startAsk4Rate"); }
	public void showAsk4Rate() { say("showAsk4Rate"); }
	public void showMoreGames() { say("showMoreGames"); }
	public void showOtherGames() { say("showOtherGames"); }
	public void showWeb(string title, string url) { say("showWeb " + title + " " + url); }
	public void showFacebook(string id) { say("showFacebook " + id); }
	public void showAchievements() { say("showAchievements"); }
	public void showLeaderboards() { say("showLeaderboards"); }
	public void showLeaderboardAchievements() { say("showLeaderboardAchievements"); }

	public void share(string text, string subject, string title, string url)
	{
		say("share " + title + " | " + subject + " | " + text + " | " + url);
	}

	public string getPName()
	{
		return PName;
	}

	/// <summary>The region of LANG (fr_CA.UTF-8 gives "CA"); "US" when there is none.</summary>
	public string getCountryCode()
	{
		string lang = Environment.GetEnvironmentVariable("LANG");
		if (!string.IsNullOrEmpty(lang))
		{
			int cut = lang.IndexOfAny(new char[] { '.', '@' });
			if (cut >= 0)
			{
				lang = lang.Substring(0, cut);
			}
			int sep = lang.IndexOf('_');
			if (sep >= 0 && lang.Length - sep - 1 == 2)
			{
				return lang.Substring(sep + 1).ToUpperInvariant();
			}
		}
		return "US";
	}

	internal static bool signedIn()
	{
		return PlayerPrefs.GetInt(SignedInKey, 0) == 1;
	}

	public bool isSignedIn()
	{
		return signedIn();
	}

	public void GPGSLogin()
	{
		PlayerPrefs.SetInt(SignedInKey, 1);
		PlayerPrefs.Save();
		say("GPGSLogin signed in");
		MyEventHandler.raiseSignInSucceeded();
	}

	public void GPGSLogout()
	{
		PlayerPrefs.SetInt(SignedInKey, 0);
		PlayerPrefs.Save();
		say("GPGSLogout signed out");
		MyEventHandler.raiseSignInCanceled();
	}

	/// <summary>Recorded steps by id, kept in PlayerPrefs as lines "id=steps".</summary>
	internal static Dictionary<string, int> loadAchievementSteps()
	{
		Dictionary<string, int> steps = new Dictionary<string, int>();
		foreach (string line in PlayerPrefs.GetString(AchievementsKey, "").Split('\n'))
		{
			int sep = line.LastIndexOf('=');
			int n;
			if (sep > 0 && int.TryParse(line.Substring(sep + 1), out n))
			{
				steps[line.Substring(0, sep)] = n;
			}
		}
		return steps;
	}

	static void saveAchievementSteps(Dictionary<string, int> steps)
	{
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, int> kvp in steps)
		{
			sb.Append(kvp.Key).Append('=').Append(kvp.Value).Append('\n');
		}
		PlayerPrefs.SetString(AchievementsKey, sb.ToString());
		PlayerPrefs.Save();
	}

	public Achievement GetAchievment(string id)
	{
		return new Achievement { id = id, maximum = maximums.ContainsKey(id) ? maximums[id] : DefaultMaximum };
	}

	/// <summary>Defines an achievement as the service's console does: its maximum (10 otherwise); a load reports it.</summary>
	public void setAchievementMaximum(string id, int maximum)
	{
		maximums[id] = maximum;
	}

	/// <summary>Every achievement defined or recorded, with its recorded steps (0 when none).</summary>
	internal Dictionary<string, int> achievementsForLoad()
	{
		Dictionary<string, int> steps = loadAchievementSteps();
		foreach (string id in maximums.Keys)
		{
			if (!steps.ContainsKey(id))
			{
				steps[id] = 0;
			}
		}
		return steps;
	}

	public void submitAchievement(string id)
	{
		Dictionary<string, int> steps = loadAchievementSteps();
		steps[id] = GetAchievment(id).maximum;
		saveAchievementSteps(steps);
		say("submitAchievement " + id);
	}

	/// <summary>Adds steps, never past the maximum (as the service does).</summary>
	public void submitAchievementIncrement(string id, int n)
	{
		Dictionary<string, int> steps = loadAchievementSteps();
		int now = steps.ContainsKey(id) ? steps[id] : 0;
		steps[id] = Math.Min(GetAchievment(id).maximum, now + Math.Max(0, n));
		saveAchievementSteps(steps);
		say("submitAchievementIncrement " + id + " +" + n + " = " + steps[id]);
	}

	string cloudFolder()
	{
		return Application.persistentDataPath + "/cloud";
	}

	/// <summary>The stored "key/value" lines, in the order first stored.</summary>
	List<string> readCloudKeys()
	{
		string path = cloudFolder() + "/keys";
		List<string> lines = new List<string>();
		if (File.Exists(path))
		{
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				if (line.IndexOf('/') > 0)
				{
					lines.Add(line);
				}
			}
		}
		return lines;
	}

	public void saveDataForCloud(byte[] data)
	{
		Directory.CreateDirectory(cloudFolder());
		File.WriteAllBytes(cloudFolder() + "/data", data);
		say("saveDataForCloud " + data.Length + " bytes");
	}

	public void saveIntForCloudIOS(string key, int value)
	{
		List<string> lines = readCloudKeys();
		string line = key + "/" + value;
		int at = lines.FindIndex(l => l.Substring(0, l.LastIndexOf('/')) == key);
		if (at >= 0)
		{
			lines[at] = line;
		}
		else
		{
			lines.Add(line);
		}
		Directory.CreateDirectory(cloudFolder());
		File.WriteAllLines(cloudFolder() + "/keys", lines, new UTF8Encoding(false));
		say("saveIntForCloudIOS " + line);
	}

	public void initCloud()
	{
		say("initCloud");
		StartCoroutine(answerCloud());
	}

	IEnumerator answerCloud()
	{
		yield return null;
		ManagerPref pref = ManagerPref.Instance;
		if (pref == null)
		{
			say("initCloud: no ManagerPref to answer");
			yield break;
		}
		string dataPath = cloudFolder() + "/data";
		byte[] data = File.Exists(dataPath) ? File.ReadAllBytes(dataPath) : null;
		List<string> keys = readCloudKeys();
		pref.dataReceived(data);
		foreach (string keyvalue in keys)
		{
			pref.SendMessage("onCloudChange", keyvalue);
		}
		pref.SendMessage("onCloudFinish");
	}

	/// <summary>For tests only: makes the store answer paid (true) or unpaid (false, the default).</summary>
	public void answerPaidForTests(bool paid)
	{
		paidForTests = paid;
	}

	public void buyInApp(string idInApp)
	{
		say("buyInApp " + idInApp);
		StartCoroutine(answerInApp(idInApp));
	}

	IEnumerator answerInApp(string idInApp)
	{
		yield return null;
		bool paid = paidForTests;
		PluginProps.InAppType type = paid ? PluginProps.InAppType.InAppBuyed : PluginProps.InAppType.InAppFailed;
		say("inApp answer " + idInApp + " " + type);
		ManagerPref pref = ManagerPref.Instance;
		if (pref == null)
		{
			yield break;
		}
		MethodInfo onInApp = typeof(ManagerPref).GetMethod("OnInApp", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
			null, new Type[] { typeof(bool), typeof(PluginProps.InAppType), typeof(string) }, null);
		onInApp.Invoke(pref, new object[] { paid, type, idInApp });
	}
}
