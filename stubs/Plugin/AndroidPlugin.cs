// Stands in for the native plugin's static Android calls: game services, app of the day, alerts and device info.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AndroidPlugin
{
	public static class GameServices
	{
		public static bool isSignedIn()
		{
			return PluginScript.signedIn();
		}

		public static class Achievements
		{
			/// <summary>Puts the steps of every defined or recorded id in achievments_step, then says the sync is done.</summary>
			public static void load()
			{
				foreach (KeyValuePair<string, int> kvp in PluginScript.Instance.achievementsForLoad())
				{
					Metrics.CollectionEventManager.achievments_step[kvp.Key] = kvp.Value;
				}
				Debug.Log("[Plugin] Achievements.load");
				Metrics.CollectionEventManager.raiseAchievmentsSync();
			}
		}
	}

	public static class Zalrivia
	{
		/// <summary>Answers at once with the one app of the day: "pname§iconurl§id§clickurl".</summary>
		public static void sendAppOfTheDay()
		{
			string app = "com.example.puzzle.one§https://icons.prehome.example/icons/aotd.png§42§https://store.example/app/com.example.puzzle.one";
			Debug.Log("[Plugin] sendAppOfTheDay " + app);
			AppOfTheDayU5.Instance.AppOfTheDayReady(app);
		}

		public static void logAppOfDayClick(string id)
		{
			Debug.Log("[Plugin] logAppOfDayClick " + id);
		}
	}

	public static class Alerts
	{
		public class Alert
		{
			public long timeMillis;
			public string title, message, tag;
		}

		/// <summary>Alerts scheduled since the last clear().</summary>
		public static List<Alert> scheduled = new List<Alert>();

		public static void clear()
		{
			scheduled.Clear();
			Debug.Log("[Plugin] Alerts.clear");
		}

		public static void add(long timeMillis, string title, string message, string tag)
		{
			scheduled.Add(new Alert { timeMillis = timeMillis, title = title, message = message, tag = tag });
			string when = DateTimeOffset.FromUnixTimeMilliseconds(timeMillis).ToString("u");
			Debug.Log("[Plugin] Alerts.add " + when + " " + tag + " " + title + ": " + message);
		}

		public static long currentTimeMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}

	public static class Core
	{
		const string UniqueIdKey = "AndroidPlugin.uniqueID";

		public static bool IsAmazon()
		{
			return false;
		}

		/// <summary>Made once, then kept in PlayerPrefs.</summary>
		public static string getUniqueID()
		{
			string id = PlayerPrefs.GetString(UniqueIdKey, "");
			if (id == "")
			{
				id = Guid.NewGuid().ToString("N");
				PlayerPrefs.SetString(UniqueIdKey, id);
				PlayerPrefs.Save();
			}
			return id;
		}
	}
}
