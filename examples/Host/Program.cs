// The console host: does the engine's part. It builds the scenes, runs frames and reads one command a line from
// standard input (click PATH, drag PATH DX, type PATH TEXT, key NAME, wait SECONDS, show, verif, createNewLevel),
// printing after each what the screen shows. An argument names the first scene (Intro by default).
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Driver driver = new Driver(args.Length > 0 ? args[0] : "Intro");
			driver.Wait(1f);
			Console.WriteLine(driver.Screen());
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				try
				{
					if (!driver.Run(line)) Console.WriteLine("unknown command: " + line);
				}
				catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException)
				{
					Console.WriteLine(e.Message);
				}
				Console.WriteLine(driver.Screen());
			}
			// The player leaves the game: it goes to the background.
			Engine.Pause(true);
			return 0;
		}
	}
}
