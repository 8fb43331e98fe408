using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test: a fresh engine, a new GAME_DATA folder, English, and the errors the game logs.</summary>
	public abstract class GameTest : IDisposable
	{
		protected static readonly string Root = FindRoot();
		protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		protected readonly List<string> errors = new List<string>();
		readonly CultureInfo culture = CultureInfo.CurrentCulture;
		protected Driver driver;

		protected GameTest()
		{
			Directory.SetCurrentDirectory(Root);
			Engine.RootDir = Root;
			Application.persistentDataPath = data;
			Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
			Environment.SetEnvironmentVariable("WWW_BASE", null);
			Quit();
			UnityEngine.Random.InitState(7);
			Debug.logInfo = false;
			Debug.onError += errors.Add;
		}

		public virtual void Dispose()
		{
			Debug.onError -= errors.Add;
			Engine.Reset();
			CultureInfo.CurrentCulture = culture;
			Environment.SetEnvironmentVariable("WWW_BASE", null);
			if (Directory.Exists(data)) Directory.Delete(data, true);
		}

		static string FindRoot()
		{
			string dir = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(dir, "Assets", "Resources"))) dir = Path.GetDirectoryName(dir);
			return dir;
		}

		/// <summary>The game quits, to start again on the same GAME_DATA; on a new device the PlayerPrefs file is gone, the cloud kept.</summary>
		protected void Quit(bool newDevice = false)
		{
			if (newDevice) File.Delete(Path.Combine(data, "playerprefs.json"));
			Engine.Reset();
			Screen.width = 800;
			Screen.height = 480;
			typeof(GlobalVars).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		protected Driver Start(string scene)
		{
			driver = new Driver(scene);
			driver.Wait(1f);
			return driver;
		}

		/// <summary>What the game prints (the plugin stand-in's lines among it) while act runs.</summary>
		protected static string Printed(Action act)
		{
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			Console.SetOut(printed);
			Debug.logInfo = true;
			try
			{
				act();
			}
			finally
			{
				Console.SetOut(console);
				Debug.logInfo = false;
			}
			return printed.ToString();
		}

		/// <summary>Coins and hints saved as ManagerPref.savePrefUser writes them.</summary>
		protected static void User(int coins, int hints = 1)
		{
			PlayerPrefs.SetString("user", coins + "," + hints + "," + hints + "," + hints + "," + hints + ",0,0");
			PlayerPrefs.Save();
		}

		protected T Get<T>(string path) where T : class { return driver.Find(path).GetComponent<T>(); }
		protected string Text(string path) { return Get<UILabel>(path).text; }
		protected GlobalVars Vars { get { return GlobalVars.Instance; } }

		/// <summary>Saved progress of a difficulty in English, as the game keeps it.</summary>
		protected static void Progress(string difficulty, int pack, int level)
		{
			PlayerPrefs.SetInt("max_pack|en|" + difficulty, pack);
			PlayerPrefs.SetInt("max_level|en|" + difficulty, level);
			PlayerPrefs.Save();
		}

		/// <summary>A player who came back hoursAway after the last start (just now by default): the intro's date is saved, so Play opens the menu.</summary>
		protected static void Returning(double hoursAway = 0)
		{
			PlayerPrefs.SetString("date", DateTime.Now.AddHours(-hoursAway).ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
		}

		protected WordScript Row(int i) { return Get<WordScript>("UI/PanelGame/Words/" + i); }

		/// <summary>Drags the row's tiles into order, slot by slot, as a player would.</summary>
		protected void SolveRow(int i)
		{
			WordScript ws = Row(i);
			for (int slot = 0; slot < ws.nbLetter && !ws.wordFound; slot++)
			{
				if (ws.btns[slot].name == ws.listLetters[slot]) continue;
				GameObject tile = ws.btns.Find(b => b.GetComponent<ButtonScript>().index > slot && b.name == ws.listLetters[slot]);
				int at = tile.GetComponent<ButtonScript>().index;
				driver.Drag("UI/PanelGame/Words/" + i + "/" + tile.transform.GetSiblingIndex(), (slot - at) * ws.cellWidth);
			}
			Assert.True(ws.wordFound);
		}

		protected void SolveLevel()
		{
			for (int i = 0; i < Get<Transform>("UI/PanelGame/Words").childCount; i++) SolveRow(i);
		}
	}
}
